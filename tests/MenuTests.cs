// The splash and the menu, then the rules they rest on.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the splash scene and the car and track menu by issuing text commands (click, wait, swipe,
/// key) and then reading shown objects, labels, x positions, stored PlayerPrefs and console lines.
/// Every test starts from the state the Game constructor leaves: host reset, sound, steering and
/// skid-mark flags on, rewarded video available, and the menu already launched once. Balances are
/// set with Coins, which stores the value and relaunches the menu so that it reads it. The
/// assertions fix the prices at 8000 for car 2 and 5000 for track 1, and a rewarded video at 5000
/// coins.
/// </summary>
public class MenuTests : Game
{
    [Fact]
    public void LaunchShowsTheLoadingBarThenOpensTheMenuWithTheFreeCarsAndTrack()
    {
        // The constructor has already opened the menu, so the host is reset again and the splash
        // is loaded directly; this lets the test watch the splash's loading step from its start.
        Host.Reset();
        Host.Load(Scenes.splash);
        Host.Run(0.05f);
        Assert.True(Shown("LoadingDailog"));
        // After 0.05 s the bar has to be part-filled, between 0.2 and 0.9. A further 0.1 s has to
        // be enough for the menu scene to replace the splash.
        Assert.InRange(O("loadingBar").GetComponent<Image>().fillAmount, 0.2f, 0.9f);
        Host.Run(0.1f);
        Assert.Equal("selectionScene", Host.scene);
        // Fresh stored state unlocks exactly cars 0 and 1 and track 0. Car 2 stays at 0, and the
        // later purchase tests rely on it being the first locked car.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("UnlockedCar_0"), PlayerPrefs.GetInt("UnlockedCar_1"), PlayerPrefs.GetInt("UnlockedTrack_0") });
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedCar_2"));
    }

