/*
 * Fades several Text elements together toward their show or hide color. A single speed is derived
 * from the first element's color, and FixedUpdate stops once that first element matches the
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextShowHide : MonoBehaviour
{
    [SerializeField] private Text[] text;
    [SerializeField] private Color show;
    [SerializeField] private Color hide;
    private Color target;
    [SerializeField] private float time;
    [SerializeField] private bool runOnStart;
    Value V = new Value();

    void Awake()
    {
        // Unlike the Image version, no start color is forced, so the fade begins from the texts'
        // current color; text must hold at least one element, because text[0] is read.
        if (runOnStart)
        {
            Show();
        }
        else
        {
            enabled = false;
        }
    }
    void FixedUpdate()
    {
        if (text[0].color != target)
        {
            for (int i = 0; i < text.Length; i++)
            {
                text[i].color = V.MoveTowards(text[i].color, target);
            }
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
        V.SetSpeed(text[0].color, target, time);
        enabled = true;
    }
}
