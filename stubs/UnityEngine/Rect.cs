// Stand-in for UnityEngine.Rect (plain data).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public override string ToString() => string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x.ToString("F2"), y.ToString("F2"), width.ToString("F2"), height.ToString("F2"));
    }
}
