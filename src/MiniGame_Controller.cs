/*
 * Runs the memory mini-game. Start builds a grid of cell positions and places two instances of
 * every card prefab on distinct random cells, counting them in Count. Cards report each face-up
 * arrival through the static gate to CheckCard, which pairs them, sends matches away or turns
 * mismatches back, and calls End once no cards remain. End shows the receipt and saves progress;
 * Finish and ToMap then leave for the map or dialogue scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniGame_Controller : MonoBehaviour
{
    public static MiniGame_Controller gate;

    //Префабы карт на сцене.
    [SerializeField]
    private GameObject[] CardPrefab;

    [SerializeField]
    private MiniGame_Card First, Second;

    [SerializeField]
    private int Count;

    [SerializeField]
    private int cardPerLine;
    [SerializeField]
    private int cardPerColum;
    [SerializeField]
    private Vector2 startPos;
    [SerializeField]
    private Vector2 step;

    [SerializeField]
    private float finishTime;

    [SerializeField]
    private GameObject buttonOk;
    [SerializeField]
    private GameObject receiptText;

    //Чек, который появляется на финишной сцене.
    [SerializeField]
    private GameObject receiptPrefab;
    //Кнопка помощи
    [SerializeField]
    private GameObject buttonHelp;
    [SerializeField]
    private GameObject rulesWindow;
    [SerializeField]
    private Trophies_GUI trophies_GUI;
    private int currentMiniGame;
   

    //Коллекция из посчитанных координаты на поле
    private System.Collections.ObjectModel.Collection<Vector3> Pos = new System.Collections.ObjectModel.Collection<Vector3>();

    private GameObject tempGameObject;

    //Функция, которая расчитает все возможные координаты на поле.
    private void SetCardPosition()
    {
        for (int x = 0; x < cardPerLine; x++)
        {
            for (int y = 0; y < cardPerColum; y++)
            {
                // Each spawned card uses up one cell, so the grid must hold at least twice as many
                // cells as CardPrefab entries, e.g. 3 prefabs need 6 cells.
                Pos.Add(new Vector3(startPos.x + step.x * x, startPos.y + step.y * y, 0));
            }
        }
    }

    void Awake()
    {
        gate = this;
        Count = 0;
    }


    void Start()
    {
        SetCardPosition();//Рассчитываем все возможные координаты на карте
        SpawnCard();
    }

    //Функция, котоаря создаст все карты играющие на поле
    private void SpawnCard()
    {
        for (int i = 0; i < CardPrefab.Length; i++)//На каждый префаб в массиве получается по две карты.
        {
            for (int j = 0; j < 2; j++)
            {
                tempGameObject = Instantiate(CardPrefab[i], GetVector(), Quaternion.Euler(0, 0, 0));
                tempGameObject.transform.parent = transform;
                Count++;
            }
        }
    }

    //Выбираем рандомные координаты из расчитанного массива.
    private Vector3 GetVector()
    {
        int rnd = Random.Range(0, Pos.Count);
        Vector3 temp = Pos[rnd];
        // Removing the chosen cell keeps two cards from sharing a position.
        Pos.Remove(temp);
        return temp;
    }

    //Функция проверяет совпали ли карты на поле.
    public void CheckCard(MiniGame_Card card)
    {
        // The first face-up card is stored until a second one arrives.
        if (First == null)
        {
            First = card;
            return;
        }
        else if (Second == null)
        {
            Second = card;
        }

        // Matching compares Number only, so the two instances of one prefab match each other.
        if (First.Number == Second.Number)
        {
            First.Away();
            Second.Away();
            Count -= 2;
        }
        else
        {
            // Rotate on a face-up card sets its target back to zero, so mismatched cards turn face
            // down and become clickable again.
            First.Rotate();
            Second.Rotate();
        }
        if (Count < 1)
            End();

        First = null;
        Second = null;
    }

    //Окончание игры.
    private void End()
    {
        //После того как игра закончена поля рекцепта появиться в точке пропевшей карты.
        receiptPrefab.transform.position = !Second ? tempGameObject.transform.position : Second.transform.position; 
        // The receipt was placed at Second when set, otherwise at the last spawned card, as when
        // keypad 0 ends the game.
        receiptPrefab.SetActive(true);
        Save();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad0))
            End();
    }

    //Сохраняем чек и прогресс.
    private void Save()
    {
        // Marks the current mini-game as done, adds a trophy entry, saves the mini-game, trophy
        // and last-scene data, and writes the file last.
        currentMiniGame = LVL.gate.CurrentMiniGame;
        LVL.gate.MiniGame[currentMiniGame] = true;
        TrophiesController.AddMiniGame();

        ProfilerSaver.SaveMiniGame();
        ProfilerSaver.SaveTrophies();
        ProfilerLevelProgress.SaveLastScene("Null");
        ProfilerSaver.SaveFile();
    }

    public void Finish()
    {
        trophies_GUI.Check();
        receiptText.SetActive(false);
        buttonOk.SetActive(false);
        if (!trophies_GUI.trophiesWindow.activeInHierarchy)
        {
            ToMap();
        }
    }

    public void ToMap()
    {
        // With fewer than five receipts the player returns to the map; from five on, the dialogue
        // scene loads.
        if (LVL.gate.ReceiptsCount < 5)
        {
            SceneManager.LoadScene(Scenes.map);
        }
        else
        {
            SceneManager.LoadScene(Scenes.dialogue);
        }
    }

    public void EnableRulesWindow(bool value)
    {
        rulesWindow.SetActive(value);
    }
}
