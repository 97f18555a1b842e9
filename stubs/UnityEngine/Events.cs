// Stand-in for UnityEngine.Events: the event classes the scripts derive from.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> { }

    [Serializable]
    public class UnityEvent<T0, T1> { }
}
