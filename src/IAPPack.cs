/*
 * Handles the buy and reward-video buttons for one shop pack, passing packName as the product ID
 * to the purchase controller. FadeIn and FadeOut run UIObjectMove on the root and on each direct
 * child, and skip any object without one.
 */
using UnityEngine;
using IAPGame;

public class IAPPack : MonoBehaviour
{
	public string packName;

	/// <summary>
	/// Scratch slot reused for each object in a fade loop; afterwards it holds only the last one
	/// found.
	/// </summary>
	private UIObjectMove uiMove;

	public void BtnBuyClick()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);
		IAPController.Instance.BuyProductID (packName);
		FBAnalytics.Instance.OnClickButton ("Btnbuy IAP");
	}

	public void BtnAds()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);
		UnityAdsManager.Instance.ShowVideoGetCoin ();
	}

	public void FadeIn()
	{
		uiMove = gameObject.GetComponent<UIObjectMove>();

		if (uiMove != null) {
			uiMove.FadeIn (false, null);
		}

		for (int i = 0; i < transform.childCount; ++i) {
			uiMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (uiMove != null) {
				uiMove.FadeIn (false, null);
			}
		}
	}

	public void FadeOut()
	{
		uiMove = gameObject.GetComponent<UIObjectMove>();

		if (uiMove != null) {
			uiMove.FadeOut (false, null);
		}

		for (int i = 0; i < transform.childCount; ++i) {
			uiMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (uiMove != null) {
				uiMove.FadeOut (false, null);
			}
		}
	}
}
