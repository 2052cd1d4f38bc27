/*
 * Runs the game without a window. Main points the save and streaming-asset paths at folders under
 * the working directory, builds the scene with SceneBuilder, runs its first frames, and then reads
 * standard input one line at a time. Run turns each line into an action: a key name becomes a
 * pressed key, click, hover, leave and call become reflective method calls, and slide changes a
 * slider. It then advances FramesPerCommand frames so the game's FixedUpdate and Update see the
 * input. Show walks the active objects and prints their text, sprites and playing sounds. A
 * failing command prints its message and the loop goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity host's part: builds the scene, runs frames, and takes typed keys and clicks from
/// standard input, one command a line, until EOF or Application.Quit.
/// </summary>
public static class Host
{
    /// <summary>
    /// Number of frames advanced after Start and after every command except wait, show, a blank
    /// line and an unknown word.
    /// </summary>
    const int FramesPerCommand = 3;

    public static void Main()
    {
        // Both paths are set before Start runs any frame, so anything that reads
        // persistentDataPath during the first frames, such as the screenshots Common.screenShotSet
        // writes, lands under the working directory.
        Application.persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        Application.streamingAssetsPath = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");
        Directory.CreateDirectory(Application.persistentDataPath);
        Start();
        string line;
        // The quit check comes first, so no further line is read once Application.Quit has been
        // called (for example by the title's TO_END mode). End of input also ends the loop.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                // A bad command throws: an object that isn't found, a missing word, or a number
                // that doesn't parse. Only the message is printed, and the next line is still
                // read.
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Builds the scene and runs its first frames.</summary>
    public static WAdvSystem Start()
    {
        PlayerLoop.Clear();
        var system = SceneBuilder.Build();
        Frames(FramesPerCommand);
        return system;
    }

    public static void Frames(int count)
    {
        // Stops early once quit has been requested, so no frame runs after Application.Quit, even
        // partway through a wait.
        for (int i = 0; i < count && !Application.quitRequested; i++) PlayerLoop.RunFrame();
    }

    /// <summary>
    /// keyNames and keys are parallel arrays. The position of a word in keyNames picks the KeyCode
    /// at the same position; for example, "enter" is at 4 and gives KeyCode.Return.
    /// </summary>
    static readonly string[] keyNames = { "up", "down", "left", "right", "enter", "esc", "f1", "f2", "f3" };
    static readonly KeyCode[] keys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow,
        KeyCode.Return, KeyCode.Escape, KeyCode.F1, KeyCode.F2, KeyCode.F3 };

    /// <summary>Runs one command, then a few frames.</summary>
    public static void Run(string command)
    {
        // The split makes at most three words, so the third keeps its spaces. "call Foo Bar 2"
        // gives ["call", "Foo", "Bar 2"], and the call case splits that last word again into
        // method and argument.
        var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and runs no frames.
        if (words.Length == 0) return;
        int key = Array.IndexOf(keyNames, words[0]);
        if (key >= 0)
        {
            Input.Press(keys[key]);
        }
        else switch (words[0])
        {
            case "click":
                // Enter is called before Push, so the button gets the same hover handling first
                // that it would get before a press.
                Invoke(words[1], "Enter");
                Invoke(words[1], "Push");
                break;
            case "hover":
                Invoke(words[1], "Enter");
                break;
            case "leave":
                Invoke(words[1], "Exit");
                break;
            case "call":
                // The argument is the first word after the method name, or null when there is
                // none; any further words are dropped.
                Invoke(words[1], words[2].Split(' ')[0], words[2].Split(' ').Skip(1).FirstOrDefault());
                break;
            case "slide":
                // Setting value raises the slider's onValueChanged, which SceneBuilder wires to
                // the SettingCtrl handlers.
                Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "wait":
                Frames(int.Parse(words[1]));
                // Returns without the usual frames: wait has just run its own N frames.
                return;
            case "show":
                Show();
                // show only reads state, so it advances no frames.
                return;
            default:
                // Any other first word prints this help and runs no frames.
                Console.WriteLine("commands: up down left right enter esc f1 f2 f3, click NAME, hover NAME, leave NAME, call NAME METHOD [ARG], slide NAME VALUE, wait N, show");
                return;
        }
        Frames(FramesPerCommand);
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so objects on a hidden screen can't be targeted
    /// until that screen is shown.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Calls method on the first component of the named object that has it, as a UnityEvent would.</summary>
    static void Invoke(string name, string method, string argument = null)
    {
        var target = Find(name);
        // Uses the first MonoBehaviour, in GetComponents order, whose type has a public instance
        // method of that name.
        foreach (var component in target.GetComponents<MonoBehaviour>())
        {
            var info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (info == null) continue;
            var parameters = info.GetParameters();
            // A method with parameters gets exactly one argument: the text converted to the first
            // parameter's type with the invariant culture. For example, "0.5" becomes a float.
            object[] arguments = parameters.Length == 0 ? null
                : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
            info.Invoke(component, arguments);
            return;
        }
        // No component has the method; Main prints this as an error line.
        throw new ArgumentException(name + " has no " + method);
    }

    /// <summary>Prints every active object's path with its text and sprite, then each playing sound.</summary>
    public static void Show()
    {
        // Only the root objects of build index 0 are walked.
        foreach (var root in UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(0).GetRootGameObjects())
        {
            Show(root, "");
        }
    }

    static void Show(GameObject go, string parent)
    {
        // An inactive object hides its whole subtree, since its children aren't visited.
        if (!go.activeSelf) return;
        string path = parent + go.name;
        string text = go.GetComponent<TextMeshProUGUI>()?.text;
        string sprite = go.GetComponent<Image>()?.sprite?.name;
        var slider = go.GetComponent<Slider>();
        // A slider prints its value in place of text: 0.8 prints as "0.8" and 1 as "1.0".
        if (slider != null) text = slider.value.ToString("0.0#", CultureInfo.InvariantCulture);
        var audio = go.GetComponent<AudioSource>();
        // An object with an AudioSource prints a sound line, and only while playing, instead of a
        // path line. Its children are still walked.
        if (audio == null)
        {
            Console.WriteLine(path + (text != null ? " \"" + text + "\"" : "") + (sprite != null ? " [" + sprite + "]" : ""));
        }
        else if (audio.isPlaying)
        {
            Console.WriteLine("sound " + go.name + ": " + audio.playingClip.name + " volume " + audio.volume.ToString("0.0#", CultureInfo.InvariantCulture) + (audio.loop ? " loop" : ""));
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, path + "/");
        }
    }
}
