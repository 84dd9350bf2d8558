// The six track scenes, all built alike: the race logic, the cars, checkpoints and boundaries, the HUD and
// the race's dialogs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Ui;

public static partial class Scenes
{
    /// <summary>
    /// The builder shared by all six track names in Register, so every track scene is built with
    /// the same objects.
    /// </summary>
    static void Track()
    {
        var logic = Obj("RaceManager");
        var c = logic.AddComponent<CarControllingScript>();
        var d = logic.AddComponent<DriftTimeCalculations>();
        logic.AddComponent<GameManager>();
        logic.AddComponent<CarSpeedController>().carMaxSpeed = 180;
        var clock = logic.AddComponent<digitalClockScript>();
        logic.AddComponent<backBtnScript>().goToPreviousScene = "selectionScene";
        // Hands over the same list object as Scenes.tracks, not a copy, so a change made through
        // either is seen by both.
        c.myTracksNames = tracks;
        c.clickSound = Add<AudioSource>("clickSound");
        c.RCC_Camera = Obj("RCC_Camera");
        c.RCC_Camera.AddComponent<RCC_Camera>();
        c.cameraObj = Obj("countdownCamera");

        c.carDirectionObject = new List<GameObject>();
        // The four checkpoints are added in order, so carDirectionObject[0] is checkpoint1 and
        // carDirectionObject[3] is checkpoint4.
        for (int i = 1; i <= 4; i++) c.carDirectionObject.Add(Box("checkpoint" + i, "notWrongWay"));
        Box("Decision Collider", "Untagged");
        Box("finishLine", "lapFinishCollider");
        Box("boundary", "boundries");

        c.RCC_Canvas = Obj("RCC_Canvas");
        c.RCC_Canvas.AddComponent<Canvas>();
        Btn("pauseBtn", c.RCC_Canvas, c.pauseBtnFun);
        // Built with no click handler. The console drives it with down and up instead, which call
        // the press and release pair stored under reverseBtn in holds on the next line.
        Btn("reverseBtn", c.RCC_Canvas, null);
        holds["reverseBtn"] = (d.reverseBtnDown, d.reverseBtnUp);
        Btn("accelerationBtn", c.RCC_Canvas, d.accelerationBtn);

        var hud = c.mainCanvas = Dialog("mainCanvas");
        c.totalAchievedCoins = Label("totalAchievedCoins", hud);
        clock.hoursText = Label("hoursText", hud);
        clock.minutesText = Label("minutesText", hud);
        clock.secondsText = Label("secondsText", hud);
        d.carSpeedText = Label("carSpeedText", hud);
        d.lapNumberText = Label("lapNumberText", hud);
        d.totalAchievedDriftPoints = Label("totalAchievedDriftPoints", hud);
        d.totalAchievedEdgePoints = Label("totalAchievedEdgePoints", hud);
        d.driftObject = Dialog("driftObject", hud);
        d.driftText = Label("driftText", d.driftObject);
        d.rewardedText = Label("rewardedText", hud, "");
        // Starts scaled to zero on x and y, so Show lists it with scale (0, 0, 1) until a script
        // changes it.
        d.rewardedText.transform.localScale = new Vector3(0, 0, 1);
        d.edgePointsDialog = Dialog("edgePointsDialog", hud);
        d.edgePointsText = Label("edgePointsText", d.edgePointsDialog);
        d.wrongWayText = Label("wrongWayText", hud, "WRONG WAY");
        // One label shared by all four cars: each car's WrongWay gets this same object.
        var wrongWay = Label("wrongWayLabel", hud, "");

        c.myCars = new List<GameObject>();
        for (int i = 0; i < cars; i++)
        {
            var car = Obj("car" + i, null, false);
            // Top speeds rise by 10 per car: car0 gets 120, car1 130, car2 140 and car3 150.
            car.AddComponent<RCC_CarControllerV3>().maxspeed = 120 + 10 * i;
            car.AddComponent<Rigidbody>();
            car.AddComponent<WrongWay>().wrongWay = wrongWay;
            // Each car gets three boxes, built with the car as their third argument and each
            // carrying a ColliderScript. They are tagged myCar for the body, wallCollider for the
            // wall sensor and carDirection.
            Box("carBody", "myCar", car).AddComponent<ColliderScript>();
            Box("wallSensor", "wallCollider", car).AddComponent<ColliderScript>();
            Box("carDirection", "carDirection", car).AddComponent<ColliderScript>();
            // Added in index order, so c.myCars[i] is car i, the same order as the showroom cars
            // in the menu.
            c.myCars.Add(car);
        }

        var countdown = c.gameStartingDialog = Obj("gameStartingDialog");
        c.thirdText = Label("thirdText", countdown, "3");
        c.secondText = Label("secondText", countdown, "2", false);
        c.firstText = Label("firstText", countdown, "1", false);
        c.goText = Label("goText", countdown, "GO!", false);
        c.startingSound = Add<AudioSource>("startingSound", countdown);
        c.particles_1 = Add<ParticleSystem>("particles_1", countdown);
        c.particles_2 = Add<ParticleSystem>("particles_2", countdown);

        var pause = c.pauseDialog = Dialog("pauseDialog");
        pause.AddComponent<Canvas>();
        c.totalAchievedCoins_Pause = Label("totalAchievedCoins_Pause", pause);
        // The resume handler receives the pause dialog it was built for.
        Btn("resumeBtn", pause, () => c.resumeBtnFun(pause));
        Btn("restartBtn", pause, c.restartBtn);
        Btn("homeBtn", pause, c.homeBtnFun);
        c.settingsBtn = Btn("settingsBtn", pause, c.settingBtn);
        // freeCoinsBtn and freeCoinsBtn_pause refer to the same button object.
        c.freeCoinsBtn = c.freeCoinsBtn_pause = Btn("freeCoinsBtn_pause", pause, c.freeCoinsDialogFun);
        Obj("freeCoinsIcon_pause", c.freeCoinsBtn_pause);
        Btn("rateUsBtn", pause, c.rateUsFun);
        Btn("moreGamesBtn", pause, c.moreGames);

        var result = c.levelCompletedDialog = Dialog("levelCompletedDialog");
        c.trackName = Label("trackName", result, "");
        c.totalScores = Label("totalScores", result);
        c.totaledgeCoins = Label("totaledgeCoins", result);
        c.totalDriftCoins = Label("totalDriftCoins", result);
        c.totalCoinsEarned = Label("totalCoinsEarned", result);
        // The result dialog has its own free coins button, wired to the same handler as the pause
        // one.
        c.freeCoinsBtn_levelComplete = Btn("freeCoinsBtn_levelComplete", result, c.freeCoinsDialogFun);
        Obj("freeCoinsIcon_levelComplete", c.freeCoinsBtn_levelComplete);
        Btn("restartBtn_levelComplete", result, c.restartBtn);
        Btn("homeBtn_levelComplete", result, c.homeBtnFun);

        var settings = c.settingsDialog = Dialog("settingsDialog");
        // Declared before the calls because each lambda names its own button, and a local cannot
        // be read in its own initializer. All three are assigned before any click can happen.
        GameObject music = null, effects = null, skids = null;
        music = Btn("musicToggleBtn", settings, () => c.musicSoundsToggle(music), 39);
        effects = Btn("effectsToggleBtn", settings, () => c.effectSoundsToggle(effects), 150.8f);
        skids = Btn("skidMarksToggleBtn", settings, () => c.skidmarksToggle(skids), 35);
        GameObject controller = null;
        // The Button component is fetched when the button is clicked, not when it is built.
        controller = Btn("controllerBtn", settings, () => c.carSteeringSettings(controller.GetComponent<Button>()));
        c.carControlUsingSensor = Art("carControlUsingSensor");
        c.carControlUsingButtons = Art("carControlUsingButtons");
        Btn("settingSaveBtn", settings, c.settingSaveBtn);

        var free = c.freeCoinsDialog = Dialog("freeCoinsDialog");
        Btn("watchVideoBtn", free, c.getFreeCoins);
        Btn("freeCoinsBackBtn", free, c.freeCoinsBackBtn);
        var video = c.rewardedVideoDialog = Dialog("rewardedVideoDialog");
        Btn("videoYesBtn", video, c.RewardedVideoYes);
        Btn("videoNoBtn", video, () => c.noBtnDialogs(video));
        c.LoadingDailog = Dialog("LoadingDailog");
        c.loadingBar = Bar("loadingBar", c.LoadingDailog);
    }
}
