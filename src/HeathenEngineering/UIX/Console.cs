/*
 * Mirrors Unity log messages into an on-screen UI Text inside a ScrollRect. OnEnable subscribes
 * HandleLog to Application.logMessageReceived and OnDisable unsubscribes it, so only messages
 * logged while the component is enabled appear. Each message is appended as a color-tagged line,
 * the text is cut back to the last maxLines rendered lines, and the view is scrolled to the
 * bottom.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HeathenEngineering.UIX
{
    public class Console : MonoBehaviour
    {
        [Tooltip("The text object log messages will be written to")]
        public Text text;
        /// <summary>
        /// Counts wrapped lines as rendered by the text generator, not log messages.
        /// </summary>
        [Tooltip("The text object log messages will be written to")]
        public int maxLines = 200;
        [Tooltip("The parent scroll rect of the text field")]
        public ScrollRect scrollRect;

        void OnEnable()
        {
            Application.logMessageReceived += HandleLog;
        }

        void OnDisable()
        {
            Application.logMessageReceived -= HandleLog;
        }

        private void HandleLog(string logString, string stackTrace, LogType type)
        {
            Color col;
            // Exceptions and errors are red, warnings yellow, and plain logs and any other type
            // white.
            switch (type)
            {
                case LogType.Exception:
                case LogType.Error:
                    col = Color.red;
                    break;
                case LogType.Log:
                    col = Color.white;
                    break;
                case LogType.Warning:
                    col = Color.yellow;
                    break;
                default:
                    col = Color.white;
                    break;
            }

            text.text += "\n<color=#" + ColorUtility.ToHtmlStringRGB(col) + ">" + logString + "</color>";
            // Rebuilds layout so cachedTextGenerator reflects the appended text before lines are
            // counted.
            Canvas.ForceUpdateCanvases();

            if (text.cachedTextGenerator.lineCount > maxLines)
            {
                // With 205 lines and maxLines 200, line index 5 is the first kept, so cutting at
                // its start character drops the first five lines.
                var firstKeptLine = text.cachedTextGenerator.lines[text.cachedTextGenerator.lineCount - maxLines];
                text.text = text.text.Substring(firstKeptLine.startCharIdx);
            }

            // Rebuilds again after trimming so the scroll rect sees the final height; a normalized
            // position of 0 is the bottom.
            Canvas.ForceUpdateCanvases();
            scrollRect.verticalNormalizedPosition = 0;
        }
    }
}
