/*
 * Shows the eyes image while the pointer is over this UI element and hides it when the pointer
 * leaves; this needs an EventSystem to raise the pointer enter and exit events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUI_Options_Wolf : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image eyes;
    public void OnPointerEnter(PointerEventData eventData)
    {
        eyes.enabled = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        eyes.enabled = false;
    }
}
