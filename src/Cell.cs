/*
 * Holds one grid square's state (whether it must be painted, its current mark, grid index and done
 * flag) and the objects that show it. Mouse events feed GameplayController: the first pressed cell
 * sets the controller's drawing type and anchor index and goes onto the paint stack. While
 * drawing, cells entered in the anchor's row or column are added too. PaintCell, CrossoutCell and
 * CleanCell apply marks, Hint and Fill set state directly, and Finished locks the cell and reveals
 * its color.
 */
using UnityEngine;
using TMPro;

public class Cell : MonoBehaviour
{
	[Header("States")]
	[SerializeField]
	bool
	mustPainted;

	[SerializeField]
	DrawingType
	currentType;

	[SerializeField]
	Color
	currentColor;

	[SerializeField]
	Vector2
	index;

	[SerializeField]
	bool
	isDone;

	[HideInInspector]
	bool
	isDrawing;

	[Header("Other")]
	[SerializeField]
	Collider2D
	collider;

	[SerializeField]
	GameObject
	crossObject;

	[SerializeField]
	GameObject
	squareObject;

	[SerializeField]
	GameObject
	selectShadowObject;

	[SerializeField]
	GameObject
	mouseEnterShadowObject;

	[SerializeField]
	TextMeshPro
	numberText;

	[SerializeField]
	SpriteRenderer
	colorImage;

	[SerializeField]
	GameObject
	glassEffectObject;

	#region Field -> Propertyes
	public bool MustPainted
	{
		get
		{
			return mustPainted;
		}
		set
		{
			mustPainted = value;
		}
	}

	public DrawingType CurrentType
	{
		get
		{
			return currentType;
		}
		set
		{
			currentType = value;
		}
	}

	public Color CurrentColor
	{
		get
		{
			return currentColor;
		}
		set
		{
			currentColor = value;
			// Setting the color also tints the sprite at once.
			ColorImage.color = currentColor;
		}
	}

	public Vector2 Index
	{
		get
		{
			return index;
		}
		set
		{
			index = value;
		}
	}

	public bool IsDone
	{
		get
		{
			return isDone;
		}
		set
		{
			isDone = value;
		}
	}

	public bool IsDrawing
	{
		get
		{
			return isDrawing;
		}
		set
		{
			isDrawing = value;
		}
	}

	public Collider2D Collider
	{
		get
		{
			return collider;
		}
		set
		{
			collider = value;
		}
	}

	public GameObject CrossObject
	{
		get
		{
			return crossObject;
		}
		set
		{
			crossObject = value;
		}
	}

	public GameObject SquareObject
	{
		get
		{
			return squareObject;
		}
		set
		{
			squareObject = value;
		}
	}

	public GameObject SelectShadowObject
	{
		get
		{
			return selectShadowObject;
		}
		set
		{
			selectShadowObject = value;
		}
	}

	public GameObject MouseEnterShadowObject
	{
		get
		{
			return mouseEnterShadowObject;
		}
		set
		{
			mouseEnterShadowObject = value;
		}
	}

	public TextMeshPro NumberText
	{
		get
		{
			return numberText;
		}
		set
		{
			numberText = value;
		}
	}

	public SpriteRenderer ColorImage
	{
		get
		{
			return colorImage;
		}
		set
		{
			colorImage = value;
		}
	}

	public GameObject GlassEffectObject
	{
		get
		{
			return glassEffectObject;
		}
		set
		{
			glassEffectObject = value;
		}
	}
	#endregion

	#region Unity Events
	private void OnMouseDown()
	{
	}

