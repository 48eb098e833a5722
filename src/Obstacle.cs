using UnityEngine;

public class Obstacle : MonoBehaviour {

	private Parallax parallax;

	// Use this for initialization
	private void Start () {
		// Takes the first active Parallax found in the scene.
		parallax = FindObjectOfType<Parallax>();
	}
	// Update is called once per frame
	private void Update () {
		// Scrolls left with the ground, and stands still while the ground does.
		if(!parallax.stopParallax) {
			Vector3 pos = transform.position;
			pos.x += parallax.speedGround * Time.deltaTime;
			transform.position = pos;
		}
	}
}
