/*
 * Drives the pause menu's two confirmation windows and the two ways out of a level.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour {

    [SerializeField]
    private GameObject restartWindow;
    [SerializeField]
    private GameObject toMapWindow;

    public GameObject RestartWindow
    {
        get { return restartWindow; }
        set { restartWindow = value; }
    }
    public GameObject ToMapWindow
    {
        get { return toMapWindow; }
        set { toMapWindow = value; }
    }

    public void EnableRestartWindow(bool value)
    {
        restartWindow.SetActive(value);
    }

    public void EnableToMapWindow(bool value)
    {
        toMapWindow.SetActive(value);
    }

    /// <summary>
    /// Deletes the current level's progress and writes the save file before the level scene loads
    /// again.
    /// </summary>
    public void Restart()
    {
        ProfilerLevelProgress.DeleteProgress();
        ProfilerSaver.SaveFile();
        SceneManager.LoadScene(Scenes.level);
    }

    /// <summary>
    /// Unlike Restart, keeps the level's progress by saving it before the file is written and the
    /// map loads.
    /// </summary>
    public void ToMap()
    {
        ProfilerLevelProgress.SaveProgress();
        ProfilerSaver.SaveFile();
        SceneManager.LoadScene(Scenes.map);
    }
}
