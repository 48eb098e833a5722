// Replacement for iTween, an animation plugin: only Hash and MoveBy, which the scripts call. A
// tween is a component on the moved object; it moves it by "x" and "y" over "time" seconds,
// linear or "easeOutCubic", then sends the "oncomplete" message to that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	private Vector3 amount, moved;
	private float time, elapsed;
	private bool easeOutCubic;
	private string oncomplete;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveBy (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.amount = new Vector3(Convert.ToSingle(args["x"] ?? 0f), Convert.ToSingle(args["y"] ?? 0f));
		tween.time = Convert.ToSingle(args["time"] ?? 1f);
		tween.easeOutCubic = "easeOutCubic".Equals(args["easetype"]);
		tween.oncomplete = args["oncomplete"] as string;
	}

	private void Update () {
		elapsed += Time.deltaTime;
		float t = elapsed < time ? elapsed / time : 1f;
		if(easeOutCubic) {
			t = 1f - (1f - t) * (1f - t) * (1f - t);
		}
		transform.position = transform.position + amount * t - moved;
		moved = amount * t;
		if(elapsed >= time) {
			Destroy(this);
			if(oncomplete != null) {
				SendMessage(oncomplete);
			}
		}
	}
}
