/*
 * Shared confirm dialog. Callers set the text and either a Yes/No pair of callbacks or a single OK
 * button, and the dialog then fades in itself, its children and any nested PanelAnim groups. The
 * stored callbacks decide what Yes and No do, and they stay until the next init call replaces
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelQuestControl : MonoBehaviour
{
	public Text txtTitle;

	public delegate void BtnYesEvent();
	private BtnYesEvent yesEvent;

	public delegate void BtnNoEvent();
	private BtnNoEvent noEvent;

	public Button btnYes;
	public Button btnNo;
	public Button btnOk;

	public void InitConfirmYesNo(string text, BtnYesEvent eventYes = null, BtnNoEvent eventNo = null)
	{
		txtTitle.text = text;

		btnYes.gameObject.SetActive (true);
		btnNo.gameObject.SetActive (true);
		btnOk.gameObject.SetActive (false);

		yesEvent = eventYes;
		noEvent = eventNo;

		gameObject.SetActive (true);

		FadeIn ();
	}

	public void InitConfirmOk(string text)
	{
		txtTitle.text = text;

		btnOk.gameObject.SetActive (true);
		btnYes.gameObject.SetActive (false);
		btnNo.gameObject.SetActive (false);

		gameObject.SetActive (true);

		FadeIn ();
	}

	/// <summary>
	/// The Yes, No and OK buttons keep whatever visibility the last call gave them; only the text
	/// and callbacks change.
	/// </summary>
	public void Init(string text, BtnYesEvent eventYes = null, BtnNoEvent eventNo = null)
	{
		txtTitle.text = text;

		yesEvent = eventYes;
		noEvent = eventNo;

		gameObject.SetActive (true);

		FadeIn ();
	}

	public void FadeIn()
	{
		UIObjectMove mUIMove = gameObject.GetComponent<UIObjectMove>();

		if (mUIMove != null) {
			mUIMove.FadeIn (false, null);
		}

		for (int i = 0; i < transform.childCount; ++i) {

			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeIn (false, null);
			}

			PanelAnim mPanelAnim = transform.GetChild (i).GetComponent<PanelAnim> ();

			if (mPanelAnim != null) {
				mPanelAnim.FadeIn ();
			}
		}
	}

	public void FadeOut()
	{
		UIObjectMove mUIMove = gameObject.GetComponent<UIObjectMove>();
		if (mUIMove != null) {
			mUIMove.FadeOut (true, null);
		}

		for (int i = 0; i < transform.childCount; ++i) {

			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeOut (false, null);
			}

			PanelAnim mPanelAnim = transform.GetChild (i).GetComponent<PanelAnim> ();

			if (mPanelAnim != null) {
				mPanelAnim.FadeOut ();
			}

		}
	}

	public void BtnYes()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		// When a callback is set, Yes does not close the dialog; the callback must fade it out or
		// replace it, as BtnLevel.UnLockLevel does.
		if (yesEvent != null) {
			yesEvent ();
		}
		else {
			FadeOut ();
		}
	}

	public void BtnNo()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		if (noEvent != null) {
			noEvent();
		}

		// No always closes the dialog, after any callback has run.
		FadeOut ();
	}

	public void BtnOk()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		// OK only closes the dialog and runs no callback.
		FadeOut ();
	}
}
