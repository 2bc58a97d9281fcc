/*
 * Drives the level scene's menus and scene changes. It opens and closes the pause, fail, restart,
 * map and buy-hint windows and keeps Status.onPause in step with them. Before loading the map,
 * level or mini-game scene it saves or deletes level progress. It also swaps which mouse button
 * fills and which crosses, refreshes the hint counters, and saves or discards progress when the
 * application quits.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Griddle_Button_Menu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the hint buttons and other scripts reach the menu through it.
    /// </summary>
    public static Griddle_Button_Menu gate;

    public GameObject MenuPause,OkCancel;
    public Text OkCancelText;

    [Header("Windows")]

    public GameObject failWindow;
    public GameObject toMapWindow;
    public GameObject toMapFreemiumWindow;
    public GameObject restartWindow;
    public GameObject buyHintsWindow;

    public GameObject [] canvases;

    [Header("OtherWindows")]
    public GameObject Continue;
    public GameObject Finish;
    public GameObject Shop;
    public Transform endPos;

    [Header("Scripts")]
    public Trophies_GUI TW;

    public TextMeshPro[] toltip2;

    void Awake ()
    {
        gate = this;
    }

    void Start ()
    {
        HintsCount();
    }

    public void Pause (bool pause)
    {
        // Any open window forces the pause on, so closing one window cannot unpause the game while
        // another is still open.
        Status.onPause = AnyWindowActive() ? true : pause;
    }

    bool AnyWindowActive()
    {
        // Shop, Continue and Finish are not part of this check.
        return (MenuPause.activeInHierarchy || failWindow.activeInHierarchy || toMapWindow.activeInHierarchy ||
            toMapFreemiumWindow.activeInHierarchy || restartWindow.activeInHierarchy || buyHintsWindow.activeInHierarchy);
    }

    public void ShowMenu (bool show)
    {
        // Once the level is finished, the pause menu can be neither opened nor closed from here.
        if (Griddle.gate.finish)
        {
            return;
        }

        MenuPause.SetActive(show);
        Pause(show);
    }

    public void ShowShop()
    {
        Pause(true);
        Shop.SetActive(true);
    }

    public void ShowFailWindow (bool show)
    {
        // The pause is set to true even when the window is being hidden.
        Pause(true);
        failWindow.SetActive(show);

        if (show)
            AudioManager.gate.PlaySound(AudioKeys.livesNo);
    }

    public void ShowBuyHintsWindow(bool show)
    {
        Pause(true);
        buyHintsWindow.SetActive(show);
    }

    public void ShowToMapWindow(bool show)
    {
        // Unlike the other Show methods, this leaves the pause state untouched.
        toMapWindow.SetActive(show);
    }

    public void ToMap ()
    {
        // Saves the unfinished level before leaving; ToMapAfterFail deletes the progress instead.
        ProfilerLevelProgress.SaveProgress();
        SceneManager.LoadScene(Scenes.map);
    }

    public void ToMapAfterFail()
    {
        ProfilerLevelProgress.DeleteProgress();
        SceneManager.LoadScene(Scenes.map);
    }

    public void ShowRestartWindow (bool show)
    {
        restartWindow.SetActive(show);
    }

    public void ShowRestartOnlyWindow(bool show)
    {
        restartWindow.SetActive(show);
    }

    public void Restart ()
    {
        // The level scene is reloaded after its saved progress is deleted.
        ProfilerLevelProgress.DeleteProgress();
        SceneManager.LoadScene(Scenes.level);
    }

    public void RestartOnly()
    {
        ProfilerLevelProgress.DeleteProgress();
        SceneManager.LoadScene(Scenes.level);
    }

    public void RestartAfterFail()
    {
        ProfilerLevelProgress.DeleteProgress();
        SceneManager.LoadScene(Scenes.level);
    }

    public void ShowFinish ()
    {
        // Reloads the selected profile's settings, deletes progress and swaps the Continue panel
        // for Finish. The trophy check runs only when trophies are enabled, but the sound always
        // plays.
        ProfilerLoader.LoadSettings(ProfilerSystems.GetNodeOfSelectProfile());
        ProfilerLevelProgress.DeleteProgress();
        Continue.SetActive(false);
        Finish.SetActive(true);
        if (Status.useTrophies)
            TW.Check();
        AudioManager.gate.PlaySound(AudioKeys.trophies);
    }

    public void FinishToMap ()
    {
        // On the last level of a pack (LevelSelect == LevelsInPack - 1), control passes to GoOut;
        // any other level returns to the map.
        if (LVL.gate.LevelSelect != LVL.gate.LevelsInPack - 1)
        {
            SceneManager.LoadScene(Scenes.map);
        }
        else
        {
            GoOut();
        }
    }

    public void NextLevel ()
    {
        if (LVL.gate.LevelSelect != LVL.gate.LevelsInPack - 1)
        {
            // The pre-increment advances LevelSelect before SetLevelWay receives it; a level not
            // yet bought sends the player to the map instead.
            LVL.gate.SetLevelWay(++LVL.gate.LevelSelect);

            if (LVL.gate.IsLevelBuyed())
                SceneManager.LoadScene(Scenes.level);
            else
                SceneManager.LoadScene(Scenes.map);
        }
        else
        {
            GoOut();
        }
    }

    /// <summary>
    /// Reached only from the last level of a pack; MiniGameTime is given LastPackOpen *
    /// LevelsInPack and chooses between the mini-game and the map.
    /// </summary>
    void GoOut ()
    {
        // The level just finished: the last of the pack before the one NextLevel opened.
        if (LVL.gate.MiniGameTime(LVL.gate.LastPackOpen * LVL.gate.LevelsInPack))
        {
            SceneManager.LoadScene(Scenes.miniGame);
        }
        else
        {
            SceneManager.LoadScene(Scenes.map);
        }
    }

    public void SwitchPaintType ()
    {
        // Swaps the two buttons: paintType {0,1} becomes {1,0}, so the right button fills and the
        // left crosses; any value other than 0 in entry 0 yields {0,1}.
        bool paintOnLeftButton = Griddle.gate.paintType[0] == 0;

        Griddle.gate.paintType[0] = paintOnLeftButton ? 1 : 0;
        Griddle.gate.paintType[1] = paintOnLeftButton ? 0 : 1;
    }

    public void HintsCount ()
    {
        // toltip2[i] shows LVL.gate.Hints[i], so Hints needs at least as many entries as there are
        // labels.
        for (int i = 0; i < toltip2.Length; i++)
            toltip2[i].text = LVL.gate.Hints[i] + string.Empty;
    }

    void OnApplicationFocus (bool focus)
    {
        // Losing focus during play opens the pause menu.
        if (!focus && !Status.onPause)
        {
            ShowMenu(true);
        }

        // Each canvas is switched off and straight back on at every focus change, whether focus
        // was gained or lost.
        foreach (GameObject canvas in canvases)
        {
            canvas.SetActive(false);
            canvas.SetActive(true);
        }
    }

    void OnApplicationQuit ()
    {
        // An unfinished level with no fail window open is saved for later; a finished or failed
        // level has its progress deleted.
        if (!Griddle.gate.finish && !failWindow.activeInHierarchy)
        {
            ProfilerLevelProgress.SaveProgress();
        }
        else
        {
            ProfilerLevelProgress.DeleteProgress();
        }

        ProfilerLevelProgress.SaveLastScene("Null");
        Destroy(this);
    }
}
