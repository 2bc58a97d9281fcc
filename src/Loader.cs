/*
 * On Awake, runs the startup steps in order: platform detection, cursor options with the game
 * cursor turned off on mobile, translations, then ProfilerPreload.FirstLoad.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    private void Awake()
    {
        Status.SetPlatform();

        if (Status.isMobile)
        {
            Options.GameCursor = false;
        }

        Options.LoadCursor();

        Localizator.SetLocalization();

        ProfilerPreload.FirstLoad();
    }
}
