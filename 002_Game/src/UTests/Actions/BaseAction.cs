/*
 * Base for UI test steps. Each TestAction call counts itself and subtracts frame time from
 * startDelay. While the delay has not gone below zero it runs OnPreAction and returns false; after
 * that it returns the result of OnAction. FindObject resolves a path key through
 * TestPathDictionary and then finds the object in the scene.
 */
using UnityEngine;
using UTests.Utils;

namespace UTests.Actions
{
    public class BaseAction : MonoBehaviour
    {
        [ReadOnly]
        public bool passed;

        [ReadOnly]
        public int actionsCount;

        public bool IsFailed { get; set; }

        public float startDelay;

        public string lable = string.Empty;

        void Start()
        {
            IsFailed = false;

            actionsCount = 0;
        }

        public bool TestAction()
        {
            actionsCount++;

            // For example, a startDelay of 0.5 at 60 frames per second runs about 30 pre-action
            // calls. A delay of 0 acts on the first call once deltaTime is positive.
            startDelay -= Time.deltaTime;

            if (startDelay < 0.0f)
            {
                return OnAction();
            }

            OnPreAction();

            return false;
        }

        public virtual void OnPreAction() { }
        public virtual bool OnAction() { return false; }

        protected Color CalcBlinkColor(Color currColor)
        {
            // The alpha cycles from 0 to 1 and back every two thirds of a second; RGB is kept.
            return new Color(currColor.r, currColor.g, currColor.b, Mathf.PingPong(Time.time*3.0f, 1f));
        }

        protected GameObject FindObject(string pathKey)
        {
            string testObjPath = string.Empty;
            if (TestPathDictionary.Instance.FindByKey(pathKey, out testObjPath))
            {
                // GameObject.Find returns only active objects, so an inactive target yields null.
                GameObject currTestObject = GameObject.Find(testObjPath);
                if (currTestObject != null)
                {
                    return currTestObject;
                }
            }

            return null;
        }
    }
}
