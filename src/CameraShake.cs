using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float shake;
	public float shakeAmount = 0.2f;
	public float decreaseFactor = 1f;

	private Vector3 restPosition;

	private void Start () {
		restPosition = transform.localPosition;
	}

	/// <summary>
	/// Jitters the camera around its rest position while shake counts down to 0.
	/// </summary>
	private void Update () {
		if(shake > 0f) {
			transform.localPosition = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
			shake -= Time.deltaTime * decreaseFactor;
		}else {
			shake = 0f;
			transform.localPosition = restPosition;
		}
	}
}
