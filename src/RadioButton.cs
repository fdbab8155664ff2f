/*
 * A radio-style option whose state is whether its check sprite's object is active. A click does
 * not change that state; it only passes this button to ClickEvent, so a listener decides which
 * options to turn On or Off.
 */
using UnityEngine;

public class RadioButton : MonoBehaviour
{
    public System.Action<RadioButton> ClickEvent;

    [SerializeField] private UISprite check = null;

    public bool Status
    {
        get
        {
            if(check == null)
            {
                return false;
            }

            return check.gameObject.activeSelf;
        }
    }

    public void On()
    {
        if(check != null && check.gameObject.activeSelf == false)
        {
            check.gameObject.SetActive(true);
        }
    }

    public void Off()
    {
        if (check != null && check.gameObject.activeSelf)
        {
            check.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With no listener attached, a click does nothing.
    /// </summary>
    private void OnClick()
	{
        if(ClickEvent != null)
        {
            ClickEvent(this);
        }
	}
}
