/*
 * Turns taps or clicks into jump requests that FixedUpdate applies as upward velocity. One extra
 * jump is allowed in the air until the player lands on ground. Run, roll, idle and blow-up child
 * objects are switched to show the pose. Triggers spawn gifts, count candies and keep a high score
 * in PlayerPrefs. Touching ice ends the run, disables this component and adds the run's candies to
 * a stored total. Halt and ObstacleManager read isHalt, which also swaps between the idle pose and
 * play.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public float jumpSpeed;
	public bool isHalt;
	public GameObject goGift, goGiftSpawnPoint;
	public Sprite[] spriteGifts;
	
	/// <summary>
	/// isJump and isDoubleJump are requests set by input and cleared by FixedUpdate; canJump is set
	/// by ground contact; canDoubleJump marks that the first jump has been spent.
	/// </summary>
	private bool isJump, canJump, canDoubleJump, isDoubleJump;
	private Rigidbody myRigidbody;
	private int candyCount, giftCount;
	private TextMesh UICandy, UIGift;

	// Components
	private exSpriteAnimation exAnimTramp;
	public GameObject goCandyAnim;

	public UIGameOver uiGameOver;
	public TextMesh totalCandy, totalGift;
	public TextMesh highScore;

	private AudioManager audioManager;
	private bool boolShake = true;
	
	// Use this for initialization
	private void Start () {
		myRigidbody = rigidbody;
		isHalt = false;
		candyCount = 0;
		
		// An undefined tag makes a lookup throw a UnityException, which is only printed; the
		// fields after the failing lookup stay unassigned.
		try{
			UICandy = GameObject.FindGameObjectWithTag(Literals.TAG_CANDY).GetComponent<TextMesh>();
			UIGift = GameObject.FindGameObjectWithTag(Literals.TAG_GIFT).GetComponent<TextMesh>();
			exAnimTramp = GameObject.Find(Literals.NAME_TRAMP).GetComponent<exSpriteAnimation>();
			audioManager = GameObject.FindGameObjectWithTag(Literals.TAG_AUDIOMAN).GetComponent<AudioManager>();
		}catch(UnityException e) {
			print ("error " + e);
		}
	}
	// Update is called once per frame
	private void Update () {
		// A touch also reads as a mouse press, so touch input goes only through the buttons.
		if(Input.touchCount > 0) {
			PlayerInputAndroid();
		}else {
			PlayerInputEditor();
		}

		// While halted the idle pose is re-applied every frame; otherwise StopIdle runs every
		// frame.
		if(isHalt) {
			PlayIdle();
		}
		if(!isHalt) {
			StopIdle();
		}
	}

	/// <summary>
	/// Game Over Animation/Logic
	/// </summary>
	private void PlayIdle() {
		// Run
		GameObject goRun = transform.FindChild(Literals.NAME_SANTA_RUN).gameObject;
		if(goRun != null) {
			goRun.SetActive(false);
		}
		// Roll
		GameObject goRoll = transform.FindChild(Literals.NAME_SANTA_ROLL).gameObject;
		if(goRoll != null) {
			goRoll.SetActive(false);
		}
		// Idle
		GameObject goIdle = transform.FindChild(Literals.NAME_SANTA_IDLE).gameObject;
		if(goIdle != null) {
			goIdle.SetActive(true);
		}
	}

	private void StopIdle() {
		// Idle
		GameObject goIdle = transform.FindChild(Literals.NAME_SANTA_IDLE).gameObject;
		// Checking activeSelf limits the roll restore to the first unhalted frame after idle was
		// shown.
		if(goIdle != null && goIdle.activeSelf) {
			goIdle.SetActive(false);
			// Back to the roll pose that PlayIdle hid
			transform.FindChild(Literals.NAME_SANTA_ROLL).gameObject.SetActive(true);
		}
		// Pause
		GameObject goPause = GameObject.FindGameObjectWithTag(Literals.TAG_UIPAUSE);
		// Runs every unhalted frame and keeps all children of the pause UI hidden; an object with
		// that tag has to exist, since its transform is used without a check.
		for (int i = 0; i < goPause.transform.childCount; i++) {
			goPause.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Control for Player Android
	/// </summary>
	private void PlayerInputAndroid() {
		// With two fingers down the second touch is cast, so a tap still reaches the buttons while
		// another finger rests; three or more touches are ignored.
		if(Input.touchCount == 1) {
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			AndroidRayCast(ray);
		}else if(Input.touchCount == 2) {
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);
			AndroidRayCast(ray);
		}
	}

	private void AndroidRayCast(Ray ray) {
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit)) {
			if(hit.collider.tag == Literals.TAG_BUTTON_JUMP) {
				if(isHalt) {
					isHalt = false;
				}
				// On the ground both flags are false, so a tap sets isJump. Once FixedUpdate has
				// set canDoubleJump, the next tap sets isDoubleJump. A jump tap also clears a
				// halt.
				if(!isJump && !canDoubleJump) {
					isJump = true;
				}else {
					isDoubleJump = true;
				}
			}else if(hit.collider.tag == Literals.TAG_BUTTON_HALT) {
				// The halt button toggles, so the same button pauses and resumes.
				isHalt = !isHalt;
			}
		}
	}

	/// <summary>
	/// Control for Player Editor
	/// </summary>
	private void PlayerInputEditor() {
		// Applies the same jump rules as the jump button; mouse input has no halt control.
		if(Input.GetMouseButtonDown(0)) {
			if(isHalt) {
				isHalt = false;
			}
			if(!isJump && !canDoubleJump) {
				isJump = true;
			}
			else {
				isDoubleJump = true;
			}
		}
	}

	private void FixedUpdate() {
		// Requests are applied only while canJump is set by ground contact. The whole velocity is
		// replaced, x included, and is scaled by the fixed step; jumpSpeed 500 at 0.02 gives 10
		// units per second upward.
		if(canJump) {
			if(isJump) {
				myRigidbody.velocity = Vector3.up * jumpSpeed * Time.deltaTime;
				isJump = false;
				canDoubleJump = true;
			}else if(canDoubleJump && isDoubleJump) {
					myRigidbody.velocity = Vector3.up * jumpSpeed * Time.deltaTime;
					isDoubleJump = false;
					canDoubleJump = false;
					canJump = false;
			}
		}
	}

	/// <summary>
	/// Collision With Terrain Up & Ice
	/// </summary>
	void OnCollisionEnter(Collision col) {
		// Landing clears all pending requests and allows a fresh first jump.
		if(col.collider.tag == Literals.TAG_COLLIDER_GROUND) {
			canDoubleJump = false;
			isDoubleJump = false;
			isJump = false;
			canJump = true;
		}
		// Collision messages still reach a disabled component, so the enabled check keeps the
		// game-over steps from running a second time.
		if(col.collider.tag == Literals.TAG_COLLIDER_ICE && enabled) {
			// Run
			GameObject goRun = transform.FindChild(Literals.NAME_SANTA_RUN).gameObject;
			if(goRun != null) {
				Destroy(goRun);
			}
			// Roll
			GameObject goRoll = transform.FindChild(Literals.NAME_SANTA_ROLL).gameObject;
			if(goRoll != null) {
				Destroy(goRoll);
			}
			// Blow
			GameObject goBlow = transform.FindChild(Literals.NAME_SANTA_BLOWUP).gameObject;
			// After the blow-up pose is shown, the UI is hidden and the camera fade starts. isHalt
			// is set so scrolling and spawning stop. The game-over panel drops in, and this run's
			// candies are added to the stored total.
			if(goBlow != null) {
				goBlow.SetActive(true);
			}

			// Stop UI
			GameObject.Find(Literals.NAME_GO_UI).SetActive(false);
			// Boom Camera
			Camera.main.GetComponent<CameraFade>().boolFadeOutLittle = true;
			// Stop Background Terrain
			isHalt = true;
			// Game Over
			enabled = false;
			// Move UI Movie
			uiGameOver.MoveDown();
			// Collected Candies
			PlayerPrefs.SetInt(Literals.PREFS_CANDY, candyCount + PlayerPrefs.GetInt(Literals.PREFS_CANDY, 0));
		}
	}

	/// <summary>
	/// Collision For Terrains (Up / Tramp)
	/// </summary>
	private void OnTriggerEnter(Collider col) {
		// Each house trigger spawns one gift and sets its transForPosX to the house, so Gift keeps
		// it moving with the terrain.
		if(col.tag == Literals.TAG_COLLIDER_HOUSEGIFT) {
			// Spawn Gifts
			if(goGift != null) {
				GameObject goNewGift = Instantiate(goGift, goGiftSpawnPoint.transform.position, goGift.transform.rotation) as GameObject;
				// Integer Random.Range excludes the upper bound, so any index of spriteGifts can
				// be picked.
				goNewGift.GetComponent<SpriteRenderer>().sprite = spriteGifts[Random.Range(0, spriteGifts.Length)];
				goNewGift.GetComponent<Gift>().transForPosX = col.transform;
				giftCount++;
				// Update UI
				UIGift.text = giftCount.ToString();
				totalGift.text = giftCount.ToString();
				
				// High Score
				if(PlayerPrefs.GetInt(Literals.PREFS_HIGHSCORE, 0) < giftCount + candyCount) {
					// The score is gifts plus candies and is saved only when it beats the stored
					// value; stored 12 with 7 gifts and 6 candies gives 13, which is shown and
					// saved.
					highScore.text = (giftCount + candyCount).ToString();
					PlayerPrefs.SetInt(Literals.PREFS_HIGHSCORE, giftCount + candyCount);
				}else {
					highScore.text = PlayerPrefs.GetInt(Literals.PREFS_HIGHSCORE, 0).ToString();
				}
			}
		}
		// Candies are hidden, not destroyed; checking the renderer keeps a hidden candy from being
		// counted again until Parallax shows it.
		if(col.tag == Literals.TAG_COLLIDER_CANDY && col.gameObject.renderer.enabled) {
			// Spawn Candy Anim
			Instantiate(goCandyAnim,col.transform.position,col.transform.rotation);
			// Hide Candy
			col.gameObject.renderer.enabled = false;
			candyCount++;
			// Update UI
			UICandy.text = candyCount.ToString();
			totalCandy.text = candyCount.ToString();
			
			// High Score
			if(PlayerPrefs.GetInt(Literals.PREFS_HIGHSCORE, 0) < giftCount + candyCount) {
				highScore.text = (giftCount + candyCount).ToString();
				PlayerPrefs.SetInt(Literals.PREFS_HIGHSCORE, giftCount + candyCount);
			}else {
				highScore.text = PlayerPrefs.GetInt(Literals.PREFS_HIGHSCORE, 0).ToString();
			}

		}

		// Raised ground switches to the run pose; the camera shakes only on the first entry, since
		// boolShake is never set back.
		if(col.tag == Literals.TAG_COLLIDER_GROUND_UP) {			
			// Animation RUN
			transform.FindChild(Literals.NAME_SANTA_RUN).gameObject.SetActive(true);
			transform.FindChild(Literals.NAME_SANTA_ROLL).gameObject.SetActive(false);

			// Shake Camera 
			if(boolShake) {
				boolShake = false;
				Camera.main.GetComponent<CameraShake>().shake = 1f;
			}
		}

		if(col.tag == Literals.TAG_COLLIDER_TRAMP) {		
			// Animation RUN
			transform.FindChild(Literals.NAME_SANTA_RUN).gameObject.SetActive(true);
			transform.FindChild(Literals.NAME_SANTA_ROLL).gameObject.SetActive(false);
			// A trampoline replaces the whole velocity with 1.8 times a normal jump, ignoring the
			// jump flags and leaving canJump unchanged.
			myRigidbody.velocity = Vector3.up * jumpSpeed * 1.8f * Time.deltaTime;
		}
	}

	/// <summary>
	/// Exit Collision For Terrains (Tramp / Ground Up)
	/// </summary>
	/// <param name="col">Collider</param>
	private void OnTriggerExit(Collider col) {
		// Leaving either the trampoline or raised ground returns to the roll pose.
		if(col.tag == Literals.TAG_COLLIDER_TRAMP || col.tag == Literals.TAG_COLLIDER_GROUND_UP) {
			// Animation ROLL
			transform.FindChild(Literals.NAME_SANTA_RUN).gameObject.SetActive(false);
			transform.FindChild(Literals.NAME_SANTA_ROLL).gameObject.SetActive(true);
		}
	}
}
