/*
 * Each test feeds typed lines to the example's Main, captures what it printed, and checks the ads,
 * opened addresses and per-line state lines in that output. Play supplies the lines as console
 * input and collects console output, and State picks out the k-th state line. The scene left
 * loaded after a run can still be reached, and one test uses that to call a script and run frames
 * by hand. Timer and count values in the expected lines follow from the one second of frames that
 * runs after every typed line.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// This goes from the menu through mode select and level select into level 1, so after it,
    /// states 1, 2 and 3 are scenes 1, 2 and 3.
    /// </summary>
    private const string Level1 = "PlayButton; levelselection; ButtonClicked 1; ";
    /// <summary>
    /// Goes to level select and back, which adds one main menu visit per use.
    /// </summary>
    private const string Visit = "PlayButton; levelselection; BackButton; ";
    private const string Ad4 = "ConsoliAds ShowInterstitial 4";

    // Runs the example from fresh PlayerPrefs and scene 0 on the lines split at ';'; gives what it printed.
    private static string[] Play(string lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Each "; " becomes a line break, and Main reads until this reader runs out.
        Console.SetIn(new StringReader(lines.Replace("; ", "\n")));
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    // The state line printed after typed line k; 0 is the one after scene 0 loads.
    private static string State(string[] output, int k)
    {
        return output.Where(l => l.StartsWith("scene ")).ElementAt(k);
    }

    [Fact]
    public void MainMenuShowsAdsKeepsScreenAwakeAndPlayOpensModeSelect()
    {
        // The value is reset first because Screen.sleepTimeout outlives earlier runs, so the later
        // assertion shows that the main menu set it.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        string[] output = Play("PlayButton");
        // Both ad calls come before the first state line, so they run while scene 0 starts.
        Assert.Equal(new[] { "ConsoliAds ShowBanner 0", "ConsoliAds ShowInterstitial 0" }, output.Take(2));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("scene 0 | timeScale 1 | Level 0 SelectedLevel 0 RateUs 1 | MainMenu", State(output, 0));
        Assert.StartsWith("scene 1 ", State(output, 1));
    }

    [Fact]
    public void RateNowOpensTheStoreAndClosesTheDialog()
    {
        // State 1 shows the dialog opened by RateUsClick. Ratenow then opens the store address,
        // closes the dialog and puts the count at 4.
        string[] output = Play("RateUsClick; Ratenow");
        Assert.EndsWith("RateUs 1 | MainMenu, RateUsDialog", State(output, 1));
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), output);
        Assert.EndsWith("RateUs 4 | MainMenu", State(output, 2));
    }

    [Fact]
    public void RateUsCountOpensTheDialogOnTheThirdVisitUntilRatedOrNever()
    {
        string later = Visit + Visit + Visit;
        string[] output = Play(Visit + Visit + "RateLater; " + later + "NeverRate; " + later + "RateUsClick; Ratenow; " + later);
        // Keeps only the main menu lines and cuts each to its count plus any dialog, so "RateUs 3
        // | MainMenu, RateUsDialog" becomes "3, RateUsDialog".
        var menus = output.Where(l => l.StartsWith("scene 0 ")).Select(l => l.Substring(l.IndexOf("RateUs ") + 7).Replace(" | MainMenu", ""));
        // Each visit adds one, and the third shows the dialog. RateLater gives 0 and the cycle
        // repeats. NeverRate gives 4, and visits then climb to 7 with no dialog. RateUsClick still
        // opens it, and Ratenow sets the count back to 4.
        string[] counts = { "1", "2", "3, RateUsDialog", "0", "1", "2", "3, RateUsDialog", "4", "5", "6", "7", "7, RateUsDialog", "4", "5", "6", "7" };
        Assert.Equal(counts, menus);
    }

    [Fact]
    public void MoreFunOpensTheStore()
    {
        Assert.Contains("OpenURL " + ConsoliAds.Instance.MoreFunURL(), Play("Morefun"));
    }

    [Fact]
    public void ModeSelectOpensLevelSelectOrFillsTheLoadingBarForEndless()
    {
        Assert.StartsWith("scene 2 ", State(Play("PlayButton; levelselection"), 2));
        // Uses the scene this run leaves loaded: Endlessmode is called by hand, and after three
        // frames the bar reads full.
        Play("PlayButton");
        GameObject.Find("moodmanager").GetComponent<moodmanager>().Endlessmode();
        for (int frame = 0; frame < 3; frame++)
        {
            Time.RunFrame(1f / 64);
        }
        Assert.Equal(1, GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount);
        // Through typed lines the same tap reaches scene 4 within its one second, with
        // SelectedLevel at 1.
        Assert.StartsWith("scene 4 | timeScale 1 | Level 0 SelectedLevel 1 ", State(Play("PlayButton; Endlessmode"), 2));
    }

    [Fact]
    public void LevelSelectPlaysOnlyUnlockedLevels()
    {
        // Lock1 is already gone in state 2, so only level 1 is open. ButtonClicked 2 is blocked
        // and leaves state 3 equal to state 2, while ButtonClicked 1 shows ad 1 and opens scene 3.
        string[] output = Play("PlayButton; levelselection; ButtonClicked 2; ButtonClicked 1");
        Assert.Contains("ConsoliAds ShowInterstitial 1", output);
        Assert.EndsWith("Level 1 SelectedLevel 0 RateUs 1 | LevelManager, Lock2, Lock3, Lock4, Lock5, Lock6, Lock7, Lock8, Lock9, Lock10", State(output, 2));
        Assert.Contains("Lock2 covers level button 2: nothing happens", output);
        Assert.Equal(State(output, 2), State(output, 3));
        Assert.StartsWith("scene 3 | timeScale 1 | Level 1 SelectedLevel 1 ", State(output, 4));
    }

    [Fact]
    public void TimedLevelStartsAtItsGoalAndEndsWhenTimeRunsOut()
    {
        // Starting from 03 : 19 in state 3, "wait 198" plus its following second is 199 seconds,
        // which reaches 00 : 00. The next second ends the run with time stopped.
        string[] output = Play(Level1 + "wait 198; wait 1");
        Assert.Contains("ConsoliAds HideBanner", output);
        Assert.EndsWith("| GameManager, PlayerCar, Goal, TimeText \"03 : 19\", FallingObject, changeCamera, MainCamera | PlayerCar (8.60, -69.83, 190.00) (0.00, -83.00, 0.00)", State(output, 3));
        Assert.Contains("| GameManager, PlayerCar, Goal, TimeText \"00 : 00\"", State(output, 4));
        Assert.StartsWith("scene 3 | timeScale 0 | Level 1 SelectedLevel 1 RateUs 1 | GameManager, GameOverDialoug, ", State(output, 5));
        // The ad is the line just before the last state line.
        Assert.Equal(Ad4, output[^2]);
    }

    [Fact]
    public void TimerTextHasLeadingZerosForMinutesAndSeconds()
    {
        // Between states 4 and 5, 179 + 1 = 180 seconds pass, so 03 : 08 drops to 00 : 08 and both
        // parts keep two digits.
        string[] output = Play(Level1 + "wait 10; wait 179");
        Assert.Contains("TimeText \"03 : 08\"", State(output, 4));
        Assert.Contains("TimeText \"00 : 08\"", State(output, 5));
    }

    [Fact]
    public void WinRaisesLevelAndNextLevelPlaysTheNextOne()
    {
        // State 4 follows the win, state 5 follows NextLevel at level 2's start position, and
        // state 6 is back in the menu.
        string[] output = Play(Level1 + "enter Goal; NextLevel; MenuButton");
        Assert.Contains("ConsoliAds ShowInterstitial 3", output);
        Assert.StartsWith("scene 3 | timeScale 0 | Level 2 SelectedLevel 1 RateUs 1 | GameManager, GameWinDialoug, ", State(output, 4));
        Assert.EndsWith("Level 2 SelectedLevel 2 RateUs 1 | GameManager, PlayerCar, Goal, TimeText \"03 : 19\", FallingObject, changeCamera, MainCamera | PlayerCar (155.10, -70.00, 283.48) (0.00, -83.00, 0.00)", State(output, 5));
        Assert.StartsWith("scene 0 | timeScale 1 ", State(output, 6));
    }

    [Fact]
    public void WinningALowerLevelNeverLowersLevel()
    {
        // State 6 follows the win of level 2, which sets Level to 3. State 11 follows winning
        // level 1 again, and Level stays 3.
        string[] output = Play(Level1 + "enter Goal; NextLevel; enter Goal; MenuButton; " + Level1 + "enter Goal");
        Assert.Contains("Level 3 SelectedLevel 2 ", State(output, 6));
        Assert.Contains("Level 3 SelectedLevel 1 ", State(output, 11));
    }

    [Fact]
    public void CrashEndsTheRunWithOneAdAndRestartPlaysTheLevelAgain()
    {
        // The second crash adds no second ad. Restart gives a state line equal to state 3, the
        // level's first one.
        string[] output = Play(Level1 + "enter FallingObject; enter FallingObject; RestartButton");
        Assert.StartsWith("scene 3 | timeScale 0 | Level 1 SelectedLevel 1 RateUs 1 | GameManager, GameOverDialoug, ", State(output, 5));
        Assert.Single(output, Ad4);
        Assert.Equal(State(output, 3), State(output, 6));
    }

    [Fact]
    public void OneAdWhenACrashFollowsTheTimeRunningOut()
    {
        // Time runs out by state 4, and the crash after it keeps the game-over dialog without
        // another ad.
        string[] output = Play(Level1 + "wait 199; enter FallingObject");
        Assert.Contains("GameOverDialoug", State(output, 5));
        Assert.Single(output, Ad4);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRunsItInBothScenes()
    {
        string[] output = Play(Level1 + "GamePause; Resume");
        Assert.Contains("ConsoliAds ShowInterstitial 2", output);
        // The paused second has a time scale of 0, so the timer still reads 03 : 19. It only drops
        // to 03 : 18 after the resumed second.
        Assert.Contains("| timeScale 0 | Level 1 SelectedLevel 1 RateUs 1 | GameManager, GamePauseDialoug, PlayerCar, Goal, TimeText \"03 : 19\"", State(output, 4));
        Assert.Contains("| timeScale 1 | Level 1 SelectedLevel 1 RateUs 1 | GameManager, PlayerCar, Goal, TimeText \"03 : 18\"", State(output, 5));
        output = Play("PlayButton; Endlessmode; GamePause; Resume");
        Assert.StartsWith("scene 4 | timeScale 0 | Level 0 SelectedLevel 1 RateUs 1 | GameManager1, GamePauseDialoug, ", State(output, 3));
        Assert.StartsWith("scene 4 | timeScale 1 | Level 0 SelectedLevel 1 RateUs 1 | GameManager1, PlayerCar, ", State(output, 4));
    }

    [Fact]
    public void EndlessRunStartsAtLevel1sStartWithoutTimerOrGoal()
    {
        string[] output = Play("PlayButton; Endlessmode; enter FallingObject; RestartButton; MenuButton");
        // The car starts where level 1 puts it, and neither TimeText nor a Goal is listed.
        Assert.Equal("scene 4 | timeScale 1 | Level 0 SelectedLevel 1 RateUs 1 | GameManager1, PlayerCar, FallingObject, changeCamera, MainCamera | PlayerCar (8.60, -69.83, 190.00) (0.00, -83.00, 0.00)", State(output, 2));
        Assert.StartsWith("scene 4 | timeScale 0 | Level 0 SelectedLevel 1 RateUs 1 | GameManager1, GameOverDialoug, ", State(output, 3));
        Assert.Single(output, Ad4);
        // Restart rebuilds the same start, so state 4 equals state 2.
        Assert.Equal(State(output, 2), State(output, 4));
        Assert.StartsWith("scene 0 | timeScale 1 ", State(output, 5));
    }

    [Fact]
    public void ChangeCameraSwitchesBetweenTheTwoCameras()
    {
        string[] output = Play("PlayButton; Endlessmode; ChangeCameraFun; ChangeCameraFun");
        // Each tap swaps the active camera, which shows as the camera listed after changeCamera.
        Assert.Contains("changeCamera, DriverCamera |", State(output, 3));
        Assert.Contains("changeCamera, MainCamera |", State(output, 4));
    }

    [Fact]
    public void NextLevelAfterTheTenthPlaysTheTenthAgainAndNoLockIsLeft()
    {
        // Each win-and-NextLevel pair adds two state lines, filling states 4 to 23.
        string wins = string.Concat(Enumerable.Repeat("enter Goal; NextLevel; ", 10));
        string[] output = Play(Level1 + wins + "MenuButton; PlayButton; levelselection; ButtonClicked 10");
        // State 23 follows the tenth NextLevel: Level is 11 and level 10 plays again.
        Assert.EndsWith("Level 11 SelectedLevel 10 RateUs 1 | GameManager, PlayerCar, Goal, TimeText \"03 : 19\", FallingObject, changeCamera, MainCamera | PlayerCar (115.20, -69.00, 385.80) (0.00, -88.80, 0.00)", State(output, 23));
        // State 26 is level select on the second menu visit (RateUs 2), with no lock image listed.
        Assert.EndsWith("Level 11 SelectedLevel 10 RateUs 2 | LevelManager", State(output, 26));
        Assert.Contains("Level 11 SelectedLevel 10 RateUs 2 | GameManager, PlayerCar, Goal, ", State(output, 27));
    }
}
