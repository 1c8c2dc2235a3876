using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Launches the player's scene and drives it as a user does.</summary>
static class Play
{
    public static UIManager UI => ResourceManager.instance.UIManagers;
    public static GameManager GM => ResourceManager.instance.GameManagers;
    public static Character Hero => ResourceManager.instance.CharList[Gdata.SelectCharIndex];

    /// <summary>The game's statics as a new process has them.</summary>
    static readonly Dictionary<FieldInfo, object> Statics = new[] { typeof(Gdata), typeof(GameConst) }
        .SelectMany(type => type.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => !f.IsLiteral)
        .ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>A new launch, as a new process, on an empty save or on the last one, online or not; it waits out the splash.</summary>
    public static void Launch(bool emptySave = true, bool pastSplash = true, bool online = true)
    {
        if (emptySave) Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        foreach (var pair in Statics) pair.Key.SetValue(null, pair.Value);
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Scene.Build();
        if (pastSplash) Engine.Run(5);
    }

    /// <summary>Starts a run from the main screen, through the tutorial on the first start.</summary>
    public static void StartRun()
    {
        UI.StartGame();
        if (UI.UI_Tutorial.activeSelf) UI.EndToturial();
        Engine.Run(1.05f);
    }

    /// <summary>Puts a shown saucer just ahead of the character, which punches it.</summary>
    public static void PunchSaucer()
    {
        Engine.Frame();
        var saucer = GM.UFOs.First(u => u.IsDisplay && !u.IsPunch);
        saucer.transform.position = Hero.transform.position + new Vector3(0, 0.08f, 0);
        Engine.Run(0.05f);
    }

    /// <summary>With no pad placed, the character leaves the field within three seconds.</summary>
    public static void Die() => Engine.Run(3);

    public static void Touch(float x, float y)
    {
        Engine.Touch(x, y);
        Engine.Frame();
    }

    /// <summary>The pads on the field.</summary>
    public static Vector3[] Pads() => UnityEngine.Object.FindObjectsOfType<CircleCollider2D>()
        .Where(c => c.CompareTag("Circle") && c.transform.position.x < 5).Select(c => c.transform.position).ToArray();

    /// <summary>What the console got while the action ran.</summary>
    public static string Output(Action action)
    {
        var before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }
}
