/*
 * Builds the shared level-progress state in LVL.gate from serialized settings, then starts loading
 * the main menu through the loader bar. The progress arrays are sized packCount by levelsInPack
 * and start as all false or zero, with money at zero. Lives start at the maximum.
 */
using UnityEngine;

public class LoadStats : MonoBehaviour
{

    [SerializeField] private LoaderBar loaderBar;
    [SerializeField] private int[] worldCosts;
    [SerializeField] private int packCount;
    [SerializeField] private int levelsInPack;
    [SerializeField] private int packsInWorld;
    [SerializeField] private int backsInWorld;
    [SerializeField] private int[] lifesRecovery;
    [SerializeField] private int lifesMax;
    [SerializeField] private int mistakesMax;
    [SerializeField] private int startMistakes;
    [SerializeField] private int hintsCount;
    [SerializeField] private int[] packsOfMiniGame;
    [SerializeField] private DialogueTime[] packsOfDialogues;

    private void Start()
    {
        LoadLvlStats();
    }

    private void LoadLvlStats()
    {
        LVL.gate.LevelBuyed = new bool[packCount, levelsInPack];
        LVL.gate.LevelOpen = new bool[packCount, levelsInPack];
        LVL.gate.LevelStars = new int[packCount, levelsInPack];
        LVL.gate.LevelBestTime = new int[packCount, levelsInPack];
        LVL.gate.WorldCost = worldCosts;
        LVL.gate.PackCount = packCount;
        LVL.gate.LevelsInPack = levelsInPack;
        LVL.gate.PacksInWorld = packsInWorld;
        LVL.gate.PackSelect = 0;
        LVL.gate.LevelSelect = 0;
        LVL.gate.BacksInWorld = backsInWorld;
        LVL.gate.NextPackAnim = false;
        LVL.gate.Money = 0;

        LVL.gate.Lifes = lifesMax;
        LVL.gate.LifesMax = lifesMax;
        // A zero or negative startMistakes falls back to one, both for the current count and for
        // the value to reset to.
        LVL.gate.Mistakes = startMistakes > 0 ? startMistakes : 1;
        LVL.gate.StartMistakes = startMistakes > 0 ? startMistakes : 1;
        LVL.gate.Hints = new int[hintsCount];

        // One flag per mini-game pack and one per dialogue entry, sized from the serialized arrays
        // and all starting false.
        LVL.gate.MiniGame = new bool[packsOfMiniGame.Length];
        LVL.gate.Dialogues = new bool[packsOfDialogues.Length];
        LVL.gate.LevelsOfMiniGame = packsOfMiniGame;
        LVL.gate.PacksOfDialogues = packsOfDialogues;

        LVL.gate.NewLifeConst = new System.TimeSpan[lifesRecovery.Length];
        // Each lifesRecovery entry is a number of minutes turned into a TimeSpan, so 30 becomes
        // 00:30:00.
        for (int i = 0; i < lifesRecovery.Length; i++)
        {
            LVL.gate.NewLifeConst[i] = new System.TimeSpan(0, lifesRecovery[i], 0);
        }

        LVL.gate.tutorialDone = false;

        // Runs last, so the scene switch starts only after all the state above has been set.
        loaderBar.LoadLevel(Scenes.mainMenu);
    }
}
