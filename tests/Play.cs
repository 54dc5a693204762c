// Shared by the tests: a fresh scene from the start's builders, input and frames through the stand-in.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static StringWriter log;

    /// <summary>Clears the rooms' flags (they outlive scene loads), loads the scene and runs two frames.</summary>
    public static void Load(string scene)
    {
        foreach (var room in new[] { typeof(RoomOne), typeof(RoomTwo), typeof(RoomThree) })
            room.GetField("_i", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.quit = false;
        Console.SetOut(log = new StringWriter());
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    public static void Frames(int count)
    {
        while (count-- > 0) Engine.Frame();
    }

    public static void Seconds(float seconds) => Frames((int)(seconds * 60));

    public static void Press(string name)
    {
        Input.down.Add(name);
        Engine.Frame();
    }

    public static void Hold(string axis, float value, int frames = 1)
    {
        Input.axes[axis] = value;
        Frames(frames);
        Input.axes.Remove(axis);
    }

    /// <summary>Turns the player with the mouse until it faces the yaw in degrees (README.md's map), then runs a frame.</summary>
    public static void Face(float yaw)
    {
        var look = Camera.main.transform.forward;
        float now = MathF.Atan2(look.x, look.z) * 180 / MathF.PI;
        Hold("Mouse X", (((yaw - now) % 360 + 540) % 360 - 180) / 2.5f);
        Engine.Frame();
    }

    public static void Use(float yaw)
    {
        Face(yaw);
        Press("Click");
    }

    public static string Log => log.ToString();
    public static int Count(string effect) => Log.Split(effect).Length - 1;
    public static GameObject Player => GameObject.Find("Player");
    public static string Prompt => Player.GetComponent<FirstPersonController>().interactText.text;
    public static string Popup => GameObject.Find("Popup")?.GetComponentInChildren<Text>()?.text;
}