	/// <summary>
	/// Runs every frame while hovered but acts only on the frame a button goes down, and never
	/// while a window is open or the drawing coroutine runs.
	/// </summary>
	private void OnMouseOver()
	{
		if (Status.AnyWindowActive)
			return;

		if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1))
			return;

		if (GameplayController.Instance.DrawingCoroutineActive)
			return;

		// In Paint mode right presses are ignored, and in Cross mode a held left button is
		// ignored.
		if (GameplayController.Instance.CurrentDrawingType == DrawingType.Paint)
		{
			if (Input.GetMouseButtonDown(1))
				return;
		}
		else if (GameplayController.Instance.CurrentDrawingType == DrawingType.Cross)
		{
			if (Input.GetMouseButton(0))
				return;
		}

		// The first cell's state picks the mode for the whole stroke: left on an unpainted cell
		// paints, left on a painted one sets None so the stroke clears; right does the same with
		// crosses.
		if (Input.GetMouseButtonDown(0))
		{
			if (CurrentType != DrawingType.Paint)
			{
				GameplayController.Instance.CurrentDrawingType = DrawingType.Paint;
				GameplayController.Instance.CurrentIndex = Index;
				GameplayController.Instance.AddToPaintStack(this);
			}
			else
			{
				GameplayController.Instance.CurrentDrawingType = DrawingType.None;
				GameplayController.Instance.CurrentIndex = Index;
				GameplayController.Instance.AddToPaintStack(this);
			}
		}
		else if (Input.GetMouseButtonDown(1))
		{
			if (CurrentType != DrawingType.Cross)
			{
				GameplayController.Instance.CurrentDrawingType = DrawingType.Cross;
				GameplayController.Instance.CurrentIndex = Index;
				GameplayController.Instance.AddToPaintStack(this);
			}
			else
			{
				GameplayController.Instance.CurrentDrawingType = DrawingType.None;
				GameplayController.Instance.CurrentIndex = Index;
				GameplayController.Instance.AddToPaintStack(this);
			}
		}

	}

	private void OnMouseUp()
	{
		
	}

	private void OnMouseEnter()
	{
		if (Status.AnyWindowActive)
			return;

		EnableMouseEnterShadow();
		GameplayController.Instance.SelectLines((int)Index.x, (int)Index.y);

		if (GameplayController.Instance.Drawing)
		{
			if (GameplayController.Instance.DrawingCoroutineActive)
				return;

			// Only cells in the anchor's row or column join the stroke; from anchor (2,3), cell
			// (2,7) is added but (4,5) is not.
			if (Index.x == GameplayController.Instance.CurrentIndex.x ||
				Index.y == GameplayController.Instance.CurrentIndex.y)
			{
				GameplayController.Instance.AddToPaintStack(this);
			}
		}

	}

	private void OnMouseExit()
	{
		if (Status.AnyWindowActive)
  			return;

		DisableMouseEnterShadow();
		GameplayController.Instance.DeselectLines();
	}
	#endregion

	public void SetNumber(int value)
	{
		NumberText.gameObject.SetActive(true);
		NumberText.text = value.ToString();
	}

	public void PaintCell()
	{
		// Done cells keep their mark and only lose their number.
		if (IsDone)
		{
			NumberText.gameObject.SetActive(false);
			NumberText.text = string.Empty;
			return;
		}
			

		NumberText.gameObject.SetActive(false);
		NumberText.text = string.Empty;

		// The first cell painted outside an active stroke becomes the anchor and starts drawing,
		// so it always passes the row-or-column test below.
		if (!GameplayController.Instance.Drawing)
		{
			GameplayController.Instance.CurrentIndex = Index;
			GameplayController.Instance.Drawing = true;
		}

		if (Index.x == GameplayController.Instance.CurrentIndex.x || Index.y == GameplayController.Instance.CurrentIndex.y)
		{
			CurrentType = DrawingType.Paint;
			SquareObject.SetActive(true);
			CrossObject.SetActive(false);
			AudioManager.gate.PlaySound(AudioKeys.filled);
		}
	}

	public void CrossoutCell(bool forcibly = false)
	{
		// forcibly skips the done check, so a done cell can still be crossed out; there is no
		// row-or-column test here.
		if (!forcibly)
		{
			if (IsDone)
			{
				NumberText.gameObject.SetActive(false);
				NumberText.text = string.Empty;
				return;
			}

			NumberText.gameObject.SetActive(false);
			NumberText.text = string.Empty;
			
			CurrentType = DrawingType.Cross;
			SquareObject.SetActive(false);
			CrossObject.SetActive(true);
		}
		else
		{
			NumberText.gameObject.SetActive(false);
			NumberText.text = string.Empty;

			CurrentType = DrawingType.Cross;
			SquareObject.SetActive(false);
			CrossObject.SetActive(true);
		}

		AudioManager.gate.PlaySound(AudioKeys.crossedOut);

	}

	public void CleanCell()
	{
		if (IsDone)
		{
			NumberText.gameObject.SetActive(false);
			NumberText.text = string.Empty;
			return;
		}

		NumberText.gameObject.SetActive(false);
		NumberText.text = string.Empty;

		if (!GameplayController.Instance.Drawing)
		{
			GameplayController.Instance.CurrentIndex = Index;
			GameplayController.Instance.Drawing = true;
		}

		if (Index.x == GameplayController.Instance.CurrentIndex.x ||
			Index.y == GameplayController.Instance.CurrentIndex.y)
		{
			CurrentType = DrawingType.None;
			SquareObject.SetActive(false);
			CrossObject.SetActive(false);
		}
	}

	public void ResetCell(bool enableMistacke)
	{
		NumberText.gameObject.SetActive(false);
		NumberText.text = string.Empty;
	}

	public void EnableSelectShadow()
	{
		SelectShadowObject.SetActive(true);
	}

	public void DisableSelectShadow()
	{
		SelectShadowObject.SetActive(false);
	}

	public void EnableMouseEnterShadow()
	{
		MouseEnterShadowObject.SetActive(true);
	}

	public void DisableMouseEnterShadow()
	{
		MouseEnterShadowObject.SetActive(false);
	}

	public void EnableGlassEffect()
	{
		GlassEffectObject.SetActive(true);
	}

	#region Tools
	public void Hint()
	{
		// Only cells that must be painted react; PaintCell runs before IsDone is set because it
		// returns early on done cells, and it may set the controller's anchor and Drawing flag.
		if (MustPainted)
		{
			PaintCell();
			IsDone = true;
		}
	}

	public void Fill(int type, int isDone)
	{
		// Type 1 paints, 2 crosses, and any other value leaves the mark as it is; isDone 1 also
		// marks the cell done with the glass effect, so Fill(2, 1) gives a done crossed cell.
		if (type == 1)
		{
			CurrentType = DrawingType.Paint;
			SquareObject.SetActive(true);
			CrossObject.SetActive(false);
		}
		else if (type == 2)
		{
			CurrentType = DrawingType.Cross;
			SquareObject.SetActive(false);
			CrossObject.SetActive(true);
		}

		if (isDone == 1)
		{
			IsDone = true;
			EnableGlassEffect();
		}
		else
		{
			IsDone = false;
		}
	}

	public void Finished()
	{
		// Disabling the collider stops all mouse events for this cell.
		Collider.enabled = false;
		ColorImage.gameObject.SetActive(true);
		GlassEffectObject.SetActive(true);
	}
	#endregion
}
