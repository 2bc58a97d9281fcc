/*
 * Developer menu driven by keypad keys: it can finish the current level, grant money, hints and
 * all trophies, fill packs with stars, or delete the profile. Each change is written through
 * ProfilerSaver straight away, and star changes reload the map with the next-pack animation on.
 * activeScene, set from outside, gates which keys work in which scene, and txt is the help text
 * OnGUI draws in red while Status.showCheats is on.
 */
using UnityEngine;

public class Cheats : MonoBehaviour {

    [SerializeField]
    private Transform cam;
    [SerializeField]
    private GameObject Shop;
    [SerializeField]
    private GUI_MapMoney GMM;
    [SerializeField]
    private GameObject selectLevel;
    [SerializeField]
    private GriddleValidation GV;

    [SerializeField]
    private GameObject cheat;

    private const int ADD_MONEY = 50000;

    public string activeScene;

    int i;
    /// <summary>
    /// Read as pack then level: FinishLast passes element 0 as the pack and element 1 as the first
    /// level to fill.
    /// </summary>
    private int[] lvlCur;
    private int[] lvlMax;
    string[] txt = { "F1 - скрыть/показать", "Numpad 0 - пройти левел", "Numpad 1 - добавить 50000 денег", "Numpad 2 - пройти последний пак(3 звезды/уровень)",
        "Numpad 3 - пройти последний пак(1 звезда/уровень)", "Numpad 4 - добавить по 10 подсказок каждого типа",
        "Numpad 5 - пройти выбраный пак на 3 звезды/уровень(работает в окне выбора уровня)",
        "Numpad 7 - пройти все паки на 3 звезды/уровень", "Numpad 8 - получить все трофеи",
        "Numpad 9 - удалить все сейвы (работает с карты)"};

    /// <summary>
    /// The component removes itself when Status.useCheats is off.
    /// </summary>
    private void Awake()
    {
        if (!Status.useCheats)
        {
            Destroy(this);
        }
        lvlMax = LVL.gate.LevelMax;
        lvlCur = LVL.gate.GetLevelMax();
    }

    /// <summary>
    /// F1 toggles the help text; the other keys act only in the scene their action needs, and
    /// Keypad0 also needs an unpaused, unfinished level.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown("f1"))
        {
            Status.showCheats = !Status.showCheats;
        }

