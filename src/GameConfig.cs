/*
 * Collects shared constants: saved-data key prefixes, object tags, physics layers, user messages,
 * store identifiers, and links.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {
	public const string TextLinePrefab = "Line";
	public const string TextCollider = "Collider";
	public const string TextPool = "Pool";

	/// <summary>
	/// CoinControl builds per-coin keys from this prefix, for example "Level3_2" for level 3, coin
	/// 2.
	/// </summary>
	public const string TextLevel = "Level";
	public const string TextLevelLock = "LevelLock";
	public const string TextCoin = "Coin";
	public const string TextFirstTime = "FirstTime";
	public const string TextHint = "Hint";
	/// <summary>
	/// The cost in this message is written out separately from CoinUnLock, so changing one means
	/// changing the other.
	/// </summary>
	public const string TextUnLockLevel = "This level is locked. Do you want to use 500 coin to unlock that level?";


	/// <summary>
	/// Coins compare trigger tags against these two constants, and RecControl assigns TagRectangle
	/// to itself in Start.
	/// </summary>
	public const string TagCar = "Car";
	public const string TagRectangle = "Rectangle";
	public const string TextSound = "Sound";
	public const string TextMusic = "Music";

	/// <summary>
	/// These are store link prefixes, and an app identifier is appended to them.
	/// </summary>
	public const string iOSURL = "itms-apps://itunes.apple.com/app/id";
	public const string ANDROIDURL = "market://details?id=";


	public const string TextNoADS = "NoAds";

	public const string TextPurchaseFail = "Purchase Fail please try again";
	public const string TextPurchaseSuccess = "Purchase Success";


	///
	///	 Layer = 9 : lineCurrent
	///  Layer = 8 : Line 
	///  Layer = 10 : Des
	///  
	/// 

	public const int LayerLineCurrent = 9;
	public const int LayerLine = 8;
	/// <summary>
	/// RecControl's trigger handlers use this layer to recognize the destination.
	/// </summary>
	public const int LayerDes = 10;

	public const int CoinUnLock = 500;

	public const int sizeContainPanel = 1920;

	public const string IOS_DEVELOPER = "YOUR_IOS_DEVELOPER_ID";
	public const string ANDROID_DEVELOPER = "RenveVo";

	public const string PRODUCT_ID_IOS = "YOUR_IOS_APP_ID";
	public const string PRODUCT_ID_ANDROID = "com.lorralin.brainphysics";
	public const string PRODUCT_ID_NO_ADS = "removeads";
	public const string FACEBOOK_LINK = "https://www.facebook.com/fenmenex/";
	public const string TWITTER_LINK = "https://twitter.com/fenmenex";
}
