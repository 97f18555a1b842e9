// Stand-in for UnityEngine.Debug: one line a message on standard output, also raised as Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(LogType type, string message, string stackTrace = "")
        {
            string prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.Out.WriteLine(prefix + message);
            Application.RaiseLog(message, stackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, message?.ToString() ?? "Null"); }
        public static void LogWarning(object message) { Write(LogType.Warning, message?.ToString() ?? "Null"); }
        public static void LogError(object message) { Write(LogType.Error, message?.ToString() ?? "Null"); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            // Where it was thrown, in the first method that is not the runtime's own.
            System.Reflection.MethodBase where = Array.Find(new System.Diagnostics.StackTrace(exception).GetFrames(),
                f => f.GetMethod()?.DeclaringType?.Namespace?.StartsWith("System") != true)?.GetMethod();
            string at = where == null ? "" : " (at " + where.DeclaringType?.Name + "." + where.Name + ")";
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + at, exception.StackTrace ?? "");
        }

        /// <summary>
        /// Draws nothing in this stub; Unity shows the ray as a line in the Scene view for the
        /// given duration.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
