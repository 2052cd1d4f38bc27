// Stand-in for the Unity engine (namespace UnityEngine): not Unity itself. It holds only the members
// the game's scripts and the host in example/ call, and the player loop that the host drives one
// frame at a time. There is no renderer and no audio device: sprites are blank placeholders named
// by their path, sounds only keep their clip, loop and volume, screenshots are blank PNGs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        /// <summary>Clones the GameObject tree of original; references inside the tree point at the clones.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original is Component component ? component.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            // This stub puts the clone under the original's parent, whereas Unity's
            // Instantiate(original) leaves the clone with no parent, at the scene root.
            source.CloneTree(source.transform.parent, map);
            foreach (var clone in map.Values.OfType<Component>().ToList())
            {
                for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(clone) is Object value && map.TryGetValue(value, out var mapped))
                        {
                            field.SetValue(clone, mapped);
                        }
                    }
                }
            }
            return (T)map[original];
        }

        internal Object CloneObject() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform(this);
            PlayerLoop.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes here. Unity also sends OnEnable or OnDisable and awakens scripts
        /// at once when an object becomes active, while this stub leaves Awake until the next frame
        /// step.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component => (T)Attach((Component)Activator.CreateInstance(typeof(T), true));

        /// <summary>
        /// The Transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
        /// unlike Unity, which returns the object's Transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Finds an active object by name, or by a path whose last parts are given ("Row/Slider").</summary>
        public static GameObject Find(string name) =>
            PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && ("/" + o.transform.path).EndsWith("/" + name));

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
                if (activeInHierarchy) behaviour.Awaken();
            }
            return component;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            // Every copy keeps its source's name, whereas Unity appends (Clone) to the root
            // clone's name.
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components)
            {
                var clone = (Component)component.CloneObject();
                if (clone is MonoBehaviour behaviour) behaviour.ResetLifecycle();
                map[component] = copy.Attach(clone);
            }
            foreach (var child in transform.children.ToList()) child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform(GameObject owner) { gameObject = owner; }
        public override Transform transform => this;
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        internal string path => parent == null ? gameObject.name : parent.path + "/" + gameObject.name;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Yielded values are ignored, so each yield waits exactly one frame, unlike Unity,
            // where WaitForSeconds or a nested coroutine waits longer.
            if (routine.MoveNext()) PlayerLoop.coroutines.Add((this, routine));
            return new Coroutine();
        }

        public void StopAllCoroutines() => PlayerLoop.coroutines.RemoveAll(entry => entry.owner == this);

        internal void ResetLifecycle() { awoken = false; started = false; }
        internal void Awaken() { if (!awoken) { awoken = true; Call("Awake"); } }

        internal void Step(string message)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            Awaken();
            if (!started) { started = true; Call("Start"); }
            if (message != "Start") Call(message);
        }

        void Call(string message)
        {
            // A Start that returns IEnumerator is only called here and its iterator dropped,
            // whereas Unity runs it as a coroutine.
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { method?.Invoke(this, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class ScriptableObject : Object { }

    /// <summary>The frames the host runs: Start once, FixedUpdate, Update, coroutines, LateUpdate, in creation order.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>Forgets every object, as a new scene load would.</summary>
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Input.Release();
            Application.quitRequested = false;
        }

        public static void RunFrame()
        {
            foreach (var message in new[] { "Start", "FixedUpdate", "Update" }) Send(message);
            foreach (var entry in coroutines.ToList())
            {
                if (coroutines.Contains(entry) && !entry.routine.MoveNext()) coroutines.Remove(entry);
            }
            Send("LateUpdate");
            Input.Release();
        }

        static void Send(string message)
        {
            foreach (var behaviour in behaviours.ToList()) behaviour.Step(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage { English, Japanese, ChineseSimplified, Unknown }

    public static class Application
    {
        /// <summary>Set by the host: where saves go, and where the StreamingAssets files are.</summary>
        public static string persistentDataPath { get; set; } = ".";
        public static string streamingAssetsPath { get; set; } = "StreamingAssets";
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>The operating system's language, read from LANG.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("en")) return SystemLanguage.English;
                if (lang.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                return SystemLanguage.Unknown;
            }
        }

        public static void Quit() { quitRequested = true; }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With IncludeFields, public fields and public properties are serialized but private
        /// fields marked SerializeField are not, unlike Unity's JsonUtility, which takes public and
        /// SerializeField fields and no properties.
        /// </summary>
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Return, Z, Escape, F1, F2, F3 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        internal static void Release() => pressed.Clear();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>No pointer device: the host clicks by calling a button's handlers, with no button held.</summary>
        public static bool GetMouseButton(int button) => false;
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; }
    }

    public static class Resources
    {
        /// <summary>
        /// A ScriptableObject comes from Resources/&lt;path&gt;.json beside the program (null if absent); a
        /// Sprite is a blank placeholder named by its path, as the art is not in the repo.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var asset = JsonSerializer.Deserialize<T>(File.ReadAllText(file), JsonUtility.options);
            asset.name = path;
            return asset;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from a PNG's header; no pixels are kept.</summary>
        internal static Texture2D FromPng(byte[] png)
        {
            if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') throw new InvalidDataException("not a PNG image");
            int read(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
            return new Texture2D(read(16), read(20));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class AudioClip : Object { }

    /// <summary>No audio device: a source keeps what it would be playing, until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public AudioClip playingClip { get; private set; }
        /// <summary>
        /// This stays true until Stop, whereas Unity's turns false once a non-looping clip ends.
        /// </summary>
        public bool isPlaying => playingClip != null;
        public void Play() { playingClip = clip; }
        /// <summary>
        /// The shot replaces the clip reported as playing, whereas Unity plays it over the current
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip shot) { playingClip = shot; }
        public void Stop() { playingClip = null; }
    }

    /// <summary>A zip archive; each entry is an asset named by its file name without extension.</summary>
    public class AssetBundle : Object
    {
        ZipArchive archive;

        /// <summary>
        /// A missing or unreadable file throws here, whereas Unity returns null.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { archive = ZipFile.OpenRead(path), name = path };

        public T LoadAsset<T>(string assetName) where T : Object
        {
            var entry = archive.Entries.FirstOrDefault(e => Path.GetFileNameWithoutExtension(e.Name) == assetName);
            if (entry == null || typeof(T) != typeof(Sprite)) return null;
            using var stream = new MemoryStream();
            using (var input = entry.Open()) input.CopyTo(stream);
            var texture = Texture2D.FromPng(stream.ToArray());
            texture.name = assetName;
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero) as T;
        }

        /// <summary>
        /// The argument is ignored and only the archive closes, whereas Unity, given true, also
        /// destroys the assets loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => archive.Dispose();
    }

    public static class ScreenCapture
    {
        /// <summary>No renderer: writes a blank 1x1 PNG.</summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
    }
}
