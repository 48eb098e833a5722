/*
 * Drifts a snowflake right at speed units per second as it falls, picking one of the two fallSpeed
 * entries at random each frame.
 */
using UnityEngine;

public class SmallSnow : MonoBehaviour {

	public float speed = 2f;
	
	public float widthX = 2f;
	public float[] fallSpeed = new float[2]{0.5f, 1.5f};
	public float heightY = 7f;
	
	private void Start () {
		MoveDown();
	}

	private void LateUpdate () {
		Vector3 pos = transform.position;
		// Integer Random.Range(0, 2) yields 0 or 1, so fallSpeed needs two entries and the fall
		// averages 1 unit per second.
		pos.y -= fallSpeed[Random.Range(0, 2)] * Time.deltaTime;
		pos.x += speed * Time.deltaTime;
		
		transform.position = pos;
	}
	
	private void MoveRight() {
		iTween.MoveBy (gameObject, iTween.Hash ("x", widthX, "time", speed, "easetype","easeOutCubic", "oncomplete", "MoveLeft"));
	}
	
	private void MoveLeft() {
		iTween.MoveBy (gameObject, iTween.Hash ("x", -widthX, "time", speed, "easetype","easeOutCubic", "oncomplete", "MoveRight"));
	}
	
	private void MoveDown() {
		Vector3 pos = transform.position;
		pos.y -= fallSpeed[Random.Range(0, 2)] * Time.deltaTime;
		transform.position = pos;
	}
}
