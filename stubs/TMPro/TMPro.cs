// Stand-in for TextMesh Pro (TMPro): text components, the input field and font assets hold values only.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public class TMP_Text : Behaviour
    {
        public Color color = Color.white;
        public TMP_FontAsset font;
        public float fontSize = 36f;
        string value = "";

        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; }
        }

        public RectTransform rectTransform => transform as RectTransform;
    }

    [RequireComponent(typeof(RectTransform))]
    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    [RequireComponent(typeof(RectTransform))]
    public class TMP_InputField : Behaviour
    {
        // The text component that shows what is typed.
        public TMP_Text textComponent;
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                this.value = value ?? "";
                if (textComponent != null) textComponent.text = this.value;
            }
        }
    }
}
