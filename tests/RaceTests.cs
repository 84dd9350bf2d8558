// From the menu into a track, then the race's rules.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives races started from the menu through Race and checks the countdown, clock, pause, drift
/// and edge scoring, checkpoints, wrong-way handling, lap finish, speed buttons and the settings
/// reached from pause. The default race uses car 0 on track 0, whose scene is Track_1. Checkpoints
/// and walls are simulated with trigger commands that name a car collider and a scene object. Drift
/// and checkpoint state is read from DriftTimeCalculations.instance.
/// </summary>
public class RaceTests : Game
{
    static DriftTimeCalculations Drift => DriftTimeCalculations.instance;
    /// <summary>
    /// Each crossing is the car's direction collider leaving the checkpoint trigger, followed by
    /// 0.1 s for the scripts to react.
    /// </summary>
    static void Cross(params int[] checkpoints)
    {
        foreach (var n in checkpoints) Do("trigger exit carDirection checkpoint" + n, "wait 0.1");
    }

    [Fact]
    public void StartingTheRaceShowsTheLoadingBarAndOpensTheChosenTrack()
    {
        Coins(5000);
        // 5000 coins buy track 1 exactly. Selecting it shows interstitial 1, and after a further
        // 0.1 s the track's scene, Track_2 (Desert), replaces the loading bar.
        Do("click next", "click nextBtn_Tracks", "wait 1", "click buyBtn_Tracks", "click trackYesBtn", "wait 1", "click next_Tracks", "wait 0.05");
        Assert.Contains("ad: interstitial 1", Printed);
        Assert.True(Shown("LoadingDailog"));
        Assert.InRange(O("loadingBar").GetComponent<Image>().fillAmount, 0.2f, 0.9f);
        Do("wait 0.1");
        Assert.Equal("Track_2 (Desert)", Host.scene);
    }

    [Fact]
    public void RaceStartsWithTheChosenCarThenCountsDownToTheHudAndTheClockTicks()
    {
        Coins(700);
        Do("click nextBtn", "wait 1");
        // Car 1 was chosen in the menu, so it alone is shown and followed by the camera. Both coin
        // labels show the stored 700.
        Race(countdown: false);
        Assert.True(Shown("car1"));
        Assert.False(Shown("car0"));
        Assert.Same(O("car1").transform, O("RCC_Camera").GetComponent<RCC_Camera>().playerCar);
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering && !RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal("700", Label("totalAchievedCoins"));
        Assert.Equal("700", Label("totalAchievedCoins_Pause"));
        Do("wait 0.5");
        // At 0.5 s the starting sound, the first particles and the first countdown number are on.
        // The second particles stay off until go.
        Assert.True(CarControllingScript.instance.startingSound.isPlaying && CarControllingScript.instance.particles_1.isPlaying && Shown("thirdText"));
        Assert.False(CarControllingScript.instance.particles_2.isPlaying);
        Do("wait 1");
        Assert.True(Shown("secondText") && !Shown("thirdText"));
        Do("wait 1");
        Assert.True(Shown("firstText") && !Shown("secondText"));
        Do("wait 1");
        // At go, the main HUD canvas is still hidden. It appears 1.2 s later, once the countdown
        // camera and dialog are gone and the RCC canvas is in overlay mode.
        Assert.True(Shown("goText") && !Shown("firstText") && !Shown("mainCanvas"));
        Assert.True(CarControllingScript.instance.particles_2.isPlaying);
        Do("wait 1.2");
        Assert.True(Shown("mainCanvas"));
        Assert.False(Shown("countdownCamera") || Shown("gameStartingDialog"));
        Assert.Equal(RenderMode.ScreenSpaceOverlay, O("RCC_Canvas").GetComponent<Canvas>().renderMode);
        int seconds = int.Parse(Label("secondsText"));
        Do("wait 2");
        Assert.Equal(seconds + 2, int.Parse(Label("secondsText")));
    }

