/*
 * Handles one cell of the grid: it reacts to hover, enter and exit, starts paint strokes, shows
 * hover, shadow and number markers, and plays fade, blink and tutorial sprite effects. The
 * painting itself is handed to an ICell painter that Awake picks for mobile or desktop. Shared
 * stroke state lives in Griddle.gate (start and end points, isPaint, hover type), and
 * GriddleCellController draws the shadows and ends strokes. fBeforeStart must run before the cell
 * takes input, because it caches the singletons and loads the cell's progress.
 */
using System.Collections;
using UnityEngine;

public class GriddleCell : MonoBehaviour
{
    public Transform cellTransform;

    public int X;
    public int Y;
    [HideInInspector]
    public Griddle_Desc GDesc;
    [HideInInspector]
    public Griddle_Bonus GB;
    [HideInInspector]
    public GriddleCellController GCC;

    public int typeCell = Griddle.notPaint;
    public bool MustPaint = false;

    [Header("Sprites")]
    public SpriteRenderer cell;
    public SpriteRenderer shadow;
    public SpriteRenderer onHover;
    public TextMesh number;
    public MeshRenderer numberMesh;
    public SpriteRenderer blink;
    public SpriteRenderer paintCell;
    public Collider2D theCollider;
    public SpriteRenderer tutorialSelector;

    ValueOfColor V;
    ValueOfColor V2;

    ICell cellPainter;

    /// <summary>
    /// Screen-width fraction on the left where input is ignored; fBreak mirrors it with 0.83 on the
    /// right, so on a 1000 px wide screen only pointer x from 170 to 830 reaches the cells.
    /// </summary>
    private const float GRIDDLE_DEATH_ZONE = 0.17f;
    static bool isCoroutineStart = false;

