/*
 * Level map that gives each page its index, so each page numbers and refreshes its level buttons;
 * it also routes the back and shop buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectMap : MonoBehaviour
{
	public PanelContain[] arrPanelContain;

	public Text txtCoinValue;

	public void Init()
	{
		for (int i = 0; i < arrPanelContain.Length; ++i) {
			arrPanelContain [i].Init (i);
		}

		gameObject.SetActive (true);
	}

	void Start()
	{
		// Init is public, so calling it again redraws the lock and star state of every page.
		Init ();
	}

	public void BtnBack()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		UIManager.Instance.ActiveMainMenu ();
	}

	public void BtnShopIAP()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		UIManager.Instance.Shop ();

		FBAnalytics.Instance.OnClickButton ("btnshop in map");
	}
}
