/*
 * Checks each row and column of the puzzle grid against its clue numbers and starts or clears
 * their paint animation. Awake registers the static instance and picks a mobile or PC strategy,
 * and fValidate forwards to it. Each strategy scans axis 0 and then axis 1, turns a line's painted
 * cells into run lengths placed at each run's start, and compares them with the position-aligned
 * clues in Griddle.gate.nums. The fields first, second, blockNumber and numbers hold the line
 * being checked for the helper methods. The scan ends with the finish check.
 */
using UnityEngine;


public class GriddleValidation:MonoBehaviour
{
	public GriddleNumberAnimation GNA;
	public GriddleFinish GF;
	/// <summary>
	/// Set in Awake and exposed through the read-only gate property.
	/// </summary>
	private static GriddleValidation _gate;
    public static GriddleValidation gate
    {
        get
        {
            return _gate;
        }
    }
    private IValidation validation;
	private void Awake()
	{
		_gate = this;
        if (Status.isMobile)
            validation = new GriddleValidationMobile(this);
        else
            validation = new GriddleValidationPC(this);
	}

    public void fValidate()
    {
        validation.fValidate();
    }
}



public class GriddleValidationMobile : IValidation
{
    GriddleValidation GV;

    int first;
    int second;
    int blockNumber;
    int[] numbers;



    public GriddleValidationMobile(GriddleValidation griddleValidation)
	{
		GV = griddleValidation;
	}
    /// <summary>
    /// Index into numbers where fCanPaint resumes, so clues are matched to runs from left to right.
    /// </summary>
    int lastCheckedIndex;
    int lastCheckedIndexR;
    int count;

    void fFinish()
    {
        // Finishes the puzzle once the painted cell count reaches the control cell count.
        if (Griddle.gate.paintedCellsCount >= Griddle.gate.controlCellsCount) GV.GF.fFinish();
    }

    public void fValidate()
    {
        for(int axis = 0;axis<2;axis++)
        {
            // counter holds the cell's coordinates on axis 0 and axis 1; counter[axis] steps
            // through lines and counter[otherAxis] through cells along a line.
            int[] counter = new int[2];
            while (counter[0 + axis] < Griddle.gate.girdSize[0 + axis])
            {
                int otherAxis = 1 - axis;
                // Each painted cell adds to the slot at the current run's start, and each
                // unpainted cell moves the start past itself. For example, paint, paint, empty,
                // paint gives {2, 0, 0, 1}.
                int[] returns = new int[Griddle.gate.girdSize[otherAxis]];
                counter[otherAxis] = 0;
                int count = 0;
                while (counter[otherAxis] < Griddle.gate.girdSize[otherAxis])
                {
                    if (Griddle.gate.paintedCells[counter[0], counter[1]] == Griddle.paint) returns[count]++;
                    else
                    {
                        if (Griddle.gate.paintedCells[counter[0], counter[1]] != Griddle.paint)
                        {
                            count = counter[otherAxis] + 1;
                        }
                    }
                    counter[otherAxis]++;
                }

                // These fields describe the current line to fValueCorrect, fCanPaint, fPaint and
                // fNotPaint.
                first = axis;
                second = counter[0 + axis];
                numbers = returns;

                lastCheckedIndex = 0;

                bool error = false;
                // Counts the runs and the positive clues; if the counts differ, the whole line is
                // treated as wrong.
                int numbersCount = 0;
                int nowCount = 0;
                for (int iter = 0; iter < numbers.Length; iter++) 
                {
                    if (numbers[iter] > 0) numbersCount++;
                    if(Griddle.gate.nums[first][second][iter]>0) nowCount++;
                }
                if (numbersCount != nowCount) error = true;

                if (!error)
                {
                    // paint
                    counter[otherAxis] = 0;
                    // Goes through the clue slots in order. Each clue with an animation image must
                    // equal the next run, or the line turns to error and painting stops.
                    while (counter[otherAxis] < Griddle.gate.girdSize[otherAxis])
                    {
                        blockNumber = counter[otherAxis];
                        if (fValueCorrect())
                        {
                            if (fCanPaint())
                            {
                                fPaint();
                            }
                            else
                            {
                                error = true;
                                break;
                            }
                        }
                        counter[otherAxis]++;
                    }
                }

                if (error)
                {
                    // clear paint
                    counter[otherAxis] = 0;
                    // On error, every clue in the line is cleared, including any started earlier
                    // in this pass.
                    while (counter[otherAxis] < Griddle.gate.girdSize[otherAxis])
                    {
                        blockNumber = counter[otherAxis];
                        if (fValueCorrect())
                        {
                            fNotPaint();                           
                        }
                        counter[otherAxis]++;
                    }

                }
                counter[0 + axis]++;
            }
        }
        fFinish();
    }

