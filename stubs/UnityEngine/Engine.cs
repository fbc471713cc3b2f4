// Stand-in for the Unity engine (not Unity itself): time, input, saved preferences, scenes, the
// application and logging, as the game's scripts call them. UnityStandIn.Host moves them on.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public static class Time
    {
        internal static double scaledTime, realTime, levelLoadTime;

        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad => (float)(scaledTime - levelLoadTime);
        public static float realtimeSinceStartup => (float)realTime;
    }

    public enum KeyCode { Escape, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>True only in the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// <summary>Kept in memory; the host saves and loads them to a file it names.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static void Quit()
        {
            Host.QuitRequested = true;
            Host.Report("quit");
        }

        public static void OpenURL(string url) => Host.Report("open " + url);
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public class AsyncOperation : YieldInstruction { }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Report("log " + message);

        public static void LogError(object message) => Host.Report("error " + message);

        public static void LogError(object message, Object context) => LogError(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class YieldInstruction { }

    /// <summary>Counts scaled time, so it never ends while Time.timeScale is 0.</summary>
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal double resumeAt = -1;
        internal int resumeFrame = -1;
        internal Coroutine waitingFor;
        internal bool done;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loads take effect at the end of the frame, with the builder that the host registered.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Host.ActiveScene;

        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);

        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(Host.SceneName(sceneBuildIndex));

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Host.RequestScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>No social platform here; the namespace exists for the scripts that import it.</summary>
    public interface ISocialPlatform { }
}
