/*
 * On start, puts the sprite chosen by LVL.gate.GetCurrentBack() into whichever of a UI image and a
 * sprite renderer is assigned; the returned index must lie within backgroundList.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour {

    [SerializeField]
    private UnityEngine.UI.Image background;
    [SerializeField]
    private SpriteRenderer background2;

    [SerializeField]
    private Sprite[] backgroundList;

    private void Start()
    {
        SetBackground();
    }

    public void SetBackground()
    {
        if (background != null)
        {
            background.sprite = backgroundList[LVL.gate.GetCurrentBack()];
        }
        if (background2 != null)
        {
            background2.sprite = backgroundList[LVL.gate.GetCurrentBack()];
        }
    }
}
