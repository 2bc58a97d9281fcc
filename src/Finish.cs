/*
 * Runs the end-of-level screen. Initialize writes the run's statistics into the shared LVL.gate
 * tables, updates the trophy counters, calls LVL.gate.NextLevel and saves the profile. Enable then
 * opens the window and reveals the earned stars one at a time. NextLevel and ToMap choose the
 * following scene, and both read CurrentLevelDone, which only Initialize sets, so Initialize must
 * run before either button is used.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Finish : MonoBehaviour
{
    [SerializeField]
    private GameObject mainWindow;
    [SerializeField]
    private TMP_Text finishLevelText;

    [SerializeField]
    private Text hintsUseCountText;
    [SerializeField]
    private Text playTimeText;
    [SerializeField]
    private Text bestTimeText;

    [SerializeField]
    private List<GameObject> starsObjects;

    [SerializeField]
    private GameObject trophiesWindow;

    /// <summary>
    /// This is a 1-based level number counted across all packs. For example, with 10 levels per
    /// pack, pack index 2 and level index 3 give 2*10+3+1 = 24.
    /// </summary>
    [SerializeField]
    private int currentLevelDone;

    public GameObject MainWindow
    {
        get
        {
            return mainWindow;
        }

        set
        {
            mainWindow = value;
        }
    }

    public TMP_Text FinishLevelText
    {
        get
        {
            return finishLevelText;
        }

        set
        {
            finishLevelText = value;
        }
    }

    public Text HintsUseCountText
    {
        get
        {
            return hintsUseCountText;
        }

        set
        {
            hintsUseCountText = value;
        }
    }

    public Text PlayTimeText
    {
        get
        {
            return playTimeText;
        }

        set
        {
            playTimeText = value;
        }
    }

    public Text BestTimeText
    {
        get
        {
            return bestTimeText;
        }

        set
        {
            bestTimeText = value;
        }
    }

    public List<GameObject> StarsObjects
    {
        get
        {
            return starsObjects;
        }

        set
        {
            starsObjects = value;
        }
    }

    public GameObject TrophiesWindow
    {
        get
        {
            return trophiesWindow;
        }

        set
        {
            trophiesWindow = value;
        }
    }

    public int CurrentLevelDone
    {
        get
        {
            return currentLevelDone;
        }

        set
        {
            currentLevelDone = value;
        }
    }

    /// <summary>
    /// Saved progress is deleted first, and trophies are updated before the three save calls run.
    /// </summary>
    public void Initialize()
    {
        // Delete game progress when level done
        ProfilerLevelProgress.DeleteProgress();
        // General level done
        CurrentLevelDone = LVL.gate.PackSelect * LVL.gate.LevelsInPack + LVL.gate.LevelSelect + 1;
        // Level done header
        FinishLevelText.text = Localizator.GetRegexText("finish_txt_header", "%s", CurrentLevelDone.ToString());
        // Gameplay statistics
        int playTime = (int)(DateTime.Now - GameplayController.Instance.StartPlayTime).TotalSeconds;

        int starsCount = LVL.StarsCount;

        // Set gameplay statistics at GUI
        HintsUseCountText.text = GameplayController.Instance.HintsUseCount.ToString();
        PlayTimeText.text = TimeToString(playTime);
        // Play time is in whole seconds, with the fraction cut off. The record is replaced only by
        // a strictly faster run.
        if(playTime < LVL.gate.LevelBestTime[LVL.gate.PackSelect, LVL.gate.LevelSelect])
        {
            LVL.gate.LevelBestTime[LVL.gate.PackSelect, LVL.gate.LevelSelect] = playTime;
        }
        // The value shown is the record after the update, so it is the lower of the old best and
        // this run.
        BestTimeText.text = TimeToString(LVL.gate.LevelBestTime[LVL.gate.PackSelect, LVL.gate.LevelSelect]);
        // Stars
        if (starsCount > LVL.gate.LevelStars[LVL.gate.PackSelect, LVL.gate.LevelSelect])
        {
            LVL.gate.LevelStars[LVL.gate.PackSelect, LVL.gate.LevelSelect] = starsCount;
        }

        // Trophies calculation
        TrophiesController.AddLevel();
        TrophiesController.AddHints(GameplayController.Instance.HintsUseCount);
        TrophiesController.AddTime(playTime);
        TrophiesController.CheckUnHint(GameplayController.Instance.HintsUseCount);
        TrophiesController.CheckUnHintWorld(GameplayController.Instance.HintsUseCount);
        TrophiesController.AddStars();

        // Trophies highest
        TrophiesController.AddTrophie();

        // next level
        LVL.gate.NextPackAnim = (LVL.gate.LevelSelect == LVL.gate.LevelsInPack - 1) ? true : false;
        // SetNextWayLevel
        LVL.gate.NextLevel(LVL.gate.PackSelect, LVL.gate.LevelSelect);

        // Save progress to profiler
        ProfilerSaver.SaveLevels();
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();
    }

    public void Enable()
    {
        MainWindow.SetActive(true);
        // ShowStars indexes StarsObjects up to LVL.StarsCount - 1, so the list must hold at least
        // that many entries.
        StartCoroutine(ShowStars(LVL.StarsCount));
    }

    private IEnumerator ShowStars(int value)
    {
        // After a short delay, the coroutine polls every fixed update while the trophies window is
        // visible, so the stars appear only after that window closes.
        yield return new WaitForSeconds(0.15f);

        if(TrophiesWindow != null)
        {
            while(TrophiesWindow.activeInHierarchy)
            {
                yield return new WaitForFixedUpdate();
            }
        }

        // Each star turns on with a sound, followed by a one-second pause. Three stars take about
        // three seconds in total.
        for (int i = 0; i < value; i++)
        {
            StarsObjects[i].SetActive(true);
            AudioManager.gate.PlaySound(AudioKeys.star);

            yield return new WaitForSeconds(1);
        }
    }

    private string TimeToString(int value)
    {
        // Seconds are zero-padded and minutes are not. For example, 125 gives 2 and 5, and since 5
        // is not above 9 the result is "2:05". 75 gives "1:15", and 3600 gives "60:00".
        string separator = (value % 60 > 9) ? ":" : ":0";
        return (value / 60).ToString() + separator + (value % 60).ToString();
    }

    public void NextLevel()
    {
        // If the finished level is not the last in its pack, LevelSelect is incremented before
        // SetLevelWay. The level scene then loads only if IsLevelBuyed is true, and otherwise the
        // map loads. After the last level of a pack, MiniGameTime decides between the mini-game
        // and the map.
        if (LVL.gate.LevelSelect != LVL.gate.LevelsInPack - 1)
        {
            LVL.gate.SetLevelWay(++LVL.gate.LevelSelect);
            if (LVL.gate.IsLevelBuyed())
                SceneManager.LoadScene(Scenes.level);
            else
                SceneManager.LoadScene(Scenes.map);
        }
        else if (LVL.gate.MiniGameTime(CurrentLevelDone))
        {
            SceneManager.LoadScene(Scenes.miniGame);
        }
        else
        {
            SceneManager.LoadScene(Scenes.map);
        }
    }

    public void Replay()
    {
        // This reloads the level scene using whatever LevelSelect currently holds.
        SceneManager.LoadScene(Scenes.level);
    }

    public void ToMap()
    {
        // The routing matches NextLevel, except that a level which is not last in its pack always
        // goes to the map.
        if (LVL.gate.LevelSelect != LVL.gate.LevelsInPack - 1)
        {
            SceneManager.LoadScene(Scenes.map);
        }
        else if(LVL.gate.MiniGameTime(CurrentLevelDone))
        {
            SceneManager.LoadScene(Scenes.miniGame);
        }
        else
        {
            SceneManager.LoadScene(Scenes.map);
        }
    }
}
