// Stand-in for UnityEngine.Vector4 (plain data).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static implicit operator Vector4(Vector2 v) => new Vector4(v.x, v.y, 0f, 0f);

        public override string ToString() => string.Format("({0}, {1}, {2}, {3})", x.ToString("F2"), y.ToString("F2"), z.ToString("F2"), w.ToString("F2"));
    }
}
