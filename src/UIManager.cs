/*
 * Holds the scene's UI panels and switches between them. Most screens call ResetAll first, which
 * hides every panel except panelSetting. SetCoin writes the balance to three coin labels, and with
 * animation enabled Update counts the in-game label up one coin at a time until it reaches
 * GameManager's total.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    private static UIManager _instance;
    public Text txtTime;
    public PanelSelectMap panelSelectMap;
    public PanelInGame panelInGame;
    public PanelResult panelResult;
    public PanelHint panelHint;
    public PanelQuestControl panelQuest;
    public PanelMainMenu panelMainMenu;
    public PanelSetting panelSetting;
    public PanelShop panelShop;
    private float mTime;
    private float mTimeAddCoin;
    private bool mIsUpdateCoin;
    private int mCoin;
    private int mCoinAdd;

    public static UIManager Instance {
        get {
            return _instance;
        }
    }
    void Awake() {
        if (_instance == null) {
            _instance = this;
        } else {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// panelSetting is not hidden here, so the settings screen can stay open over other panels.
    /// </summary>
    public void ResetAll() {
        panelInGame.gameObject.SetActive(false);
        panelSelectMap.gameObject.SetActive(false);
        panelResult.gameObject.SetActive(false);
        panelQuest.gameObject.SetActive(false);
        panelMainMenu.gameObject.SetActive(false);
        panelHint.gameObject.SetActive(false);
        panelShop.gameObject.SetActive(false);
    }
    public void SetActivePanelInGame() {
        ResetAll();
        panelInGame.gameObject.SetActive(true);
    }
    public void PanelResult(int numLine, int coinCollect) {
        ResetAll();
        panelResult.Init(numLine, coinCollect);
    }

    /// <summary>
    /// A time of 0 hides the label instead of showing "0".
    /// </summary>
    public void SetTime(int i) {
        if (i == 0) {
            txtTime.gameObject.SetActive(false);
        } else {
            txtTime.gameObject.SetActive(true);
        }
        // The text is still set when hidden, so it is current when the label is shown again.
        txtTime.text = i.ToString();
    }

    public void SetActiveSelectMap() {
        panelSelectMap.Init();
    }

    public void ActivePanelHint() {
        panelHint.Init();
    }

    /// <summary>
    /// Hides gameplay objects as well as panels, so the level is not visible behind the menu.
    /// </summary>
    public void ActiveMainMenu() {
        ResetAll();
        GameManager.Instance.DeActiveGamePlay();
        panelMainMenu.Init();
    }

    public void ActiveSetting() {
        panelSetting.Init();
    }
    public void Shop() {
        panelShop.Init();
    }
    public void SetCoin(int coin, bool isRunAnim = true) {
        if (isRunAnim) {
            // Reads the displayed value before it is overwritten below, so the count-up starts
            // from what the player last saw. The label must hold a plain integer or Parse throws.
            mCoin = int.Parse(panelInGame.txtCoinValue.text);
            // This is the interval between increments. Adding to a total of 100 at 60 fps gives
            // about 0.00033 s, which is shorter than a frame, so the label rises by one each
            // frame.
            mTimeAddCoin = 2 * Time.deltaTime / coin;
            mIsUpdateCoin = true;
        } else {
            mCoin = coin;
        }
        // Only the in-game label animates. The map and shop labels jump straight to the new value.
        panelInGame.txtCoinValue.text =  coin.ToString();
        panelSelectMap.txtCoinValue.text = coin.ToString();
        panelShop.txtCoinValue.text = coin.ToString();
    }

    void Update() {
        if (mIsUpdateCoin) {
            mTime += Time.deltaTime;
            // At most one coin is added per frame, since this check runs once per Update.
            if (mTime >= mTimeAddCoin) {
                panelInGame.txtCoinValue.text = (mCoin + 1).ToString();
                mCoin++;
                // The target is GameManager.totalCoin, not the value passed to SetCoin, and the
                // label is snapped to it on arrival.
                if(mCoin >= GameManager.Instance.totalCoin) {
                    mCoin = GameManager.Instance.totalCoin;
                    panelInGame.txtCoinValue.text = mCoin.ToString();
                    mIsUpdateCoin = false;
                }
                mTime = 0;
            }

        }
    }
}
