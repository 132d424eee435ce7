/*
 * Wraps Unity Ads for plain and rewarded videos. ShowVideoRewardHint and ShowVideoGetCoin log the
 * request to analytics, point the static onWatchVideoCompleted at their reward handler and show
 * the rewarded placement. ShowRewardVideoCallback then runs that handler when the ad finishes, or
 * shows a message when it is skipped or fails. If the placement is not ready, nothing is shown and
 * no handler runs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

    public string rewardedVideo = "rewardedVideo";

    /// <summary>
    /// Assigned with "=" by the request methods, so only the most recent request's handler is
    /// called.
    /// </summary>
    public static UnityEngine.Events.UnityAction<bool> onWatchVideoCompleted;
    private VideoLocation m_VideoLocation;

    private static UnityAdsManager m_Instance; /// Make Singleton

    /// <summary>
    /// Falls back to searching the scene if Instance is read before Awake has registered an object.
    /// </summary>
    public static UnityAdsManager Instance {
        get {
            // make singleton
            if (m_Instance == null) {
                m_Instance = FindObjectOfType<UnityAdsManager>();
                DontDestroyOnLoad(m_Instance.gameObject);
            }
            return m_Instance;
        }
    }


    void Awake() {
        // make singleton
        if (m_Instance == null) {
            m_Instance = this;
            // The first instance persists across scene loads, and any later copy destroys its own
            // GameObject.
            DontDestroyOnLoad(this);
        } else {
            if (this != m_Instance) {
                Destroy(this.gameObject);
            }
        }
    }

    ///// Video Advertisers /////

    public void ShowVideo() {
        Debug.Log("ShowVideo");
        #region UnityAds
        // Uses the default placement, and nothing happens when no ad is ready.
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
        #endregion

    }

    public void ShowRewardVideo() {
        ShowRewardedVideo(VideoLocation.FreeCoin);
    }

    public void ShowRewardedVideo(VideoLocation location = VideoLocation.FreeCoin) {
        Debug.Log("ShowRewardedVideo " + location);
        // Stored with the request. The result callback does not read it.
        m_VideoLocation = location;

        var options = new ShowOptions();
        options.resultCallback = ShowRewardVideoCallback;

        // The rewarded placement name comes from the serialized rewardedVideo field.
        if (Advertisement.IsReady(rewardedVideo)) {
            Advertisement.Show(rewardedVideo, options);
        }
    }

    // Unity Ads
    private void ShowRewardVideoCallback(ShowResult results) {
        switch (results) {
            // Only a Finished result grants the reward. The handler receives true, but neither
            // shown handler checks the flag.
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                if(onWatchVideoCompleted != null) {
                    onWatchVideoCompleted(true);
                }
                break;
            // Skipped and Failed share one branch, so the player sees the same message either way.
            case ShowResult.Skipped:
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                UIManager.Instance.panelQuest.InitConfirmOk("Watching video is not complete");
                break;
        }
    }

    public bool IsReady() {
        return Advertisement.IsReady();
    }

    public void ShowVideoRewardHint() {
        SingletonTemplate<FBAnalytics>.Instance.WatchVideoAds(VideoLocation.FreeHint);
        onWatchVideoCompleted = OnWatchVideoHintCompleted;
        ShowRewardVideo();
    }
    public void ShowVideoGetCoin() {
        SingletonTemplate<FBAnalytics>.Instance.WatchVideoAds(VideoLocation.FreeCoin);
        onWatchVideoCompleted = OnWatchVideoCoinCompleted;
        ShowRewardVideo();
    }

    public void OnWatchVideoHintCompleted(bool isComplete) {
        UIManager.Instance.panelQuest.FadeOut();
        UIManager.Instance.ActivePanelHint();
        // The reward is saved per level under "Hint" plus the level number, for example "Hint12" =
        // 1, so the hint stays unlocked for that level.
        PlayerPrefs.SetInt("Hint" + GameManager.Instance.level, 1);        
    }
    public void OnWatchVideoCoinCompleted(bool isComplete) {
        // Passing false sets the coin label at once instead of counting it up.
        GameManager.Instance.AddCoin(250, false);
        UIManager.Instance.panelQuest.InitConfirmOk("Received <color=#ffff00ff>250</color> coins");
    }
}
