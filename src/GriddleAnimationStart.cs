/*
 * Runs the board's opening animation from Start. The game is paused and the pause-lock object is
 * shown while it plays. Panels slide from their hidden to their shown positions, the shown images
 * and number texts fade in, and the cell sprites fade from the hide to the show color when at
 * least one cell is painted. FixedUpdate advances all tweens each step. fEnd is invoked after the
 * start time plus a small margin; it clears the tweens, hides the lock and unpauses the game
 * unless the tutorial is active.
 */
using UnityEngine;

public class GriddleAnimationStart : MonoBehaviour
{
    public GriddleAnimation GA;
    public GameObject pauseLockButton;
    private ValueOfVector2[] vPanel;
    private ValueOfColor vImages;
    private ValueOfColor[] vNumbers;
    private ValueOfColor vCell;
    /// <summary>
    /// Added to startAnimationTime before fEnd runs, so the tweens get that much longer to run:
    /// with a start time of 1, fEnd runs at 1.2 s.
    /// </summary>
    private const float SYNCHRONIZED = 0.2f;

    // Start is called before the first frame update
    void Start()
    {
        Status.onPause = true;
        enabled = true;
        pauseLockButton.SetActive(true);
        fPreparePanel();
        fPrepareImages();
        fPrepareNumbers();
        // The same check guards fStartCell in FixedUpdate, so vCell is used only when it was built
        // here.
        if (Griddle.gate.paintedCellsCount > 0)
        {
            fPrepareCells();
        }
        Invoke(nameof(fEnd), GA.startAnimationTime + SYNCHRONIZED);
    }
    private void fPreparePanel()
    {
        vPanel = new ValueOfVector2[GA.panels.Length];
        for (int i = 0; i < GA.panels.Length; i++)
        {
            GA.panels[i].anchoredPosition = GA.hidePanels[i];
            vPanel[i] = new ValueOfVector2(GA.hidePanels[i], GA.showPanels[i], GA.startAnimationTime);
        }
    }
    private void fPrepareImages()
    {
        vImages = new ValueOfColor(GA.hide, GA.show, GA.startAnimationTime);
        for (int i = 0; i < GA.griddleShowedImages.Count; i++)
        {
            GA.griddleShowedImages[i].color = GA.hide;
        }
    }
    private void fPrepareNumbers()
    {
        vNumbers = new ValueOfColor[GA.griddleNumbers.Count];
        for (int i = 0; i < GA.griddleNumbers.Count; i++)
        {
            // Each number keeps its own current color as the target, so differently colored
            // numbers fade in to their own colors; only the alpha starts at zero.
            Color transparent = GA.griddleNumbers[i].color;
            transparent = new Color(transparent.r, transparent.g, transparent.b, 0f);
            vNumbers[i] = new ValueOfColor(transparent, GA.griddleNumbers[i].color, GA.startAnimationTime);
            GA.griddleNumbers[i].color = transparent;
        }
    }
    private void fPrepareCells()
    {
        vCell = new ValueOfColor(GA.hide, GA.show, GA.startAnimationTime);
        for (int x = 0; x < Griddle.gate.girdSize[0]; x++)
        {
            for (int y = 0; y < Griddle.gate.girdSize[1]; y++)
            {
                Griddle.gate.cellsScript[x, y].cell.color = GA.hide;
            }
        }
    }
    private void FixedUpdate()
    {
        fStartPanel();
        fStartImages();
        fStartNumbers();
        if (Griddle.gate.paintedCellsCount > 0)
        {
            fStartCell();
        }
    }
    private void fStartPanel()
    {
        for (int i = 0; i < GA.panels.Length; i++)
        {
            GA.panels[i].anchoredPosition = vPanel[i].MoveTowards(GA.panels[i].anchoredPosition);
        }
    }
    private void fStartImages()
    {
        for (int i = 0; i < GA.griddleShowedImages.Count; i++)
        {
            GA.griddleShowedImages[i].color = vImages.MoveTowards(GA.griddleShowedImages[i].color);
        }
    }
    private void fStartNumbers()
    {
        for (int i = 0; i < GA.griddleNumbers.Count; i++)
        {
            GA.griddleNumbers[i].color = vNumbers[i].MoveTowards(GA.griddleNumbers[i].color);
        }
    }
    private void fStartCell()
    {
        for (int x = 0; x < Griddle.gate.girdSize[0]; x++)
        {
            for (int y = 0; y < Griddle.gate.girdSize[1]; y++)
            {
                Griddle.gate.cellsScript[x, y].cell.color = vCell.MoveTowards(Griddle.gate.cellsScript[x, y].cell.color);
            }
        }
    }
    void fEnd()
    {
        vPanel =  null;
        vImages = null;
        vNumbers = null;
        vCell = null;
        pauseLockButton.SetActive(false);
        enabled = false;
        // While the tutorial is active, the pause stays on after the animation ends.
        if (!Tutorial_Static.enable)
        {
            Status.onPause = false;
        }
    }
}
