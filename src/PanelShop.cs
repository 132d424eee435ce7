/*
 * Coin shop panel. Init activates it and fades in every pack, then the panel's direct children.
 * FadeOut doubles as the back button: it plays a click and opens the main menu before fading out
 * the packs, the root and the children.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PanelShop : MonoBehaviour
{
	public IAPPack[] arrPackIAP;

	public Text txtCoinValue;

	UIObjectMove mUIMove;

	public void Init()
	{
		gameObject.SetActive (true);
		// Each pack fades through its own FadeIn, which also reaches that pack's direct children.
		for (int i = 0; i < arrPackIAP.Length; ++i) {
			arrPackIAP [i].FadeIn ();
		}

		FadeIn ();
	}

	public void FadeIn()
	{
		mUIMove = gameObject.GetComponent<UIObjectMove>();
		mUIMove.FadeIn (false, null);

		for (int i = 0; i < transform.childCount; ++i) {
			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeIn (false, null);
			}
		}
	}

	public void FadeOut()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		UIManager.Instance.ActiveMainMenu ();

		for (int i = 0; i < arrPackIAP.Length; ++i) {
			arrPackIAP [i].FadeOut ();
		}

		mUIMove = gameObject.GetComponent<UIObjectMove>();

		mUIMove.FadeOut (true, null);

		for (int i = 0; i < transform.childCount; ++i) {
			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeOut (false, null);
			}
		}
	}
}
