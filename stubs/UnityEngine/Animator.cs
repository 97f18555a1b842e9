// Stand-ins for UnityEngine.Animator (holds values, animates nothing) and UnityEngine.Playables.PlayableDirector (only its clock runs).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }
}

namespace UnityEngine.Playables
{
    // Plays from its creation (play on awake); time follows the scaled game time.
    public class PlayableDirector : Behaviour
    {
        readonly double startedAt = Time.now;

        public double time => Time.now - startedAt;
    }
}
