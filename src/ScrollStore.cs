using UnityEngine;

/// <summary>
/// Fills store rows with prices and sprites, and lets a drag on the store collider move the list
/// between y 0 and limitY.
/// </summary>
public class ScrollStore : MonoBehaviour {

	public GameObject[] goPrice, goSprite;
	public Sprite[] sprite;
	public float scrollSpeed = 2f;
	public float limitY = 13.5f;

	private float firstHit;

	// Use this for initialization
	private void Start () {
		GetPriceObjects();
		GetSpriteObjects();
		SetPrice();
		SetSprite();
	}
	
	/// <summary>
	/// Helper : Find Prefab Inside Store
	/// </summary>
	private void GetPriceObjects() {
		// Tag lookups return objects in no set order, so rows are matched by parent name below.
		goPrice = GameObject.FindGameObjectsWithTag(Literals.TAG_PRICE);
	}

	private void GetSpriteObjects() {
		goSprite = GameObject.FindGameObjectsWithTag(Literals.TAG_STOREGIFT);
	}

	/// <summary>
	/// Helper : Set **Price TAG Gameobjects
	/// </summary>
	private void SetPrice() {
		// A price's parent must be named NAME_ROW plus its row number. Rows numbered at or past
		// the price count get no text, and STORE_PRICE needs an entry per row.
		for (int i = 0; i < goPrice.Length; i++) {
			for (int j = 0; j < goPrice.Length; j++) {
				if(goPrice[i].transform.parent.name == Literals.NAME_ROW + j) {
					goPrice[i].GetComponent<TextMesh>().text = Literals.STORE_PRICE[j];
				}
			}
		}
	}

	/// <summary>
	/// Helper : Set Sprite TAG Gamobjects
	/// </summary>
	private void SetSprite() {
		// Same rule, except the grandparent names the row and sprite[] is indexed by that row
		// number.
		for (int i = 0; i < goSprite.Length; i++) {
			for (int j = 0; j < goSprite.Length; j++) {
				if(goSprite[i].transform.parent.parent.name == Literals.NAME_ROW + j) {
					goSprite[i].GetComponent<SpriteRenderer>().sprite = sprite[j];
				}
			}
		}
	}

	// Update is called once per frame
	private void Update () {
		Scroll();
	}

	/// <summary>
	/// Move For Android Prefab Movement
	/// </summary>
	private void ScrollUp() {
		Vector3 pos = transform.localPosition;
		// The check comes before the step, so y can end up one step below 0. ScrollDown can
		// likewise pass limitY.
		if(pos.y > 0f) {
			pos.y -= scrollSpeed * Time.deltaTime;
		}
		transform.localPosition = pos;
	}
	/// <summary>
	/// Move For Android Prefab Movement
	/// </summary>
	private void ScrollDown() {
		Vector3 pos = transform.localPosition;
		if(pos.y < limitY) {
			pos.y += scrollSpeed * Time.deltaTime;
		}
		transform.localPosition = pos;
	}

	/// <summary>
	/// Move For Android Prefabs
	/// </summary>
	private void Scroll() {
		// Release clears the anchor, and a press on the store collider sets it to the pointer y.
		if(Input.GetMouseButtonUp(0)) {
			firstHit = 0f;
		}
		
		if(Input.GetMouseButtonDown(0)) {
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)) {
					if(hit.collider.tag == Literals.TAG_COLLIDER_STORE) {
						firstHit = Input.mousePosition.y;
					}
				}
		}
		
		if(Input.GetMouseButton (0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider.tag == Literals.TAG_COLLIDER_STORE) {
					// Holding below or above the press point keeps scrolling at scrollSpeed until
					// an edge. After a press that missed the store, the anchor is 0.
					if(Input.mousePosition.y < firstHit) {
						ScrollUp();
					}
					if(Input.mousePosition.y > firstHit) {
						ScrollDown();
					}
				}
			}
		}
	}
}
