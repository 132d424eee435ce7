/*
 * Shows one level button on the map and handles its click. Init reads the level's unlock flag and
 * star count from PlayerPrefs and sets the stars, number and lock sprite. A click starts the
 * level, or for a locked level opens the quest dialog with UnLockLevel as its yes callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnLevel : MonoBehaviour
{
	public GameObject[] arrStar;

	public int level;

	public Text txtText;

	public GameObject spriteLock;

	private bool isLock;

	public void Init(int level)
	{
		this.level = level;

		// A missing key reads as 0, so a level stays locked until "LevelLock" plus its number has
		// been saved as 1.
		if (PlayerPrefs.GetInt("LevelLock" + level.ToString()) > 0) {
			
			isLock = false;

			int s = PlayerPrefs.GetInt("Level" + level);

			for (int i = 0; i < arrStar.Length; ++i) {
				// Stars below the saved count are lit, so a count of 2 lights stars 0 and 1.
				if (i < s)
					arrStar [i].SetActive (true);
				else
					arrStar [i].SetActive (false);
			}

			txtText.text = string.Empty + level;

			txtText.gameObject.SetActive (true);
	
			spriteLock.SetActive (false);
		} else {

			foreach (var i in arrStar)
				i.SetActive (false);
			
			isLock = true;

			spriteLock.SetActive (true);

			txtText.gameObject.SetActive (false);
		}
	}

	public void BtnLevelClick()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);

		if (!isLock) {
			GameManager.Instance.InitLevel (level);

		} else {
			UIManager.Instance.panelQuest.InitConfirmYesNo (
				"This level is locked. Do you want to use 500 coin to unlock that level?",
				UnLockLevel);
		}
	}

	public void UnLockLevel()
	{
		if (GameManager.Instance.totalCoin >= GameConfig.CoinUnLock) {
			PlayerPrefs.SetInt ("LevelLock" + level.ToString (), 1);
			// Init runs again to redraw the button as unlocked, and the dialog is closed here
			// because the dialog's Yes leaves closing to its callback.
			Init (level);
			UIManager.Instance.panelQuest.FadeOut ();
			GameManager.Instance.AddCoin (-GameConfig.CoinUnLock, true);
		} else {
			UIManager.Instance.panelQuest.InitConfirmOk ("Don't have enough coin");
		}
	}
}
