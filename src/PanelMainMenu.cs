/*
 * Runs the main menu panel, which fades in on Awake and on Init and routes its buttons to play,
 * settings, shop, rating, more games, contact mail and a rewarded coin video. Init also redraws
 * the coin count from PlayerPrefs. It then raises the static onEnterMainMenu event so other code
 * can react to the return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelMainMenu : MonoBehaviour
{
	public delegate void OnEnterMainMenu();
	/// <summary>
	/// Static, so subscribers are shared by every instance; it stays null until someone subscribes.
	/// </summary>
	public static OnEnterMainMenu onEnterMainMenu;

	UIObjectMove mUIMove;
	public string email = "@example.com";
	public string body = "ABCD";
	public string subject = "Brain On Physics Feedback";

	void Awake()
	{
		FadeIn ();
	}

	public void Init()
	{
		gameObject.SetActive (true);

		FadeIn ();

		UIManager.Instance.SetCoin (PlayerPrefs.GetInt ("Coin"), true);

		if (onEnterMainMenu != null) {
			onEnterMainMenu ();
		}
	}

	public void FadeIn()
	{
		// The panel root must carry a UIObjectMove; children without one are skipped.
		gameObject.GetComponent<UIObjectMove>().FadeIn (false, null);

		for (int i = 0; i < transform.childCount; ++i) {

			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeIn (false, null);
			}

		}
	}

	public void FadeOut()
	{
		mUIMove = gameObject.GetComponent<UIObjectMove>();

		mUIMove.FadeOut (true, null);

		for (int i = 0; i < transform.childCount; ++i) {

			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeOut (false, null);
			}

		}
	}

	public void Play()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		FadeOut ();

		UIManager.Instance.SetActiveSelectMap ();
	}

	public void ButtonRate()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		string url = "market://details?id=com.example.brainphysics";

		Application.OpenURL (url);

		FBAnalytics.Instance.OnClickButton ("BtnRate");
	}

	public void MoreGame()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		Application.OpenURL( "market://search?q=pub:ExampleStudio");
	
		FBAnalytics.Instance.OnClickButton ("BtnMoreGames");
	}

	public void Setting()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

        Plugin.AdmobController.instance.showInterstitial();
		FBAnalytics.Instance.OnClickButton ("BtnSetting");

		UIManager.Instance.ActiveSetting ();

		FadeOut ();
	}

	public void ContacUs()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		string escapedSubject = MyEscapeURL(subject);

		string escapedBody = MyEscapeURL(body);

		// Subject and body are escaped separately so that characters such as & or ? inside them
		// cannot break the query.
		Application.OpenURL("mailto:"+email+"?subject="+escapedSubject+"&body="+escapedBody);

		FBAnalytics.Instance.OnClickButton ("BtnContactUs");
	}

	string MyEscapeURL (string url)
	{
		// EscapeURL turns spaces into '+', which a mail client would show literally, so each '+'
		// becomes %20: "a b" turns into "a%20b".
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public void AdsVideo()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		UnityAdsManager.Instance.ShowVideoGetCoin ();
	}

	public void Shop()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		FadeOut ();

		UIManager.Instance.Shop ();

		FBAnalytics.Instance.OnClickButton ("BtnShop");
	}
}