    [Fact]
    public void MenuShowsStoredCoinsStatsAndSettingsAndKeepsMoving()
    {
        // The constructor set these three flags to true. Clearing them before Coins relaunches the
        // menu checks that the menu reads them on start: the volume becomes 0 and the steering
        // button shows the sensor sprite.
        GameManager.volumeFlag = GameManager.isSteeringModeControlling = GameManager.isSkidmarksActive = false;
        Coins(1234);
        Assert.Equal("1234", Label("totalAchievedCoins"));
        Assert.Equal(0.5f, O("topSpeed").GetComponent<Image>().fillAmount);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("carControlUsingSensor", O("controllerBtn").GetComponent<Image>().sprite.name);
        Assert.Contains("analytics: Start Main Menu", Printed);
        // Both angles are sampled before the 0.25 s wait. The expected changes of 9 and 18 degrees
        // mean that the car turns about 36 degrees per second and the free-coins icon about 72.
        float spin = O("car0").transform.rotation.eulerAngles.y, icon = O("freeCoinsIcon").transform.rotation.eulerAngles.z;
        Do("click settingsBtn", "wait 0.25");
        Assert.Equal(-41, X("musicToggleBtn"));
        Assert.Equal(-52, X("skidMarkController"));
        // A scale other than 1 shows that the free-coins button's scale tween is running.
        Assert.NotEqual(1, O("freeCoinsBtn").transform.localScale.x);
        Assert.Equal(icon + 18, O("freeCoinsIcon").transform.rotation.eulerAngles.z, 1);
        Assert.Equal(spin + 9, O("car0").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void BrowsingCarsShowsPriceAndBuyForLockedCarsAndSelectForUnlockedOnes()
    {
        // Each carousel step gets 1 s for its slide to finish before positions are read. The shown
        // car ends at x 0.4, and the car it replaced ends at -11.
        Do("click nextBtn", "wait 1");
        Assert.Equal(0.4f, X("car1"), 2);
        Assert.Equal(-11, X("car0"), 2);
        Assert.True(Pressable("backBtn") && Pressable("next"));
        // Car 1 is unlocked, so no price dialog or buy button appears, and select ("next") stays
        // pressable.
        Assert.False(Pressable("buyBtn") || Shown("coinsDialog"));
        Do("click nextBtn", "wait 1");
        // Car 2 is locked, so its price of 8000 and the buy button appear and select is disabled.
        // Its top-speed bar also reads 0.75, against 0.5 for car 0.
        Assert.Equal("8000", Label("carCoinsText"));
        Assert.True(Pressable("buyBtn") && Shown("coinsDialog"));
        Assert.False(Pressable("next"));
        Assert.Equal(0.75f, O("topSpeed").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void CarouselEndsDisableTheirArrowAtHalfAlpha()
    {
        Assert.False(Pressable("backBtn"));
        // Three steps from car 0 reach the end, so the carousel holds four cars. The arrow at
        // either end is disabled and drawn at half alpha.
        Do("click nextBtn", "wait 1", "click nextBtn", "wait 1", "click nextBtn", "wait 1");
        Assert.False(Pressable("nextBtn"));
        Assert.Equal(0.5f, O("nextBtn").GetComponent<Image>().color.a);
        Do("click backBtn", "wait 1", "click backBtn", "wait 1", "click backBtn", "wait 1");
        Assert.Equal(0.4f, X("car0"), 2);
        Assert.False(Pressable("backBtn"));
        Assert.Equal(0.5f, O("backBtn").GetComponent<Image>().color.a);
        Assert.True(Pressable("nextBtn"));
        Do("click next");
        // Five steps reach the last track, so the track carousel holds six tracks.
        for (int i = 0; i < 5; i++) Do("click nextBtn_Tracks", "wait 1");
        Assert.False(Pressable("nextBtn_Tracks"));
        Assert.Equal(0.5f, O("nextBtn_Tracks").GetComponent<Image>().color.a);
    }

    [Fact]
    public void SwipeTurnsTheShownCarAndStopsTheSpinUntilTheFingerLifts()
    {
        float shown = O("car0").transform.rotation.eulerAngles.y, other = O("car1").transform.rotation.eulerAngles.y;
        // The finger moves 200 pixels to the left at a constant height. Over the same commands the
        // shown car turns 7.2 degrees while car 1 spins only 1.2, so the extra turn comes from the
        // swipe. The reverse swipe below brings the net change down to 2.4.
        Do("swipe 300 500 100 500");
        Assert.Contains("Swipe Left", Printed);
        Assert.Equal(shown + 7.2f, O("car0").transform.rotation.eulerAngles.y, 1);
        Assert.Equal(other + 1.2f, O("car1").transform.rotation.eulerAngles.y, 1);
        Do("swipe 100 500 300 500");
        Assert.Equal(shown + 2.4f, O("car0").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void ShortSwipeDoesNothing()
    {
        float shown = O("car0").transform.rotation.eulerAngles.y;
        // A 15-pixel move logs no swipe, and the car gets only its normal spin of 1.8 degrees.
        Do("swipe 300 500 285 500");
        Assert.DoesNotContain("Swipe", Printed);
        Assert.Equal(shown + 1.8f, O("car0").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void CustomisingSlidesThePanelsInPaintsTheCarAndCancelBringsAllBack()
    {
        // Within 0.6 s the colour panel slides in to -1952 and the customise button to -1743,
        // while the car spec dialog collapses to scale 0.
        Do("click customizeBtn", "wait 0.6");
        Assert.Equal(-1952, X("colorSelection"), 1);
        Assert.Equal(-1743, X("customizeBtn"), 1);
        Assert.Equal(0, O("carSpecificationDialog").transform.localScale.x);
        // Choosing color2 makes the first car material pure blue, with blue at 1 and red at 0.
        Do("click color2");
        Assert.Equal(1, Menu.carMaterials[0].color.b);
        Assert.Equal(0, Menu.carMaterials[0].color.r);
        // After 1.5 s, cancel has returned both panels to their menu positions of -2446 and -877
        // and regrown the spec dialog to scale 1.
        Do("click cancelBtn", "wait 1.5");
        Assert.Equal(-2446, X("colorSelection"), 1);
        Assert.Equal(-877, X("customizeBtn"), 1);
        Assert.Equal(1, O("carSpecificationDialog").transform.localScale.x, 2);
        Assert.Equal(1.3f, O("unlockAllLevelsBtn").transform.localScale.x, 2);
    }

    [Fact]
    public void BuyingACarStoresTheNewBalanceAndOffersSelect()
    {
        // 12000 less the car price of 8000 leaves 4000, which both the label and the stored value
        // must show.
        Coins(12000);
        Do("click nextBtn", "wait 1", "click nextBtn", "wait 1", "click buyBtn");
        Assert.True(Shown("carBuyConfimationDialog"));
        Do("click carYesBtn", "wait 1");
        Assert.Equal("4000", Label("totalAchievedCoins"));
        Assert.Equal(4000, PlayerPrefs.GetInt("myGameCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedCar_2"));
        Assert.False(Shown("carBuyConfimationDialog") || Pressable("buyBtn"));
        Assert.True(Pressable("next"));
        Do("click next", "click nextBtn_Tracks", "wait 1");
        Assert.Equal("4000", Label("totalAchievedCoins"));
        Do("click homeBtn");
        Assert.True(Shown("LoadingDailog"));
        // The count of 3 menu loads is made up of the constructor's launch, the launch inside
        // Coins and the home button. The menu reloaded by home must still show 4000 and offer
        // select for the bought car.
        Do("wait 0.1", "click nextBtn", "wait 1", "click nextBtn", "wait 1");
        Assert.Equal(3, Count("scene loaded: selectionScene"));
        Assert.Equal("4000", Label("totalAchievedCoins"));
        Assert.True(Pressable("next") && !Pressable("buyBtn"));
    }

    [Fact]
    public void TooFewCoinsShowTheExcuseAndNoClosesTheDialogs()
    {
        // 7999 is one coin short of the 8000 price. The excuse opens over the still-open
        // confirmation, and nothing is unlocked.
        Coins(7999);
        Do("click nextBtn", "wait 1", "click nextBtn", "wait 1", "click buyBtn", "click carYesBtn");
        Assert.True(Shown("excusedDialog") && Shown("carBuyConfimationDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedCar_2"));
        Do("click excusedOkBtn", "click carNoBtn");
        Assert.False(Shown("excusedDialog") || Shown("carBuyConfimationDialog"));
        Assert.Equal("7999", Label("totalAchievedCoins"));
    }

    [Fact]
    public void SelectingACarOpensTrackSelectionAndBackReturns()
    {
        // Selecting a car swaps the canvases and the music, shows interstitial 0 and logs the
        // analytics event.
        Do("click next");
        Assert.True(Shown("LevelSelectionCanvas"));
        Assert.False(Shown("CarSelectionCanvas") || Menu.mainMenuSound.isPlaying);
        Assert.True(Menu.trackSeelctionSound.isPlaying);
        Assert.Contains("ad: interstitial 0", Printed);
        Assert.Contains("analytics: Start Track Selection", Printed);
        Assert.Equal("Track Selection", Label("selectionText"));
        Do("click backBtn_TRACKS");
        Assert.True(Shown("CarSelectionCanvas") && Menu.mainMenuSound.isPlaying);
        Assert.Equal("Car Selection", Label("selectionText"));
    }

    [Fact]
    public void RemovedAdsShowNoInterstitials()
    {
        // With RemoveAds set to 1, no interstitial is shown, neither on car select nor on pause.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Race();
        Do("click pauseBtn");
        Assert.DoesNotContain("ad: interstitial", Printed);
    }

    [Fact]
    public void BrowsingTracksShowsLockStateAndPrice()
    {
        Do("click next", "click nextBtn_Tracks", "wait 1");
        Assert.Equal(0, X("track1"), 2);
        Assert.Equal(-150, X("track0"), 2);
        Assert.Equal("5000", Label("trackCoinsText"));
        Assert.True(Pressable("buyBtn_Tracks") && Shown("trackCoinsDialog"));
        Assert.False(Pressable("next_Tracks"));
        Do("click backBtn_Tracks", "wait 1");
        Assert.False(Pressable("buyBtn_Tracks") || Shown("trackCoinsDialog") || Pressable("backBtn_Tracks"));
        Assert.True(Pressable("next_Tracks"));
    }

    [Fact]
    public void BuyingATrackStoresTheNewBalanceOrShowsTheExcuse()
    {
        Coins(6000);
        // The buy button is read straight after the click, before the 1 s slide ends, and is not
        // pressable yet. Trying to buy track 2 with 6000 coins then shows the excuse.
        Do("click next", "click nextBtn_Tracks", "wait 1", "click nextBtn_Tracks");
        Assert.False(Pressable("buyBtn_Tracks"));
        Do("wait 1", "click buyBtn_Tracks", "click trackYesBtn");
        Assert.True(Shown("excusedDialog"));
        // The confirmation is still open after stepping back to track 1, and Yes now buys that
        // track: 6000 less 5000 leaves 1000.
        Do("click excusedOkBtn", "click backBtn_Tracks", "wait 1", "click trackYesBtn", "wait 1");
        Assert.Equal("1000", Label("totalAchievedCoins"));
        Assert.Equal(1000, PlayerPrefs.GetInt("myGameCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedTrack_1"));
        Assert.False(Shown("trackBuyConfimationDialog"));
        Assert.True(Pressable("next_Tracks"));
    }

    [Fact]
    public void MenuSettingsMuteAllAudioAndSetEffectsSkidMarksAndSteering()
    {
        Do("click settingsBtn");
        Assert.False(Pressable("freeCoinsBtn"));
        // Every setting is turned off here. After the race starts, the volume is still 0 and the
        // steering mode flag being off selects accelerometer steering.
        Do("click musicToggleBtn", "click effectsToggleBtn", "click skidMarkController", "click controllerBtn", "wait 1");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(GameManager.volumeFlag || Menu.effectsFlag || GameManager.isSkidmarksActive || GameManager.isSteeringModeControlling);
        Assert.Equal(80, X("effectsToggleBtn"), 1);
        Assert.Equal("carControlUsingSensor", O("controllerBtn").GetComponent<Image>().sprite.name);
        Do("click settingSaveBtn");
        Assert.False(Shown("settingsDialog"));
        Assert.True(Pressable("freeCoinsBtn") && Pressable("settingsBtn"));
        Race();
        Assert.Equal(0, AudioListener.volume);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        // The escape key returns to the menu. Pressing the controller button once more switches it
        // back to buttons and sets the flag.
        Do("key escape", "wait 2", "click settingsBtn", "click controllerBtn");
        Assert.Equal("carControlUsingButtons", O("controllerBtn").GetComponent<Image>().sprite.name);
        Assert.True(GameManager.isSteeringModeControlling);
    }

    [Fact]
    public void RewardedVideoPaysFiveThousandOnceAndNoVideoSaysSo()
    {
        // 1200 plus the 5000 reward gives 6200. A second request made with no video available
        // shows the not-available dialog and leaves the balance unchanged.
        Coins(1200);
        Do("click freeCoinsBtn");
        Assert.False(Pressable("settingsBtn"));
        Do("click watchVideoBtn", "click videoYesBtn", "wait 0.1");
        Assert.Equal("6200", Label("totalAchievedCoins"));
        Assert.Equal(6200, PlayerPrefs.GetInt("myGameCoins"));
        ConsoliAds.Instance.rewardedVideoAvailable = false;
        Do("click videoYesBtn", "wait 0.1");
        Assert.True(Shown("rewardedVideoNotAvailbaleDialog"));
        Assert.Equal(6200, PlayerPrefs.GetInt("myGameCoins"));
        Do("click noVideoOkBtn", "click videoNoBtn", "click freeCoinsBackBtn");
        Assert.False(Shown("freeCoinsDialog"));
        Assert.True(Pressable("settingsBtn"));
    }

    [Fact]
    public void InAppProductsAreAskedForAndAnswerUnpaid()
    {
        // Each in-app button writes one unpaid store answer, and none of them changes the car,
        // track or ad unlocks.
        Do("click unlockAllLevelsBtn", "click next", "click unlockAllTracksBtn", "click freeCoinsBtn",
            "click coinPack1", "click coinPack2", "click coinPack3", "click coinPack4", "click removeAdsBtn");
        foreach (var product in new[] { 1, 2, 3, 4, 5, 6, 0 })
            Assert.Contains("store: product " + product + " was not paid for", Printed);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedCar_2") + PlayerPrefs.GetInt("UnlockedTrack_1") + PlayerPrefs.GetInt("RemoveAds"));
    }

    [Fact]
    public void RateUsOpensTheStoreAndShareHandsTheLinkToTheShareSheet()
    {
        // Rate-us opens the store page. Share hands the same link to the share sheet, after a
        // fixed sentence.
        Do("click rateUsBtn", "click shareBtn");
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.driftcar", Printed);
        Assert.Contains("share: Please see the attached link: https://play.google.com/store/apps/details?id=com.example.driftcar", Printed);
    }

    [Fact]
    public void BackKeyOpensTheExitDialogOnceNoReArmsItAndYesQuits()
    {
        // A second escape does not close the dialog, and escapeFlag ends up false. After No, one
        // escape opens the dialog again, and Yes sets Host.quit.
        Do("key escape", "key escape");
        Assert.True(Shown("exitDialog"));
        Assert.False(Menu.escapeFlag);
        Do("click exitNoBtn");
        Assert.False(Shown("exitDialog"));
        Do("key escape", "click exitYesBtn");
        Assert.True(Host.quit);
    }
}
