using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;

/// <summary>
/// Debug overlay: "Init" starts the Facebook SDK. Login then leads to a feed post once a frame has
/// rendered.
/// </summary>
public class FBShare : MonoBehaviour {

	private void OnGUI() {

		if (GUI.Button(new Rect(100, 100, 100, 50), "Init")) {
			Debug.Log("Init");

			// SetInit runs once the SDK is ready. OnHideUnity runs when the SDK covers or uncovers
			// the game.
			FB.Init(SetInit, OnHideUnity);	
		}

		if (GUI.Button(new Rect(100, 200, 100, 50), "Post")) {
			Debug.Log("Post");

		}
	}

	private void SetInit() {
		Debug.Log("SetInit");
		
		enabled = true; // "enabled" is a property inherited from MonoBehaviour
		
		if (FB.IsLoggedIn) {
			
			Debug.Log("Already logged in");
			
			OnLoggedIn();
		} else {
			
			// LoginCallback checks FB.IsLoggedIn again rather than reading the result.
			FB.Login("email,publish_actions", LoginCallback);
		}
	}

	private void LoginCallback(FBResult result) {

		if (FB.IsLoggedIn) {
			
			Debug.Log("Already logged in");

			StartCoroutine(PostFeed());

		}else{
			Debug.Log("not logged in");
		}
			
	}

	private IEnumerator PostFeed() {
		// The post waits for the end of the frame. Only the message, name and picture arguments
		// are filled in.
		yield return new WaitForEndOfFrame();
		FB.Feed(
			string.Empty,
			string.Empty,
			"I am competing for the melvaVel - 'Santa of The Christmas' contest and gifting - 'Guitar'.",
			"melvaVel",
			string.Empty,
			"http://melvavel.example/wp-content/uploads/2014/12/pic1.png",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			null
			);
	}

	private void LogCallback(FBResult result) {
		Debug.Log(result.ToString());
	}

	private void OnLoggedIn() {
		Debug.Log("yo logged in");
	}

	// When the app is brought to the foreground, we get this event.
	void OnHideUnity(bool isGameShown) {
		Debug.Log("OnHideUnity");
		// A timeScale of 0 stops deltaTime-scaled movement while the game is hidden, and 1 resumes
		// it.
		if (!isGameShown)
		{
			// pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}
}
