/*
 * Awake stores the most recently awakened instance in the static gate field, so other code can
 * reach its trophy popup references.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophieObj : MonoBehaviour
{
    public static TrophieObj gate;
    public RectTransform rect;
    public Image icon;
    public Text header;
    public Text description;
    public UIShowHide UIS;
    public UITextShowHide UITS;
    public TrophiesToltip TT;

    void Awake()
    {
        gate = this;
    }
}
