// The splash scene and the car and track selection menu, built as the scenes would set them up.
using System.Collections.Generic;
using UnityEngine;
using static Ui;

public static partial class Scenes
{
    /// <summary>
    /// Scene names of the six track scenes. Register maps each one to the Track builder, and Track
    /// hands this same list to the race logic. Menu builds one track entry per name and reads
    /// trackNames at the same index, so trackNames must be at least as long as this list.
    /// </summary>
    public static readonly List<string> tracks = new List<string>
        { "Track_1", "Track_2 (Desert)", "Track_3 (Downtown)", "Track_4 (Industrial Track)", "Track_5 (Asphalt)", "Track_6 (Roller)" };
    /// <summary>
    /// Number of cars built both in the menu showroom and in each track scene. The per-car lists
    /// filled in Menu (coins, the four stat lists) hold four entries each, so they must grow with
    /// this count.
    /// </summary>
    public const int cars = 4;

    /// <summary>
    /// Builds the splash scene, which Launch loads first. The preferences component and the splash
    /// script share the Splash object, and the script is handed its loading dialog and bar through
    /// the fields set here.
    /// </summary>
    static void Splash()
    {
        var splash = Obj("Splash");
        splash.AddComponent<PlayerPreferences>();
        var s = splash.AddComponent<SplashSceneScript>();
        s.LoadingDailog = Dialog("LoadingDailog", Obj("SplashCanvas"));
        s.loadingBar = Bar("loadingBar", s.LoadingDailog);
    }

