/*
 * Runs a drag-to-paint stroke across the grid. Update waits while Griddle.gate reports an active,
 * started paint. A button release ends the stroke, and holding both buttons cancels it.
 * fEndPointType then snaps the drag to a straight line along whichever axis spans more cells and
 * visits each cell of it, showing a running count and a hover sprite and painting the cell on the
 * frame its button comes up. On desktop, in the tutorial or pack 0, fCanPaintLine can reject the
 * whole line; repeated rejections lock input through the pain object and the static isPained flag
 * until ClearClicks runs.
 */
using UnityEngine;

public class GriddleCellController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds the instance whose Awake ran last; other scripts reach the
    /// controller through it.
    /// </summary>
    public static GriddleCellController gate = null;

    public GriddleValidation GV;
    public Griddle_Desc GD;
    public Griddle_ShowMoney G_SM;
    public GriddleNumberAnimation GNA;

    public GameObject pain;
    /// <summary>
    /// While true, Update returns at once, so no stroke can end or be cancelled; fCanPaintLine sets
    /// it after more than MAX_CLICKS errors and ClearClicks resets it.
    /// </summary>
    public static bool isPained;

    /// <summary>
    /// Delay handed to each cell's fLetsPaint. It is reset to 0 per line and raised by
    /// INCREMENT_TIMEOUT after each painted cell, giving delays of 0, 0.07, 0.14 s and so on.
    /// </summary>
    private float timeout;
    /// <summary>
    /// Set when fCanPaintLine rejects a line, so later cells of the same line stop at once without
    /// counting another error; cleared at the start of each fEndPointType.
    /// </summary>
    private bool err;
    const float INCREMENT_TIMEOUT = 0.07f;
    const int MAX_CLICKS = 3;
    const float RESET_TIME = 2f;
    const float PAIN_TIME = 3f;
    /// <summary>
    /// Error streak toward the input lock; reset by ClearClicks and by every successful paint in
    /// fPaintCell.
    /// </summary>
    int clicks;

    /// <summary>
    /// index holds the coordinates of the cell being visited, and vector holds the fixed-axis and
    /// stepping-axis pair later passed to fCanPaintLine.
    /// </summary>
    private int[] index = new int[2];
    private int[] vector = new int[] { 0, 1 };

    void Awake()
    {
        gate = this;
    }

    // Update is called once per frame
    void Update ()
    {
        // Locked after too many errors; all input here is ignored until ClearClicks runs.
        if (isPained)
            return;

        if (!Status.onPause)
        {
            // A pause blocks ending a stroke but not the cancel check below.
            if (Griddle.gate.isPaint && fMouseUp() && Griddle.gate.isStartPaint)
            {
                fEndPaint();
            }
        }

        // Holding both mouse buttons at once aborts the stroke without painting.
        if (Griddle.gate.isPaint && Input.GetMouseButton(0) && Input.GetMouseButton(1))
        {
            fCancelPaint();
        }
    }

    private bool fMouseUp()
    {
        // && binds tighter than ||, so this is a left release, or a right release when not on
        // mobile.
        return Input.GetMouseButtonUp(0) || !Status.isMobile && Input.GetMouseButtonUp(1);
    }

    public void fEndPaint()
    {
        // The line is painted first so that fValidate and fShowMoney afterwards see the newly
        // painted cells.
        fEndPointType();
        Griddle.gate.isPaint = false;
        Griddle.gate.isStartPaint = false;
        GV.fValidate();
        G_SM.fShowMoney();

        if (Status.isMobile)
        {
            fHideAllShadow();
        }
    }

    public void fCancelPaint()
    {
        Griddle.gate.isPaint = false;
        Griddle.gate.isStartPaint = false;
        // Unlike fEndPaint, no line is walked, validated or painted; every cell is only passed to
        // fClear.
        fClearAll();

        if (Status.isMobile)
        {
            fHideAllShadow();
        }
    }

    public void fEndPointType()
    {
        // Clears the previous frame's per-cell display before the line is redrawn, and resets err
        // so the new line is checked afresh.
        fClearAll();
        err = false;

        if (Status.isMobile)
        {
            // On mobile the mode comes from the cell the stroke started on, cycling notPaint to
            // paint to cross to notPaint; starting on a painted cell turns the line into crosses.
            Griddle.gate.typePaint = Griddle.gate.paintedCells[Griddle.gate.startPoint[0], Griddle.gate.startPoint[1]];
            if (Griddle.gate.typePaint == Griddle.notPaint)
                Griddle.gate.typePaint = Griddle.paint;
            else if (Griddle.gate.typePaint == Griddle.paint)
                Griddle.gate.typePaint = Griddle.cross;
            else if (Griddle.gate.typePaint == Griddle.cross)
                Griddle.gate.typePaint = Griddle.notPaint;
        }

        // The axis with the larger span steps, and ties, including a one-cell stroke, go to the
        // else branch. For start (2,5) and end (6,4): |2-6| = 4 > |5-4| = 1, so axis 0 steps from
        // 2 to 6 and axis 1 stays at 5.
        if (Mathf.Abs(Griddle.gate.startPoint[0] - Griddle.gate.endPoint[0]) > Mathf.Abs(Griddle.gate.startPoint[1] - Griddle.gate.endPoint[1]))
        {
            fEndPointSize(1, 0);
        }
        else
        {
            fEndPointSize(0, 1);
        }
    }

    /// <summary>
    /// Axis x is held at the start point's value and axis y steps from startPoint[y] to endPoint[y]
    /// inclusive; the endpoint's x value is ignored, which snaps a diagonal drag onto a straight
    /// line.
    /// </summary>
    private void fEndPointSize(int x, int y)
    {
        vector[0] = x;
        vector[1] = y;
        index[x] = Griddle.gate.startPoint[x];

        timeout = 0;

        int increment;
        // When start and end share the same y value the step is -1, and the loop still visits
        // exactly that one cell.
        if (Griddle.gate.endPoint[y] - Griddle.gate.startPoint[y] > 0)
        {
            increment = 1;
        }
        else
        {
            increment = -1;
        }

        // The != test with a bound one step past endPoint[y] includes both ends in either
        // direction; going from 5 to 3 visits 5, 4 and 3 with counts 1, 2 and 3.
        for (int i = Griddle.gate.startPoint[y]; i != Griddle.gate.endPoint[y] + increment; i += increment)
        {
            index[y] = i;
            fEndPoint(Mathf.Abs(i - Griddle.gate.startPoint[y]) + 1);
        }
    }

    void fEndPoint(int count)
    {
        // Shows the cell's position along the line, counting the start cell as 1; the tutorial
        // reads the same count through selectedCell.
        Griddle.gate.cellsScript[index[0], index[1]].numberMesh.enabled = true;
        Griddle.gate.cellsScript[index[0], index[1]].number.text = count + string.Empty;
        Tutorial_Static.selectedCell = count;

        // Selects the paintType entry whose release paints: 0 in fill mode, 1 when isTypeCross is
        // set.
        if (!Griddle.gate.isTypeCross)
            fPaint(0);
        else
            fPaint(1);
    }

    void fPaint(int t)
    {
        // The hover highlight appears on every frame of the drag; painting happens only on the
        // frame the matching button comes up.
        Griddle.gate.cellsScript[index[0], index[1]].onHover.enabled = true;
        Griddle.gate.cellsScript[index[0], index[1]].onHover.sprite = Griddle.gate.typeCellHover;

        // paintType maps the mode to a mouse button number, and
        // Griddle_Button_Menu.SwitchPaintType swaps its two entries.
        if (Input.GetMouseButtonUp(Griddle.gate.paintType[t]))
        {
            Tutorial_Static.selectedCell = 0;

            // The whole-line check applies only in the tutorial or in pack 0; elsewhere wrong
            // cells are painted and counted by fCheck.
            if (Tutorial_Static.enable || LVL.gate.PackSelect == 0)
            {
                if (!fCanPaintLine(vector[0], vector[1]))
                    return;
            }

            fPaintCell();
            fClear(index[0], index[1]);
        }
    }

    private void fPaintCell()
    {
        // A correct paint resets the error streak toward the lock.
        clicks = 0;

        // fCheck runs first because it only acts on cells that are still notPaint, which
        // fLetsPaint changes.
        Griddle.gate.cellsScript[index[0], index[1]].fCheck();
        Griddle.gate.cellsScript[index[0], index[1]].fLetsPaint(timeout);

        timeout += INCREMENT_TIMEOUT;
    }

    /// <summary>
    /// Returns false if any still-unpainted cell on the line is wrong for the mode: a fill where
    /// the cell must stay empty, a cross where it must be filled, or, in the tutorial, a cell
    /// allowed for neither. On mobile every line passes.
    /// </summary>
    bool fCanPaintLine(int x, int y)
    {
        if (Status.isMobile) return true;

        // An earlier cell of this line already failed, so no new error is counted.
        if (err)
        {
            fClearAll();
            return false;
        }

        // Walks the same inclusive range as fEndPointSize, using its own array so the shared index
        // is not disturbed.
        int[] cellIndex = new int[2];
        cellIndex[x] = Griddle.gate.startPoint[x];

        int increment;
        if (Griddle.gate.endPoint[y] - Griddle.gate.startPoint[y] > 0)
        {
            increment = 1;
        }
        else
        {
            increment = -1;
        }

        for (int j = Griddle.gate.startPoint[y]; j != Griddle.gate.endPoint[y] + increment; j += increment)
        {
            cellIndex[y] = j;

            if (Griddle.gate.cellsScript[cellIndex[0], cellIndex[1]].typeCell == Griddle.notPaint)
                if (
                    ( !Griddle.gate.isTypeCross && !Griddle.gate.cellsScript[cellIndex[0], cellIndex[1]].MustPaint ) ||
                    ( Griddle.gate.isTypeCross && Griddle.gate.cellsScript[cellIndex[0], cellIndex[1]].MustPaint ) ||
                    (Tutorial_Static.enable && !Tutorial_Static.okAvaliable[cellIndex[0], cellIndex[1]] && !Tutorial_Static.crossAvaliable[cellIndex[0], cellIndex[1]])
                    )
                {
                    GD.StartCoroutine(GD.fErr());
                    AudioManager.gate.PlaySound(AudioKeys.errors);

                    // Each rejection restarts the RESET_TIME timer, so the streak grows only while
                    // errors come within 2 seconds of each other; CancelInvoke drops every pending
                    // Invoke on this component.
                    clicks++;
                    CancelInvoke();
                    Invoke("ClearClicks", RESET_TIME);
                    // The fourth error in a streak (clicks > 3) shows the pain object and locks
                    // input, and the reset timer is replaced by PAIN_TIME so the lock lasts 3
                    // seconds.
                    if (clicks > MAX_CLICKS)
                    {
                        CancelInvoke();
                        Invoke("ClearClicks", PAIN_TIME);
                        pain.SetActive(true);
                        isPained = true;
                    }

                    fClearAll();
                    err = true;
                    return false;
                }
        }

        return true;
    }

    /// <summary>
    /// Invoked by name from fCanPaintLine; it ends both the error streak and any lock.
    /// </summary>
    void ClearClicks()
    {
        clicks = 0;
        pain.SetActive(false);
        isPained = false;
    }

    /// <summary>
    /// Every cell receives the same (x, y) and decides its own shadow; the two fEnableLight calls
    /// pass x for axis 0 and y for axis 1.
    /// </summary>
    public void fShowShadow(int x, int y)
    {
        for (int i = 0; i < Griddle.gate.girdSize[0]; i++)
        {
            for (int j = 0; j < Griddle.gate.girdSize[1]; j++)
            {
                Griddle.gate.cellsScript[i,j].fSetShadow(x,y);
            }
        }

        GNA.fEnableLight(0,x);
        GNA.fEnableLight(1,y);
    }

    /// <summary>
    /// Within this class it is called only on mobile, after a stroke ends or is cancelled.
    /// </summary>
    public void fHideAllShadow()
    {
        for (int i = 0; i < Griddle.gate.girdSize[0]; i++)
        {
            for (int j = 0; j < Griddle.gate.girdSize[1]; j++)
            {
                Griddle.gate.cellsScript[i, j].fHideShadow();
            }
        }
    }

    /// <summary>
    /// Visits every cell of the girdSize grid; it runs before each redraw of the line and whenever
    /// a line is rejected.
    /// </summary>
    public void fClearAll()
    {
        for (int i = 0; i < Griddle.gate.girdSize[0]; i++)
        {
            for (int j = 0; j < Griddle.gate.girdSize[1]; j++)
            {
                Griddle.gate.cellsScript[i,j].fClear();
            }
        }
    }

    /// <summary>
    /// Clears only the just-painted cell, leaving the rest of the line's display as it is.
    /// </summary>
    void fClear(int x,int y)
    {
        Griddle.gate.cellsScript[x, y].fClear();
    }
}
