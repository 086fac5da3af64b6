/*
 * UI test step that writes inputValue into the InputField found through testPathKey. While the
 * base delay runs, OnPreAction blinks the field's text alpha if the field is interactable.
 * OnAction succeeds only when the object exists, has an InputField and that field is interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UTests.Utils;

namespace UTests.Actions
{
    [UiTestAction]
    public class AddTextToInputField : BaseAction
    {
        /// <summary>
        /// Text placed in the field when the action fires.
        /// </summary>
        public string inputValue;
        
        [TestPathKey(UiControllType.InputField)]
        public string testPathKey;

        public override void OnPreAction()
        {
            GameObject currTestObject = FindObject(testPathKey);
            if (currTestObject != null)
            {
                InputField button = currTestObject.GetComponent<InputField>();
                if(button != null && button.interactable == true)
                {
                    button.textComponent.color = CalcBlinkColor(button.textComponent.color);
                }
            }
        }

        public override bool OnAction()
        {
            GameObject currTestObject = FindObject(testPathKey);
            if (currTestObject != null)
            {
                InputField inputField = currTestObject.GetComponent<InputField>();
                if (inputField == null)
                {
                    return false;
                }

                if(inputField.interactable == false)
                {
                    return false;
                }

                // This replaces any existing text rather than appending to it.
                inputField.text = inputValue;

                return true;
            }

            return false;
        }
    }
}
