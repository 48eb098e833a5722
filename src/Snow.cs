/*
 * Places a flake at a random x within ±9 and a height between 7 and 21. It then falls and spins,
 * and is recycled to y = 7 at a new x after passing -7.
 */
using UnityEngine;

public class Snow : MonoBehaviour {

	private float minSpeed = -0.5f;
	private float maxSpeed = -1.5f;
	private float[] rotSpeed = new float[2] {45f, -45f};
	private float limitX = 9f;
	private float initY = 7f;
	private float destroyY = -7f;

	private void Start () {
		Vector3 pos = transform.position;
		pos.y = Random.Range(initY, initY*3f);
		pos.x = Random.Range(-limitX, limitX);
		transform.position = pos;
	}
	
	private void Update () {
		MoveAndRotate();
	}


	private void MoveAndRotate() {
		Vector3 pos = transform.position;
		// The downward step is between 0.5 and 1.5 units per second and is re-rolled every frame.
		pos.y += Random.Range(minSpeed, maxSpeed) * Time.deltaTime;

		if(pos.y < destroyY) {
			pos.y = initY;
			pos.x = Random.Range(-limitX, limitX);
		}
		transform.position = pos;
		// The NAME_SNOW1 flake spins one way, and every other flake spins the opposite way.
		if(transform.name == Literals.NAME_SNOW1) {
			transform.Rotate(Vector3.forward * rotSpeed[0] * Time.deltaTime);		
		}else {
			transform.Rotate(Vector3.forward * rotSpeed[1] * Time.deltaTime);	
		}
	}
}
