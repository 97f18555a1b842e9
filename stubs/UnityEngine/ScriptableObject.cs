// Stand-in for UnityEngine.ScriptableObject: a data object made by CreateInstance (Awake and OnEnable run).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Makes the object by reflection, fills its defaults, then sends Awake and then OnEnable.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(so);
            Init(so);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        internal static void Init(ScriptableObject so)
        {
            Engine.Send(so, "Awake");
            Engine.Send(so, "OnEnable");
        }
    }
}
