/*
 * Swaps a button's sprite between normal, hover, pressed and disabled states from pointer events,
 * and plays a click on press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUI_ButtonState : MonoBehaviour,
	IPointerDownHandler, IPointerUpHandler, 
	IPointerEnterHandler, IPointerExitHandler
{
	public Image buttonImage;
	public Button buttonButton;

	[Header("Sprites")]
	public Sprite normal;
	public Sprite hover;
	public Sprite pressed;
	public Sprite disable;

	/// <summary>
	/// These flags let leaving and returning behave well: releasing while still hovered shows the
	/// hover sprite, and re-entering while held shows the pressed sprite.
	/// </summary>
	private bool onNormal;
	private bool onHover;
	private bool onPressed;
	private bool onDisable;

	/// <summary>
	/// Writing true or false runs the same reset as Unity's own enable and disable messages, so
	/// disabling the component also shows the disabled sprite and blocks the button.
	/// </summary>
	public bool enable{
		set{
			if(value)
			{
				OnEnable();
			}
			else
			{
				OnDisable();
			}
		}
	}

	public void OnEnable(){
        onPressed = false;
        onHover = false;
        onDisable = false;
        if (buttonImage != null)
		{
			buttonImage.sprite = normal;
		}
		if(buttonButton != null)
		{
			buttonButton.interactable = true;
		}
	}

	/// <summary>
	/// Falls back to an Image and a Button on the same object when none are assigned.
	/// </summary>
	void Awake()
	{
		if (buttonImage == null) {
            buttonImage = GetComponent<Image>();
		}
		if (buttonButton == null) {
			buttonButton = GetComponent<Button> ();
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// While disabled, every pointer handler returns early and the disabled sprite stays shown.
		if (onDisable)
			return;
		buttonImage.sprite = pressed;
		onPressed = true;
		AudioManager.gate.PlaySound (AudioKeys.click);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (onDisable)
			return;
		if (onHover) {
			buttonImage.sprite = hover;
		} else {
			buttonImage.sprite = normal;
		}
		onPressed = false;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (onDisable)
			return;
		if (onPressed) {
			buttonImage.sprite = pressed;
		} else {
			buttonImage.sprite = hover;
		}
		onHover = true;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (onDisable)
			return;
		buttonImage.sprite = normal;
		onHover = false;
	}

	public void OnDisable(){
		buttonImage.sprite = disable;
		onDisable = true;
		if(buttonButton != null)
		{
			buttonButton.interactable = false;
		}
	}
}
