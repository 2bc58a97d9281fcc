/*
 * Scrolls the map while an arrow is held: a press longer than CLICK_DELAY moves MapMove by speed
 * per second and pauses its drag handling, while a shorter tap jumps the map by speed once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_Map_Pointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public float speed;

	public MapMove MM;

	private bool move;

	private const float CLICK_DELAY = 0.15f;

	public void OnPointerDown(PointerEventData eventData)
	{
		Invoke("StartMove", CLICK_DELAY);
	}

	private void StartMove()
	{
		move = true;
		MM.enabled = false;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (!move)
		{
			MM.SetPosition(MM.maps[0].anchoredPosition.y + speed);
		}
		CancelInvoke();
		move = false;
		MM.enabled = true;
	}

	private void Update()
	{
		if (Input.GetMouseButton(0))
		{
			if (move)
			{
				MM.SetPosition(MM.maps[0].anchoredPosition.y + speed * Time.deltaTime);
            }
		}
		else
		{
			move = false;
			MM.enabled = true;
		}
	}
}
