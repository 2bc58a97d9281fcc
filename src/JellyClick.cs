/*
 * Plays the touch animation on hover or on Touch, and plays the move animation on mouse exit or,
 * after Touch, once timeCount has counted down from one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class JellyClick : MonoBehaviour
{
	public Animator animator;
	public bool touch;
	public float timeCount = 1;

	private void Update()
	{
		if (touch)
		{
			timeCount -= Time.deltaTime;
			if (timeCount <= 0)
			{
				timeCount = 1;
				touch = false;
				animator.Play("JellyMove");
			}
		}
	}

	private void OnMouseEnter()
    {
		animator.Play("JellyTuch");
    }
	private void OnMouseExit()
	{
		animator.Play("JellyMove");
    }

	public void Touch()
	{
		animator.Play("JellyTuch");
		touch = true;
	}
}