    [Fact]
    public void ClockRollsSecondsIntoMinutesAndMinutesIntoHours()
    {
        Race();
        // The clock continues from whatever its labels hold, so setting seconds and minutes to 59
        // and waiting 1 s rolls them over to 1 hour 0 minutes.
        O("secondsText").GetComponent<Text>().text = O("minutesText").GetComponent<Text>().text = "59";
        Do("wait 1");
        Assert.Equal(new[] { "1", "0" }, new[] { Label("hoursText"), Label("minutesText") });
        O("secondsText").GetComponent<Text>().text = "59";
        Do("wait 1");
        // A second rollover of the seconds adds one minute, giving 1:1, and leaves the seconds at
        // 0 or 1.
        Assert.Equal(new[] { "1", "1" }, new[] { Label("hoursText"), Label("minutesText") });
        Assert.InRange(int.Parse(Label("secondsText")), 0, 1);
    }

    [Fact]
    public void PauseStopsTimeResumeRestartAndHomeWork()
    {
        Race();
        string seconds = Label("secondsText");
        // Pause stops both scaled time and audio, so after 2 s the clock label is unchanged. The
        // pause canvas moves to sorting order 5 and back to 0 on resume.
        Do("click pauseBtn", "wait 2");
        Assert.Equal(new[] { 0f, 0f }, new[] { AudioListener.volume, Time.timeScale });
        Assert.True(Shown("pauseDialog"));
        Assert.Equal(5, O("pauseDialog").GetComponent<Canvas>().sortingOrder);
        Assert.Contains("ad: interstitial 2", Printed);
        Assert.Equal(seconds, Label("secondsText"));
        Do("click resumeBtn");
        Assert.Equal(new[] { 1f, 1f }, new[] { AudioListener.volume, Time.timeScale });
        Assert.False(Shown("pauseDialog"));
        Assert.Equal(0, O("pauseDialog").GetComponent<Canvas>().sortingOrder);
        // Restart loads Track_1 for a second time and sets time back to scale 1. Home from pause
        // returns to the menu.
        Do("click pauseBtn", "click restartBtn", "wait 0.1");
        Assert.Equal(2, Count("scene loaded: Track_1"));
        Assert.Equal(1, Time.timeScale);
        Do("click pauseBtn", "click homeBtn", "wait 0.1");
        Assert.Equal("selectionScene", Host.scene);
    }

    [Fact]
    public void PauseHoldsTheCountdown()
    {
        Race(countdown: false);
        // With time stopped, 6 s of waiting leave the countdown on its first number. After resume,
        // 4.5 s completes it.
        Do("click pauseBtn", "wait 6");
        Assert.True(Shown("thirdText"));
        Assert.False(Shown("mainCanvas"));
        Do("click resumeBtn", "wait 4.5");
        Assert.True(Shown("mainCanvas"));
    }

    [Fact]
    public void SkiddingScoresDriftPointsPraisesAt300AndAddsThemWhenTheSkidEnds()
    {
        Race();
        // After 2.5 s of skidding the driver has earned +300 points and the GREAT! praise, and the
        // points are added to the total when the skid ends. The lap test's 120 points for 1 s of
        // skidding matches the same 120 points per second.
        Do("skid on", "wait 2.5");
        Assert.True(Shown("driftObject"));
        Assert.Equal("+300", Label("driftText"));
        Assert.Equal("GREAT!", Label("rewardedText"));
        Do("skid off", "wait 0.1");
        Assert.Equal("300", Label("totalAchievedDriftPoints"));
        Assert.False(Shown("driftObject"));
    }

    [Fact]
    public void DriftPraisesSuperbAt600AndAgainstTheWallTurnsRedAndSubtracts()
    {
        Race();
        Do("skid on", "wait 5");
        Assert.Equal("SUPERB!", Label("rewardedText"));
        // The expected green is written with 255 components, so it matches only if the scene
        // assigns exactly that value.
        Assert.Equal(new Color(0, 255, 0, 255), O("driftText").GetComponent<Text>().color);
        // While the wall sensor is inside the boundary, the drift text turns red, and the total
        // committed at the end of the skid is -660.
        Do("trigger enter wallSensor boundary", "wait 0.5");
        Assert.Equal(Color.red, O("driftText").GetComponent<Text>().color);
        Do("skid off", "wait 0.1");
        Assert.Equal("-660", Label("totalAchievedDriftPoints"));
    }

