/*
 * Spins a menu globe at a steady rate, and a horizontal drag spins it faster. The globe shrinks
 * while the mouse is held and grows back to its start scale on release. Update runs rotation, then
 * input, then scaling, so a press sets the flags before scaling reads them that frame.
 */
using UnityEngine;

public class RotateMenu : MonoBehaviour {

	public float speed = 2f;
	private bool boolUserInput;
	private bool boolClockwise = true;
	private bool boolAntiClockwise;

	public float speedModifier = 20f;
	public float ScaleSpeed = 2f;
	public float ScaleLimit = 0.5f;
	public float Threshold = 2f;

	private float resetScaleLimit;
	public Vector2 prevPos;

	private void Start () {
		// Only the x of the start scale is kept; x and y change together, and only x is compared.
		resetScaleLimit = transform.localScale.x;
	}
	

	private void Update () {
		RotateEarth();
		UserInput();
		ScaleEarth();
	}

	/// <summary>
	/// Scaling Earth as User touch it!
	/// </summary>
	private void ScaleEarth() {
		// Shrinks at ScaleSpeed per second and stops near ScaleLimit, possibly one frame's step
		// below it.
		if(transform.localScale.x > ScaleLimit && boolUserInput) {
			transform.localScale -= new Vector3(ScaleSpeed * Time.deltaTime, ScaleSpeed * Time.deltaTime, 0f);
		}else if(!boolUserInput) {
			if(transform.localScale.x < resetScaleLimit) {
				transform.localScale += new Vector3(ScaleSpeed * Time.deltaTime, ScaleSpeed * Time.deltaTime, 0f);
			}
		}
	}

	/// <summary>
	/// Automatic Earth Rotation 
	/// </summary>
	private void RotateEarth() {
		// After a drag, auto-spin keeps the last dragged direction; a press clears both flags, so
		// the final branch spins the default way.
		if(boolAntiClockwise) {
			transform.Rotate(Vector3.forward * -speed * Time.deltaTime);
		}else if(boolClockwise) {
			transform.Rotate(Vector3.forward * speed * Time.deltaTime);
		}else {
			transform.Rotate(Vector3.forward * speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// User Input For Earth Rotation
	/// </summary>
	private void UserInput() {
		// Save previous position before moving
		if(Input.GetMouseButtonDown(0)){
			boolUserInput = true;
			boolAntiClockwise = false;
			boolClockwise = false;
			// prevPos is set only at the press, so drags are measured from the press point and a
			// move of Threshold (2 pixels) or less does nothing.
			prevPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		}
		
		if(Input.GetMouseButton(0)) {
			
			// Rotate Clockwise
			if(Input.mousePosition.x > prevPos.x + Threshold) {
				// Normal
				if(Input.mousePosition.y >= (Screen.height / 2f) && !boolAntiClockwise) {
					// The spin sign is set by drag direction and by whether the pointer is in the
					// top or bottom half. The flags lock in the first direction chosen, so that
					// direction holds for the rest of the press.
					transform.Rotate(Vector3.forward * speed * speedModifier * Time.deltaTime);
					boolAntiClockwise = false;
					boolClockwise = true;
				// Cross
				}else if(!boolClockwise) {
					transform.Rotate(Vector3.forward * speed * -speedModifier * Time.deltaTime);
					boolClockwise = false;
					boolAntiClockwise = true;
				}
			// Rotate Anti Clock Wise
			}else if(Input.mousePosition.x < prevPos.x - Threshold) {
				// Normal
				if(Input.mousePosition.y >= (Screen.height / 2f) && !boolClockwise) {
					transform.Rotate(Vector3.forward * speed * -speedModifier * Time.deltaTime);
					boolClockwise = false;
					boolAntiClockwise = true;
				// Cross
				}else if(!boolAntiClockwise){
					transform.Rotate(Vector3.forward * speed * speedModifier * Time.deltaTime);
					boolAntiClockwise = false;
					boolClockwise = true;
				}
			}		
		}
		if(Input.GetMouseButtonUp(0)) {
			boolUserInput = false;
		}
	}
}
