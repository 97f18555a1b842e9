// Stand-in for UnityEngine.Object: names, Unity's == on destroyed objects, Destroy, Instantiate, FindObject(s)OfType, DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        // Objects a scene file loads are numbered upwards, objects made in play downwards from -1, as in Unity;
        // FindObjectsOfType sorts by the number, so what play made comes first, the newest first.
        static int nextSceneId, nextPlayId;
        internal static bool sceneLoading;
        internal int instanceId = NewId();
        static int NewId() => sceneLoading ? ++nextSceneId : --nextPlayId;
        internal bool destroyed;
        string m_name = "";

        /// <summary>
        /// Reading or setting the name of a destroyed object works here, while Unity throws because
        /// the native object is gone.
        /// </summary>
        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = NewId();
            return copy;
        }

        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && !exists.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (ReferenceEquals(go, null)) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        // Live components (or objects) of a type on active GameObjects, in creation order.
        internal static List<T> FindAll<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.inPrefab) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (!c.destroyed && c is T t) found.Add(t);
            }
            return found;
        }

        // Sorted by instance number; the array's element type is the asked type, as Unity's is, so callers may cast it.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = FindAll<Object>().FindAll(type.IsInstanceOfType);
            found.Sort((a, b) => a.instanceId.CompareTo(b.instanceId));
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }
}
