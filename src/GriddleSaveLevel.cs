/*
 * Records a finished level and fills the result panel. fSave adds the level money to the total and
 * writes the texts, keeps the lower of play time and stored best, picks stars from errors, raises
 * stored stars and advances the level, feeds the trophy counters, then writes everything through
 * ProfilerSaver. fSave must run before the panel is enabled, because OnEnable starts the star
 * reveal only when MaxStar is already above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GriddleSaveLevel : MonoBehaviour {
    public Image[] StarSprite = new Image[LVL.StarsCount];

    public Sprite Star;
    public float StarTime;

    public LocalizationModule LM;

    // TEXTS
    public Text AllMoney;   // ALL MONEY AT THIS MOMENT
    public Text Money;      // LEVEL KEY
    public Text Hints;      // LEVEL HINTS USED
    public Text Mistakes;   // LEVEL MISTAKES WAS DONE
    public Text Time;       // TIME ON THIS LEVEL
    public Text BestTime;   // BEST TIME ON THIS LEVEL
    // TEXTS

    private int star = 0;
    private int MaxStar;

    public GameObject[] starAnim = null;

    public GameObject trophieWindow = null;

    private const float TIMEOUT = 0.2f;

    public void fSave() {
        fPrepare();
        fSetTime();
        fSetStars();
        fSaveStars();
        fAddTrophies();

        ProfilerSaver.SaveLevels();
        ProfilerSaver.SaveShop();
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();
    }

    private void fPrepare() {
        LVL.gate.Money += Griddle.gate.money;

        AllMoney.text = LVL.gate.Money + string.Empty;
        Money.text = Griddle.gate.money + string.Empty;
        Hints.text = Griddle.gate.usedHints + string.Empty;

        // Pack 0 texts go through the localization module instead, and the mistakes count is
        // written only for other packs.
        if (LVL.gate.PackSelect == 0) {
            LM.LocalizeText();
        } else {
            Mistakes.text = Griddle.gate.errors + string.Empty;
        }

        Time.text = Griddle.gate.fTimeToString(Griddle.gate.playTime);
    }

    private void fSetTime() {
        // Strict less-than, so a tie keeps the stored best; the best-time text is written either
        // way.
        if (Griddle.gate.playTime < LVL.gate.LevelBestTime[LVL.gate.PackSelect, LVL.gate.LevelSelect]) {
            LVL.gate.LevelBestTime[LVL.gate.PackSelect, LVL.gate.LevelSelect] = Griddle.gate.playTime;
        }
        BestTime.text = Griddle.gate.fTimeToString(LVL.gate.LevelBestTime[LVL.gate.PackSelect, LVL.gate.LevelSelect]);
    }

    private void fSetStars() {
        if (!Status.isMobile) {
            // Off mobile, no errors gives full stars, errors up to half of LVL.gate.Mistakes give
            // 2, and more give 1. With Mistakes 6, 3 errors give 2 and 4 give 1.
            MaxStar = Griddle.gate.errors == 0 ? LVL.StarsCount : (Griddle.gate.errors <= LVL.gate.Mistakes / 2 ? 2 : 1);
        } else {
            MaxStar = LVL.StarsCount;
        }
    }

    private void fSaveStars() {
        if (MaxStar <= 0) {
            return;
        }

        if (MaxStar > LVL.gate.LevelStars[LVL.gate.PackSelect, LVL.gate.LevelSelect]) {
            LVL.gate.LevelStars[LVL.gate.PackSelect, LVL.gate.LevelSelect] = MaxStar;
        }

        // Flags the pack-advance animation when the finished level is the last index of its pack.
        LVL.gate.NextPackAnim = LVL.gate.LevelSelect == LVL.gate.LevelsInPack - 1 ? true : false;
        LVL.gate.NextLevel(LVL.gate.PackSelect, LVL.gate.LevelSelect);
    }

    private void fAddTrophies() {
        TrophiesController.AddLevel();
        TrophiesController.AddKeys();
        TrophiesController.AddTime(Griddle.gate.playTime);
        TrophiesController.AddMoney(Griddle.gate.money);
        TrophiesController.CheckUnHint(Griddle.gate.usedHints);
        TrophiesController.CheckUnHintWorld(Griddle.gate.usedHints);

        TrophiesController.AddStars();

        TrophiesController.AddTrophie();
    }

    private void OnEnable() {
        AudioManager.gate.PlaySound(AudioKeys.levelTransform);

        if (MaxStar > 0) {
            StartCoroutine(fShowStar());
        }
    }

    private IEnumerator fShowStar() {
        yield return new WaitForSeconds(TIMEOUT);
        // star is never reset, so the reveal runs once per instance; while the trophy window is
        // active the loop only waits and shows nothing.
        while (star < MaxStar) {
            if (!trophieWindow.activeInHierarchy) {
                starAnim[star++].SetActive(true);

                AudioManager.gate.PlaySound(AudioKeys.star);
            }

            yield return new WaitForSeconds(StarTime);
        }
    }
}
