/*
 * Lets code outside a MonoBehaviour run coroutines by starting them on one shared CoroutineTool
 * component, taken from the scene or created on a new GameObject on first use.
 */
using System.Collections;
using UnityEngine;

namespace BeltaVel.Tool
{
    public class CoroutineTool : MonoBehaviour
    {
        static CoroutineTool mInstance = null;
        static CoroutineTool instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType(typeof(CoroutineTool)) as CoroutineTool;
                    if (mInstance == null)
                    {
                        mInstance = (new GameObject("CoroutineTool")).AddComponent<CoroutineTool>();
                    }
                }

                return mInstance;
            }
        }
        /// <summary>
        /// A component placed in the scene claims the shared slot, so the getter reuses it instead
        /// of creating another.
        /// </summary>
        void Awake()
        {
            if (mInstance == null)
            {
                mInstance = this;
            }
        }

        IEnumerator Perform(IEnumerator coroutine)
        {
            yield return StartCoroutine(coroutine);
        }
        public static void DoCoroutine(IEnumerator coroutine)
        {
            instance.StartCoroutine(instance.Perform(coroutine));
        }
    }
}
