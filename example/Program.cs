using System;
using UnityEngine;

/// <summary>
/// The start: builds the menu scene, opens the main menu and takes each argument as one player
/// action (see README). Arguments "pref:Key=N" are saved data, set before the scene loads.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        foreach (string arg in args)
        {
            if (arg.StartsWith("pref:"))
            {
                string[] pair = arg.Substring(5).Split('=');
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
            }
        }
        MenuScene scene = MenuScene.Build();
        scene.Run(MenuScene.AfterAction);
        Console.Write(scene.Describe("start"));
        foreach (string arg in args)
        {
            if (!arg.StartsWith("pref:"))
            {
                bool shown = scene.Act(arg);
                Console.Write(scene.Describe(arg + (shown ? "" : " (not shown: nothing happens)")));
            }
        }
    }
}
