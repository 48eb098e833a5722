using UnityEngine;

public class CameraFade : MonoBehaviour {

	public bool boolFadeOutLittle;
	public SpriteRenderer overlay;
	public float fadeSpeed = 0.5f;
	public float fadeLimit = 0.5f;

	/// <summary>
	/// Fade out a little: once set, the overlay darkens the view up to fadeLimit and stays.
	/// </summary>
	private void Update () {
		if(boolFadeOutLittle && overlay.color.a < fadeLimit) {
			Color color = overlay.color;
			color.a += fadeSpeed * Time.deltaTime;
			if(color.a > fadeLimit) {
				color.a = fadeLimit;
			}
			overlay.color = color;
		}
	}
}
