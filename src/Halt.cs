using UnityEngine;

public class Halt : MonoBehaviour {

	private PlayerController playerController;
	private Parallax parallax;
	
	// Use this for initialization
	private void Start () {
		playerController = GameObject.FindGameObjectWithTag(Literals.TAG_PLAYER).GetComponent<PlayerController>();
		parallax = GetComponent<Parallax>();
	}
	
	// Update is called once per frame
	private void Update () {

		// Copies the player's halt flag onto this Parallax every frame, so halting freezes
		// scrolling.
		if(playerController != null) {
			parallax.stopParallax = playerController.isHalt;
		}

	}
}
