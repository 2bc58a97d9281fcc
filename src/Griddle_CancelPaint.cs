/*
 * Drives a cancel button for painting. Hovering changes its alpha, and a mouse-up over it calls
 * GCC.fCancelPaint and resets the tutorial paint counter. Releasing shows a tooltip that then
 * fades out. On Start the object hides itself after placing the bonus bar and setting the tooltip
 * text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Griddle_CancelPaint : MonoBehaviour {

    public GriddleCellController GCC;

    public Image cancel;

    public Text toltipText;
    public Image toltipBack;

    public RectTransform bonusBar;
    public Vector2 bonusBarPos;

    void Start() {
        gameObject.SetActive(false);
        bonusBar.anchoredPosition = bonusBarPos;

        toltipText.text = Localizator.GetText("game_txt_reset_description");
    }

    public void fOnEnter() {
        cancel.color = fGetTransparent(cancel.color, 1);
    }

    public void fOnExit() {
        cancel.color = fGetTransparent(cancel.color, 0.5f);
    }

    void OnMouseOver() {
        if (Input.GetMouseButtonUp(0)) {
            GCC.fCancelPaint();
            cancel.color = fGetTransparent(cancel.color, 0.5f);
            // paintedPoints ends as 0 when the tutorial's selected cell is below 5, otherwise -1.
            Tutorial_Static.paintedPoints = -1;
            if (Tutorial_Static.selectedCell < 5)
                Tutorial_Static.paintedPoints = 0;
        }

        if (Input.GetMouseButton(0)) {
            if (cancel.color.a  < 1f) {
                cancel.color = fGetTransparent(cancel.color, 1);
            }
        }
    }

    void OnMouseExit() {
        cancel.color = fGetTransparent(cancel.color, 0.5f);
    }

    void OnMouseUp() {
        // Stopping any running fade first lets a new release restart the tooltip from full
        // opacity.
        StopAllCoroutines();
        StartCoroutine(fFade());
    }

    IEnumerator fFade() {
        toltipText.color  = fGetTransparent(toltipText.color,  1F);
        toltipBack.color  = fGetTransparent(toltipBack.color,  0.8F);

        yield return new WaitForSeconds(0.5f);

        // Alpha falls by 2/255 per pass over 128 passes, ending at 1/255, about 0.004, not exactly
        // zero; the backdrop follows at 0.8 of that.
        for (int i = 255; i >= 0; i -= 2) {
            toltipText.color = fGetTransparent(toltipText.color, i / 255F);
            toltipBack.color = fGetTransparent(toltipBack.color, i / 255F * 0.8F);

            yield return new WaitForSeconds(0.0125F / 10F);
        }
    }

    private Color fGetTransparent(Color color, float a) {
        return new Color(color.r, color.g, color.b, a);
    }
}
