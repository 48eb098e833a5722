using UnityEngine;

public class UIGameOver : MonoBehaviour {

	public float distanceY = 10f;
	public float time = 1f;

	/// <summary>
	/// Slides the game-over panel down into view.
	/// </summary>
	public void MoveDown() {
		iTween.MoveBy (gameObject, iTween.Hash ("y", -distanceY, "time", time, "easetype", "easeOutCubic"));
	}
}
