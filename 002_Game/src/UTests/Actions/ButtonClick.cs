/*
 * UI test step that clicks the Button found through testPathKey. While the base delay runs,
 * OnPreAction blinks the button image's alpha, with no interactable check. OnAction succeeds only
 * for an existing, interactable Button. It then sends a pointer-click event straight to that
 * object through ExecuteEvents instead of simulating real input.
 */
using UnityEngine;
using UnityEngine.UI;
using UTests.Utils;
using UnityEngine.EventSystems;

namespace UTests.Actions
{
    [UiTestAction]
    public class ButtonClick : BaseAction
    {        
        [TestPathKey(UiControllType.Button)]
        public string testPathKey;

        public override void OnPreAction()
        {
            GameObject currTestObject = FindObject(testPathKey);
            if (currTestObject != null)
            {
                Button button = currTestObject.GetComponent<Button>();
                if(button != null)
                {
                    button.image.color = CalcBlinkColor(button.image.color);
                }
            }            
        }

        public override bool OnAction()
        {
            GameObject currTestObject = FindObject(testPathKey);
            if (currTestObject != null)
            {
                Button button = currTestObject.GetComponent<Button>();
                if (button == null)
                {
                    return false;
                }

                if (button.interactable == false)
                {
                    return false;
                }

                PointerEventData pointer = new PointerEventData(EventSystem.current);
                // The event goes directly to the button's click handler, so raycasting and objects
                // covering the button do not matter.
                ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerClickHandler);

                return true;
            }

            return false;
        }
    }
}
