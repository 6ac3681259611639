// Base of every test: resets the engine stand-in, builds what a scene holds, and fails a test whose
// scripts threw (the engine would only log it).
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest() => Host.Reset();

    public void Dispose() => Assert.Empty(Host.Errors);

    protected static GC_LevelManager Lm => GC_LevelManager.lvlManager;

    protected static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>An object with a 2D collider, as taps and messages reach it.</summary>
    protected static GameObject Solid(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null)
    {
        var go = Obj(name, x, y, tag, parent);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>A prefab with a body, as the launched objects are.</summary>
    protected static GameObject Prefab(string name, string tag = "Untagged")
    {
        var prefab = Host.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }

    protected static T With<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    protected static GameObject MainCam(float x = 0, float y = 0, string name = "Main Camera")
    {
        var cam = Obj(name, x, y, "MainCamera");
        cam.transform.position = new Vector3(x, y, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>The first scene's Level Manager; later scenes keep it.</summary>
    protected static void Manager()
    {
        var lm = Obj("Level Manager");
        lm.AddComponent<AudioSource>();
        lm.AddComponent<GC_LevelManager>();
    }

    /// <summary>Starts the game with a manager, then opens a scene built by build, as ActiveLevel does.</summary>
    protected static void Open(string scene, Action build)
    {
        Host.Build(Manager);
        Host.Scene(scene, build);
        Lm.ActiveLevel = scene;
        Host.Step();
    }

    protected static void Tap(GameObject go)
    {
        Host.Touch(go.transform.position);
        Host.Step();
        Host.Lift();
        Host.Step();
    }

    protected static void Click(GameObject go)
    {
        Host.Press(go.transform.position);
        Host.Step();
        Host.Release();
        Host.Step();
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
    protected static Color Tint(string name) => GameObject.Find(name).GetComponent<Renderer>().material.color;
    protected static readonly Color Grey = new Color32(100, 100, 100, 255);
}
