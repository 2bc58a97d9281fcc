/*
 * Holds the map scene's shared windows, sprites and hover colors, which the map buttons and level
 * tiles read, and reports whether a modal window is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_MapData : MonoBehaviour
{
    public GameObject LevelSelect;
    public GameObject Options;
    public GameObject LockWorld;
    public GameObject LockPack;
    public GameObject LockLevel;
    public GameObject Thanks;
    public GameObject buttonPlay;
    public GameObject openWorldWindow;
    public GameObject openWorldFirstWindow;
    public GameObject hasReceipts;
    public GameObject Van;

    [Header("Sprites")]
    public Sprite Open;
    public Sprite Close;

    public Sprite LevelOpen;
    public Sprite LevelClose;
    public Sprite LevelStar;
    public Sprite LevelNonStar;
    public Sprite Transparent;

    [Header("Colors")]
    public Color normalColor;
    public Color hoveredColor;

    /// <summary>
    /// True when any of the eight listed windows is active in the hierarchy; Thanks, buttonPlay and
    /// Van are not part of the check.
    /// </summary>
    public bool AnyWindowIsActive()
    {
        if (LevelSelect.activeInHierarchy == true ||
            LockWorld.activeInHierarchy == true ||
            LockPack.activeInHierarchy == true ||
            LockLevel.activeInHierarchy == true ||
            Options.activeInHierarchy == true ||
            openWorldWindow.activeInHierarchy == true ||
            openWorldFirstWindow.activeInHierarchy == true ||
            hasReceipts.activeInHierarchy == true)
            return true;
        else return false;
    }
}
