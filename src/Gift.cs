/*
 * Holds a gift sprite at a fixed offset from a followed transform's x. It rises to maxY, then
 * sinks to minY, and is destroyed once it passes x = -10.
 */
using UnityEngine;

public class Gift : MonoBehaviour {

	public float minorChangeX = 0f;
	public float maxY = -1.5f;
	public float minY = -4f;
	public float upSpeed = 2f;
	public float downSpeed = 1f;
	public Transform transForPosX;

	private bool moveUp = true;
	private float limitX = -10f;

	private void Update () {

		Vector3 pos = transform.position;
		pos.x = transForPosX.position.x - minorChangeX;

		if(pos.y < maxY && moveUp) {
			pos.y += upSpeed * Time.deltaTime;
		}else if(pos.y > minY) {
			// moveUp never turns back on, so a gift that has started sinking never rises again and
			// rests at minY.
			moveUp = false;
			pos.y -= downSpeed * Time.deltaTime;
		}

		transform.position = pos;

			
		if(pos.x < limitX) {
			Destroy(gameObject);
		}

	}

}
