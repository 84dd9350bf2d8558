// Starts the game as the example does, with fresh stored state, and drives it with the example's commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
    readonly StringWriter output = new StringWriter();

    protected Game()
    {
        Host.Reset();
        GameManager.volumeFlag = GameManager.isSoundActive = GameManager.isSteeringModeControlling = GameManager.isSkidmarksActive = true;
        ConsoliAds.Instance.rewardedVideoAvailable = true;
        Console.SetOut(output);
        Scenes.Register();
        Scenes.Launch();
    }

    protected string Printed => output.ToString();
    protected int Count(string text) => Printed.Split(text).Length - 1;
    protected static selectionSceneScript Menu => selectionSceneScript.instance;

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    protected static GameObject O(string name) => Commands.Find(name);
    protected static string Label(string name) => O(name).GetComponent<Text>().text;
    protected static bool Shown(string name) => O(name).activeInHierarchy;
    protected static bool Pressable(string name) => Shown(name) && O(name).GetComponent<Button>().enabled;
    protected static float X(string name) => O(name).transform.position.x;

    /// <summary>Stores a balance, then opens the menu again so that it shows it.</summary>
    protected static void Coins(int coins)
    {
        PlayerPrefs.SetInt("myGameCoins", coins);
        Scenes.Launch();
    }

    /// <summary>From the menu: chooses the shown car and the shown track, and runs the countdown when asked.</summary>
    protected static void Race(bool countdown = true)
    {
        Do("click next", "click next_Tracks", "wait 0.1");
        if (countdown) Do("wait 4.5");
    }
}
