/*
 * Drives the game end to end through the same command path as the console player, then checks the
 * scene's objects, PlayerPrefs and printed output. xUnit builds a fresh instance for every test,
 * and its constructor wipes PlayerPrefs, resets the two stub switches and loads the splash scene.
 * That gives each test the same starting state, even though the engine keeps its objects, prefs
 * and frame count in static fields. Play feeds commands to Player.Command while capturing the
 * console, and the small helpers look objects up by name through Player.Find.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, typed into the player's own scenes as a user would, then the rules they rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The order matters: prefs are wiped before Start, so the splash scene's first frame sees
    /// empty prefs. Its output is not captured, since Play is not used here.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Store.Paid = false;
        AdNetworks.RewardedVideoReady = true;
        Player.Start();
    }

    // Plays the commands as the player does and returns what was printed.
    static string Play(params string[] commands)
    {
        // Commands run without Main's catch, so a command's exception fails the test. The finally
        // block still restores the real console, so later tests don't print into a dropped writer.
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try
        {
            foreach (var command in commands) Player.Command(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>
    /// Active reads activeSelf only, so it ignores whether the parent is active.
    /// </summary>
    static bool Active(string name) => Player.Find(name).activeSelf;
    static string Text(string name) => Player.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Child 0 is the Lock image built in MainMenu. The tests treat alpha 0 as unlocked and 255 as
    /// locked.
    /// </summary>
    static byte LockAlpha(string level) => Player.Find(level).transform.GetChild(0).GetComponent<Image>().color.a;

    [Fact]
    public void Splash_LoadsMainMenuAfterThreeAndAHalfSeconds()
    {
        // The constructor already played the splash scene's first frames. Waiting 3.4 seconds
        // stays short of the switch, and 0.2 more passes it, checking the bound from both sides.
        Assert.DoesNotContain("Main Menu", Play("wait 3.4"));
        Assert.Contains("Scene loaded: Main Menu", Play("wait 0.2"));
    }

    [Fact]
    public void LevelPicker_FirstLaunchSeedsLevelOne()
    {
        // With nothing saved, UnlockedLevel reads 0 before the picker opens, and the picker seeds
        // level 1 and key "1".
        Play("load Main Menu");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal("1 0", PlayerPrefs.GetString("1"));
        Assert.Equal(0, LockAlpha("Level1"));
        Assert.Equal(255, LockAlpha("Level2"));
    }

    [Fact]
    public void LevelPicker_LaterLaunchKeepsProgressAndResetsLevel()
    {
        // With progress already saved, key "1" is not written. Levels up to 3 are unlocked, 4
        // stays locked, and Level is set back to 1.
        Play("pref UnlockedLevel 3", "pref Level 3", "load Main Menu");
        Assert.Equal("", PlayerPrefs.GetString("1"));
        Assert.Equal(0, LockAlpha("Level3"));
        Assert.Equal(255, LockAlpha("Level4"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void Stars_LightTheSavedCount()
    {
        // Key "3" holds the string "3 2", because the value isn't an int. Star children count from
        // 0, so Star2 is lit and Star3 is not.
        Play("pref 3 3 2", "load Main Menu");
        var stars = Player.Find("Level3").transform.GetChild(1);
        Assert.True(stars.GetChild(1).gameObject.activeSelf);
        Assert.False(stars.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void PickLevel_UnlockedTwoDigitLevelLoadsTheGame()
    {
        Play("pref Vehicle 1", "pref UnlockedLevel 12", "load Main Menu");
        // Calling SendMessage directly plays no frame, so Loading is checked before any frame
        // runs. "wait 0" then plays the single frame that loads Game, plus that scene's first
        // frame.
        Player.Find("Level12").SendMessage("GetName");
        Assert.True(Active("Loading"));
        Assert.Contains("Scene loaded: Game", Play("wait 0"));
        Assert.Equal(12, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void PickLevel_LockedOneDigitLevelShowsAnAdAndTheLockDialog()
    {
        Play("load Main Menu");
        // Level5 lies past UnlockedLevel 1, so it shows an ad and the dialog instead of loading,
        // though Level is still saved as 5.
        string printed = Play("click Level5 GetName");
        Assert.Contains("Ad: Unity Ads", printed);
        Assert.DoesNotContain("Scene loaded", printed);
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.True(Active("LockDialog"));
        Play("click MainCamera OkButtonClick");
        Assert.False(Active("LockDialog"));
    }

    [Fact]
    public void Back_ButtonAndEscapeKeyShowVehicleSelection()
    {
        // Loading and Vehicle1 show at once; one second later the panels swap. The Escape key
        // reaches the same panels within a single command.
        Play("load Main Menu", "click MainCamera BackButton");
        Assert.True(Active("Loading"));
        Assert.True(Active("Vehicle1"));
        Play("wait 1");
        Assert.True(Active("VehiclePanel"));
        Assert.False(Active("LevelPanel"));
        Assert.False(Active("Loading"));

        Play("load Main Menu", "key Escape");
        Assert.True(Active("VehiclePanel"));
        Assert.False(Active("LevelPanel"));
    }

    [Fact]
    public void WatchVideo_UnlocksOneMoreLevel()
    {
        // The stub reports a video ready and watched, so the reward runs during the click:
        // UnlockedLevel goes from 1 to 2 and Level2 loses its lock.
        Play("load Main Menu", "click MainCamera WatchVideoNow");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(0, LockAlpha("Level2"));
        // Past the last button, a video and the picker's next opening still run to their end.
        Assert.DoesNotContain("Exception", Play("pref UnlockedLevel 20", "load Main Menu",
            "click MainCamera WatchVideoNow", "load Main Menu"));
    }

    [Fact]
    public void WatchVideo_NoneReadyShowsThePopup()
    {
        // Set after the constructor's reset, so it affects only this test's click.
        AdNetworks.RewardedVideoReady = false;
        Play("load Main Menu", "click MainCamera WatchVideoNow");
        Assert.True(Active("NoVideo"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Play("click MainCamera closevideo");
        Assert.False(Active("NoVideo"));
    }

    [Fact]
    public void ShopPopup_OpensAndCloses()
    {
        Play("load Main Menu", "click MainCamera show_shop");
        Assert.True(Active("Shop"));
        Play("click MainCamera close");
        Assert.False(Active("Shop"));
    }

    [Fact]
    public void ShopPurchase_UnpaidSavesNothing_AndRestoreAsksNoStore()
    {
        Play("load Main Menu");
        // The button's name and the product asked for differ: purchase_Coin150000 asks for
        // coins50000. An unpaid answer leaves the flag at "false" and TotalEarning at 0.
        Assert.Contains("Store: bike1 asked, unpaid", Play("click GameData Bike1_Buy"));
        Assert.Contains("Store: coins50000 asked, unpaid", Play("click GameData purchase_Coin150000"));
        Assert.Equal("false", PlayerPrefs.GetString("bike1_purchase"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalEarning"));
        Assert.DoesNotContain("Store", Play("click GameData Restore"));
    }

    [Fact]
    public void ShopPurchase_PaidSavesTheFlagOrTheCoins()
    {
        Play("load Main Menu");
        // Paid is set after the load, so only these purchases are paid. The coin product
        // coins75000 goes through Purchaser's default branch: Substring(5) gives "75000", which is
        // added to 0.
        Store.Paid = true;
        Play("click GameData Bike6_Buy", "click GameData unlockAllLevels", "click GameData purchase_Coin175000");
        Assert.Equal("True", PlayerPrefs.GetString("bike6_purchase"));
        Assert.Equal("True", PlayerPrefs.GetString("UnlockAllLevels"));
        Assert.Equal(20, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(75000, PlayerPrefs.GetInt("TotalEarning"));
    }

    [Fact]
    public void GameData_StartResetsThePurchaseFlags()
    {
        // GameData's Start writes "false" over every flag, even one saved as True.
        Play("pref No_Ads True", "pref bike7_purchase True", "load Main Menu");
        Assert.Equal("false", PlayerPrefs.GetString("No_Ads"));
        Assert.Equal("false", PlayerPrefs.GetString("bike7_purchase"));
    }

    [Fact]
    public void Results_LevelSkipped()
    {
        Play("pref Level 7", "pref GameOver LevelSkipped", "load Game Over");
        Assert.True(Active("SkipLevel"));
        Assert.Equal("You Have Skipped Level : 7", Text("SkipLevelText"));
    }

    [Fact]
    public void Results_TimeUpThenCrashAlternateTheirAds()
    {
        // Time and Earning stay set for the Crash load, because prefs are cleared only between
        // tests. The two outcomes then show AppLovin and Unity Ads in turn.
        string printed = Play("pref Time 40", "pref Earning 90", "pref GameOver TimeUp", "load Game Over");
        Assert.True(Active("TimeUp"));
        Assert.Equal(" 40 Sec", Text("TimeUpTime"));
        Assert.Equal(" $ 90", Text("TimeUpEarning"));
        Assert.Contains("Ad: AppLovin", printed);
        Assert.Contains("Sound: gameOver", printed);

        printed = Play("pref GameOver Crash", "load Game Over");
        Assert.True(Active("Crash"));
        Assert.Equal(" 40 Sec", Text("CrashTime"));
        Assert.Equal(" $ 90", Text("CrashEarning"));
        Assert.Contains("Ad: Unity Ads", printed);
        Assert.Contains("Sound: gameOver", printed);
    }

    [Fact]
    public void Results_NoAdsTrueShowsNoAd()
    {
        // With No_Ads "True", neither the results screen nor its two buttons shows an ad, and the
        // counter gameoveradd is never raised from 0.
        string printed = Play("pref No_Ads True", "pref GameOver Crash", "load Game Over",
            "click GameOver RestartFunction", "click GameOver MainMenuFun");
        Assert.DoesNotContain("Ad:", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("gameoveradd"));
    }

    [Fact]
    public void Results_LevelComplete()
    {
        // TotalEarning becomes 500 + 120 = 620. Because the completed level 3 equals
        // UnlockedLevel, the next level opens and UnlockedLevel becomes 4.
        string printed = Play("pref TotalEarning 500", "pref Earning 120", "pref Time 33", "pref Level 3",
            "pref UnlockedLevel 3", "pref GameOver LevelComplete", "load Game Over");
        Assert.Equal(620, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(" 33 Sec", Text("Time"));
        Assert.Equal(" $ 120", Text("Earning"));
        Assert.Contains("Sound: levelComplete", printed);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.True(Active("LevelComplete"));
        Assert.True(Active("Next"));
        Assert.False(Active("RateUs"));
    }

    [Fact]
    public void Results_NextButtonHiddenFromLevel15_AndAReplayUnlocksNothing()
    {
        // At level 15 the Next button stays hidden. Since 15 is below UnlockedLevel 18, nothing is
        // unlocked. The second load reuses GameOver LevelComplete, still saved.
        Play("pref Level 15", "pref UnlockedLevel 18", "pref GameOver LevelComplete", "load Game Over");
        Assert.True(Active("LevelComplete"));
        Assert.False(Active("Next"));
        Assert.Equal(18, PlayerPrefs.GetInt("UnlockedLevel"));
        Play("pref Level 14", "load Game Over");
        Assert.True(Active("Next"));
    }

    [Fact]
    public void Results_RateUsPromptOnAnEvenLevelOnlyOnce()
    {
        // Level 4 is even, so the prompt appears. Loading the same results again hides it, and the
        // next test brings it back by setting RateUs to 0.
        Play("pref Level 4", "pref GameOver LevelComplete", "load Game Over");
        Assert.True(Active("RateUs"));
        Play("load Game Over");
        Assert.False(Active("RateUs"));
    }

    [Fact]
    public void ResultsButtons_RateUsYesAndNo()
    {
        // Answering no hides the prompt. Answering yes prints the store page's address through
        // OpenURL and hides it too.
        Play("pref Level 2", "pref GameOver LevelComplete", "load Game Over", "click GameOver rateusno");
        Assert.False(Active("RateUs"));
        Play("pref RateUs 0", "load Game Over");
        Assert.Contains("Open URL: http://play.google.com/store/apps/details?id=com.examplestudio.beachbike",
            Play("click GameOver Rateusyes"));
        Assert.False(Active("RateUs"));
    }

    [Fact]
    public void ResultsButtons_MainMenuAlternatesItsAds()
    {
        // The first MainMenuFun shows Unity Ads and reloads the splash scene; the second shows
        // Chartboost.
        string printed = Play("load Game Over", "click GameOver MainMenuFun");
        Assert.Contains("Ad: Unity Ads", printed);
        Assert.Contains("Scene loaded: Splash", printed);
        Assert.Contains("Ad: Chartboost", Play("load Game Over", "click GameOver MainMenuFun"));
    }

    [Fact]
    public void ResultsButtons_NextAndRestartReloadTheGame()
    {
        // NextFun raises Level from 4 to 5 and shows Loading, and two seconds are enough for Game
        // to load. Restart then keeps Level at 5 and shows the other network.
        Play("pref Vehicle 1", "pref Level 4", "load Game Over");
        Assert.Contains("Ad: Unity Ads", Play("click GameOver NextFun"));
        Assert.True(Active("Loading"));
        Assert.Contains("Scene loaded: Game", Play("wait 2"));
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));

        Play("load Game Over");
        Assert.Contains("Ad: Chartboost", Play("click GameOver RestartFunction"));
        Assert.Contains("Scene loaded: Game", Play("wait 2"));
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void FollowCamera_ClosesOnTheChosenBikeFromBehindAndAbove()
    {
        // Vehicle 2 picks Bike2, at (5, 0, 0), and five seconds lets the follow camera settle.
        Play("pref Vehicle 2", "load Game", "wait 5");
        var camera = Player.Find("MainCamera").transform;
        // Bike2 stands at (5, 0, 0) facing +x: 6 behind it is x = -1, and 1.5 above it.
        Assert.Equal(-1, camera.position.x, 2);
        Assert.Equal(1.5, camera.position.y, 2);
        Assert.Equal(0, camera.position.z, 2);
        Assert.Equal(90, camera.eulerAngles.y, 1);
        // 14.04 is atan(1.5 / 6) in degrees. Traced through LookAt from (-1, 1.5, 0) toward (5, 0,
        // 0): d = (6, -1.5, 0), so pitch is -atan2(-1.5, 6) and yaw is atan2(6, 0) = 90.
        Assert.Equal(14.04, camera.eulerAngles.x, 1);
    }

    [Fact]
    public void Interstitial_EveryThirdCallShowsOne()
    {
        Play("pref Vehicle 1", "load Game");
        // AdsToShow 3: calls one and two show nothing, the third shows Chartboost, and the fourth
        // starts the count again.
        Assert.DoesNotContain("Ad:", Play("click Ads playads", "click Ads playads"));
        Assert.Contains("Ad: Chartboost", Play("click Ads playads"));
        Assert.DoesNotContain("Ad:", Play("click Ads playads"));
    }
}
