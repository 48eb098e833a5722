/// <summary>
/// Tags, object names and prefs keys that the scripts look up, and the store's prices.
/// </summary>
public static class Literals {

	// Tags
	public const string TAG_PLAYER = "Player";
	/// <summary>
	/// Tags the candy counter text in the game scene; TAG_GIFT tags the gift counter next to it.
	/// </summary>
	public const string TAG_CANDY = "UICandy";
	public const string TAG_GIFT = "UIGift";
	public const string TAG_AUDIOMAN = "AudioManager";
	public const string TAG_UIPAUSE = "UIPause";
	/// <summary>
	/// Both button tags go on 2x2 boxes at the right edge of the game scene, jump at the bottom and
	/// halt at the top.
	/// </summary>
	public const string TAG_BUTTON_JUMP = "ButtonJump";
	public const string TAG_BUTTON_HALT = "ButtonHalt";
	public const string TAG_COLLIDER_GROUND = "ColliderGround";
	public const string TAG_COLLIDER_GROUND_UP = "ColliderGroundUp";
	public const string TAG_COLLIDER_ICE = "ColliderIce";
	public const string TAG_COLLIDER_CANDY = "ColliderCandy";
	public const string TAG_COLLIDER_HOUSEGIFT = "ColliderHouseGift";
	public const string TAG_COLLIDER_TRAMP = "ColliderTramp";
	public const string TAG_COLLIDER_STORE = "ColliderStore";
	/// <summary>
	/// Price and StoreGift tag the parts of each store row. FindGameObjectsWithTag returns them in
	/// creation order, row 0 first.
	/// </summary>
	public const string TAG_PRICE = "Price";
	public const string TAG_STOREGIFT = "StoreGift";

	// Names
	public const string NAME_GO_UI = "GameUI";
	public const string NAME_TRAMP = "Tramp";
	public const string NAME_SANTA_RUN = "SantaRun";
	/// <summary>
	/// Of the four Santa poses, this is the only one active when the game scene starts.
	/// </summary>
	public const string NAME_SANTA_ROLL = "SantaRoll";
	public const string NAME_SANTA_IDLE = "SantaIdle";
	public const string NAME_SANTA_BLOWUP = "SantaBlowUp";
	public const string NAME_LAYER1_1 = "Layer1_1";
	public const string NAME_LAYER1_2 = "Layer1_2";
	public const string NAME_LAYER2_1 = "Layer2_1";
	public const string NAME_LAYER2_2 = "Layer2_2";
	/// <summary>
	/// The ten ground names are placed in this order from x -30 to x 60, 10 apart.
	/// </summary>
	public const string NAME_GROUND1_1 = "Ground1_1";
	public const string NAME_GROUND1_2 = "Ground1_2";
	public const string NAME_GROUND1_3 = "Ground1_3";
	public const string NAME_GROUND1_4 = "Ground1_4";
	public const string NAME_GROUND1_5 = "Ground1_5";
	public const string NAME_GROUND1_6 = "Ground1_6";
	public const string NAME_GROUND1_7 = "Ground1_7";
	public const string NAME_GROUND1_8 = "Ground1_8";
	public const string NAME_GROUND1_9 = "Ground1_9";
	public const string NAME_GROUND1_10 = "Ground1_10";
	/// <summary>
	/// Joined with a row index, as in Row0 for the first price.
	/// </summary>
	public const string NAME_ROW = "Row";
	public const string NAME_SNOW1 = "Snow1";

	// Prefs
	public const string PREFS_CANDY = "Candy";
	/// <summary>
	/// Both prefs are read with a default of 0, so a key that was never set reads as 0.
	/// </summary>
	public const string PREFS_HIGHSCORE = "HighScore";

	// Store, one price a row
	public static readonly string[] STORE_PRICE = { "100", "200", "300", "500", "800", "1000" };
}
