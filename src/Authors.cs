/*
 * Scrolls a credits transform upward each frame and returns to the menu once it passes a height or
 * input arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class Authors : MonoBehaviour
{
    [SerializeField] private GUI_Option gui_Option;
    [SerializeField] private Transform move;
    [SerializeField] private float speed;
    [SerializeField] private float maxPosition;
    [SerializeField] private Vector3 startPosition;

    private void OnEnable()
    {
        // Reset on each enable so every showing restarts the scroll.
        move.localPosition = startPosition;
    }
    

    private void Update()
    {
        move.localPosition += Vector3.up * speed * Time.deltaTime;
        
        // Input.anyKey also counts held mouse buttons.
        if (move.localPosition.y > maxPosition || Input.anyKey)
        {
            Disable();
        }
    }


    private void Disable()
    {
        gui_Option.EnableCredits(false);
        gui_Option.EnableMenu(true);
    }
}
