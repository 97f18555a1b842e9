// Stand-in for the Heathen kit's base class of UI behaviours.
using UnityEngine;

namespace HeathenEngineering.Tools
{
    public class HeathenUIBehaviour : MonoBehaviour
    {
    }
}
