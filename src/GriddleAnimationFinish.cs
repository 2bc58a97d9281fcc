/*
 * Runs the board's closing animation once fFinish is called. Panels slide from their shown to
 * their hidden positions, images and numbers fade, and then each cell's base sprite fades out
 * while its paint layer fades in to its colored value. Each fPrepare method snaps its objects to
 * their start values and builds a tween, and FixedUpdate advances the tweens. The later stages
 * wait for flags that Invoke sets after delays taken from GriddleAnimation. Cell data comes from
 * Griddle.gate. fEnd hides what is left, disables the component and drops the tweens.
 */
using UnityEngine;

public class GriddleAnimationFinish : MonoBehaviour
{
    public GriddleAnimation GA;
    public GriddleNumberAnimation GNA;
    ValueOfVector2[] vPanel;
    ValueOfColor vImages;
    ValueOfColor vNumbers;
    ValueOfColor vCell;
    ValueOfColor[,] vCell2;
    bool finishCell;
    bool finishImages;

    void Awake()
    {
        // Stays idle until fFinish enables it, so FixedUpdate never runs against tweens that have
        // not been prepared.
        enabled = false;

    }
    public void fFinish()
    {
        enabled = true;
        fPreparePanel();
        fPrepareImages();
        fPrepareNumbers();
        fPrepareCells();
        // Panels start moving at once and images and numbers start on the next Invoke check. Cells
        // begin after the panel time plus the timeout, and fEnd runs once the cell fade time has
        // also passed. Example: finish 1, timeout 0.5 and color 0.8 start the cells at 1.5 s and
        // call fEnd at 2.3 s.
        Invoke(nameof(fStartFinishImages), 0);
        Invoke(nameof(fStartFinishCell), GA.finishAnimationTime + GA.animationTimeout);
        Invoke(nameof(fEnd), GA.finishAnimationTime + GA.animationTimeout + GA.finishColorAnimationTime);
    }

