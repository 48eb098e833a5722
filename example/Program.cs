// The start: it does Unity's part for the scripts in src/. It builds the game, menu or store scene
// from the project's classes, with blank sprites as art, then steps frames on the engine
// stand-in with the input typed on standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	public static void Main (string[] args) {
		// An unknown scene name builds nothing, so Build returns false and only the usage line
		// prints. With no argument the game scene is built.
		if(!Build(args.Length > 0 ? args[0] : "game")) {
			Console.WriteLine("usage: dotnet run --project example -- game|menu|store");
			return;
		}
		string line;
		// Commands run until standard input ends, one line at a time. Input state such as the
		// mouse position carries over from one line to the next.
		while((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>
	/// Every scene object is made with new GameObject, which registers it with the engine. Active()
	/// is therefore empty after Reset unless a known scene name was given, and that empty result is
	/// the failure signal.
	/// </summary>
	public static bool Build (string scene) {
		// Reset clears objects, coroutines and prefs and reseeds Random, so each build starts from
		// the same state and draws the same random values.
		Engine.Reset();
		if(scene == "game") {
			Game();
		}else if(scene == "menu") {
			Menu();
		}else if(scene == "store") {
			Store();
		}
		return Engine.Active().Any();
	}

	/// <summary>
	/// wait N, click X Y, hold X Y N, release, touch X Y N, dump; screen points from the bottom left.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Every word after the command is parsed as a float with the invariant culture. "1.5"
		// therefore reads the same on any machine, while a word that is not a number throws
		// FormatException.
		float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		// Any command with two or more numbers first moves the mouse: "hold 100 200 5" puts it at
		// (100, 200), while "wait 3" leaves it where it was.
		if(n.Length >= 2) {
			Input.mousePosition = new Vector3(n[0], n[1]);
		}
		// A blank line splits into no words and falls to the empty case, which does nothing.
		switch(words.Length == 0 ? string.Empty : words[0]) {
		// The count is truncated, so "wait 2.5" steps two frames. Those frames have nothing
		// pressed, so a wait after hold also lets go.
		case "wait": Frames((int)n[0], false, false); break;
		// On the pressed frame GetMouseButtonDown is true; on the released frame that follows,
		// GetMouseButtonUp is true.
		case "click": Frames(1, true, false); Frames(1, false, false); break;
		// After the last frame the button still reads as held until a later command steps a frame
		// without it. Stepping that one unpressed frame is all release does.
		case "hold": Frames((int)n[2], true, false); break;
		case "release": Frames(1, false, false); break;
		// Each touch frame also counts as a held mouse button at the same point.
		case "touch": Frames((int)n[2], false, true); break;
		case "dump": Dump(); break;
		case "": break;
		default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	private static void Frames (int count, bool mouse, bool touch) {
		for (int i = 0; i < count; i++) {
			Engine.Step(mouse, touch);
		}
	}

	/// <summary>
	/// Prints one line per active object, prefixed by its parents' names. For example, JumpText at
	/// local (-1, 2.5) under Ground1_4 (world 0, -3.5) prints as World/Ground1_4/JumpText (-1.00,
	/// -1.00, 0.00) text="Click to jump".
	/// </summary>
	private static void Dump () {
		foreach(GameObject go in Engine.Active()) {
			Transform t = go.transform;
			string line = t.name + " " + t.position;
			for (Transform p = t.parent; p != null; p = p.parent) {
				line = p.name + "/" + line;
			}
			TextMesh text = go.GetComponent<TextMesh>();
			if(text != null) {
				line += " text=\"" + text.text + "\"";
			}
			SpriteRenderer art = go.GetComponent<SpriteRenderer>();
			if(art != null) {
				line += string.Format(" renderer={0} sprite={1} alpha={2:0.00}", art.enabled ? "on" : "off", art.sprite == null ? "none" : art.sprite.name, art.color.a);
			}
			// Only rotation about z and scale on x are compared, so these fields appear once a
			// script has turned or scaled the object that way.
			if(t.rotation.eulerAngles.z != 0f || t.localScale.x != 1f) {
				line += string.Format(" rotZ={0:0.0} scale={1:0.00}", t.rotation.eulerAngles.z, t.localScale.x);
			}
			Console.WriteLine(line);
		}
		// The prefs line appears only when an active object is tagged Player, which of the three
		// scenes built here is the game scene.
		if(GameObject.FindGameObjectWithTag(Literals.TAG_PLAYER) != null) {
			Console.WriteLine("prefs candy={0} highscore={1}", PlayerPrefs.GetInt(Literals.PREFS_CANDY, 0), PlayerPrefs.GetInt(Literals.PREFS_HIGHSCORE, 0));
		}
	}

	/// <summary>
	/// The parent is set before the local position, so x, y and z are relative to the parent. z
	/// defaults to 0 and matters only for which box a click hits first.
	/// </summary>
	private static GameObject Make (string name, GameObject parent, float x, float y, string tag = "Untagged", float z = 0f) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	private static GameObject Art (GameObject go, string sprite = "Blank") {
		// A null name gives a renderer with no sprite at all, which Dump prints as sprite=none.
		go.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : new Sprite { name = sprite };
		return go;
	}

	private static GameObject Box (GameObject go, float width, float height, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Depth is always 1, so a box at z 0 spans z -0.5 to 0.5.
		box.size = new Vector3(width, height, 1f);
		box.isTrigger = trigger;
		return go;
	}

	private static TextMesh Text (GameObject go) {
		return go.AddComponent<TextMesh>();
	}

	/// <summary>
	/// The camera at the origin shows x -8.3 to 8.3 and y -5 to 5. Santa stands at x -4 on ground
	/// pieces 10 wide; the piece at x 0 holds the jump hint, raised ground and a house, the one at
	/// x 10 the candy and a trampoline.
	/// </summary>
	private static void Game () {
		GameObject cam = Make("Main Camera", null, 0f, 0f, "MainCamera");
		cam.AddComponent<Camera>();
		CameraFade fade = cam.AddComponent<CameraFade>();
		// The overlay is a child of the camera at alpha 0, so it is invisible until CameraFade
		// raises its alpha.
		fade.overlay = Art(Make("Fade", cam, 0f, 0f)).GetComponent<SpriteRenderer>();
		fade.overlay.color = new Color(0f, 0f, 0f, 0f);
		cam.AddComponent<CameraShake>();

		// The 1x1 box at y -2.5 has its bottom at -3, exactly the top of the ground piece at x 0
		// (y -3.5, height 1). The player therefore starts standing on it.
		GameObject player = Box(Make("Player", null, -4f, -2.5f, Literals.TAG_PLAYER), 1f, 1f, false);
		player.AddComponent<Rigidbody>();
		foreach(string pose in new[] { Literals.NAME_SANTA_RUN, Literals.NAME_SANTA_ROLL, Literals.NAME_SANTA_IDLE, Literals.NAME_SANTA_BLOWUP }) {
			// Of the four pose children, only the roll pose starts active.
			Art(Make(pose, player, 0f, 0f)).SetActive(pose == Literals.NAME_SANTA_ROLL);
		}
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.jumpSpeed = 300f;
		controller.goGiftSpawnPoint = Make("GiftSpawnPoint", player, 0f, -1f);
		// Prefab takes the gift out of the running scene, so it gets no frames and no search finds
		// it. The Gift component added next is still copied into each clone.
		controller.goGift = Engine.Prefab(Art(Make("Gift", null, 0f, 0f)));
		controller.goGift.AddComponent<Gift>();
		controller.spriteGifts = new[] { new Sprite { name = "Gift1" }, new Sprite { name = "Gift2" }, new Sprite { name = "Gift3" } };
		controller.goCandyAnim = Engine.Prefab(Art(Make("CandyAnim", null, 0f, 0f)));

		GameObject ui = Make(Literals.NAME_GO_UI, null, 0f, 0f);
		Text(Make("UICandy", ui, -6f, 4f, Literals.TAG_CANDY));
		Text(Make("UIGift", ui, -4f, 4f, Literals.TAG_GIFT));
		Art(Make("PauseText", Make("Pause", null, 0f, 0f, Literals.TAG_UIPAUSE), 0f, 0f));
		// The panel starts at y 10, above the camera's view of y -5 to 5. UIGameOver's default
		// distanceY of 10 slides it down to y 0.
		GameObject gameOver = Make("GameOver", null, 0f, 10f);
		controller.uiGameOver = gameOver.AddComponent<UIGameOver>();
		controller.totalCandy = Text(Make("TotalCandy", gameOver, 0f, 1f));
		controller.totalGift = Text(Make("TotalGift", gameOver, 0f, 0f));
		controller.highScore = Text(Make("HighScore", gameOver, 0f, -1f));
		// The buttons sit at z -1, so their boxes start at z -1.5. Raycast picks the box with the
		// lowest front z, so it prefers them over world boxes under the same point.
		Box(Make("JumpButton", null, 7f, -4f, Literals.TAG_BUTTON_JUMP, -1f), 2f, 2f, false);
		Box(Make("HaltButton", null, 7f, 4f, Literals.TAG_BUTTON_HALT, -1f), 2f, 2f, false);
		Make("AudioManager", null, 0f, 0f, Literals.TAG_AUDIOMAN).AddComponent<AudioManager>();

		GameObject world = Make("World", null, 0f, 0f);
		Parallax parallax = world.AddComponent<Parallax>();
		world.AddComponent<Halt>();
		parallax.goLayer1_1 = Art(Make(Literals.NAME_LAYER1_1, world, 0f, 2f));
		parallax.goLayer1_2 = Art(Make(Literals.NAME_LAYER1_2, world, 40f, 2f));
		parallax.goLayer2_1 = Art(Make(Literals.NAME_LAYER2_1, world, 0f, 0f));
		parallax.goLayer2_2 = Art(Make(Literals.NAME_LAYER2_2, world, 40f, 0f));
		parallax.resetSpeedLayer1 = -1f;
		parallax.resetSpeedLayer2 = -2f;
		parallax.resetSpeedGround = -4f;
		// Each distance equals the spacing of the pieces it moves: background pairs are 40 apart
		// and ground pieces 10 apart.
		parallax.distanceLayer1 = parallax.distanceLayer2 = 40f;
		parallax.distanceGround = 10f;
		string[] grounds = { Literals.NAME_GROUND1_1, Literals.NAME_GROUND1_2, Literals.NAME_GROUND1_3, Literals.NAME_GROUND1_4, Literals.NAME_GROUND1_5,
			Literals.NAME_GROUND1_6, Literals.NAME_GROUND1_7, Literals.NAME_GROUND1_8, Literals.NAME_GROUND1_9, Literals.NAME_GROUND1_10 };
		// Builds ten solid 10x1 pieces placed edge to edge at y -3.5, from x -30 (Ground1_1) to x
		// 60 (Ground1_10).
		parallax.goGround = grounds.Select((name, i) => Box(Art(Make(name, world, -30f + 10f * i, -3.5f, Literals.TAG_COLLIDER_GROUND)), 10f, 1f, false)).ToArray();

		// Pieces 3 and 4 sit at x 0 and x 10. The items below are their children and move with
		// them.
		GameObject near = parallax.goGround[3], far = parallax.goGround[4];
		GameObject hint = Make("JumpText", near, -1f, 2.5f);
		Text(hint).text = "Click to jump";
		hint.AddComponent<JumpText>();
		// Places a 2x1 trigger at world (2, -2.5), spanning y -3 to -2, so it rests on the ground
		// top.
		Box(Art(Make("GroundUp", near, 2f, 1f, Literals.TAG_COLLIDER_GROUND_UP)), 2f, 1f, true);
		// Places a 1x2 trigger at world (5, -2), spanning y -3 to -1.
		Box(Art(Make("House", near, 5f, 1.5f, Literals.TAG_COLLIDER_HOUSEGIFT)), 1f, 2f, true);
		GameObject obs = Make("Obs", far, 0f, 0f);
		for (int i = 0; i < 5; i++) {
			// Builds five 0.5 triggers at local x -3 to 1, which is world x 7 to 11 at y -2.5.
			Box(Art(Make("Candy" + i, obs, i - 3f, 1f, Literals.TAG_COLLIDER_CANDY)), 0.5f, 0.5f, true);
		}
		// Places the trampoline trigger at world (13, -2.5).
		Box(Art(Make(Literals.NAME_TRAMP, far, 3f, 1f, Literals.TAG_COLLIDER_TRAMP)), 1f, 1f, true).AddComponent<exSpriteAnimation>();

		ObstacleManager obstacles = Make("Obstacles", null, 0f, 0f).AddComponent<ObstacleManager>();
		// The ice prefab is kept out of the scene. It is a solid 1x1 box at y -2.5, so clones at
		// that height stand on the ground as the player does.
		obstacles.goObs = Engine.Prefab(Box(Art(Make("Ice", null, 0f, -2.5f, Literals.TAG_COLLIDER_ICE)), 1f, 1f, false));
		obstacles.goObs.AddComponent<Obstacle>();
	}

	private static void Menu () {
		// Unlike the other two scenes, the menu scene has no camera object.
		Art(Make("Earth", null, 0f, -6f)).AddComponent<RotateMenu>();
		Scroll scroll = Make("Background", null, 0f, 0f).AddComponent<Scroll>();
		scroll.goScrollObj = new[] { Art(Make("Cloud1", null, -5f, 3f)), Art(Make("Cloud2", null, 0f, 2f)), Art(Make("Cloud3", null, 5f, 3.5f)) };
		Art(Make(Literals.NAME_SNOW1, null, 0f, 0f)).AddComponent<Snow>();
		Art(Make("Snow2", null, 0f, 0f)).AddComponent<Snow>();
		Art(Make("SmallSnow", null, -2f, 5f)).AddComponent<SmallSnow>();
		GameObject label = Make("Label", null, 0f, 3f);
		Text(label).text = "Tap to play";
		label.AddComponent<Paused>();
		Make("Share", null, 0f, 0f).AddComponent<FBShare>();
	}

	/// <summary>
	/// Rows 2.5 apart in a list; the store area covers x -8 to 4 (screen x 0 to 592).
	/// </summary>
	private static void Store () {
		Make("Main Camera", null, 0f, 0f, "MainCamera").AddComponent<Camera>();
		ScrollStore store = Make("List", null, 0f, 0f).AddComponent<ScrollStore>();
		// Makes one sprite per price, named Gift0 to Gift5.
		store.sprite = Literals.STORE_PRICE.Select((price, i) => new Sprite { name = "Gift" + i }).ToArray();
		for (int i = 0; i < Literals.STORE_PRICE.Length; i++) {
			// Rows sit at y 3, 0.5, -2, -4.5, -7 and -9.5, named Row0 to Row5. The last two lie
			// below the camera's view.
			GameObject row = Make(Literals.NAME_ROW + i, store.gameObject, 0f, 3f - 2.5f * i);
			Text(Make("Price", row, 2f, 0f, Literals.TAG_PRICE));
			// The icon's Gift child gets a renderer but no sprite.
			Art(Make("Gift", Make("Icon", row, -2f, 0f), 0f, 0f, Literals.TAG_STOREGIFT), null);
		}
		// Setting z to -1 puts the store area's box in front for Raycast, as with the game scene's
		// buttons.
		Box(Make("StoreArea", null, -2f, 0f, Literals.TAG_COLLIDER_STORE, -1f), 12f, 10f, true);
	}
}
