// Plain stand-in for the Unity engine, written for this project's callers:
// Screen, Time, Application, Resources, Debug, WWW, GUI/GUIStyle and Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Screen size in pixels, set by the host.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }

    /// <summary>Frame time: a fixed 1/30 s step per frame.</summary>
    public static class Time
    {
        public static float deltaTime { get { return 1f / 30f; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    /// <summary>Application paths and platform, set by the host.</summary>
    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>Folder for the app's own files (made when asked for).</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool HasQuit { get; internal set; }

        public static void Quit()
        {
            Host.Print("Application.Quit");
            HasQuit = true;
        }
    }

    /// <summary>Assets from the Resources folder copied to the output, or handed in by the host.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// A registered asset, else Resources/path.(png|jpg|mat|wav) under the program's folder
        /// (Texture2D, Material or AudioClip named after the file); null when none fits the type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (_registered.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string key = file.ToLowerInvariant();
                if (!_loaded.TryGetValue(key, out asset) || !Object.Alive(asset))
                {
                    asset = FromFile(file);
                }
                if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
                {
                    _loaded[key] = asset;
                    return asset;
                }
            }
            return null;
        }

        private static Object FromFile(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                case ".jpeg":
                    var texture = new Texture2D(2, 2) { name = name };
                    texture.LoadImage(File.ReadAllBytes(file));
                    return texture;
                case ".mat":
                    return new Material(name);
                case ".wav":
                    return AudioClip.FromWav(name, File.ReadAllBytes(file));
                default:
                    return null;
            }
        }

        /// <summary>Forgets the loaded assets; the next Load reads the file again.</summary>
        public static void UnloadUnusedAssets()
        {
            _loaded.Clear();
        }

        /// <summary>Hands in an asset; a GameObject becomes a prefab, taken out of the scene.</summary>
        public static void Register(string path, Object asset)
        {
            var go = asset as GameObject;
            if (go != null)
            {
                go.transform.parent = null;
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.prefab = true;
                    Host.Objects.Remove(t.gameObject);
                }
            }
            _registered[path] = asset;
        }

        internal static void Clear()
        {
            foreach (Object asset in _registered.Values)
            {
                var go = asset as GameObject;
                if (go != null)
                {
                    go.prefab = false;
                    Host.DestroyNow(go);
                }
            }
            _registered.Clear();
            _loaded.Clear();
        }
    }

    /// <summary>Console logging.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Host.Print("Error: " + message, true);
        }

        public static void LogException(Exception exception)
        {
            Host.Print("Exception: " + exception, true);
        }
    }

    /// <summary>Download of a URL (http(s) or file); yield it in a coroutine to wait until done.</summary>
    public class WWW
    {
        private readonly Task<byte[]> _task;

        public WWW(string url)
        {
            _task = Task.Run(() => Fetch(url));
        }

        private static async Task<byte[]> Fetch(string url)
        {
            var uri = new Uri(url, UriKind.RelativeOrAbsolute);
            if (!uri.IsAbsoluteUri || uri.IsFile)
            {
                return File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : url);
            }
            using (var client = new HttpClient())
            {
                return await client.GetByteArrayAsync(uri);
            }
        }

        public bool isDone { get { return _task.IsCompleted; } }
        public string error { get { return _task.IsFaulted ? _task.Exception.GetBaseException().Message : null; } }
        public byte[] bytes { get { return isDone && !_task.IsFaulted ? _task.Result : new byte[0]; } }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState onNormal { get; set; } = new GUIStyleState();
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; GUI coordinates have y from the top of the screen.</summary>
    public static class GUI
    {
        public static void Box(Rect position, string text, GUIStyle style)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        /// <summary>True when the pointer, pressed inside the rect, is released inside it in this frame.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Input.GetMouseButtonUp(0) && position.Contains(ToGui(Input.mousePosition)) && position.Contains(ToGui(Input.pressPosition));
        }

        private static Vector2 ToGui(Vector2 screen)
        {
            return new Vector2(screen.x, Screen.height - screen.y);
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }

    /// <summary>Phone-only calls.</summary>
    public static class Handheld
    {
        /// <summary>Opens the movie in the streaming assets and prints what it plays full screen.</summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            string file = Path.Combine(Application.streamingAssetsPath, path);
            if (!File.Exists(file))
            {
                Debug.LogError("Handheld.PlayFullScreenMovie: no movie at " + file);
                return;
            }
            Host.Print("Handheld.PlayFullScreenMovie: " + path + " (" + controlMode + ", " + new FileInfo(file).Length + " bytes)");
        }
    }
}
