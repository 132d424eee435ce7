/*
 * Sends game events to Firebase Analytics through a singleton. Start checks Firebase's
 * dependencies. If they are missing, it tries to fix them asynchronously and then rechecks, and it
 * initializes only when they are available, otherwise logging an error. Initialization enables
 * data collection and sets a sign-up property and a user ID. Each public method logs one named
 * event with fixed parameter names.
 */
using UnityEngine;
using Firebase.Analytics;
public class FBAnalytics : SingletonTemplate<FBAnalytics>
{
	/// <summary>
	/// This starts as unavailable until Start replaces it with a real check result.
	/// </summary>
	Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
	// When the app starts, check to make sure that we have
	// the required dependencies to use Firebase, and if not,
	// add them if possible.
	void Start()
	{
		dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
		if (dependencyStatus != Firebase.DependencyStatus.Available)
		{
			// The continuation runs after the fix attempt, so the status is checked again rather
			// than assumed fixed.
			Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
				{
				dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
				if (dependencyStatus == Firebase.DependencyStatus.Available)
				{
					InitializeFirebase();
				}
				else
				{
					Debug.LogError(
						"Could not resolve all Firebase dependencies: " + dependencyStatus);
				}
			});
		}
		else
		{
			InitializeFirebase();
		}
	}
	void InitializeFirebase()
	{
		Debug.Log("Enabling data collection.");
		FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

		// Set the user's sign up method.
		Debug.Log("Set user properties.");
		FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");
		// Set the user ID.
		FirebaseAnalytics.SetUserId("lorralin");
	}
	public void OnGameOver(int score)
	{
		FirebaseAnalytics.LogEvent("GameOver", "score", score);
	}
	public void OnPlay(string gameMode)
	{
		FirebaseAnalytics.LogEvent("Play", "mode", gameMode);
	}
	public void OnLevelCompleted(int level)
	{
		// The line count is read from GameManager at the moment the event is logged.
		FirebaseAnalytics.LogEvent("LevelCompleted",new Parameter("Level ", level.ToString()),new Parameter("num_line", GameManager.Instance.totalLine));
	}
	public void OnClickButton(string btnName)
	{
		FirebaseAnalytics.LogEvent("ClickButton", "button", btnName);
	}
	public void OnClickButtonInLevel(string btnName,int level)
	{
		FirebaseAnalytics.LogEvent("ClickButtonInGame",new Parameter("Level ", level.ToString()),new Parameter("button",btnName));
	}
	public void OnClickRateUs(string btnName)
	{
		FirebaseAnalytics.LogEvent("RateUs", "button", btnName);
	}
	public void OnClickPromotion(string btnName)
	{
		FirebaseAnalytics.LogEvent("Promotion", "button", btnName);
	}
	public void BuyNoAds()
	{
		FirebaseAnalytics.LogEvent("BuyNoAds");
	}
	public void RestoreIAP()
	{
		FirebaseAnalytics.LogEvent("RestoreIAP");
	}
	public void WatchVideoAds(VideoLocation location)
	{
		// The location is sent as the enum member's name.
		FirebaseAnalytics.LogEvent("WatchVideoAds", "button", location.ToString());
	}
}
