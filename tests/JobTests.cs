using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>
/// One test for each thing the game does, driven through the example's commands.
/// </summary>
public class JobTests : GameTest {
    [Fact]
    public void StartSavesTheFirstLaunchPlaysMusicAndKeepsProgressOnASecondLaunch() {
        // These are the first-launch values. The level-1 unlock, sound, music and first-time flags
        // are set, and no-ads is not.
        Assert.Equal(new[] { 1, 1, 1, 0, 1 }, new[] { "LevelLock1", "Sound", "Music", "NoAds", "FirstTime" }.Select(PlayerPrefs.GetInt));
        Assert.True(SoundManager.Instance.mMusicSource.isPlaying);
        Assert.Equal("BackGround", SoundManager.Instance.mMusicSource.clip.name);
        Assert.Equal(1, SoundManager.Instance.mMusicSource.volume);
        Assert.Equal(0.5f, SoundManager.Instance.mSfxSource.volume);
        // The main menu starts below the screen and has slid up to the origin one second later.
        Assert.True(Find("PanelMainMenu").transform.position.y < 0);
        Run("wait 1");
        Assert.Equal(Vector3.zero, Find("PanelMainMenu").transform.position);
        Assert.Contains("[analytics] SetAnalyticsCollectionEnabled True", Output);

        // Both launches below share this temp file. The second Start must load what the first one
        // saved: 250 coins from one video, and music off.
        Engine.PrefsPath = Path.GetTempFileName();
        Program.Start();
        Run("click PanelMainMenu AdsVideo", "click PanelMainMenu Setting", "click PanelSetting BtnMusicClick");
        Program.Start();
        File.Delete(Engine.PrefsPath);
        Assert.Equal(250, GameManager.Instance.totalCoin);
        Assert.Equal("250", UIManager.Instance.panelSelectMap.txtCoinValue.text);
        Assert.Equal(0, SoundManager.Instance.mMusicSource.volume);
    }

    [Fact]
    public void LevelSelectShowsPagesOfNineWithLocksAndStars() {
        PlayerPrefs.SetInt("Level1", 2);
        Run("click PanelMainMenu Play", "wait 0.2");
        var pages = UIManager.Instance.panelSelectMap.arrPanelContain;
        // Pages hold nine levels each, so the third page (index 2) starts at level 2 * 9 + 1 = 19.
        Assert.Equal(19, pages[2].lstBtnLevel[0].level);
        var open = pages[0].lstBtnLevel[0];
        Assert.Equal("1", open.txtText.text);
        // "Level1" was set to 2 above, so two of the three stars show.
        Assert.Equal(new[] { true, true, false }, open.arrStar.Select(s => s.activeSelf));
        Assert.False(open.spriteLock.activeSelf);
        var locked = pages[0].lstBtnLevel[1];
        Assert.True(locked.spriteLock.activeSelf);
        Assert.False(locked.txtText.gameObject.activeSelf);
        Assert.Equal(1, pages[0].transform.localScale.x, 2);
        Assert.Equal(0, pages[1].transform.localScale.x, 2);
        // Dragging half of the 1920-pixel screen leaves the first two pages midway, at a scale of
        // 0.5 each.
        Run("scroll -960", "wait 0.2");
        Assert.Equal((0.5f, 0.5f), (pages[0].transform.localScale.x, pages[1].transform.localScale.x));

        Run("click PanelSelectMap BtnBack", "wait 1");
        Assert.True(Shown("PanelMainMenu"));
        Assert.False(Shown("PanelSelectMap"));
    }

    [Fact]
    public void PlayingALevelMakesItOnceAndResetsItEachTime() {
        PlayLevel(1);
        var level = GameManager.Instance.levelCurrent;
        Assert.Equal(1, level.level);
        Assert.Equal(new Vector3(-6, -4, 0), GameManager.Instance.car.transform.position);
        Assert.True(Shown("Tutorial") && Shown("PanelInGame") && !Shown("Water"));

        Find("Body").transform.position = new Vector3(5, 5, 0);
        // Reopening level 1 must reuse the same level object. The body goes back to its start at
        // (0, 2, 0), and the collected Coin1 stays hidden.
        Run("enter Coin1 Car", "wait 3", "click PanelInGame BackMainMenu", "click BtnLevel1 BtnLevelClick");
        Assert.Same(level, GameManager.Instance.levelCurrent);
        Assert.Single(GameManager.Instance.lstLevel);
        Assert.Equal(new Vector3(0, 2, 0), Find("Body").transform.position);
        Assert.False(Shown("Coin1"));
        Assert.True(Shown("Coin2"));

        // This unlocks level 81 directly. Opening it must hide level 1 rather than destroy it.
        PlayerPrefs.SetInt("LevelLock81", 1);
        Run("click PanelInGame BackMainMenu", "click BtnLevel81 BtnLevelClick");
        Assert.True(Shown("Water"));
        Assert.False(level.gameObject.activeSelf);
    }

