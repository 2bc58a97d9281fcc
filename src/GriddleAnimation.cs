/*
 * Holds the shared settings that both the opening and the closing board animators read: durations,
 * show and hide colors, panel positions indexed in parallel with panels, and the sprites and
 * number texts they animate.
 */
using System.Collections.Generic;
using UnityEngine;

public class GriddleAnimation : MonoBehaviour
{
    public float startAnimationTime;
    public float finishAnimationTime;
    public float animationTimeout;
    public float finishColorAnimationTime;
    public float finishImagesAnimationTime;
    public Color show;
    public Color hide;
    public Color showNumbers;
    public Color hideNumbers;
    public RectTransform[] panels;
    public Vector2[] showPanels;
    public Vector2[] hidePanels;
    public List<SpriteRenderer> griddleShowedImages;
    public List<SpriteRenderer> griddleHidedImages;
    public List<TMPro.TextMeshPro> griddleNumbers;
}
