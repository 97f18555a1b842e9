// Stand-in for the Heathen kit's scriptable variables: a bool reference and a colour variable that hold their value.
using System;
using UnityEngine;

namespace HeathenEngineering.Scriptable
{
    [Serializable]
    public class BoolReference
    {
        public bool Value;
    }

    public class ColorVariable : ScriptableObject
    {
        public Color Value;

        public void SetValue(Color value)
        {
            Value = value;
        }
    }
}
