/*
 * After startWaitTimer seconds, spawns an obstacle prefab xPos ahead of the player every
 * obsTimeInterval seconds, keeping the prefab's own y, z and rotation.
 */
using UnityEngine;
using System.Collections;

public class ObstacleManager : MonoBehaviour {

	public GameObject goObs;
	public float startWaitTimer = 5f;
	public float obsTimeInterval = 3f;
	public float xPos = 10f;

	private PlayerController playerController;
	
	// Use this for initialization
	private void Start () {
		playerController = GameObject.FindGameObjectWithTag(Literals.TAG_PLAYER).GetComponent<PlayerController>();
		StartCoroutine(Init());
	}
	
	// Initalize Instantiate Obstacle
	private IEnumerator Init () {
		yield return new WaitForSeconds(startWaitTimer);
		// isHalt is checked only between spawns; once it is true the loop ends for good and does
		// not resume when play continues.
		while(!playerController.isHalt) {
					Instantiate (goObs, new Vector3(playerController.transform.position.x + xPos, goObs.transform.position.y, goObs.transform.position.z), goObs.transform.rotation);
			yield return new WaitForSeconds(obsTimeInterval);		
		}
	}
}
