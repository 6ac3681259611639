// The start: the host's part of starting the game, as the engine would. It builds the first scene
// (the Level Manager and the splash), registers Start_Menu, steps frames until the splash has
// opened it, clicks play, and prints each level loaded.
using System;
using UnityEngine;

Host.Loaded += level => Console.WriteLine(level);
Host.Scene("Start_Menu", () =>
{
    var camera = new GameObject("Main Camera") { tag = "MainCamera" };
    camera.transform.position = new Vector3(.6f, .7f, -10f);
    camera.AddComponent<Camera>();
    camera.AddComponent<Btn_StartMenu>();
    new GameObject("play").AddComponent<BoxCollider2D>();
});
Host.Build(() =>
{
    var manager = new GameObject("Level Manager");
    manager.AddComponent<AudioSource>();
    manager.AddComponent<GC_LevelManager>();
    var splash = new GameObject("Splash");
    splash.AddComponent<Animator>().enabled = false;
    splash.AddComponent<GoToStart>();
});
while (Application.loadedLevelName != "Start_Menu") Host.Step();
Host.Press(GameObject.Find("play").transform.position);
Host.Step();
Host.Errors.ForEach(Console.Error.WriteLine);
