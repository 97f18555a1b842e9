// Stand-ins for UnityEngine's rendering types (renderers, Material, Shader, Sprite, textures, Font): they hold values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Matrix4x4 { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name, even one that matches no shader, gives a new Shader here, while Unity returns
        /// null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetVector(string name, Vector4 value) { values[name] = value; }
    }

    public class Font : Object { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public Vector2 texelSize => new Vector2(1f / width, 1f / height);
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height) { }

        /// <summary>
        /// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them by
        /// the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        // RGBA32 bytes, rows from the bottom.
        public void LoadRawTextureData(byte[] data)
        {
            for (int i = 0; i < pixels.Length && i * 4 + 3 < data.Length; i++)
                pixels[i] = new Color(data[i * 4] / 255f, data[i * 4 + 1] / 255f, data[i * 4 + 2] / 255f, data[i * 4 + 3] / 255f);
        }

        public void Apply() { }

        internal void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Reading this gives the shared material itself, while Unity's material getter makes and
        /// returns a copy owned by this renderer.
        /// </summary>
        public Material material;
        public int sortingOrder;

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = Vector2.one;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth = 1f;
        public float endWidth = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public void SetPositions(Vector3[] newPositions)
        {
            for (int i = 0; i < positions.Length && i < newPositions.Length; i++) positions[i] = newPositions[i];
        }
    }
}
