// Stand-ins for UnityEngine.UI (Graphic, Image, Text, Selectable, ScrollRect), Canvas, TextGenerator, RectTransformUtility: values only.
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }

    public struct UILineInfo
    {
        public int startCharIdx;
    }

    public class TextGenerator
    {
        internal string text = "";

        public IList<UILineInfo> lines
        {
            get
            {
                List<UILineInfo> list = new List<UILineInfo> { new UILineInfo() };
                for (int i = 0; i < text.Length; i++)
                    if (text[i] == '\n') list.Add(new UILineInfo { startCharIdx = i + 1 });
                return list;
            }
        }

        public int lineCount => lines.Count;
    }

    public static class RectTransformUtility
    {
        // Screen-space overlay: the builders centre a canvas on the world origin, so the screen's centre pixel is
        // world (0, 0). A rectangle scaled to nothing holds no point.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            if (rect.lossyScale.x == 0f || rect.lossyScale.y == 0f) return false;
            Vector2 p = rect.InverseTransformPoint(screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f));
            Rect r = rect.rect;
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Text : Graphic
    {
        public Font font;
        public int fontSize = 14;
        string value = "";

        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; }
        }

        public TextGenerator cachedTextGenerator => new TextGenerator { text = value };
    }

    public class Selectable : Behaviour { }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts import this namespace; the event system is its one type.
    public class EventSystem : Behaviour { }
}
