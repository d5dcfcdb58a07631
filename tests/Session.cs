using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh launch of the game through the example host: the engine, the stored prefs, Global and
/// the plug-ins' records are as on a new device, and the host has loaded IntroScene.
/// </summary>
public class Session
{
    public readonly StringWriter Output = new StringWriter();
    public readonly Host Host;

    public Session(params string[] commands)
    {
        Engine.Reset();
        Engine.ThrowErrors = true;
        foreach (FieldInfo field in typeof(Global).GetFields(BindingFlags.Public | BindingFlags.Static))
            field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
        Global.game_speed = 1f;
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.sent.Clear();
        granmonster.EventManager.completed.Clear();
        GoogleMobileAds.Api.InterstitialAd.Fills = true;
        LeanTween.reset();
        UnityEngine.Random.InitState(7);
        Host = new Host(Output);
        Host.Load("IntroScene");
        Do(commands);
    }

    /// <summary>A later launch with these prefs, through the intro into a run.</summary>
    public static Session InGame(params string[] prefs)
    {
        return new Session(prefs.Select(p => "pref " + p).Concat(new[] { "load IntroScene", "wait 4", "load InGameScene" }).ToArray());
    }

    public Session Do(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
        return this;
    }

    /// <summary>The object at PATH: the first object named by its first part, then its children.</summary>
    public GameObject Obj(string path)
    {
        string[] parts = path.Split('/');
        Transform t = Engine.objects.First(o => o.name == parts[0]).transform;
        foreach (string part in parts.Skip(1)) t = t.Find(part);
        return t.gameObject;
    }

    public T Get<T>(string path) where T : class { return Obj(path).GetComponent<T>(); }

    public string Pref(string key) { return PlayerPrefs.GetString(key, null); }

    public int Count(string line) { return Output.ToString().Split('\n').Count(l => l.TrimEnd() == line); }

    /// <summary>
    /// Runs COMMANDS, then steps SECONDS of frames, and returns each block clone that appeared, with
    /// the time it appeared.
    /// </summary>
    public List<KeyValuePair<GameObject, float>> Spawns(float seconds, params string[] commands)
    {
        HashSet<GameObject> seen = new HashSet<GameObject>(Engine.objects, ReferenceEqualityComparer.Instance);
        List<KeyValuePair<GameObject, float>> spawned = new List<KeyValuePair<GameObject, float>>();
        System.Action look = () => spawned.AddRange(Engine.objects
            .Where(o => o.name.EndsWith("(Clone)") && !o.name.StartsWith("Shuriken") && seen.Add(o))
            .Select(o => new KeyValuePair<GameObject, float>(o, Time.time)).ToArray());
        Do(commands);
        look();
        for (int i = 0; i < (int)System.Math.Round(seconds * 60); i++)
        {
            Engine.Step();
            look();
        }
        return spawned;
    }

    /// <summary>The names of the blocks, without "(Clone)".</summary>
    public static string[] Names(List<KeyValuePair<GameObject, float>> spawned)
    {
        return spawned.Select(b => b.Key.name.Replace("(Clone)", "")).ToArray();
    }
}