        if (!Status.onPause && Input.GetKeyDown(KeyCode.Keypad0)
            && activeScene == Scenes.level
            && !Griddle.gate.finish)
        {
            FinishLevel();
        }
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            AddMoney();
        }
        if (Input.GetKeyDown(KeyCode.Keypad2) && activeScene == Scenes.map)
        {
            FinishLast(3);
        }
        if (Input.GetKeyDown(KeyCode.Keypad3) && activeScene == Scenes.map)
        {
            FinishLast(1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            AddHints();
        }
        if (Input.GetKeyDown(KeyCode.Keypad5) && selectLevel != null && selectLevel.activeInHierarchy)
        {
            FinishSelect();
        }
        if (Input.GetKeyDown(KeyCode.Keypad7) && activeScene == Scenes.map && lvlCur != lvlMax)
        {
            FinishAll();
        }
        if (Input.GetKeyDown(KeyCode.Keypad8))
        {
            AddTrophies();
        }
        if (Input.GetKeyDown(KeyCode.Keypad9) && activeScene == Scenes.map)
        {
            DeleteSave();
        }
    }

    public void AddMoney()
    {
        LVL.gate.Money += ADD_MONEY;
        TrophiesController.AddMoney(ADD_MONEY);
        ProfilerSaver.SaveShop();
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();
        if (GMM != null)
            GMM.ShowMoney();
    }

    /// <summary>
    /// Gives every level of every pack full stars and opens it, runs NextLevel on each pack's last
    /// level and the trophy check, then saves levels and trophies and reloads the map.
    /// </summary>
    public void FinishAll()
    {
        for (int pack = 0; pack < LVL.gate.PackCount; ++pack)
        {
            for (int level = 0; level < LVL.gate.LevelsInPack; ++level)
            {
                LVL.gate.LevelStars[pack, level] = LVL.StarsCount;
                LVL.gate.LevelOpen[pack, level] = true;
            }

            LVL.gate.NextLevel(pack, LVL.gate.LevelsInPack - 1);

            TrophiesController.CheckUnHint(0);
        }

        ProfilerSaver.SaveLevels();
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();
        Reload(true);
    }

    public void FinishLast(int stars)
    {
        AddStars(lvlCur[1],lvlCur[0], stars);
    }

    public void FinishSelect()
    {
        AddStars(0, LVL.gate.PackSelect, LVL.StarsCount);
    }

    /// <summary>
    /// Adds ten to each of the three hint types, thirty in all for the trophy count, and refreshes
    /// the in-level hint display when the level scene is active.
    /// </summary>
    public void AddHints()
    {
        for(int i=0; i<3; ++i)
            LVL.gate.Hints[i] += 10;
        TrophiesController.AddHints(30);
        ProfilerSaver.SaveShop();
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();
        if(SceneManager.GetActiveSceneName() == Scenes.level)
            Griddle_Button_Menu.gate.HintsCount();
    }

    public void AddTrophies()
    {
        foreach(Trophie trophie in TrophiesController.trophies)
        {
            trophie.amount = trophie.amountToGet;
        }
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();
    }


    /// <summary>
    /// Deletes the active profile, calls SetSelectProfile, writes the save file and returns to the
    /// main menu.
    /// </summary>
    public void DeleteSave()
    {
        ProfilerSystems.DeleteCurrentProfile();
        ProfilerSystems.SetSelectProfile();

        ProfilerSaver.SaveFile();

        SceneManager.LoadScene(Scenes.mainMenu);
    }

    /// <summary>
    /// Calls fLetsPaintToltip on every cell of the Griddle grid, validates it through GV, then
    /// disables this component so its Update stops handling keys.
    /// </summary>
    public void FinishLevel()
    {
        float timeout = 0;
        for (int i = 0; i < Griddle.gate.girdSize[0]; i++)
        {
            for (int k = 0; k < Griddle.gate.girdSize[1]; k++)
            {
                Griddle.gate.cellsScript[i, k].fLetsPaintToltip(timeout);
            }
        }
        GV.fValidate();
        this.enabled = false;
    }

    /// <summary>
    /// Sets the given star count on every level of the pack from start to the pack's end and opens
    /// them, then saves and reloads the map; for start 3 in a 10-level pack, levels 3 to 9 change.
    /// </summary>
    private void AddStars(int start, int pack, int star)
    {
        if (lvlCur != lvlMax)
        {
            for (int level = start; level < LVL.gate.LevelsInPack; ++level)
            {
                LVL.gate.LevelStars[pack, level] = star;
                LVL.gate.LevelOpen[pack, level] = true;
            }

            LVL.gate.NextLevel(pack, LVL.gate.LevelsInPack - 1);

            ProfilerSaver.SaveLevels();
            ProfilerSaver.SaveTrophies();
            ProfilerSaver.SaveFile();
            Reload(true);
        }
    }

    void Reload(bool anim)
    {
        LVL.gate.NextPackAnim = anim;
        SceneManager.LoadScene(Scenes.map);
    }

    void OnGUI()
    {
        if (Status.showCheats)
        {
            for (i = 0; i < txt.Length; i++)
            {
                // Rows are 20 pixels apart from y = 20, so the ten help lines span y 20 to 200.
                GUI.Label(new Rect(20, 20 + (i * 20), 800, 50), "<color=#ff0000>" + txt[i] + "</color>");
            }
        }

        // On mobile a small C button toggles the cheat panel object, which Back hides again.
        if (Status.isMobile)
        {
            if (GUI.Button(new Rect(10, 10, 50, 50), "C"))
            {
                cheat.SetActive(!cheat.activeInHierarchy);
            }
        }
    }

    public void Back()
    {
        cheat.SetActive(false);
    }
}
