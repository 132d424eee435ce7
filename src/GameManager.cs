/*
 * Runs the game loop for one level at a time and shares its state with the other managers. Awake
 * writes first-run defaults to PlayerPrefs before Start reads the saved coin total. InitLevel
 * resets the counters and lines, reuses or instantiates the level, and switches to Playing. While
 * Playing, Update counts 30 seconds before triggering the hint animation. Win unlocks the next
 * level, shows the result panel, raises onLevelComplete and may show an interstitial. TouchHandle
 * reads gameState and level and increments totalLine, so these fields are shared rather than
 * private.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
    private static GameManager _instance;
    public delegate void OnLevelComplete();
    /// <summary>
    /// Raised from Win after the result panel is shown. It is a plain delegate field, so assigning
    /// replaces earlier subscribers and it can be null.
    /// </summary>
    public static OnLevelComplete onLevelComplete;

    /// <summary>
    /// Levels that have been instantiated so far, kept alive and reused by InitLevel instead of
    /// being instantiated again. Awake replaces this list with an empty one.
    /// </summary>
    public List<LevelControl> lstLevel;
    public GameObject[] arrPrefabLevel;

    public LevelControl levelCurrent;
    public GameState gameState;
    public CarControl car;
    public TouchHandle touch;
    public GameObject waterEffect;
    public GameObject effectCollectCoin;
    /// <summary>
    /// Persistent coin balance, mirrored in the "Coin" PlayerPrefs key.
    /// </summary>
    public Sprite[] arrSpriteHint;

    public int totalCoin;
    /// <summary>
    /// Per-level counters reset by InitLevel and passed to the result panel in Win.
    /// </summary>
    public int coinCollect; 
    public int totalLine;
    public int level;
    
    private string mStrPrefabLevel = "Level";
    private float mTime;
    /// <summary>
    /// Set once the 30-second hint has fired, so Update stops counting until the next InitLevel
    /// clears it.
    /// </summary>
    private bool mIsShowAnimHint;

    public static GameManager Instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Start runs after every Awake, so the first-run defaults written in Awake already exist when
    /// the coin total is read here.
    /// </summary>
    void Start() {
        totalCoin = PlayerPrefs.GetInt("Coin");
        UIManager.Instance.SetCoin(totalCoin, false);
        SoundManager.Instance.PlayMusic(SoundType.BackGround, true);
        gameState = GameState.Pause;
    }

    void Awake() {
        // GetInt returns 0 for a missing key, so this block runs only on the first launch and then
        // sets FirstTime to 1. "LevelLock" + 1 gives "LevelLock1", the same key format that Win
        // uses to unlock later levels.
        if (PlayerPrefs.GetInt("FirstTime") == 0) {
            PlayerPrefs.SetInt("NoAds", 0);
            PlayerPrefs.SetInt("LevelLock" + 1, 1);
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Music", 1);
        }

        lstLevel = new List<LevelControl>();
        // The first instance stays registered. Later copies destroy their whole GameObject, but
        // lstLevel above has already been reset on them.
        if (_instance == null) {
            _instance = this;
        } else {
            Destroy(this.gameObject);
        }
    }
    void Update() {
        switch (gameState) {
            case GameState.Pause:
                break;
            case GameState.Win:
                break;
            case GameState.GameOver:
                break;
            case GameState.Playing:
                if (mIsShowAnimHint) {
                    return;
                }
                // Time.deltaTime is scaled, and TouchHandle sets timeScale to 0 while drawing, so
                // the timer pauses during a stroke. At 60 fps it fires after about 1800 frames.
                mTime += Time.deltaTime;
                if (mTime >= 30) {
                    mTime = 0;
                    UIManager.Instance.panelInGame.SetAnimHint(false);
                    mIsShowAnimHint = true;
                }
                break;
        }
    }
    public void GameOver() {
        gameState = GameState.GameOver;
    }
    public void Win() {
        gameState = GameState.Win;
        // Order matters here. State becomes Win first, so TouchHandle stops processing input
        // before the result UI appears.
        SingletonTemplate<FBAnalytics>.Instance.OnLevelCompleted(level);
        UIManager.Instance.PanelResult(totalLine, coinCollect);
        // Unlocks the following level, for example level 3 writes "LevelLock4" = 1.
        PlayerPrefs.SetInt("LevelLock" + (level + 1).ToString(), 1);
        if(onLevelComplete != null) {
            onLevelComplete();
        }
        // Interstitials start from level 3, so the first two levels are ad-free.
        if(level > 2) {
            Plugin.AdmobController.instance.showInterstitial();
        }
    }
    public void Pause() {
        gameState = GameState.Pause;
    }

    public void InitLevel(int level) {
        bool isLevelExist = false;
        // Reloads the saved total so a replay starts from the persisted balance rather than any
        // unsaved in-memory value.
        totalCoin = PlayerPrefs.GetInt("Coin");
        coinCollect = 0;
        totalLine = 0;
        // Clears the pooled lines and colliders of the previous attempt before the level is shown.
        touch.ResetAllLine();
        UIManager.Instance.SetActivePanelInGame();
        UIManager.Instance.panelInGame.SetAnimHint(true);
        mIsShowAnimHint = false;
        UIManager.Instance.SetTime(0);
        this.level = level;
        // Exactly one matching level is initialised and made current, and every other cached level
        // is hidden.
        for (int i = 0; i < lstLevel.Count; i++) {
            if (lstLevel[i].level == this.level) {
                lstLevel[i].Init();
                isLevelExist = true;
                levelCurrent = lstLevel[i];
            } else {
                lstLevel[i].gameObject.SetActive(false);
            }
        }
        if (!isLevelExist) {
            // Prefabs are 1-based by level: level 5 uses arrPrefabLevel[4]. The level must lie
            // between 1 and the array length, or this index throws.
            GameObject lv = Instantiate(arrPrefabLevel[level - 1], this.transform);
            lstLevel.Add(lv.GetComponent<LevelControl>());
            lstLevel[lstLevel.Count - 1].Init();
            levelCurrent = lstLevel[lstLevel.Count - 1];
        }
        // Level 81 and above is the water section. TouchHandle flips line gravity from the same
        // threshold.
        if(level >= 81) {
            waterEffect.SetActive(true);
        } else {
            waterEffect.SetActive(false);
        }
        gameState = GameState.Playing;
    }

    /// <summary>
    /// The new total is saved immediately, so a negative value spends coins and is also persisted.
    /// </summary>
    public void AddCoin(int value, bool isRunAnim = true) {
        totalCoin += value;
        PlayerPrefs.SetInt("Coin", totalCoin);
        UIManager.Instance.SetCoin(totalCoin, isRunAnim);
    }

    /// <summary>
    /// Called when returning to the main menu. The car and every cached level are hidden but kept
    /// for reuse.
    /// </summary>
    public void DeActiveGamePlay() {
        car.gameObject.SetActive(false);
        for (int i = 0; i < lstLevel.Count; i++) {
            lstLevel[i].gameObject.SetActive(false);
        }
    }
}
