/*
 * Fades a group by running UIObjectMove on each direct child, skipping children without one; the
 * object itself and deeper descendants are not touched.
 */
using UnityEngine;

public class PanelAnim : MonoBehaviour
{
	private UIObjectMove mUIMove;

	public void FadeOut()
	{
		for (int i = 0; i < transform.childCount; ++i) {
			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeOut (false, null);
			}
		}
	}

	public void FadeIn()
	{
		for (int i = 0; i < transform.childCount; ++i) {
			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeIn (false, null);
			}
		}
	}
}