    private void fPreparePanel()
    {
        // showPanels and hidePanels are indexed in parallel with panels, so each must hold at
        // least panels.Length entries.
        vPanel = new ValueOfVector2[GA.panels.Length];
        for (int i = 0; i < GA.panels.Length; i++)
        {
            GA.panels[i].anchoredPosition = GA.showPanels[i];
            vPanel[i] = new ValueOfVector2(GA.showPanels[i], GA.hidePanels[i], GA.finishAnimationTime);
        }
    }
    private void fPrepareImages()
    {
        vImages = new ValueOfColor(GA.show, GA.hide, GA.finishImagesAnimationTime);
        for (int i = 0; i < GA.griddleHidedImages.Count; i++)
        {
            GA.griddleHidedImages[i].color = GA.show;
        }
    }
    private void fPrepareNumbers()
    {
        // On mobile the numbers are hidden at once instead of faded, so vNumbers stays null and
        // FixedUpdate skips fFinishNumbers under the same check.
        if (!Status.isMobile)
        {
            vNumbers = new ValueOfColor(GNA.fade, GA.hideNumbers, GA.finishImagesAnimationTime);
            for (int i = 0; i < GA.griddleNumbers.Count; i++)
            {
                GA.griddleNumbers[i].color = GNA.fade;
            }
        }
        else
        {
            for (int i = 0; i < GA.griddleNumbers.Count; i++)
            {
                GA.griddleNumbers[i].gameObject.SetActive(false);
            }
        }        
    }
    private void fPrepareCells()
    {
        vCell2 = new ValueOfColor[Griddle.gate.girdSize[0], Griddle.gate.girdSize[1]];
        vCell = new ValueOfColor(GA.show, GA.hide, GA.finishColorAnimationTime);
        for (int x = 0; x < Griddle.gate.girdSize[0]; x++)
        {
            for (int y = 0; y < Griddle.gate.girdSize[1]; y++)
            {
                // Each cell's fFinish clears its hover, shadow and number and disables its
                // collider, so the cell no longer takes input during the animation.
                Griddle.gate.cellsScript[x, y].fFinish();
                Color target = Griddle.gate.coloredCells[x, y];
                // The paint layer starts at the cell's target color with zero alpha, so its tween
                // only raises the alpha.
                Griddle.gate.cellsScript[x, y].paintCell.color = new Color(target.r, target.g, target.b, 0);
                vCell2[x, y] = new ValueOfColor(Griddle.gate.cellsScript[x, y].paintCell.color, target, GA.finishColorAnimationTime);
            }
        }
    }
    private void FixedUpdate()
    {
        fFinishPanel();
        // The flags are set only by the Invoke calls in fFinish, so before they fire FixedUpdate
        // moves nothing but the panels.
        if (finishImages)
        {
            fFinishImages();
            if (!Status.isMobile)
            {
                fFinishNumbers();
            }
        }
        if (finishCell)
        {
            fFinishCell();
        }
    }
    private void fFinishPanel()
    {
        for (int i = 0; i < GA.panels.Length; i++)
        {
            GA.panels[i].anchoredPosition = vPanel[i].MoveTowards(GA.panels[i].anchoredPosition);
        }
    }
    private void fFinishImages()
    {
        for (int i = 0; i < GA.griddleHidedImages.Count; i++)
        {
            GA.griddleHidedImages[i].color = vImages.MoveTowards(GA.griddleHidedImages[i].color);
        }
    }
    private void fFinishNumbers()
    {
        for (int i = 0; i < GA.griddleNumbers.Count; i++)
        {
            GA.griddleNumbers[i].color = vNumbers.MoveTowards(GA.griddleNumbers[i].color);
        }
    }
    void fStartFinishCell()
    {
        finishCell = true;
        for (int x = 0; x < Griddle.gate.girdSize[0]; x++)
        {
            for (int y = 0; y < Griddle.gate.girdSize[1]; y++)
            {
                // Paint and blink layers are switched on only now, so the transparent paint colors
                // set in fPrepareCells become visible as they fade in.
                Griddle.gate.cellsScript[x, y].paintCell.enabled = true;
                Griddle.gate.cellsScript[x, y].blink.enabled = true;
            }
        }
    }
    void fStartFinishImages()
    {
        finishImages = true;
    }
    void fFinishCell()
    {
        for (int x = 0; x < Griddle.gate.girdSize[0]; x++)
        {
            for (int y = 0; y < Griddle.gate.girdSize[1]; y++)
            {
                Griddle.gate.cellsScript[x, y].cell.color = vCell.MoveTowards(Griddle.gate.cellsScript[x, y].cell.color);
                Griddle.gate.cellsScript[x, y].paintCell.color = vCell2[x, y].MoveTowards(Griddle.gate.cellsScript[x, y].paintCell.color);
            }
        }
    }
    void fEnd()
    {
        for (int i = 0; i < GA.griddleHidedImages.Count; i++)
        {
            GA.griddleHidedImages[i].enabled = false;
        }
        // Number objects are deactivated here only on desktop, because on mobile fPrepareNumbers
        // has already turned them off.
        if (!Status.isMobile)
        {
            for (int i = 0; i < GA.griddleNumbers.Count; i++)
            {
                GA.griddleNumbers[i].gameObject.SetActive(false);
            }
        }        
        // The base cell sprites are disabled and the paint layers stay on, so the colored picture
        // remains after the animation.
        for (int x = 0; x < Griddle.gate.girdSize[0]; x++)
        {
            for (int y = 0; y < Griddle.gate.girdSize[1]; y++)
            {
                Griddle.gate.cellsScript[x, y].cell.enabled = false;
            }
        }
        enabled = false;
        vPanel = null;
        vImages = null;
        vNumbers = null;
        vCell = null;
        vCell2 = null;
    }
}
