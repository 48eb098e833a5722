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

	}
}
