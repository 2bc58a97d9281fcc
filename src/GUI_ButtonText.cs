/*
 * Recolours a UI text to enter while the pointer is over the object and to exit when it leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUI_ButtonText : MonoBehaviour,
     IPointerEnterHandler, IPointerExitHandler
{
	public Text text;
	public Color enter;
	public Color exit;

	public void OnPointerEnter(PointerEventData eventData)
	{
		text.color = enter;
		
	}

	public  void OnPointerExit(PointerEventData eventData)
	{
		text.color = exit;
	}
}
