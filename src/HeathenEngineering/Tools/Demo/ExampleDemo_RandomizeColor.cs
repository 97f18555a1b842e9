/*
 * Sets a given ColorVariable to a random color from Unity's Random.ColorHSV with its default
 * ranges.
 */
using UnityEngine;
using HeathenEngineering.Scriptable;

namespace HeathenEngineering.Tools.Demo
{
    public class ExampleDemo_RandomizeColor : MonoBehaviour
    {
        public void RandomizeColor(ColorVariable target)
        {
            target.SetValue(Random.ColorHSV());
        }
    }
}