    [Fact]
    public void EdgePointsCountWhileSkiddingInsideTheBoundariesAndTheWallFlagFollowsItsCollider()
    {
        Race();
        // One second of skidding with the car body inside the boundary gives +60 edge points.
        // Leaving the boundary commits them and hides the dialog.
        Do("trigger enter carBody boundary", "skid on", "wait 1");
        Assert.True(Shown("edgePointsDialog"));
        Assert.Equal("+60", Label("edgePointsText"));
        Do("trigger exit carBody boundary", "wait 0.1");
        Assert.Equal("60", Label("totalAchievedEdgePoints"));
        Assert.False(Shown("edgePointsDialog"));
        // The wall flag follows the wall sensor's enter and exit directly.
        Do("trigger enter wallSensor boundary");
        Assert.True(Drift.wallColliderFlag);
        Do("trigger exit wallSensor boundary");
        Assert.False(Drift.wallColliderFlag);
    }

    [Fact]
    public void CheckpointsAreCountedAndRetaggedAndDrivingBackShowsWrongWay()
    {
        Race();
        Cross(1);
        Assert.Equal(1, Drift.totalCrossedCheckPoints);
        Assert.Equal("wrongWayCollider", O("checkpoint1").tag);
        // Crossing checkpoint 1 a second time counts as going back. It shows the wrong-way text
        // and moves the wrongWayCollider tag on to checkpoint 2, and a third crossing hides the
        // text again.
        Cross(1);
        Assert.True(O("wrongWayText").GetComponent<Text>().enabled);
        Assert.Equal("rightWay", O("checkpoint1").tag);
        Assert.Equal("wrongWayCollider", O("checkpoint2").tag);
        Cross(1);
        Assert.False(O("wrongWayText").GetComponent<Text>().enabled);
        // Each exit from Decision Collider flips isWrongWay, and checkpoint 3's tag changes along
        // with it.
        Do("trigger exit carDirection Decision Collider", "wait 0.1");
        Assert.True(Drift.isWrongWay);
        Assert.Equal("goingWrongWay", O("checkpoint3").tag);
        Do("trigger exit carDirection Decision Collider", "wait 0.1");
        Assert.False(Drift.isWrongWay);
        Assert.Equal("notWrongWay", O("checkpoint3").tag);
    }

    [Fact]
    public void WrongWayWarnsFromTheCarsTravel()
    {
        Race();
        // The car is moved +10 on x and then +10 on z, with 1.5 s after each move, and the label
        // stays empty. A further +x move brings up the warning.
        Do("wait 0.75", "move car0 10 0 0", "wait 1.5", "move car0 0 0 10", "wait 1.5");
        Assert.Equal("", Label("wrongWayLabel"));
        Do("move car0 10 0 0", "wait 1.5");
        Assert.Equal("WRONG WAY!!", Label("wrongWayLabel"));
    }

