/*
 * Flies a hint marker from where it was spawned to a target cell, grows it to the grid's scale,
 * then reveals that cell and re-evaluates the puzzle. Initialize must run first: it fixes the
 * target, remembers the cell and starts the coroutine. The coroutine then clears the controller's
 * drawing state and either finishes the level or rechecks the lines and saves progress.
 */
using UnityEngine;
using System.Collections;

public class HintObject : MovingObject {

    [SerializeField]
    private Cell currentCell;
    [SerializeField]
    private Vector3 currentPosition;
    
    public Cell CurrentCell
    {
        get { return currentCell; }
        set { currentCell = value; }
    }

    public Vector3 CurrentPosition
    {
        get { return currentPosition; }
        set { currentPosition = value; }
    }

	/// <summary>
	/// The target keeps this object's own z, so only x and y come from the passed position and the
	/// marker stays on its depth layer.
	/// </summary>
	public void Initialize(Vector3 poistion, Cell cell)
    {
        FinishPosition = new Vector3(poistion.x, poistion.y, transform.position.z);
        CurrentPosition = transform.position;
        CurrentCell = cell;
        AudioManager.gate.PlaySound(AudioKeys.hintFly);
        StartCoroutine(Move());
    }

    public IEnumerator Move()
    {
        while (gameObject.transform.position != FinishPosition)
        {
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, FinishPosition, Speed);
            yield return null;
        }

        // Scale moves by at most 0.035 per component each frame, so growing from 0.3 to 1 takes 20
        // frames.
        while (gameObject.transform.localScale != GameplayController.Instance.GridMainObject.transform.localScale)
        {
            gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, GameplayController.Instance.GridMainObject.transform.localScale, 0.035f);
            yield return null;
        }

        yield return new WaitForSeconds(0.75f);

        gameObject.SetActive(false);
        CurrentCell.Hint();

        GameplayController.Instance.Drawing = false;
        GameplayController.Instance.CurrentDrawingType = DrawingType.None;
        GameplayController.Instance.ResetPaintStack();

        if (GameplayController.Instance.CheckCells())
        {
            GameplayController.Instance.IsFinish = true;
            GameplayController.Instance.FinishedLevel();
        }
        else
        {
            GameplayController.Instance.CheckLines();
            ProfilerLevelProgress.SaveProgress();
        }
        Destroy(gameObject, 1f);
    }
}
