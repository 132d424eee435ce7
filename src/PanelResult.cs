/*
 * Level-complete panel. Init fills in the coin and line counts, scores stars from the number of
 * lines drawn, saves that score and the highest level reached to PlayerPrefs, and fades in.
 * ActiveStarArr, handed to the root fade as its callback, then lets Update reveal one star every
 * half second.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelResult : MonoBehaviour
{
	public Text txtCoinValue;
	public Text txtTotalCoin;
	public Text txtNumberLine;

	public GameObject[] arrStar;
	private int mNumberStar;
	private int mIndexStar;
	private bool mIsShowStar;
	private float mTime;

	public void Init(int numberLine, int coinValue)
	{
		txtCoinValue.text = coinValue + string.Empty;

		txtTotalCoin.text = GameManager.Instance.totalCoin + string.Empty;

		txtNumberLine.text = GameManager.Instance.totalLine + string.Empty;

		for (int i = 0; i < arrStar.Length; ++i) {
			arrStar [i].SetActive (false);
		}

		mIsShowStar = false;
		// Stars are stored as mNumberStar + 1: ≤2 lines gives 3, 3–5 gives 2, 6–7 gives 1, and 8+
		// gives 0.
		if (numberLine <= 2) {
			mNumberStar = 2;
		} else if (numberLine <= 5) {
			mNumberStar = 1;
		} else if (numberLine <= 7) {
			mNumberStar = 0;
		} else {
			mNumberStar = -1;
		}

		// The count is saved per level as 0 to 3 and read back by BtnLevel to light its stars;
		// each finish overwrites it.
		PlayerPrefs.SetInt ("Level" + GameManager.Instance.level, mNumberStar + 1);

		// "Level" keeps the highest level finished, so finishing level 4 after level 6 leaves it
		// at 6.
		if (GameManager.Instance.level >= PlayerPrefs.GetInt ("Level"))
			PlayerPrefs.SetInt ("Level", GameManager.Instance.level);

		gameObject.SetActive (true);

		FadeIn ();
	}

	public void FadeIn()
	{
		Debug.Log ("Time.tmescale = " + Time.timeScale);
		UIObjectMove mUIMove = gameObject.GetComponent<UIObjectMove>();
		mUIMove.FadeIn (false, ActiveStarArr);

		for (int i = 0; i < transform.childCount; ++i) {

			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeIn (false, null);
			}

		}
	}

	public void ActiveStarArr()
	{
		mIndexStar = 0;

		mIsShowStar = true;
		// The first star shows at once, unless mNumberStar is -1 (no star saved).
		if (mNumberStar >= 0)
			arrStar [mIndexStar].SetActive (true);
	}

	void Update()
	{
		if (mIsShowStar) {
			mTime += Time.deltaTime;

			if (mTime > 0.5f) {
				mTime = 0;
				// Trace for 3 stars (mNumberStar 2): star 0 shows in ActiveStarArr, then stars 1
				// and 2 show at 0.5 s and 1.0 s, each with a sound. At 1.5 s one last sound ends
				// the run. With -1 no star shows and a single sound plays at 0.5 s.
				if (mIndexStar < mNumberStar && mNumberStar >= 0) {

					mIndexStar++;
					SoundManager.Instance.PlaySfx (SoundType.Star);
					arrStar [mIndexStar].SetActive (true);
				} else {
					SoundManager.Instance.PlaySfx (SoundType.Star);
					mIndexStar = mNumberStar;
					mIsShowStar = false;
				}
			}
		}
	}

	public void FadeOut()
	{
		UIObjectMove mUIMove = gameObject.GetComponent<UIObjectMove>();

		mUIMove.FadeOut (true, null);

		for (int i = 0; i < transform.childCount; ++i) {

			mUIMove = transform.GetChild (i).GetComponent<UIObjectMove> ();

			if (mUIMove != null) {
				mUIMove.FadeOut (false, null);
			}

		}
	}

	public void Replay()
	{
		GameManager.Instance.InitLevel (GameManager.Instance.level);
	}

	public void NextLevel()
	{
		GameManager.Instance.level++;
		GameManager.Instance.InitLevel (GameManager.Instance.level);
	}

	public void MainMenu()
	{
		FadeOut ();

		UIManager.Instance.SetActiveSelectMap ();
	}
}
