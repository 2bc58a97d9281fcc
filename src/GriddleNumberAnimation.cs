/*
 * Plays a sprite sequence over number labels, addressed by group index and x and y, and sets the
 * label colors. Start turns animTime into a per-sprite delay. fStartAnimation enables an overlay
 * once and fades its label: it steps through animSprite in a coroutine, or shows the last sprite
 * at once when paused. fClearPaint undoes both.
 */
using System.Collections;
using UnityEngine;

public class GriddleNumberAnimation : MonoBehaviour
{
    public Sprite transparent;
    public Sprite[] animSprite;
    public float animTime;

    public SpriteRenderer[][][] animImage;
    public TMPro.TextMeshPro[][][] numberText;

    public Color fade;
    public Color normal, selected;

    bool isDone;

    void Start()
    {
        // Turns the total time into a delay per sprite: 0.5 s over 5 sprites gives 0.1 s each.
        animTime /= animSprite.Length;
    }
    public void fStartAnimation(int index, int x, int y)
    {
        // An overlay that is already enabled is left alone, so repeated calls do not restart the
        // sequence.
        if (animImage[index][x][y].enabled) { return; }
        animImage[index][x][y].enabled = true;
        numberText[index][x][y].color = fade;
        if (Status.onPause)
        {
            animImage[index][x][y].sprite = animSprite[animSprite.Length - 1];
        }
        else
        {
            StartCoroutine(fFade(index, x, y));
        }
    }
    IEnumerator fFade(int index, int x, int y)
    {
        for (int i = 0; i < animSprite.Length; i++)
        {
            animImage[index][x][y].sprite = animSprite[i];
            yield return new WaitForSeconds(animTime);
        }
    }
    public void fClearPaint(int index, int x, int y)
    {
        animImage[index][x][y].enabled = false;
        animImage[index][x][y].sprite = null;
        numberText[index][x][y].color = normal;
    }
    public void fEnableLight(int index, int x)
    {
        for (int i = 0; i < numberText[index].Length; i++)
        {
            for (int j = 0; j < numberText[index][i].Length; j++)
            {
                if (numberText[index][i][j] != null)
                {
                    // Within group index, labels whose first index equals x get the selected face
                    // color and all others get normal; null slots are skipped.
                    numberText[index][i][j].faceColor = i == x ? selected : normal;
                }
            }
        }
    }
}
