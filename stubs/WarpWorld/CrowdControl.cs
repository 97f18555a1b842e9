// Stand-in for the Crowd Control SDK: a timed effect that only carries its name, and an effect instance; no viewer effect ever starts.
using UnityEngine;

namespace WarpWorld.CrowdControl
{
    public class DemoTimedEffect : MonoBehaviour
    {
        public string displayName;
    }

    public class CCEffectInstance
    {
    }
}
