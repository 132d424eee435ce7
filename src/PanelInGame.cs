/*
 * Handles the in-game buttons: steering the car, restarting, leaving to the level map, the hint
 * flow and the magnifier toggle. The hint flow goes through the shared quest dialog, with
 * BtnHintYes and BtnHintNo as its callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInGame : MonoBehaviour
{
	public Text txtCoinValue;

	public Image btnMagnif;

	public Animator animatorHint;

	public void BtnTurnRight()
	{
		GameManager.Instance.car.TurnRight ();
	}

	public void BtnTurnLeft()
	{
		GameManager.Instance.car.TurnLeft ();
	}
	
	public void Reset()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);
        Plugin.AdmobController.instance.showInterstitialWithCount();

        GameManager.Instance.InitLevel (GameManager.Instance.level);
		FBAnalytics.Instance.OnClickButtonInLevel ("BtnReset", GameManager.Instance.level);
	}

	public void BackMainMenu()
	{
		GameManager.Instance.DeActiveGamePlay ();

		SoundManager.Instance.PlaySfx (SoundType.Click);

		// Play is paused and the drawn lines are cleared before the map opens, so nothing from the
		// level stays live behind it.
		GameManager.Instance.gameState = GameState.Pause;

		GameManager.Instance.touch.ResetAllLine ();

		UIManager.Instance.SetActiveSelectMap ();

		FBAnalytics.Instance.OnClickButtonInLevel ("BtnBack", GameManager.Instance.level);
	}

	public void BtnHint()
	{
		FBAnalytics.Instance.OnClickButtonInLevel ("BtnHint", GameManager.Instance.level);
		// Levels 1 and 2 get no hint panel. From level 3 on, a zero "Hint" flag for the level asks
		// the player to watch a video; a missing key also reads as zero. Any other value opens the
		// hint panel at once.
		if (GameManager.Instance.level > 2) {
			if (PlayerPrefs.GetInt ("Hint"+GameManager.Instance.level) == 0) {
				SoundManager.Instance.PlaySfx (SoundType.Click);
				UIManager.Instance.panelQuest.InitConfirmYesNo ("Do you want to watch video to get direction?", BtnHintYes, BtnHintNo);
			} else {

				UIManager.Instance.ActivePanelHint ();
			}
		} else {
			UIManager.Instance.panelQuest.InitConfirmOk ("Have direction in scene");
		}
	}

	public void BtnHintYes()
	{
		SoundManager.Instance.PlaySfx (SoundType.Click);
		UnityAdsManager.Instance.ShowVideoRewardHint ();
	}

    public void BtnHintNo()
    {
        SoundManager.Instance.PlaySfx (SoundType.Click);

        // This runs before the quest dialog's BtnNo fades the dialog itself out.
        UIManager.Instance.panelHint.FadeOut ();
    }

	public void BtnMagnif()
	{
		// Turning the magnifier off also stops it, while turning it on only sets the flag and
		// tints the button green.
		if (TouchHandle.Instance.magnif.isUseMagnif) {

			TouchHandle.Instance.magnif.Stop ();
			TouchHandle.Instance.magnif.isUseMagnif = false;
			btnMagnif.GetComponent<Image> ().color = Color.white;

		} else {
			TouchHandle.Instance.magnif.isUseMagnif = true;
			btnMagnif.GetComponent<Image> ().color = Color.green;
		}
	}

	public void SetAnimHint(bool isDefaut)
	{
		if (isDefaut) {
			animatorHint.Play ("BtnHintIdle");
		}
		else{
			animatorHint.Play ("BtnHint");
		}
	}
}
