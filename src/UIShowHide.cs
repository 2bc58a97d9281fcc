/*
 * Fades an Image toward its show or hide color over time seconds. SetTarget stores the target,
 * derives the speed from the current color and enables the component. FixedUpdate then steps the
 * color and disables itself once the color equals the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowHide : MonoBehaviour
{
    [SerializeField] private Image image;
    [SerializeField] private Color show;
    [SerializeField] private Color hide;
    private Color target;
    [SerializeField] private float time;
    [SerializeField] private bool runOnStart;
    Value V = new Value();

    void Start()
    {
        if (runOnStart)
        {
            // Forcing the hide color first means a run-on-start fade always begins from the hidden
            // color.
            image.color = hide;
            Show();
        }
        else
        {
            enabled = false;
        }
    }
    void FixedUpdate()
    {
        if (image.color != target)
        {
            image.color = V.MoveTowards(image.color, target);
        }
        else
        {
            enabled = false;
        }
    }
    public void Show()
    {
        SetTarget(show);
    }
    public void Hide()
    {
        SetTarget(hide);
    }

    void SetTarget(Color value)
    {
        target = value;
        V.SetSpeed(image.color, target, time);
        enabled = true;
    }
}
