/*
 * Logs the Value of two inspector-assigned BoolReference fields once, in Start, so the two setups
 * can be compared side by side in the console.
 */
using UnityEngine;
using HeathenEngineering.Scriptable;

namespace HeathenEngineering.Serializable.Demo
{
    public class ExampleReferencingAVariable : MonoBehaviour
    {
        public BoolReference useAsAConstant;
        public BoolReference useAsAReference;

        // Start is called before the first frame update
        void Start()
        {
            Debug.Log("The constant value is " + useAsAConstant.Value.ToString());
            Debug.Log("The constant value is " + useAsAReference.Value.ToString());
        }
    }
}
