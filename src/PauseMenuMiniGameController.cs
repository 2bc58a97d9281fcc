/*
 * Shows or hides the restart and to-map confirmation windows and reloads the mini-game or loads
 * the map scene; the properties expose both windows to other code. Scene loads here leave
 * Status.onPause unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuMiniGameController : MonoBehaviour
{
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

    public void Restart()
    {
        SceneManager.LoadScene(Scenes.miniGame);
    }

    public void ToMap()
    {
        SceneManager.LoadScene(Scenes.map);
    }
}
