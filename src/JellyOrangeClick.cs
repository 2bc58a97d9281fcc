/*
 * Plays the orange jelly touch animation when the pointer enters and switches back to the move
 * animation 0.6 seconds later, counted down in Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JellyOrangeClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	public Animator animator;
    private bool check;
    private float time = 0.6f;

	private void Update()
    {
        if (check)
        {
            // Entering again during the countdown does not reset time, so the return to the move
            // animation is not postponed.
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0.6f;
                check = false;
                animator.Play("JellyOrangeMove");
            }
        }
    }

	public void OnPointerEnter(PointerEventData eventData)
    {
		animator.Play("JellyOrangeTuch");
        check = true;
    }

	public void OnPointerExit(PointerEventData eventData)
    {
    }

	public void OnEnable()
	{
    }

	public void OnPointerDown(PointerEventData eventData)
	{
    }

	public void OnPointerUp(PointerEventData eventData)
	{
    }

	public void OnDisable()
	{
    }
}
