/*
 * Lets the player drag the map vertically. A press stores the map and pointer heights, each held
 * frame moves every map RectTransform by the pointer's travel scaled to a 768-unit reference
 * height, and SetPosition clamps the result to Min..Max. Drags are ignored while GMD reports an
 * open window or the pointer is below the guiDownBorder fraction of the screen height.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMove : MonoBehaviour
{
    public float Min;

    public float Max;

    public float speed;

    public RectTransform[] maps;

    public GUI_MapData GMD;

    public RectTransform[] look;

    [Range(0f, 1f)]
    public float guiDownBorder;

    public float shiftPosition;

    private float basePos;
    private float endPos;
    private float startPos;
    private bool move;
    private const float EDITOR_SCREEN_HEIGHT = 768;

    private void Start()
    {
        SetPosition(-look[LVL.gate.PackSelect].anchoredPosition.y + shiftPosition);
    }

    private void Update()
    {

        if (GMD.AnyWindowIsActive() || Input.mousePosition.y / Screen.height < guiDownBorder)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            StartMove();
        }
        if (Input.GetMouseButton(0) && move)
        {
            Move();
        }
        if (Input.GetMouseButtonUp(0))
        {
            EndMove();
        }

    }

    private void StartMove()
    {
        move = true;
        basePos = maps[0].anchoredPosition.y;
        startPos = Input.mousePosition.y;
    }

    private void Move()
    {
        endPos = Input.mousePosition.y;

        // Example: on a 1536-pixel-high screen a 100-pixel drag moves the map 100/1536*768 = 50
        // units, so drag distance does not depend on resolution.
        SetPosition(basePos + (((endPos - startPos) / Screen.height) * EDITOR_SCREEN_HEIGHT));
    }

    private void EndMove()
    {
        if (!Input.GetMouseButtonUp(0))
        {
            return;
        }
        move = false;
        basePos = maps[0].anchoredPosition.y;
        startPos = Input.mousePosition.y;
    }

    public void SetPosition(float y)
    {
        foreach (RectTransform t in maps)
        {
            t.anchoredPosition = new Vector2(0, Mathf.Clamp(y, Min, Max));
        }
    }
}