    [Fact]
    public void ALockedLevelUnlocksForFiveHundredCoins() {
        // Two videos give 2 * 250 = 500 coins, exactly the unlock price. Coins then drop to 0, so
        // level 6 is refused.
        Run("click PanelMainMenu AdsVideo", "click PanelMainMenu AdsVideo", "click PanelMainMenu Play", "click BtnLevel5 BtnLevelClick");
        Assert.Equal(GameConfig.TextUnLockLevel, TextOf("Title"));
        Assert.True(Shown("Yes") && Shown("No") && !Shown("Ok"));
        Run("click PanelQuest BtnYes", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelLock5"));
        Assert.Equal("5", Find("BtnLevel5").GetComponent<BtnLevel>().txtText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.False(Shown("PanelQuest"));

        Run("click BtnLevel6 BtnLevelClick", "click PanelQuest BtnYes");
        Assert.Equal("Don't have enough coin", TextOf("Title"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelLock6"));

        Run("click BtnLevel7 BtnLevelClick", "click PanelQuest BtnNo", "wait 1");
        Assert.False(Shown("PanelQuest"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelLock7"));
    }

    [Fact]
    public void AStrokeBecomesADynamicLineWithColliders() {
        PlayLevel(2);
        // Screen to world with size 5.4 and aspect 1920/1080: x = (660/1920 * 2 - 1) * 5.4 * 1.778
        // = -3 and y = (300/1080 * 2 - 1) * 5.4 = -2.4.
        Run("touch began 660 300");
        // Time stands still while a stroke is being drawn and runs again when it ends.
        Assert.Equal(0, Time.timeScale);
        Run("wait 0.15", "touch moved 800 320", "wait 0.15", "touch ended 860 320");
        var line = Find("Line(Clone)");
        Assert.Equal(new Vector3(-3, -2.4f, 0), line.GetComponent<LineRenderer>().GetPosition(0));
        Assert.Equal(RigidbodyType2D.Dynamic, line.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(8, line.transform.GetChild(0).gameObject.layer);
        Assert.Equal(1, GameManager.Instance.totalLine);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Tutorial"));

        // A canceled touch also finishes a line, so the count reaches 2 and time resumes.
        Run("touch began 660 500", "wait 0.15", "touch moved 800 520", "wait 0.15", "touch canceled 860 520", "wait 0.1");
        Assert.Equal((2, 1f), (GameManager.Instance.totalLine, Time.timeScale));
    }

    [Fact]
    public void TheMagnifierFollowsTheFingerWhileSwitchedOn() {
        PlayLevel(1);
        // The touch at (1060, 640) maps to world (1, 1). Adding 100 pixels in x later adds 1 world
        // unit, because 100/1920 * 2 * 9.6 = 1.
        Run("click PanelInGame BtnMagnif", "touch began 1060 640");
        Assert.Equal(Color.green, UIManager.Instance.panelInGame.btnMagnif.color);
        Assert.Equal(new Vector3(1, 1, -1), Find("Magnifier").transform.position);
        Run("touch moved 1160 640");
        Assert.Equal(new Vector3(2, 1, -1), Find("Magnifier").transform.position);
        Run("click PanelInGame BtnMagnif");
        Assert.Equal(Color.white, UIManager.Instance.panelInGame.btnMagnif.color);
        Assert.False(Shown("Magnifier"));
    }

    [Fact]
    public void TurnButtonsDriveTheCarAndReleaseBrakes() {
        PlayLevel(1);
        var car = GameManager.Instance.car;
        Run("click PanelInGame BtnTurnRight");
        // Turning right drives both wheels at -300 with torque 400. Releasing the button zeroes
        // the speed but keeps the torque.
        Assert.Equal((-300f, 400f), (car.leftWheel.motor.motorSpeed, car.rightWheel.motor.maxMotorTorque));
        Assert.Equal(-300f, car.rightWheel.motor.motorSpeed);
        Assert.False(Shown("Tutorial"));
        Run("click Car TurnRightUp");
        Assert.Equal((0f, 400f), (car.leftWheel.motor.motorSpeed, car.leftWheel.motor.maxMotorTorque));
        Run("click PanelInGame BtnTurnLeft");
        Assert.Equal(300f, car.rightWheel.motor.motorSpeed);
    }

    [Fact]
    public void ACoinTouchedFliesAwayAndPaysTen() {
        PlayLevel(1);
        Run("enter Coin1 Car");
        // The coin counts as taken at once, but the 10 coins are only paid after it has flown
        // away.
        Assert.Equal(1, PlayerPrefs.GetInt("Level1_1"));
        while (Shown("Coin1")) Run("wait 0.1");
        Assert.True(Shown("CoinEffect"));
        Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(10, GameManager.Instance.coinCollect);
        Run("wait 1.1");
        Assert.False(Shown("CoinEffect"));

        // A coin touched by the block also counts as taken.
        Run("enter Coin2 Block");
        Assert.Equal(1, PlayerPrefs.GetInt("Level1_2"));
    }

    [Fact]
    public void TheBlockOnTheTargetForFourSecondsWins() {
        PlayLevel(3);
        // After about two of the four seconds, the countdown reads 2. Leaving the target hides the
        // countdown and resets the colour.
        Run("enter Block Des", "wait 2.1");
        Assert.Equal(Color.green, Find("Des").GetComponent<SpriteRenderer>().color);
        Assert.Equal("2", TextOf("Time"));
        Assert.Equal("CountDown", SoundManager.Instance.mSfxSource.lastOneShot.name);
        Run("exit Block Des");
        Assert.False(Shown("Time"));
        Assert.Equal(Color.white, Find("Des").GetComponent<SpriteRenderer>().color);

        // The win needs four seconds on the target, but the result panel is not up at 3.5 s. It is
        // up by 6.5 s.
        Run("enter Block Des", "wait 3.5");
        Assert.False(Shown("PanelResult"));
        Run("wait 1", "wait 2");
        Assert.True(Shown("PanelResult"));
        Assert.Equal(GameState.Win, GameManager.Instance.gameState);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelLock4"));
        // The completion must be logged exactly once, even with waits after the win.
        Assert.Single(Regex.Matches(Output, Regex.Escape("[analytics] LogEvent LevelCompleted (Level =3, num_line=0)")));
        // The trailing newline tells this plain request apart from the "(counted)" one. Removing
        // "\r" keeps the check the same on either kind of line ending.
        Assert.Contains("[admob] interstitial asked for\n", Output.Replace("\r", ""));
    }

    [Fact]
    public void TheResultShowsCoinsLinesAndStarsThenReplaysOrMovesOn() {
        PlayLevel(1);
        Run("enter Coin1 Car", "wait 3", "enter Block Des", "wait 4.1");
        Assert.Equal(("10", "10", "0"), (TextOf("Coins"), TextOf("TotalCoins"), TextOf("Lines")));
        Assert.Equal((3, 1), (PlayerPrefs.GetInt("Level1"), PlayerPrefs.GetInt("Level")));
        var stars = UIManager.Instance.panelResult.arrStar;
        // Stars appear one at a time, about 0.55 s apart, starting before 0.3 s.
        Run("wait 0.3");
        Assert.Equal(1, stars.Count(s => s.activeSelf));
        Run("wait 0.55");
        Assert.Equal(2, stars.Count(s => s.activeSelf));
        Run("wait 0.55");
        Assert.Equal(3, stars.Count(s => s.activeSelf));

        Run("click PanelResult Replay");
        Assert.Equal((1, GameState.Playing), (GameManager.Instance.level, GameManager.Instance.gameState));
        Run("enter Block Des", "wait 4.1", "click PanelResult NextLevel");
        Assert.Equal(2, GameManager.Instance.levelCurrent.level);
        Run("enter Block Des", "wait 4.1", "click PanelResult MainMenu", "wait 1");
        Assert.True(Shown("PanelSelectMap"));
        Assert.False(Shown("PanelResult"));
    }

    [Fact]
    public void ResetReloadsBackLeavesAndTheHintButtonAnimatesAfterThirtySeconds() {
        PlayLevel(1);
        Stroke((660, 300), (800, 320));
        Run("click PanelInGame Reset");
        Assert.Contains("[admob] interstitial asked for (counted)", Output);
        Assert.False(Shown("Line(Clone)"));
        Assert.True(Shown("Level1(Clone)") && Shown("PanelInGame"));

        Run("click PanelInGame BackMainMenu");
        Assert.False(Shown("Level1(Clone)") || Shown("Car"));
        Assert.True(Shown("PanelSelectMap"));

        // The hint button idles until 30 s of play: it is still idle at 29.5 s and animating at
        // 30.1 s.
        Run("click BtnLevel1 BtnLevelClick", "wait 29.5");
        Assert.Equal("BtnHintIdle", Find("BtnHint").GetComponent<Animator>().state);
        Run("wait 0.6");
        Assert.Equal("BtnHint", Find("BtnHint").GetComponent<Animator>().state);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void HintIsInTheSceneForLevelsOneAndTwoAndAPictureForAVideoLater(int level) {
        PlayLevel(level);
        Run("click PanelInGame BtnHint");
        // Levels 1 and 2 have the hint drawn in the scene. From level 3 on, the hint costs a
        // video.
        if (level < 3) {
            Assert.Equal("Have direction in scene", TextOf("Title"));
            return;
        }
        Assert.Equal("Do you want to watch video to get direction?", TextOf("Title"));
        Run("click PanelQuest BtnYes");
        Assert.Equal("Hint3", UIManager.Instance.panelHint.imgHint.sprite.name);
        Assert.True(Shown("PanelHint"));
        Assert.Equal(1, PlayerPrefs.GetInt("Hint3"));

        // Once bought, the hint is remembered under "Hint3", so reopening it plays no second
        // video.
        Run("click PanelHint FadeOut", "wait 1", "click PanelInGame BtnHint");
        Assert.True(Shown("PanelHint"));
        Assert.Single(Regex.Matches(Output, "rewardedVideo"));
    }

    [Theory]
    [InlineData("finished", 250, "Received <color=#ffff00ff>250</color> coins")]
    [InlineData("skipped", 0, "Watching video is not complete")]
    public void AWatchedVideoPaysTwoHundredFiftyCoins(string end, int coins, string message) {
        Run("video " + end, "click PanelMainMenu AdsVideo");
        // Only a finished video pays. A skipped one leaves the coins at 0 and shows a notice
        // instead.
        Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(message, TextOf("Title"));
    }

    [Fact]
    public void SettingsToggleSoundAndMusicAndSendTheRest() {
        Run("click PanelMainMenu Setting");
        Assert.Contains("[admob] interstitial asked for", Output);
        Assert.Equal(("Sound: On", "Music: On"), (TextOf("Sound"), TextOf("Music")));
        Run("click PanelSetting BtnSoundClick", "click PanelSetting BtnMusicClick");
        // Sound off mutes the effects, and sound on restores them to 0.5. Music toggles between 0
        // and 1.
        Assert.Equal((0, 0, 0f, 0f), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), SoundManager.Instance.mSfxSource.volume, SoundManager.Instance.mMusicSource.volume));
        Assert.Equal(("Sound: Off", "Music: Off"), (TextOf("Sound"), TextOf("Music")));
        Run("click PanelSetting BtnSoundClick", "click PanelSetting BtnMusicClick");
        Assert.Equal((1, 1, 0.5f, 1f), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), SoundManager.Instance.mSfxSource.volume, SoundManager.Instance.mMusicSource.volume));

        Run("click PanelSetting RemoveAds", "click PanelSetting Restore", "click PanelSetting ButtonFaceBook", "click PanelSetting ButtonTwitter");
        Assert.Contains("[billing] purchase of RemoveAds refused: unpaid", Output);
        Assert.Contains("[billing] nothing restored", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        Assert.Contains("[open] https://www.facebook.com/examplestudio/", Output);
        Assert.Contains("[open] https://twitter.com/examplestudio", Output);
        Run("click PanelSetting BtnBack", "wait 1");
        Assert.True(Shown("PanelMainMenu") && !Shown("PanelSetting"));
    }

    [Fact]
    public void TheShopFadesInAndBuyingIsRefusedUnpaid() {
        Run("click PanelMainMenu AdsVideo", "click PanelMainMenu Shop", "wait 1");
        Assert.Equal("250", TextOf("Coins"));
        Assert.Equal(Vector3.zero, Find("Pack1").transform.position);
        Run("click Pack1 BtnBuyClick");
        Assert.Contains("[billing] purchase of coin_pack_small refused: unpaid", Output);
        Assert.Equal(250, PlayerPrefs.GetInt("Coin"));
        Run("click PanelShop FadeOut", "wait 1");
        Assert.True(Shown("PanelMainMenu") && !Shown("PanelShop"));

        Run("click PanelMainMenu Play", "click PanelSelectMap BtnShopIAP", "click Pack2 BtnAds");
        // The shop's video button pays the same 250 as the main menu one: 250 + 250 = 500.
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void RateMoreGamesAndContactOpenTheirLinks() {
        Run("click PanelMainMenu ButtonRate", "click PanelMainMenu MoreGame", "click PanelMainMenu ContacUs");
        Assert.Contains("[open] market://details?id=com.example.brainphysics", Output);
        Assert.Contains("[open] market://search?q=pub:ExampleStudio", Output);
        Assert.Contains("[open] mailto:@example.com?subject=Brain%20On%20Physics%20Feedback&body=ABCD", Output);
    }

    [Fact]
    public void AnalyticsReceivesEachEventWithItsParameters() {
        PlayLevel(1);
        Run("click PanelInGame BtnHint", "click PanelInGame BackMainMenu", "click PanelSelectMap BtnShopIAP");
        Assert.Contains("[analytics] SetUserId lorralin", Output);
        Assert.Contains("[analytics] LogEvent ClickButtonInGame (Level =1, button=BtnHint)", Output);
        Assert.Contains("[analytics] LogEvent ClickButtonInGame (Level =1, button=BtnBack)", Output);
        Assert.Contains("[analytics] LogEvent ClickButton (button=btnshop in map)", Output);
    }

    [Fact]
    public void PanelsSlideAndFadeAndCallBackOnce() {
        Run("click PanelMainMenu AdsVideo", "click PanelQuest BtnOk", "wait 1");
        Assert.False(Shown("PanelQuest"));
        Run("click PanelMainMenu Setting");
        var sound = Find("Sound").GetComponent<Text>();
        // Right after the click, the panel is still faint and far below the screen. A second later
        // it is opaque and at the origin.
        Assert.True(sound.color.a < 0.5f);
        Assert.True(Find("PanelSetting").transform.position.y < -900);
        Run("wait 1");
        Assert.True(sound.color.a > 0.8f);
        Assert.Equal(Vector3.zero, Find("PanelSetting").transform.position);

        int calls = 0;
        // The fade-out callback must run exactly once, and the panel must end up hidden.
        Find("PanelSetting").GetComponent<UIObjectMove>().FadeOut(true, () => calls++);
        Run("wait 1");
        Assert.Equal(1, calls);
        Assert.False(Shown("PanelSetting"));
    }

    [Fact]
    public void TheCoinLabelCountsUpToTheTotalAndAZeroCountdownHides() {
        PlayLevel(1);
        GameManager.Instance.AddCoin(30);
        // After 0.1 s the label has counted up to only 6 of 30. It reaches the total within a
        // further second.
        Run("wait 0.1");
        Assert.Equal("6", TextOf("Coins"));
        Run("wait 1");
        Assert.Equal("30", TextOf("Coins"));
        UIManager.Instance.SetTime(3);
        Assert.Equal("3", TextOf("Time"));
        // A countdown of 0 hides the label instead of showing "0".
        UIManager.Instance.SetTime(0);
        Assert.False(Shown("Time"));
    }

    [Fact]
    public void TheCameraFitsTheBackground() {
        Scene.Build();
        Find("Background").transform.position = new Vector3(2, 0, 0);
        Engine.Frame(1 / 60f);
        // The camera must follow the background in x and y while keeping its z of -10.
        Assert.Equal(5.4f, Camera.main.orthographicSize, 4);
        Assert.Equal(new Vector3(2, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void ASmoothCurveRunsFromTheFirstPointToTheLast() {
        var points = new[] { new Vector3(0, 0), new Vector3(1, 2), new Vector3(3, 2), new Vector3(4, 0) };
        var curve = Curver.MakeSmoothCurve(points, 3);
        // Four points at smoothness 3 give 12. At 0.2 the count stays at the 4 input points.
        Assert.Equal(12, curve.Length);
        Assert.Equal((points[0], points[3]), (curve[0], curve[^1]));
        Assert.Equal(4, Curver.MakeSmoothCurve(points, 0.2f).Length);
    }

    [Fact]
    public void ALinkClickLogsItsNameOnlyWhileEnabled() {
        Run("link Links Home");
        Assert.Contains("Click on the Home", Output);
        // Once the main menu has been left, link clicks are no longer logged.
        Run("click PanelMainMenu Play", "wait 1", "link Links Help");
        Assert.DoesNotContain("Click on the Help", Output);
    }

    [Fact]
    public void AnAccordionBringsItsLayoutParts() {
        // Adding an Accordion must also add the three layout components it requires.
        var accordion = new GameObject("Accordion").AddComponent<Accordion>();
        Assert.NotNull(accordion.GetComponent<VerticalLayoutGroup>());
        Assert.NotNull(accordion.GetComponent<ContentSizeFitter>());
        Assert.NotNull(accordion.GetComponent<ToggleGroup>());
        accordion.transition = Accordion.Transition.Tween;
        accordion.transitionDuration = 1;
        Assert.Equal((Accordion.Transition.Tween, 1f), (accordion.transition, accordion.transitionDuration));
    }
}
