/*
 * Manages the mini-game's pause menu, rules, replay and to-map windows and keeps Status.onPause in
 * step with them. Start localizes the rules and receipt name for LVL.gate.CurrentMiniGame and
 * opens the rules only when no mini-game has been completed. Losing application focus opens the
 * pause menu, and quitting saves levels and records MiniGame as the last scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame_MenuPause : MonoBehaviour
{
    [SerializeField]
    private GameObject menu;
    [SerializeField]
    private GameObject replay;
    [SerializeField]
    private GameObject toMap;
    [SerializeField]
    private GameObject rules;
    [SerializeField]
    private Text rulesText;
    [SerializeField]
    private Text receiptText;
    [SerializeField]
    private Color[] receiptTextColor;
    [SerializeField]
    private string defaultTextKey;

    private void Start()
    {
        rulesText.text = Localizator.GetText(defaultTextKey); // правила
        // The key uses the one-based game index, e.g. CurrentMiniGame 0 gives "recipe_txt_name01";
        // the same index picks the text colour.
        receiptText.text = Localizator.GetText("recipe_txt_name0"+(LVL.gate.CurrentMiniGame+1)); // рецепт
        receiptText.color = receiptTextColor[LVL.gate.CurrentMiniGame];

        for(int i = 0; i < LVL.gate.MiniGame.Length; i++)
        {
            if(LVL.gate.MiniGame[i])
            {
                return;
            }
        }
        ShowRules(true);
    }

    public void ShowMenu(bool show)
    {
        // Closing the menu keeps the game paused while another window such as the rules is still
        // open, because AnyWindowActive is checked after the menu is hidden.
        menu.SetActive(show);

        //на паузу только после нажатия на кнопку паузы, возбновление после закрытия меню 
        Status.onPause = AnyWindowActive()? true : show;
    }

    private bool AnyWindowActive()
    {
        return rules.activeInHierarchy || menu.activeInHierarchy || replay.activeInHierarchy || toMap.activeInHierarchy;
    }

    public void ShowReplay(bool b)
    {
        replay.SetActive(b);
    }

    public void Replay()
    {
        Status.onPause = false;
        SceneManager.LoadScene(Scenes.miniGame);
    }

    public void ShowToMap(bool b)
    {
        toMap.SetActive(b);
    }

    public void ToMap()
    {
        Status.onPause = false;
        SceneManager.LoadScene(Scenes.map);
    }

    public void ShowRules(bool b)
    {
        rules.SetActive(b);
        Status.onPause = b;
    }

    private void OnApplicationFocus(bool value)
    {
        if (!value)
        {
            ShowMenu(true);
        }
    }

    private void OnApplicationQuit()
    {
        ProfilerSaver.SaveLevels();
        ProfilerSaver.SaveFile();
        ProfilerLevelProgress.SaveLastScene("MiniGame");
        Destroy(this);
    }
}
