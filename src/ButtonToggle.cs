/*
 * Colors a two-part toggle so that one side looks active and the other inactive. SetOn highlights
 * the right image and text and dims the left, SetOff does the reverse, and all four colors come
 * from the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonToggle : MonoBehaviour
{
    [SerializeField]private Image _imgLeft;
    [SerializeField]private Image _imgRight;

    [SerializeField]private Text _txtLeft;
    [SerializeField]private Text _txtRight;

    [SerializeField]
    private Color _activeTextColor;

    [SerializeField]
    private Color _activeBgColor;

    [SerializeField]
    private Color _deactiveTextColor;

    [SerializeField]
    private Color _deactiveBgColor;

    public void SetOn()
    {
        _imgLeft.color = _deactiveBgColor;
        _txtLeft.color = _deactiveTextColor;

        _imgRight.color = _activeBgColor;
        _txtRight.color = _activeTextColor;
    }

    public void SetOff()
    {
        _imgRight.color = _deactiveBgColor;
        _txtRight.color = _deactiveTextColor;

        _imgLeft.color = _activeBgColor;
        _txtLeft.color = _activeTextColor;
    }

    [ContextMenu("Update References")]
    public void UpdateRefercences()
    {
        _imgLeft = transform.Find("Left").GetComponent<Image>();
        _imgRight = transform.Find("Right").GetComponent<Image>();
        _txtLeft = transform.Find("TextLeft").GetComponent<Text>();
        _txtRight = transform.Find("TextRight").GetComponent<Text>();
    }
}
