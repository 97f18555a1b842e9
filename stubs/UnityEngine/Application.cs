// Stand-in for UnityEngine.Application: the data folder from PERSISTENT_DATA_PATH, Quit, OpenURL that only logs.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get
            {
                // Taken from PERSISTENT_DATA_PATH, else a PersistentData folder under the working
                // directory, and created on every read; Unity builds it from company and product
                // names.
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p != "" ? p : "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { Engine.Quit(); }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        internal static void Reset()
        {
            logMessageReceived = null;
            targetFrameRate = -1;
        }
    }
}
