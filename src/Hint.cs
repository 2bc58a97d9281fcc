/*
 * Picks one random cell that must be painted, is not done and is not already in Paint state, then
 * spawns a hint marker aimed at it and starts a cooldown. The cooldown refills an overlay image
 * and enables the component. Update then drains the fill each frame and hides the overlay when it
 * is empty.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Hint : MonoBehaviour
{
    [SerializeField]
    private float cooldownTime;

    [SerializeField]
    private Image front;

    [SerializeField]
    private GameObject hintObjectPrefab;

    [SerializeField]
    private GameObject hintObjectParent;

    [SerializeField]
    private Vector3 creatPosition;

    public float CooldownTime { get => cooldownTime; set => cooldownTime = value; }

    public Image Front { get => front; set => front = value; }

    public GameObject HintObjectPrefab { get => hintObjectPrefab; set => hintObjectPrefab = value; }

    public GameObject HintObjectParent { get => hintObjectParent; set => hintObjectParent = value; }

    public Vector3 CreatPosition { get => creatPosition; set => creatPosition = value; }

    void Update()
    {
        if (enabled)
        {
            // From a fill of 1, the fill empties in CooldownTime seconds; for example, 5 seconds
            // at 0.02-second frames drops it by 0.004 per frame.
            Front.fillAmount -= Time.deltaTime / CooldownTime;
            // Exact comparison works because Image clamps fillAmount to the range 0 to 1.
            if (Front.fillAmount == 0)
            {
                Front.gameObject.SetActive(false);
                enabled = false;
            }
        }
        if (Status.useCheats && Input.GetKeyDown(KeyCode.F1))
        {
            // Zeroing the fill lets the next frame's check end the cooldown at once.
            Front.fillAmount = 0;
        }
    }

    public void Use()
    {
        GameplayController.Instance.UseHint = true;
        GameplayController.Instance.CurrentHint = this;
        GameplayController.Instance.HintsUseCount++;

        List<Cell> paintCells = new List<Cell>();

        for(int i = 0; i < GameplayController.Instance.RowsCount; i++)
        {
            for (int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
            {
                if(GameplayController.Instance.Cells[i][j].MustPainted && !GameplayController.Instance.Cells[i][j].IsDone && GameplayController.Instance.Cells[i][j].CurrentType != DrawingType.Paint)
                {
                    paintCells.Add(GameplayController.Instance.Cells[i][j]);
                }
            }
        }
        if(paintCells.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so the index stays within the
            // list; with no candidates, no marker is made.
            CreateHintObject(paintCells[Random.Range(0, paintCells.Count)]);
        }
        Disable();
    }

    public void CreateHintObject(Cell cell)
    {
        GameObject hintObject = Instantiate(HintObjectPrefab);
        hintObject.transform.SetParent(HintObjectParent.transform);
        // The marker is sized to 0.55 of the grid's scale.
        hintObject.transform.localScale = GameplayController.Instance.GridMainObject.transform.localScale * 0.55f;
        hintObject.transform.localPosition = CreatPosition;
        hintObject.GetComponent<HintObject>().Initialize(cell.gameObject.transform.position, cell);
    }

    public void Cancel()
    {
        // Clears only the flag and leaves any running cooldown as it is.
        GameplayController.Instance.UseHint = false;
    }
    public void Disable()
    {
        Front.fillAmount = 1;
        Front.gameObject.SetActive(true);
        // Re-enabling the component restarts the countdown in Update.
        enabled = true;
        GameplayController.Instance.UseHint = false;
    }
}
