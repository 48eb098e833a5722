using UnityEngine;

// Scroll Background GameObject
public class Scroll : MonoBehaviour {

	public GameObject[] goScrollObj;
	public float[] speedObj;
	public float speedMax = 2f;
	public float speedMin = 0.5f;
	public float limitX = -15f;

	// Use this for initialization
	private void Start () {
		RandomSpeed();
	}
	
	// Randomize Speed For Scrolling Background
	private void RandomSpeed() {
		// Gives one random speed per object between speedMin and speedMax. An empty list leaves
		// speedObj as set.
		if(goScrollObj.Length > 0) {
			speedObj = new float[goScrollObj.Length];
			for (int i = 0; i < speedObj.Length; i++) {
				speedObj[i] = Random.Range(speedMin, speedMax);
			}
		}
	}
	
	// Update is called once per frame
	private void Update () {
		ScrollObjects();
	}
	
	// Scroll
	private void ScrollObjects() {
		int count = 0;
		foreach(GameObject go in goScrollObj) {
			Vector3 pos = go.transform.position;
			// speedObj must be at least as long as goScrollObj and share its order.
			pos.x -= speedObj[count] * Time.deltaTime;
			
			// Past limitX the object goes to the mirrored x (15 for -15) and gets a new random
			// speed.
			if(pos.x < limitX) {
				pos.x = -limitX;
				speedObj[count] = Random.Range(speedMin, speedMax);
			}

			go.transform.position = pos;
			count++;
		}
	}
}
