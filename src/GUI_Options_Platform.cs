/*
 * On mobile, hides the fullscreen and cursor controls once in Awake and shifts the music, sound,
 * help and credits widgets by offsets set in the inspector; on other platforms nothing changes.
 */
using UnityEngine;

public class GUI_Options_Platform : MonoBehaviour
{
    public GameObject fullScreen;
    public GameObject gameCursor;
    public RectTransform musick;
    public RectTransform sound;
    public RectTransform help;
    public RectTransform credits;
    public Vector3 musickPosition;
    public Vector3 soundPosition;
    public Vector3 helpPosition;
    void Awake()
    {
        if (Status.isMobile)
        {
            fullScreen.SetActive(false);
            gameCursor.SetActive(false);
            musick.localPosition += musickPosition;
            sound.localPosition += soundPosition;
            help.localPosition += helpPosition;
            // Credits reuses helpPosition, so it moves by the same offset as help.
            credits.localPosition += helpPosition;
        }
    }
}