    void Awake()
    {
        if (Status.isMobile)
        {
            cellPainter = new GriddleCellPainterMobile(this);
        }
        else
        {
            cellPainter = new GriddleCellPainter(this);
        }
    }
    void fSetArdessX(int x)
    {
        X = x;
    }
    void fSetArdessY(int y)
    {
        Y = y;
    }
    void fBeforeStart()
    {
        GDesc = Griddle_Desc.gate;
        GB = Griddle_Bonus.gate;
        GCC = GriddleCellController.gate;
        cell.enabled = false;
        shadow.enabled = false;
        onHover.enabled = false;
        numberMesh.enabled = false;
        // MustPaint is true only when the control grid marks this cell as Griddle.paint.
        MustPaint = Griddle.gate.controlCells[X, Y] == Griddle.paint;

        cellPainter.fLoadProgress();
    }
    /// <summary>
    /// Returns true when input to this cell must be ignored: the game is paused, the tutorial
    /// allows none of ok, cross or plain input here, the pointer is outside the central band, the
    /// board is moving or zooming, or GriddleCellController.isPained is set.
    /// </summary>
    private bool fBreak()
    {
        if (Status.onPause) { return true; }
        if (Tutorial_Static.enable && !Tutorial_Static.okAvaliable[X, Y] && !Tutorial_Static.crossAvaliable[X, Y] && !Tutorial_Static.avaliable[X, Y]) { return true; }
        if (Input.mousePosition.x < Screen.width * GRIDDLE_DEATH_ZONE || Input.mousePosition.x > Screen.width * 0.83f) { return true; }
        if (Griddle.gate.onMoved || Griddle.gate.onZoomed) { return true; }
        if (GriddleCellController.isPained) { return true; }
        return false;
    }
    private void OnMouseOver()
    {
        if (Status.onPause)
        {
            return;
        } 

        cellPainter.OnMouseOver(); 
    }
    /// <summary>
    /// Starts a stroke at this cell, after an optional delay. fBreak and isPaint are checked only
    /// before the wait; shift, click, cancel and isCoroutineStart are checked after it, so any of
    /// them changing during the delay stops the stroke. With cross true, isTypeCross becomes false
    /// and the hover sprite is OnHover. With oneClick, the controller ends the stroke at once.
    /// </summary>
    public IEnumerator fSetStartPoint(bool cross, bool oneClick, float timeout = 0)
    {
        if (!fBreak())
        {
            if (!Griddle.gate.isPaint)
            {                
                if (timeout > 0)
                {
                    yield return new WaitForSeconds(timeout);
                }
                if (!Griddle.gate.isShifted && !Griddle.gate.isCellClicked &&!Griddle_Mover.cancelCellDelay && !isCoroutineStart)
                {
                    Griddle.gate.startPoint[0] = X;
                    Griddle.gate.startPoint[1] = Y;

                    Griddle.gate.endPoint[0] = X;
                    Griddle.gate.endPoint[1] = Y;
                    Griddle.gate.isPaint = true;
                    Griddle.gate.isStartPaint = true;
                    Griddle.gate.isTypeCross = !cross;

                    if (Status.isMobile)
                    {
                        GCC.fShowShadow(X, Y);
                    }
                    if (cross)
                    {
                        Griddle.gate.typeCellHover = GDesc.OnHover;
                    }
                    else
                    {
                        Griddle.gate.typeCellHover = GDesc.OnHoverCross;
                    }
                    if (oneClick)
                    {
                        GCC.fEndPaint();
                    }
                }                
            }
        }
    }
    private void OnMouseEnter()
    {                
        if (fBreak()) { return; }
        // Outside a stroke the desktop shows a hover sprite chosen by paintType[0]; during a
        // stroke, entering a cell moves the end point here and lets the controller update the
        // stroke type.
        if (!Griddle.gate.isPaint)
        {
            if (!Status.isMobile)
            {
                onHover.enabled = true;
                if (Griddle.gate.paintType[0] == 0)
                {
                    onHover.sprite = GDesc.OnHover;
                }
                else
                {
                    onHover.sprite = GDesc.OnHoverCross;
                }
            }            
        }
        else
        {
            Griddle.gate.endPoint[0] = X;
            Griddle.gate.endPoint[1] = Y;
            GCC.fEndPointType();
        }
        if (!Status.isMobile)
        {
            GCC.fShowShadow(X, Y);
        }       
    }
    private void OnMouseExit()
    {
        
        if (!Griddle.gate.isPaint)
        {
            onHover.enabled = false;
            onHover.sprite = GDesc.Null;
        }
        if (!Status.isMobile)
        {
            // Only leaving a border cell (first or last row or column) hides all shadows; leaving
            // an inner cell keeps them.
            if (X == Griddle.gate.girdSize[0] - 1 || Y == Griddle.gate.girdSize[1] - 1 || X == 0 || Y == 0)
            {
                GCC.fHideAllShadow();
            }
        }
        
    }
    public void fClear()
    {
        onHover.enabled = false;
        onHover.sprite = GDesc.Null;
        numberMesh.enabled = false;
        number.text = string.Empty;
    }
    public void fSetShadow(int x, int y)
    {
        shadow.enabled = true;
        // Only cells that share a row or column with (x, y) get the shadow sprite; the others get
        // the Null sprite but stay enabled.
        shadow.sprite = X == x || Y == y ? GDesc.Shadow : GDesc.Null;
    }
    public void fHideShadow()
    {
        shadow.enabled = false;
        shadow.sprite = GDesc.Null;
    }
    public void fLetsPaint(float timeout)
    {
        cellPainter.fLetsPaint(timeout);
    }
    public void fLetsPaintToltip(float timeout)
    {
        cellPainter.fLetsPaintToltip(timeout);
    }
    public void fCheck()
    {
        cellPainter.fCheck();
    }
    /// <summary>
    /// Waits, plays the filled or crossed-out sound depending on whether the sprite is Paint, then
    /// fades the cell from transparent white to opaque white over 0.125 s.
    /// </summary>
    public IEnumerator fShowSprite(float wait)
    {
        var target = Color.white;
        cell.color = new Color(target.r, target.g, target.b, 0);
        yield return new WaitForSeconds(wait);
        if (cell.sprite == GDesc.Paint)
        {
            AudioManager.gate.PlaySound(AudioKeys.filled);
        }
        else
        {
            AudioManager.gate.PlaySound(AudioKeys.crossedOut);
        }
        Value V = new Value();
        V.SetSpeed(cell.color, target, 0.125f);
        // Runs 0.125 * frameRate steps, rounded up, waiting timeStep before each one; at a
        // frameRate of 60 this is i from 0 to 7, eight steps.
        for (int i = 0; i < 0.125f * Const.frameRate; i++)
        {
            yield return new WaitForSeconds(Const.timeStep);
            cell.color = V.MoveTowards(cell.color, target);
        }
    }    
    public void fFinish()
    {        
        shadow.enabled = false;
        shadow.sprite = GDesc.Null;
        fClear();
        theCollider.enabled = false;
    }
    public IEnumerator fBlink()
    {
        cell.enabled = true;
        cell.sprite = GDesc.Paint;
        Color target;
        cell.color = Color.white;
        target = new Color(1, 1, 1, 0);
        Value V = new Value();        
        V.SetSpeed(cell.color, target, 0.6f);
        // Runs 0.6 * frameRate steps and moves the color before each wait, the reverse of
        // fShowSprite; at a frameRate of 60 this is 36 steps.
        for (int i = 0; i < 0.6f * Const.frameRate; i++)
        {
            cell.color = V.MoveTowards(cell.color, target);
            yield return new WaitForSeconds(Const.timeStep);
        }
        // Afterwards the cell is hidden and reset to opaque white, so later sprites set on it
        // appear at full opacity.
        cell.enabled = false;
        cell.sprite = GDesc.Null;
        cell.color = Color.white;
    }
    public void fTutorailShowCell(bool b)
    {
        cell.enabled = true;
        if (b)
        {
            cell.sprite = GDesc.Paint;
        }
        else
        {
            cell.sprite = GDesc.Cross;
        }
    }
    public void fBlinkBoard()
    {
        tutorialSelector.enabled = true;
        tutorialSelector.sprite = GDesc.tutorialBoard;
    }
    public void fResetSprites()
    {
        cell.enabled = false;
        cell.sprite = GDesc.Null;
    }
    public void fResetBoard()
    {
        tutorialSelector.enabled = false;
        tutorialSelector.sprite = GDesc.Null;
    }
    public void fSetEndPoint(int i)
    {
        onHover.enabled = true;
        onHover.sprite = GDesc.OnHover;
        numberMesh.enabled = true;
        // Shows the integer i as text on this cell and redraws the shadows from this cell's
        // position.
        number.text = i + string.Empty;
        GCC.fShowShadow(X, Y);
    }
    public void fUseBonusMoney()
    {
        // Counts one more special money and spawns its effect at this cell's world position.
        SpecialMoney.moneyNum++;
        GDesc.fSpawnSpecialMoney(transform.position);
    }        
}
