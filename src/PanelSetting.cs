/*
 * Settings panel. Init labels the sound and music buttons from PlayerPrefs, and the toggles flip
 * those flags and set the volumes. The other buttons start a purchase, restore purchases, open
 * social pages or go back to the main menu. Fades cover the root, each direct child and any
 * PanelAnim group among them.
 */
using UnityEngine;
using UnityEngine.UI;
using IAPGame;


public class PanelSetting : MonoBehaviour
{
	public Text txtBtnSound;
	public Text txtBtnMusic;

	UIObjectMove mUIMove;
	PanelAnim mPanelAnim;

	public void Init()
	{
		// A missing key reads as 0, so both labels show Off until a flag has been saved as 1.
		if (PlayerPrefs.GetInt ("Sound") > 0) {
			txtBtnSound.text = "Sound: On";
		} else {
			txtBtnSound.text = "Sound: Off";
		}

		if (PlayerPrefs.GetInt ("Music") > 0) {
			txtBtnMusic.text = "Music: On";
		} else {
			txtBtnMusic.text = "Music: Off";
		}

		gameObject.SetActive (true);

		FadeIn ();
	}

	public void FadeIn()
	{
		// The panel root must carry a UIObjectMove; children without one are skipped.
		mUIMove = gameObject.GetComponent<UIObjectMove>();
		mUIMove.FadeIn (false, null);

		for (int i = 0; i < transform.childCount; ++i) {
			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();
			mPanelAnim = transform.GetChild (i).GetComponent<PanelAnim> ();
			if (mPanelAnim != null) {
				mPanelAnim.FadeIn ();
			}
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
			mPanelAnim = transform.GetChild (i).GetComponent<PanelAnim> ();
			if (mPanelAnim != null) {
				mPanelAnim.FadeOut ();
			}

			if (mUIMove != null) {
				mUIMove.FadeOut (false, null);
			}
		}
	}

	public void RemoveAds()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		// The fixed product ID "RemoveAds" must match one that the purchase controller knows.
		IAPController.Instance.BuyProductID ("RemoveAds");
	}

	public void BtnSoundClick()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		// The saved flag and the label flip together; turning sound on sets the effects volume to
		// 0.5, while turning music on sets 1.
		if (PlayerPrefs.GetInt ("Sound") > 0) {
			PlayerPrefs.SetInt("Sound", 0);
			txtBtnSound.text = "Sound: Off";

			SoundManager.Instance.SetVolum (0);
		} else {
			txtBtnSound.text = "Sound: On";
			PlayerPrefs.SetInt("Sound", 1);

			SoundManager.Instance.SetVolum (0.5f);
		}
	}

	public void BtnMusicClick()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		if (PlayerPrefs.GetInt ("Music") > 0) {
			PlayerPrefs.SetInt("Music", 0);
			txtBtnMusic.text = "Music: Off";

			SoundManager.Instance.SetMusicVolum (0);
		} else {
			txtBtnMusic.text = "Music: On";
			PlayerPrefs.SetInt("Music", 1);

			SoundManager.Instance.SetMusicVolum (1f);
		}
	}

	public void Restore()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		IAPController.Instance.RestorePurchases ();
	}

	public void ButtonFaceBook()
	{
		string url = "https://www.facebook.com/examplestudio/";

		Application.OpenURL (url);

		SoundManager.Instance.PlaySfx (SoundType.Click);

		FBAnalytics.Instance.OnClickButton ("BtnFacebook");
	}

	public void ButtonTwitter()
	{
		string url = "https://twitter.com/examplestudio";

		Application.OpenURL (url);

		SoundManager.Instance.PlaySfx (SoundType.Click);

		FBAnalytics.Instance.OnClickButton ("BtnTwitter");
	}

	public void BtnBack()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		FadeOut ();

		UIManager.Instance.ActiveMainMenu ();
	}
}
