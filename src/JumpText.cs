/*
 * Destroys its object once it scrolls left past x = -10.
 */
using UnityEngine;

public class JumpText : MonoBehaviour {

	private void Update () {
		// Destroy Object
		if(transform.position.x < -10f) {
			Destroy(gameObject);
		}
	}
}
