/*
 * When no joystick is connected, Start copies the assigned Selectable's normal color into its
 * highlighted color, so hovering shows no visible highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Battle;

public class ButtonHighlighter : MonoBehaviour
{    
    [SerializeField]
    private Selectable _obj;

    public ButtonHighlighter() { }

    private void Start()
    {
        if (Input.GetJoystickNames().Length <= 0 && _obj != null)
        {
            var colorBlock = _obj.colors;
            colorBlock.highlightedColor = colorBlock.normalColor;
            _obj.colors = colorBlock;
        }
    }
}
