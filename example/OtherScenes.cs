// The swipe-steered 2D car scene and the level carousel scene, reached with `load`.
using System.Collections.Generic;
using UnityEngine;
using static Ui;

public static partial class Scenes
{
    static void Swipe()
    {
        var logic = Obj("SwipeManager");
        // Back returns to selectionScene, the name the menu is registered under.
        logic.AddComponent<backBtnScript>().goToPreviousScene = "selectionScene";
        var s = logic.AddComponent<SwipeDetector>();
        s.carMovingSpeed = 5;
        s.myCar = Obj("car2D");
        // The host moves this body by its velocity on each fixed step; nothing else applies
        // physics to it.
        s.myCar.AddComponent<Rigidbody2D>();
        s.myCamera = Obj("camera");
        s.swipeTextBox = Label("swipeTextBox", Obj("SwipeCanvas"), "");
    }

    static void Levels()
    {
        var logic = Obj("LevelManager");
        logic.AddComponent<backBtnScript>().goToPreviousScene = "selectionScene";
        var l = logic.AddComponent<levelSelectionScript>();
        var canvas = Obj("LevelCanvas");
        l.myLevels = new List<GameObject>();
        // The names count from 1 while myLevels counts from 0, so level1 is myLevels[0].
        for (int i = 0; i < 3; i++) l.myLevels.Add(Obj("level" + (i + 1), canvas, true, i == 0 ? 0 : 3179));
        l.nextBtn = Btn("nextBtn", canvas, l.nextBtnFun);
        l.backBtn = Btn("backBtn", canvas, l.backBtnFun, 0, 0, false);
    }
}