    [Fact]
    public void FinishingTheLapShowsAndStoresTheResult()
    {
        Coins(1000);
        Race();
        Do("skid on", "wait 1", "skid off");
        // All four checkpoints are crossed before the finish line. The 1.1 s wait lets the
        // completed dialog appear.
        Cross(1, 2, 3, 4);
        Do("trigger exit carDirection finishLine", "wait 1.1");
        Assert.Equal("1", Label("lapNumberText"));
        Assert.True(Shown("levelCompletedDialog"));
        Assert.Equal("Classic", Label("trackName"));
        Assert.Equal("120", Label("totalScores"));
        // The drift coins must fall between 200 and 299. The coins earned must equal edge coins
        // plus drift coins and are added to the 1000 stored before the race.
        int drift = int.Parse(Label("totalDriftCoins")), earned = int.Parse(Label("totalCoinsEarned"));
        Assert.InRange(drift, 200, 299);
        Assert.Equal(int.Parse(Label("totaledgeCoins")) + drift, earned);
        Assert.Equal(1000 + earned, PlayerPrefs.GetInt("myGameCoins"));
        Assert.Equal((1000 + earned).ToString(), Label("totalAchievedCoins_Pause"));
        Assert.Contains("analytics: Complete Classic Track Completed!", Printed);
        Assert.Contains("ad: interstitial 3", Printed);
        // 126 is RigidbodyConstraints.FreezeAll, so every position and rotation axis of the car is
        // locked at the finish.
        Assert.Equal((RigidbodyConstraints)126, O("car0").GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void NoFinishWithTooFewCheckpointsOrWhileGoingTheWrongWay()
    {
        Race();
        // With only 3 checkpoints crossed, the finish is refused with the wrong-way message. After
        // checkpoint 4, flipping isWrongWay on refuses the finish once more, so the message
        // appears twice and the lap stays at 0.
        Cross(1, 2, 3);
        Do("trigger exit carDirection finishLine", "wait 0.1");
        Cross(4);
        Do("trigger exit carDirection Decision Collider", "wait 0.1", "trigger exit carDirection finishLine", "wait 1.1");
        Assert.Equal(2, Count("Sorry, you are going wrong way..."));
        Assert.Equal("0", Label("lapNumberText"));
        Assert.False(Shown("levelCompletedDialog"));
    }

    [Fact]
    public void ReverseRestoresTheStartSpeedAndAccelerationRaisesItTwoSecondsLater()
    {
        Race();
        // The maximum speed is still 120 at 1.9 s after pressing accelerate, and the speed label
        // reads 180 by 2.1 s. Holding reverse puts 120 back and sets the reverse, left and right
        // flags, and releasing it clears all three.
        Do("click accelerationBtn", "wait 1.9");
        Assert.Equal(120, RCC_CarControllerV3.instance.maxspeed);
        Do("wait 0.2");
        Assert.Equal("180", Label("carSpeedText"));
        Do("down reverseBtn");
        Assert.Equal(120, RCC_CarControllerV3.instance.maxspeed);
        Assert.True(GameManager.Instance.reverseBtnFlag && GameManager.Instance.leftBtnFlag && GameManager.Instance.rightBtnFlag);
        Do("up reverseBtn");
        Assert.False(GameManager.Instance.reverseBtnFlag || GameManager.Instance.leftBtnFlag || GameManager.Instance.rightBtnFlag);
    }

    [Fact]
    public void RaceSettingsFreeCoinsRateUsAndMoreGames()
    {
        Coins(100);
        // The video watched in the menu takes 100 to 5100. The second video, watched from pause,
        // brings the total to 10100, shown on both coin labels.
        Do("click freeCoinsBtn", "click watchVideoBtn", "click videoYesBtn", "wait 0.1", "click videoNoBtn", "click freeCoinsBackBtn");
        Race();
        Do("click pauseBtn", "click settingsBtn");
        Assert.False(Pressable("freeCoinsBtn_pause"));
        Do("click musicToggleBtn", "click skidMarksToggleBtn", "click controllerBtn", "click settingSaveBtn");
        Assert.False(Shown("settingsDialog") || GameManager.volumeFlag || GameManager.isSkidmarksActive || GameManager.isSteeringModeControlling);
        Assert.Equal(0, AudioListener.volume);
        Do("click freeCoinsBtn_pause", "click watchVideoBtn", "click videoYesBtn", "wait 0.1");
        Assert.Equal(10100, PlayerPrefs.GetInt("myGameCoins"));
        Assert.Equal(new[] { "10100", "10100" }, new[] { Label("totalAchievedCoins"), Label("totalAchievedCoins_Pause") });
        Do("click videoNoBtn", "click freeCoinsBackBtn", "click rateUsBtn", "click moreGamesBtn");
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.driftcar", Printed);
        Assert.Contains("open URL: https://play.google.com/store/search?q=example%20studio&hl=en", Printed);
        // Going home from the race keeps the muted volume, and the menu's music flag stays off.
        Do("click homeBtn", "wait 0.1");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Menu.musicFlag);
    }

    [Fact]
    public void BackKeyLoadsThePreviousSceneOnce()
    {
        Race();
        Do("key escape");
        Assert.Equal("selectionScene", Host.scene);
        Do("load swipeScene", "wait 0.1", "key escape");
        Assert.Equal("selectionScene", Host.scene);
        // The 3 menu loads come from the constructor and the two escape presses, so each press
        // loads the menu only once.
        Assert.Equal(3, Count("scene loaded: selectionScene"));
    }
}
