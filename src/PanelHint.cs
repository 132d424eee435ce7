/*
 * Hint panel that shows the current level's hint picture and fades itself and its direct children
 * in or out.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelHint : MonoBehaviour
{
	public Image imgHint;

	UIObjectMove mUIMove;

	private Sprite mSprite;

	public void Init()
	{
		// Hints start at level 3, so level 3 reads entry 0 and level n reads entry n − 3.
		mSprite = GameManager.Instance.arrSpriteHint [GameManager.Instance.level-3];

		if (mSprite != null) {
			imgHint.sprite = mSprite;
		}

		gameObject.SetActive (true);
			 
		FadeIn ();
	}

	public void FadeIn()
	{
		mUIMove = gameObject.GetComponent<UIObjectMove>();

		// The panel root must carry a UIObjectMove; children without one are skipped.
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
