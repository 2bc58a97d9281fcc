/*
 * Builds the puzzle board at run time from Griddle.gate's sector counts, grid size and clue
 * numbers. GriddleSpawnBoard places sector backgrounds and one cell per grid point and picks a
 * scale from the longer side. GriddleSpawnNumbers places the row and column clues into
 * GriddleNumberAnimation's arrays, and GriddleSpawnProops places borders and decorations sized by
 * sector counts. Every spawned renderer also joins GriddleAnimation's lists, and the board's
 * fSpawn writes girdLength, which the prop spawner reads.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// One row of repeated props: count copies of prefab, each at girdLength times anchor plus margin
/// plus step times its index; isHide also lists them as hidden images.
/// </summary>
[System.Serializable]
public class GriddleProop{
    public GameObject prefab;
    public int count;
    public bool spawn = true;
    public Vector2 anchor;
    public Vector2 margin;
    public Vector2 step;
    public bool isHide;
}

public class GriddleSpawnBoard : MonoBehaviour {
    public GriddleAnimation GA;

    [Header("Prefab")]
    public GameObject descPrefab;
    public GameObject cellPrefab;

    [Header("Parent")]
    public Transform descsParent;
    public Transform cellsParent;
    public Transform board;
    public Transform movedBoard;
    
    [Header("Const")]
    public Vector2 descStep;
    public Vector2 cellStep;
    public Vector2 margin;
    public float boardMargin;
    
    public float[] scaleBoard;
    public Vector2[] centerBoard;
    public Vector3 cellFinishPosition;

    [HideInInspector]
    public bool isVert;
    private int index;

    public void fSpawn() {
        // The longer side picks the scale index, and a square board uses x. With 4 sectors on x
        // and 6 on y, isVert is true and index is 6 - 2 = 4.
        isVert = Griddle.gate.sectorCount[1] > Griddle.gate.sectorCount[0];
        if (isVert) {
            index = Griddle.gate.sectorCount[1] - 2;
        } else {
            index = Griddle.gate.sectorCount[0] - 2;
        }

        Griddle.gate.girdLength.x = descStep.x * Griddle.gate.sectorCount[0];
        Griddle.gate.girdLength.y = descStep.y * Griddle.gate.sectorCount[1];

        // Centres the sectors on the board origin. With descStep.x 2 and 3 sectors, girdLength.x
        // is 6 and the offset is -2, so sectors land at -2, 0 and 2.
        movedBoard.localPosition = new Vector3(-(Griddle.gate.girdLength.x / 2 - descStep.x / 2), -(Griddle.gate.girdLength.y / 2 - descStep.y / 2));
        // centerBoard is indexed by sector count minus 2 on each axis, so it needs an entry for
        // each count used.
        board.localPosition = new Vector2(centerBoard[Griddle.gate.sectorCount[0] - 2].x, centerBoard[Griddle.gate.sectorCount[1] - 2].y);

        cellsParent.localPosition = margin;

        fSpawnDescs();
        fSpawnCells();
    }

    private void fSpawnDescs() {
        for (int i = 0; i < Griddle.gate.sectorCount[0]; ++i) {
            for (int j = 0; j < Griddle.gate.sectorCount[1]; ++j) {
                GameObject temp;
                temp = Instantiate(descPrefab);
                temp.transform.SetParent(descsParent);
                temp.transform.localPosition = new Vector3(descStep.x * i, descStep.y * j);

                GA.griddleShowedImages.Add(temp.GetComponent<SpriteRenderer>());
            }
        }
    }

    private void fSpawnCells() {
        for (int i = 0; i < Griddle.gate.girdSize[0]; ++i) {
            for (int j = 0; j < Griddle.gate.girdSize[1]; ++j) {
                GameObject temp;
                temp = Instantiate(cellPrefab);
                temp.name = "X=" + i + "; Y=" + j;
                temp.transform.SetParent(cellsParent);
                // boardMargin is scaled by the cell index over Const.ROWS_IN_DESK, adding spacing
                // between desks; on y that spacing is subtracted.
                temp.transform.localPosition = new Vector3(cellStep.x * i + boardMargin * (i / Const.ROWS_IN_DESK), cellStep.y * j + -(boardMargin * (j / Const.ROWS_IN_DESK)));
                Griddle.gate.cellsScript[i, j] = temp.GetComponent<GriddleCell>();

                // Each cell receives its grid address and then fBeforeStart, in that order, after
                // its script is stored in cellsScript.
                temp.SendMessage("fSetArdessX", i);
                temp.SendMessage("fSetArdessY", j);

                temp.SendMessage("fBeforeStart");
            }
        }
    }

    public void fScaleBoard() {
        // Uses the index set in fSpawn, so fSpawn must run first; the scale is then copied to
        // Griddle.gate.girdScale.
        board.localScale = new Vector3(scaleBoard[index], scaleBoard[index], scaleBoard[index]);
        Griddle.gate.girdScale = board.localScale;
    }

    public void fFinishCells() {
    }
}

public class GriddleSpawnNumbers : MonoBehaviour {
    public GriddleAnimation GA;

    public Transform parent, parentLeft, parentUp;
    public GameObject prefab;

    public Vector2 margin;

    [Header("Horizontal")]
    public Vector2 marginHor;
    public Vector2 stepHor;
    public float stepBoardHor;

    [Header("Vertical")]
    public Vector2 marginVert;
    public Vector2 stepVert;
    public float stepBoardVert;

    [Header("Other")]
    public GriddleNumberAnimation GNA;

    public void fSpawn() {
        fPrepare();

        fSpawnColums();
        fSpawnLines();
    }

    private void fPrepare() {
        parent.localPosition = new Vector3(margin.x, margin.y, -1);
        parentLeft.localPosition = new Vector3(margin.x, margin.y, -1);
        parentUp.localPosition = new Vector3(margin.x, margin.y, -1);

        GNA.animImage = new SpriteRenderer[2][][];
        GNA.numberText = new TextMeshPro[2][][];

        // Arrays are jagged by side, and j runs opposite i to size the other axis. For a 10 by 5
        // grid, [0] is 10 arrays of 5 and [1] is 5 arrays of 10.
        for (int i = 0, j = 1; i < 2; ++i, --j) {
            GNA.animImage[i] = new SpriteRenderer[Griddle.gate.girdSize[i]][];
            GNA.numberText[i] = new TextMeshPro[Griddle.gate.girdSize[i]][];

            for (int k = 0; k < GNA.animImage[i].Length; ++k) {
                GNA.animImage[i][k] = new SpriteRenderer[Griddle.gate.girdSize[j]];
                GNA.numberText[i][k] = new TextMeshPro[Griddle.gate.girdSize[j]];
            }
        }
    }

    private void fSpawnColums() {
        for (int i = 0; i < Griddle.gate.girdSize[0]; ++i) {
            // Clues are read from the last slot backwards, and count stacks them outward. Zero
            // entries are skipped, except that one 0 appears when nothing is placed yet and
            // fNumNull(0, 1, i) holds.
            for (int j = Griddle.gate.girdSize[1] - 1, count = 0; j >= 0; --j) {
                if (Griddle.gate.nums[0][i][j] > 0 || (Griddle.gate.nums[0][i][j] == 0 && count == 0 && Griddle.gate.fNumNull(0, 1, i))) {
                    fCreateNumber(parentUp, new Vector3(marginHor.x + stepHor.x * i + stepBoardHor * (i / Const.ROWS_IN_DESK), marginHor.y + stepHor.y * count), Griddle.gate.nums[0][i][j] + string.Empty, 0, i, j);
                    count++;
                }
            }
        }
    }

    private void fSpawnLines() {
        for (int i = 0; i < Griddle.gate.girdSize[1]; ++i) {
            // Rows mirror columns, stacking along x by stepVert.x * count with the desk gap on y.
            for (int j = Griddle.gate.girdSize[0] - 1, count = 0; j >= 0; --j) {
                if (Griddle.gate.nums[1][i][j] > 0 || (Griddle.gate.nums[1][i][j] == 0 && count == 0 && Griddle.gate.fNumNull(1,0,i))) {
                    fCreateNumber(parentLeft, new Vector3(marginVert.x + stepVert.x * count, marginVert.y + stepVert.y * i + stepBoardVert * (i / Const.ROWS_IN_DESK)), Griddle.gate.nums[1][i][j] + string.Empty, 1, i, j);
                    count++;
                }
            }
        }
    }

    private void fCreateNumber(Transform parent, Vector3 pos, string s, int X, int i, int j) {
        GameObject temp;
        temp = Instantiate(prefab);
        temp.transform.SetParent(parent);
        temp.transform.localPosition = pos;
        TextMeshPro textmesh = temp.GetComponent<TextMeshPro>();
        textmesh.text = s;

        // Column clues under parentUp draw one sorting step below the other clues.
        if (parent == parentUp) {
            textmesh.sortingOrder -= 1;
        }

        // The prefab's first child must hold a SpriteRenderer. Slots for skipped zero clues stay
        // null in GNA's arrays.
        GNA.animImage[X][i][j] = temp.transform.GetChild(0).GetComponent<SpriteRenderer>();
        GNA.numberText[X][i][j] = textmesh;

        GA.griddleShowedImages.Add(GNA.animImage[X][i][j]);
        GA.griddleHidedImages.Add(GNA.animImage[X][i][j]);
        GA.griddleNumbers.Add(GNA.numberText[X][i][j]);
    }
}

public class GriddleSpawnProops : MonoBehaviour {
    public GriddleAnimation GA;

    public Transform[] parents;

    public GriddleProop[] borderAngle;
    public GriddleProop[] borderHorizontal;
    public GriddleProop[] borderVertical;

    public GriddleProop[] numberDesc;
    public GriddleProop[] numberDescLeft;
    public GriddleProop[] numberDescUp;

    public GriddleProop[] proops;
    public GriddleProop[] proopsHorizontal;
    public GriddleProop[] proopsVertical;
    
    public int rightProop;
    
    public Vector2 margin;

    public void fSpawn() {
         // Edge pieces repeat sector count minus 2 times, so a side with 2 sectors gets none and a
         // side with 5 gets 3.
         for (int i = 0; i < borderHorizontal.Length; ++i) {
            borderHorizontal[i].count = Griddle.gate.sectorCount[0] - 2;
        }

        for (int i = 0; i < borderVertical.Length; ++i) {
            borderVertical[i].count = Griddle.gate.sectorCount[1] - 2;
        }

        for (int i = 0; i < proopsHorizontal.Length; ++i) {
            proopsHorizontal[i].count = Griddle.gate.sectorCount[0] - 2;
        }

        for (int i = 0; i < proopsVertical.Length; ++i) {
            proopsVertical[i].count = Griddle.gate.sectorCount[1] - 2;
        }

        numberDescLeft[0].count = Griddle.gate.sectorCount[1];
        numberDescUp[0].count = Griddle.gate.sectorCount[0];

        // The prop at rightProop spawns once, and only when y has more than 2 sectors.
        proops[rightProop].count = Griddle.gate.sectorCount[1] > 2 ? 1 : 0;

        for (int i = 0; i < parents.Length; ++i) {
            parents[i].localPosition = new Vector3(margin.x, margin.y);
        }

        // The second argument picks the parent: 0 for borders, 1 for left backdrops, 2 for top
        // backdrops, 3 for other props.
        fSpawnProop(borderAngle,        0);
        fSpawnProop(borderHorizontal,   0);
        fSpawnProop(borderVertical,     0);
        fSpawnProop(numberDescLeft,     1);
        fSpawnProop(numberDescUp,       2);
        fSpawnProop(proops,             3);
        fSpawnProop(proopsHorizontal,   3);
        fSpawnProop(proopsVertical,     3);
    }

    private void fSpawnProop(GriddleProop[] proop, int parent) {
        for (int j = 0; j < proop.Length; ++j) {
            for (int i = 0; i < proop[j].count; ++i) {
                if (proop[j].prefab == null || !proop[j].spawn) {
                    continue;
                }

                GameObject temp = Instantiate(proop[j].prefab);
                temp.transform.SetParent(parents[parent]);
                // With girdLength.x 6, anchor.x 0.5, margin.x 1, step.x 2 and count 3, copies land
                // at x 4, 6 and 8.
                temp.transform.localPosition = new Vector3(Griddle.gate.girdLength.x * proop[j].anchor.x + proop[j].margin.x + proop[j].step.x * i, Griddle.gate.girdLength.y * proop[j].anchor.y + proop[j].margin.y + proop[j].step.y * i);

                GA.griddleShowedImages.Add(temp.GetComponent<SpriteRenderer>());
                if (proop[j].isHide) {
                    GA.griddleHidedImages.Add(temp.GetComponent<SpriteRenderer>());
                }
            }
        }
    }

    public void fFinish() {
    }
}
