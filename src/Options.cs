/*
 * Holds the display, audio and cursor settings as static fields and applies them to Unity's Screen
 * and Cursor. SetFullScreen() picks 1920x1080 when FullScreen is set and 1366x768 otherwise, while
 * SetFullScreen(bool) and SetResolution always use 1366x768.
 */
using UnityEngine;
public class Options 
{

    public static bool FullScreen = false;
    public static float MusicVolume = 0.5f;
    public static float SoundVolume = 0.5f;
    public static bool GameCursor = true;

    public static void SetResolution()
    {
        SetFullScreen(Screen.fullScreen);
    }

    public static void SetFullScreen( bool fullScreen)
    {
        FullScreen=fullScreen;
        Screen.SetResolution(1366, 768, fullScreen);
    }
    public static void SetFullScreen()
    {
        if (FullScreen)
        {
            Screen.SetResolution(1920, 1080, FullScreen);
        }
        else
        {
            Screen.SetResolution(1366, 768, FullScreen);
        }
    }
    
    public static void LoadCursor()
    {
        if (GameCursor)
        {
            // Loads the MainCursor texture from Resources with its hotspot at the top-left corner;
            // when GameCursor is false the system cursor is restored.
            Cursor.SetCursor((Texture2D)Resources.Load("MainCursor"), Vector2.zero, CursorMode.Auto);
        }
        else Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
