using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program as the example does, on an empty save folder.</summary>
public abstract class GameTest
{
    protected static readonly string saveDir = Path.Combine(Path.GetTempPath(), "novel-tests-" + Environment.ProcessId);

    protected GameTest()
    {
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
        Directory.CreateDirectory(saveDir);
        Application.persistentDataPath = saveDir;
        Application.streamingAssetsPath = Path.Combine(saveDir, "StreamingAssets");
        Screen.fullScreen = false;
        NewProcess();
    }

    /// <summary>Common back to its first values, as in a new process (the runtime won't rerun its initializer).</summary>
    protected static void NewProcess()
    {
        foreach (var field in typeof(Common).GetFields(BindingFlags.Static | BindingFlags.Public))
        {
            var type = field.FieldType;
            bool create = type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null;
            field.SetValue(null, create ? Activator.CreateInstance(type) : null);
        }
        Common.isCgMode = true;
    }

    /// <summary>Starts the program; the message effect is off unless asked for, so a line shows whole at once.</summary>
    protected static WAdvSystem Start(string lang = "en_US.UTF-8", bool messageEffect = false)
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        var system = Host.Start();
        Common.isUseEffect = messageEffect;
        return system;
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
    }

    protected static bool Shown(string path) => GameObject.Find(path) != null;
    protected static string Text(string path) => GameObject.Find(path).GetComponent<TextMeshProUGUI>().text;
    protected static string Sprite(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Image>().sprite?.name;
    protected static AudioSource Sound(string name) => GameObject.Find("AdvSystem/" + name).GetComponent<AudioSource>();
    protected static string SaveFile(string name) => Path.Combine(saveDir, name);
}