    static void Menu()
    {
        // Load runs this builder with Host.building set, so AddComponent does not wake the script
        // yet. Every field assigned below is therefore in place before its Awake runs, once the
        // whole scene is built.
        var m = Obj("MenuManager").AddComponent<selectionSceneScript>();
        m.clickSound = Add<AudioSource>("clickSound");
        m.mainMenuSound = Add<AudioSource>("mainMenuSound");
        // The music starts during the build, so it is already playing on the scene's first frame
        // and Show reports it as playing.
        m.mainMenuSound.Play();
        m.trackSeelctionSound = Add<AudioSource>("trackSeelctionSound");
        m.skyBoxes = new List<Material>();
        m.myCars = new List<GameObject>();
        m.carMaterials = new List<Material>();
        var showroom = Obj("Cars");
        for (int i = 0; i < cars; i++)
        {
            // Index i of myCars matches index i of carMaterials. Show relies on that pairing to
            // print each showroom car's paint.
            m.myCars.Add(Obj("car" + i, showroom, true, i == 0 ? 0.4f : 11));
            m.carMaterials.Add(new Material { name = "carPaint" + i });
        }
        // The per-car lists here are indexed like myCars. For example, car 2 has 8000 in carCoins,
        // 0.75 top speed and 0.7 acceleration, while cars 0 and 1 have 0 coins.
        m.carCoins = new List<int> { 0, 0, 8000, 15000 };
        m.topSpeedList = new List<float> { 0.5f, 0.6f, 0.75f, 0.9f };
        m.accelerationList = new List<float> { 0.4f, 0.55f, 0.7f, 0.85f };
        m.driftList = new List<float> { 0.6f, 0.5f, 0.8f, 0.7f };
        m.controlList = new List<float> { 0.7f, 0.6f, 0.65f, 0.9f };
        // Four colours (red, blue, yellow, black). The length of this list, not the cars constant,
        // sets how many colour buttons are built below.
        m.carColors = new List<Color32> { new Color32(255, 0, 0, 255), new Color32(0, 0, 255, 255), new Color32(255, 255, 0, 255), new Color32(0, 0, 0, 255) };

        var canvas = Obj("MenuCanvas");
        m.totalAchievedCoins = Label("totalAchievedCoins", canvas);
        m.selectionText = Label("selectionText", canvas, "Car Selection");
        m.settingsBtn = Btn("settingsBtn", canvas, m.settingBtn);
        m.freeCoinsBtn = Btn("freeCoinsBtn", canvas, m.freeCoinsDialogFun);
        Obj("freeCoinsIcon", m.freeCoinsBtn);
        Btn("rateUsBtn", canvas, m.rateUsFun);
        Btn("shareBtn", canvas, m.shareBtnFun);
        Btn("homeBtn", canvas, m.homeBtnFun);
        Btn("removeAdsBtn", canvas, m.removeAdsBtn);

        var carCanvas = m.CarSelectionCanvas = Obj("CarSelectionCanvas", canvas);
        m.nextBtn = Btn("nextBtn", carCanvas, m.nextBtnFun, 1238);
        m.backBtn = Btn("backBtn", carCanvas, m.backBtnFun, -1238, 0, false);
        m.customizeBtn = Btn("customizeBtn", carCanvas, m.customizeBtnFun, -877);
        m.cancelBtn = Btn("cancelBtn", carCanvas, m.cancelBtnFun, 0, -1000);
        m.colorSelection = Obj("colorSelection", carCanvas, true, -2446);
        for (int c = 1; c <= m.carColors.Count; c++)
        {
            // Copies the loop variable. A C# for variable is one variable shared by every
            // iteration, so without the copy each lambda would read its final value and all four
            // buttons would call changeCarColor(5). With the copy, color2 calls changeCarColor(2).
            int colour = c;
            Btn("color" + c, m.colorSelection, () => m.changeCarColor(colour));
        }
        m.rimsSelection = Obj("rimsSelection", carCanvas, true, 2446);
        m.buyBtn = Btn("buyBtn", carCanvas, m.buyBtnCars_fun, 973);
        Hidden(m.buyBtn);
        m.next = Btn("next", carCanvas, m.nextBtn_CARS, 973);
        m.coinsDialog = Dialog("coinsDialog", carCanvas);
        m.carCoinsText = Label("carCoinsText", m.coinsDialog);
        m.carSpecificationDialog = Obj("carSpecificationDialog", carCanvas);
        m.topSpeed = Bar("topSpeed", m.carSpecificationDialog);
        m.acceleration = Bar("acceleration", m.carSpecificationDialog);
        m.drift = Bar("drift", m.carSpecificationDialog);
        m.control = Bar("control", m.carSpecificationDialog);
        m.unlockAllLevelsBtn = Btn("unlockAllLevelsBtn", carCanvas, m.unlockAllCars);
        // Set after Btn returns, so it replaces the scale the button had. Show then lists this
        // button with scale (1.3, 1.3, 1).
        m.unlockAllLevelsBtn.transform.localScale = new Vector3(1.3f, 1.3f, 1);

        var trackCanvas = m.LevelSelectionCanvas = Dialog("LevelSelectionCanvas", canvas);
        m.trackNames = new List<string> { "Classic", "Desert", "Downtown", "Industrial Track", "Asphalt", "Roller" };
        m.trackCoins = new List<int> { 0, 5000, 8000, 10000, 12000, 15000 };
        m.myTracks = new List<GameObject>();
        // A trackNames list shorter than tracks would throw here, while the menu is being built.
        for (int i = 0; i < tracks.Count; i++)
        {
            m.myTracks.Add(Label("track" + i, trackCanvas, m.trackNames[i]).gameObject);
            // Track 0 sits at the origin and every other track at x 150, so Show prints a position
            // only for the later ones.
            m.myTracks[i].transform.position = new Vector3(i == 0 ? 0 : 150, 0, 0);
        }
        m.nextBtn_Tracks = Btn("nextBtn_Tracks", trackCanvas, m.nextBtnFun_Tracks);
        m.backBtn_Tracks = Btn("backBtn_Tracks", trackCanvas, m.backBtnFun_Tracks, 0, 0, false);
        m.buyBtn_Tracks = Btn("buyBtn_Tracks", trackCanvas, m.buyBtnTracks_fun);
        Hidden(m.buyBtn_Tracks);
        m.next_Tracks = Btn("next_Tracks", trackCanvas, m.nextBtn_TRACKS);
        m.trackCoinsDialog = Dialog("trackCoinsDialog", trackCanvas);
        m.trackCoinsText = Label("trackCoinsText", m.trackCoinsDialog);
        Btn("backBtn_TRACKS", trackCanvas, m.backBtn_TRACKS);
        Btn("unlockAllTracksBtn", trackCanvas, m.unlockAllTracks);

        var settings = m.settingsDialog = Dialog("settingsDialog", canvas);
        // The lambda reads m.musicToggleBtn when clicked, after this assignment has finished, so
        // the handler receives the button itself.
        m.musicToggleBtn = Btn("musicToggleBtn", settings, () => m.musicSoundsToggle(m.musicToggleBtn));
        // Declared before the call because a lambda cannot read a local inside that local's own
        // initializer (an unassigned-variable error). By the time the button can be clicked,
        // effects holds it.
        GameObject effects = null;
        effects = Btn("effectsToggleBtn", settings, () => m.effectSoundsToggle(effects), 150.8f);
        m.skidMarkController = Btn("skidMarkController", settings, () => m.skidmarksToggle(m.skidMarkController));
        m.controllerBtn = Btn("controllerBtn", settings, () => m.carSteeringSettings(m.controllerBtn.GetComponent<UnityEngine.UI.Button>()));
        m.carControlUsingSensor = Art("carControlUsingSensor");
        m.carControlUsingButtons = Art("carControlUsingButtons");
        Btn("settingSaveBtn", settings, m.settingSaveBtn);

        var free = m.freeCoinsDialog = Dialog("freeCoinsDialog", canvas);
        Btn("watchVideoBtn", free, m.getFreeCoins);
        Btn("coinPack1", free, m.getFreeCoins_pkg1);
        Btn("coinPack2", free, m.getFreeCoins_pkg2);
        Btn("coinPack3", free, m.getFreeCoins_pkg3);
        Btn("coinPack4", free, m.getFreeCoins_pkg4);
        Btn("freeCoinsBackBtn", free, m.freeCoinsBackBtn);
        var video = m.rewardedVideoDialog = Dialog("rewardedVideoDialog", canvas);
        Btn("videoYesBtn", video, m.RewardedVideoYes);
        // Each no or OK button hands its own dialog to the one shared noBtnDialogs handler.
        Btn("videoNoBtn", video, () => m.noBtnDialogs(video));
        var noVideo = m.rewardedVideoNotAvailbaleDialog = Dialog("rewardedVideoNotAvailbaleDialog", canvas);
        Btn("noVideoOkBtn", noVideo, () => m.noBtnDialogs(noVideo));

        var carBuy = m.carBuyConfimationDialog = Dialog("carBuyConfimationDialog", canvas);
        Btn("carYesBtn", carBuy, m.yesBtn_Cars);
        Btn("carNoBtn", carBuy, () => m.noBtnDialogs(carBuy));
        var trackBuy = m.trackBuyConfimationDialog = Dialog("trackBuyConfimationDialog", canvas);
        Btn("trackYesBtn", trackBuy, m.yesBtn_Tracks);
        Btn("trackNoBtn", trackBuy, () => m.noBtnDialogs(trackBuy));
        var excused = m.excusedDialog = Dialog("excusedDialog", canvas);
        Btn("excusedOkBtn", excused, () => m.noBtnDialogs(excused));
        var exit = m.exitDialog = Dialog("exitDialog", canvas);
        Btn("exitYesBtn", exit, m.exitApplication);
        Btn("exitNoBtn", exit, () => m.noBtnDialogs(exit));
        m.LoadingDailog = Dialog("LoadingDailog", canvas);
        m.loadingBar = Bar("loadingBar", m.LoadingDailog);
    }
}
