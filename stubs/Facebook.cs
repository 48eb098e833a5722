// Stand-in for the Facebook SDK, a sign-in and social service: nothing leaves this machine. Login
// covers the game, logs in and uncovers it; Feed writes the post's filled fields to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook {

	public class FBResult {
	}

	public static class FB {

		private static Action<bool> onHideUnity;

		public static bool IsLoggedIn { get; set; }

		public static void Init (Action onInit, Action<bool> onHideUnity) {
			FB.onHideUnity = onHideUnity;
			onInit();
		}

		public static void Login (string scope, Action<FBResult> callback) {
			onHideUnity(false);
			IsLoggedIn = true;
			onHideUnity(true);
			callback(new FBResult());
		}

		public static void Feed (string toId, string link, string message, string name, string caption, string picture,
				string source, string actionName, string actionLink, string reference,
				Dictionary<string, string[]> properties, Action<FBResult> callback) {
			string[] fields = { "to", toId, "link", link, "message", message, "name", name, "caption", caption, "picture", picture,
				"source", source, "action", actionName, "action link", actionLink, "reference", reference };
			for (int i = 0; i < fields.Length; i += 2) {
				if(!string.IsNullOrEmpty(fields[i + 1])) {
					Debug.Log("Feed " + fields[i] + ": " + fields[i + 1]);
				}
			}
		}
	}
}
