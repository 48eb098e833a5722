/*
 * Slides the object half a unit left then right, one second each way, looping through iTween
 * oncomplete callbacks.
 */
using UnityEngine;

public class Paused : MonoBehaviour {

	private void Start () {
		MoveLeft();
	}

	private void MoveLeft() {
		iTween.MoveBy (gameObject, iTween.Hash ("x", -0.5f, "time", 1, "oncomplete", "MoveRight"));
	}

	private void MoveRight() {
		iTween.MoveBy (gameObject, iTween.Hash ("x", 0.5f, "time", 1, "oncomplete", "MoveLeft"));
	}

}