    bool fValueCorrect()
    {
        // A slot counts only when it has an animation image and a positive clue.
        if (GV.GNA.animImage[first][second][blockNumber] != null && Griddle.gate.nums[first][second][blockNumber] > 0) return true;
        return false;
    }

    /// <summary>
    /// Finds the next nonzero run from lastCheckedIndex and matches it against the clue, moving
    /// past it on success; a different run or no run left gives false. For numbers {2, 0, 0, 1}
    /// with clues 2 and then 1, the first call matches index 0 and the second call matches index 3.
    /// </summary>
    bool fCanPaint()
    {
        for (int i = lastCheckedIndex; i < numbers.Length; i++)
        {
            if (numbers[i] > 0)
            {
                if (numbers[i] == Griddle.gate.nums[first][second][blockNumber])
                {
                    lastCheckedIndex = i + 1;
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }
        return false;
    }

    int fGetPaint(int j)
    {
        return first == 0 ? Griddle.gate.paintedCells[second, j] : Griddle.gate.paintedCells[j, second];
    }

    private void fPaint()
    {
        GV.GNA.fStartAnimation(first, second, blockNumber);
    }

    void fNotPaint()
    {
        GV.GNA.fClearPaint(first, second, blockNumber);
    }

}

public class GriddleValidationPC : IValidation
{
    GriddleValidation GV;

    /// <summary>
    /// Axis index along the current line, so girdSize[gs] is the line length.
    /// </summary>
    int gs;
    int first;
    int second;
    int blockNumber;
    int[] numbers;

    public GriddleValidationPC(GriddleValidation griddleValidation)
	{
		GV = griddleValidation;
	}



    void fFinish()
    {
        if (Griddle.gate.paintedCellsCount >= Griddle.gate.controlCellsCount) GV.GF.fFinish();
    }

    /// <summary>
    /// Unlike the mobile strategy, each clue is judged on its own and only ever started, never
    /// cleared.
    /// </summary>
    public void fValidate()
    {
        
        for(int i=0;i<2;i++)
        {
            int[] counter = new int[2];
            while (counter[0 + i] < Griddle.gate.girdSize[0 + i])
            {
				int j = 1 - i;
                int[] returns = new int[Griddle.gate.girdSize[j]];
                counter[j] = 0;
                int count = 0;
                while (counter[j] < Griddle.gate.girdSize[j])
                {
                    // The run start moves only past cells that must stay empty in controlCells.
                    // For example, painted, blank, painted inside one solution block counts 2 at
                    // the block start.
                    if (Griddle.gate.paintedCells[counter[0], counter[1]] == Griddle.paint) returns[count]++;
                    else
                    {
                        if (Griddle.gate.controlCells[counter[0], counter[1]] == Griddle.notPaint)
                        {
                            count = counter[j] + 1;
                        }
                    }
                    counter[j]++;
                }
				gs = j;
                first = i;
                second = counter[0 + i];
				numbers = returns;
                
                counter[j] = 0;
                while (counter[j] < Griddle.gate.girdSize[j])
                {
                    blockNumber = counter[j];
                    if (fValueCorrect())
                    {
                        // Runs only for a clue whose run of exactly its length starts at its own
                        // position.
                        fCheckNumber();
                    }
                    counter[j]++;
                }
				counter[0+i] = counter[0+i]+1;
            }
        }
        fFinish();
    }

    bool fValueCorrect()
    {
        // Beyond the slot checks, the run starting at this position must have exactly the clue's
        // length.
        if (GV.GNA.animImage[first][second][blockNumber] != null && Griddle.gate.nums[first][second][blockNumber] > 0 
            && numbers[blockNumber] == Griddle.gate.nums[first][second][blockNumber]) return true;
        return false;
    }

    // сюда заходит только если число прописано
    void fCheckNumber()
    {
        //на доске по центру    
        if (fOnBoard()||fAllPainted())
        {
            fPaint();
        }
        else
        {
            //имеется ли дубликат данного числа (данное число, которое проверяется встречается еще где то)
            if (fHasDuplicate())
            {
                // A duplicated clue lights up only when fHasPlaces finds nowhere else its run
                // could belong.
                if (fHasPlaces() == false)
                    fPaint();
            }
            else
            {
                // максимальное ли текущее число?
                if (fIsMaximum())
                {
                    fPaint();
                }
                else
                {
                    
                    //уже закрашено следущее по списку число
                    if (fPreviousNumPainted() || fNextNumPainted())
                    {
                        fPaint();
                    }

                }
            }
        }

    }

    /// <summary>
    /// False when a neighbouring clue on one side is already matched and no other fitting stretch
    /// exists on that side.
    /// </summary>
    bool fHasPlaces()
    {
        if (fHasAnotherNext() == false)
        {
            if (fNextNumPainted()) return false;
        }

        if (fHasAnotherPrevious() == false)
        {
            if (fPreviousNumPainted()) return false;
        }
        return true;
    }

    private void fPaint()
    {        
        GV.GNA.fStartAnimation(first, second, blockNumber);
    }



    int fGetPaint(int j)
    {
        return first == 0 ? Griddle.gate.paintedCells[second, j] : Griddle.gate.paintedCells[j, second];
    }

    /// <summary>
    /// True when any earlier clue in the line is matched by a run of its length at its position.
    /// </summary>
    bool fPreviousNumPainted()
    {
        for (int i = blockNumber - 1; i >= 0; i--)
        {
            if (Griddle.gate.nums[first][second][i] > 0 && Griddle.gate.nums[first][second][i] == numbers[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Mirror of fPreviousNumPainted for positions after the block, up to the line length.
    /// </summary>
    bool fNextNumPainted()
    {
        for (int i = blockNumber + 1; i < Griddle.gate.girdSize[gs]; i++)
        {
            if (Griddle.gate.nums[first][second][i] > 0 && Griddle.gate.nums[first][second][i] == numbers[i])
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// True when another position in the line holds a clue equal to the run at blockNumber.
    /// </summary>
    bool fHasDuplicate()
    {
        if (numbers[blockNumber] == 0) return false;
        for (int i = 0; i < Griddle.gate.girdSize[gs]; i++)
        {
            if (i != blockNumber && Griddle.gate.nums[first][second][i] == numbers[blockNumber])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// False when some unmatched clue is larger than this run. For example, with clues 3 and 5 and
    /// only the 3 matched, 5 &gt; 3 gives false.
    /// </summary>
    bool fIsMaximum()
    {
        for (int i = 0; i < Griddle.gate.girdSize[gs]; i++)
        {
            if (Griddle.gate.nums[first][second][i] != numbers[i] && Griddle.gate.nums[first][second][i] > numbers[blockNumber]) return false;
        }
        return true;
    }

    bool fHasAnotherNext()
    {
        // Tries start positions from one cell past this block's end plus a gap. For each start, a
        // cross or the line end moves on to the next start, and a painted cell in the window or
        // right after it returns false. A window of the clue's length that passes these checks
        // returns true.
        for (int j = blockNumber + Griddle.gate.nums[first][second][blockNumber] +1; j < Griddle.gate.girdSize[gs]; j++)
        {
            for (int i = 0; i < Griddle.gate.nums[first][second][blockNumber]; i++)
            {
                if (j + i >= Griddle.gate.girdSize[gs] || fGetPaint(j + i) == Griddle.cross)
                {
                    goto next;
                }

                if (fGetPaint(j + i) == Griddle.paint || fGetPaint( Mathf.Clamp(j + i + 1, 0, Griddle.gate.girdSize[gs] - 1)) == Griddle.paint)
                {
                    return false;
                }
            }
			return true;
			next: continue;
        }
        return false;
    }

    bool fHasAnotherPrevious()
    {
        // Mirror of fHasAnotherNext, trying windows that end two cells before the block and move
        // left.
        for (int j = blockNumber - 2; j >= 0; j--)
        {
            for (int i = 0; i < Griddle.gate.nums[first][second][blockNumber]; i++)
            {
                if (j - i < 0 || fGetPaint(j - i) == Griddle.cross)
                {
                    goto next;
                }

                if (fGetPaint(j - i) == Griddle.paint || fGetPaint(Mathf.Clamp(j - i-1, 0, Griddle.gate.girdSize[gs])) == Griddle.paint)
                {
                    return false;
                }
            }
            return true;
            next: continue;
        }
        return false;
    }

    /// <summary>
    /// True when every clue whose value equals this run is matched at its position.
    /// </summary>
    bool fAllPainted()
    {
        for (int i = 0; i < Griddle.gate.girdSize[gs]; i++)
        {
            if (Griddle.gate.nums[first][second][i] == numbers[blockNumber] && Griddle.gate.nums[first][second][i] != numbers[i]) return false;
        }
        return true;
    }
	
	bool fOnBoard()
	{
		if(blockNumber==0||blockNumber==Griddle.gate.girdSize[gs])
			return true;
		
		// The cells before the block are split into pieces, each closed by a painted or crossed
		// cell. A piece's size counts its empty cells plus the closing cell. If no piece exceeds
		// the clue, the block is taken as placed; otherwise the cells after the block are tested
		// the same way.
		int[] returns = new int[blockNumber];
        // Only the line's first or last clue can pass this test.
        if (!fIsFirst() && !fIsLast())
        {
            return false;
        }
        int counter = 0;
        for (int i = 0; i < blockNumber; i++)
        {
            returns[counter]++;
            if (fGetPaint(i) != Griddle.notPaint) counter++;
        }
        foreach (int i in returns)
        {
            if (i > Griddle.gate.nums[first][second][blockNumber]) goto nextFirst;
        }

        return true;

        nextFirst:
        returns = new int[Griddle.gate.girdSize[gs]-1 - blockNumber];
		counter = 0;
        // Walks from the line's last cell down to the first cell after the block. For example,
        // with size 10 and clue 2 at position 3, it counts cells 9 down to 5.
        for (int i = Griddle.gate.girdSize[gs] - 1; i >= blockNumber + Griddle.gate.nums[first][second][blockNumber]; i--)
        {
            returns[counter]++;
            if (fGetPaint(i) != Griddle.notPaint) counter++;
        }

        foreach (int i in returns)
        {
            if (i > Griddle.gate.nums[first][second][blockNumber]) return false;
        }
        return true;		
	}

	
	/// <summary>
	/// True when blockNumber holds the first positive clue of the line.
	/// </summary>
	bool fIsFirst()
	{
		for (int i = 0; i < Griddle.gate.girdSize[gs]; i++)
        {
			if(Griddle.gate.nums[first][second][i] > 0)
			{
				if(i == blockNumber && Griddle.gate.nums[first][second][i] == Griddle.gate.nums[first][second][blockNumber])	return true;
				break;
			}
		}
		return false;
	}
	/// <summary>
	/// True when blockNumber holds the last positive clue of the line.
	/// </summary>
	bool fIsLast()
	{
		for (int i = Griddle.gate.girdSize[gs] - 1; i >= 0; i--)
        {
			if(Griddle.gate.nums[first][second][i] > 0)
			{
				if(i == blockNumber && Griddle.gate.nums[first][second][i] == Griddle.gate.nums[first][second][blockNumber])	return true;
				break;
			}
		}
		return false;
	}
}
