/*
 * Scrolls two background layers of two tiles each and a ground strip of ten tiles leftward every
 * frame. Any tile past the left limit is wrapped to sit a set distance after its partner, and all
 * speeds slowly ramp up. Halt sets stopParallax and Obstacle reads it together with speedGround,
 * so obstacles move and freeze with the ground. Speeds are expected to be negative, since movement
 * adds speed and wrapping happens at x = -40.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

	public bool stopParallax = false;
	public GameObject goLayer1_1, goLayer1_2, goLayer2_1, goLayer2_2; 
	public GameObject[] goGround;
	public float speedLayer1, speedLayer2, speedGround;
	public float distanceLayer1, distanceLayer2, distanceGround;
	public float resetSpeedLayer1, resetSpeedLayer2, resetSpeedGround;
	public float speedDivisor = 50f;

	private float limitX = -40f;
	
	// Use this for initialization
	private void Start () {
		// Working speeds start from the reset values because IncreaseDifficulty keeps changing
		// them during play.
		speedLayer1 = resetSpeedLayer1;
		speedLayer2 = resetSpeedLayer2;
		speedGround = resetSpeedGround;
	}
	
	// Update is called once per frame
	private void LateUpdate () {
		if(!stopParallax) {
			Move(goLayer1_1, speedLayer1);
			Move(goLayer1_2, speedLayer1);
			Move(goLayer2_1, speedLayer2);
			Move(goLayer2_2, speedLayer2);
			foreach(GameObject go in goGround) {
				Move(go, speedGround);
			}
		}
		// The ramp runs even while stopped, and all three speeds stop growing once ground speed
		// reaches -8.
		if(speedGround > -8f) {
			IncreaseDifficulty();
		}
	}

	/// <summary>
	/// Increase speed for terrain and background
	/// </summary>
	private void IncreaseDifficulty() {
		// The step is per frame and grows with elapsed time; at Time.time = 100 each speed drops
		// by 0.001 per frame.
		speedLayer1 -= Time.time * 0.00001f;
		speedLayer2 -= Time.time * 0.00001f;
		speedGround -= Time.time * 0.00001f;
	}
	
	/// <summary>
	/// Movement and position for terrain, background and obstacles
	/// </summary>
	/// <param name="go">Game Object</param>
	/// <param name="speed">Speed</param>
	private void Move(GameObject go, float speed) {

		Vector3 pos = go.transform.localPosition;
		pos.x += speed * Time.deltaTime;

		// A tile past -40 in local x moves behind the tile that precedes it in its cycle; ground
		// tile 1 follows goGround[9], and tile n follows goGround[n-2].
		if(pos.x < limitX) {
			if(go.name == Literals.NAME_LAYER1_1) {
				// Layer1_1 moves before Layer1_2 in LateUpdate, so its partner has not taken this
				// frame's step yet. Subtracting |speed|/speedDivisor offsets that pending step;
				// speed -5 with divisor 50 gives 0.1.
				pos.x = Reposition(go, goLayer1_2,distanceLayer1-Mathf.Abs(speed / speedDivisor));
			}
			if(go.name == Literals.NAME_LAYER1_2) {
				// Layer1_2's partner has already moved this frame, so the full distance applies.
				pos.x = Reposition(go, goLayer1_1,distanceLayer1);
			}
			if(go.name == Literals.NAME_LAYER2_1) {
				pos.x = Reposition(go, goLayer2_2,distanceLayer2-Mathf.Abs(speed / speedDivisor));
			}
			if(go.name == Literals.NAME_LAYER2_2) {
				pos.x = Reposition(go, goLayer2_1,distanceLayer2);
			}
			if(go.name == Literals.NAME_GROUND1_1) {
				// goGround must hold ten tiles in name order, because the partners are picked by
				// index.
				pos.x = Reposition(go, goGround[9],distanceGround-Mathf.Abs(speed / speedDivisor));
			}
			if(go.name == Literals.NAME_GROUND1_2) {
				pos.x = Reposition(go, goGround[0],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_3) {
				pos.x = Reposition(go, goGround[1],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_4) {
				pos.x = Reposition(go, goGround[2],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_5) {
				pos.x = Reposition(go, goGround[3],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_6) {
				pos.x = Reposition(go, goGround[4],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_7) {
				pos.x = Reposition(go, goGround[5],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_8) {
				pos.x = Reposition(go, goGround[6],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_9) {
				pos.x = Reposition(go, goGround[7],distanceGround);
			}
			if(go.name == Literals.NAME_GROUND1_10) {
				pos.x = Reposition(go, goGround[8],distanceGround);
			}
		}
		go.transform.localPosition = pos;
	}


	/// <summary>
	/// This handles repositioning terrains and background
	/// </summary>
	/// <returns>The reposition.</returns>
	/// <param name="goOriginal">This terrain</param>
	/// <param name="go">Next Terrain</param>
	/// <param name="distance">Distance offset for next terrain position</param>
	private float Reposition(GameObject goOriginal, GameObject go, float distance) {
		// Enable Spanwed Obstacles Through Mesh Render
		Transform par = goOriginal.transform.FindChild("Obs");
		// Turns renderers back on for the first five children of an Obs child, so hidden items
		// show again when the tile recycles; PlayerController's candy pickup hides renderers and
		// skips hidden ones.
		if(par != null) {
			for (int i = 0; i < 5; i++) {
				par.GetChild(i).gameObject.renderer.enabled = true;
			}
		}
		// New Position for Terrain
		return go.transform.localPosition.x + distance;
	}

}
