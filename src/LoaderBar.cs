/*
 * Shows an animated loading screen while the next scene loads additively over the current one,
 * then unloads the scene that is still active. LoadLevel starts the load and a repeating cycle of
 * caption and sprite. Update eases the bar toward the load progress and schedules the unload once
 * the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoaderBar : MonoBehaviour
{
    [SerializeField] private GameObject loaderBar;
    [SerializeField] private string levelName;

    [SerializeField] private Image bar;
    [SerializeField] private Text loaderText;
    [SerializeField] private Sprite[] sprites;

    [Range(0, 1)]
    [SerializeField] private float fillAmount;

    [SerializeField] private GameObject[] destroys;

    private AsyncOperation async;
    /// <summary>
    /// Indices into dots and sprites; SetText wraps each back to zero before using it.
    /// </summary>
    private int dotIndex = 0;
    private int spriteIndex = 0;

    private const float HALF_LOAD = 0.5f;
    private const float DESTROY_TIME = 0.25f;

    private string[] dots;
    private float currentFillAmount;

    private void Prepare()
    {
        // Four captions with zero to three dots, which SetText cycles every 0.3 seconds.
        dots = new string[4];

        dots[0] = Localizator.GetText("loading_txt_loading") + string.Empty;
        dots[1] = Localizator.GetText("loading_txt_loading") + ".";
        dots[2] = Localizator.GetText("loading_txt_loading") + "..";
        dots[3] = Localizator.GetText("loading_txt_loading") + "...";
    }

    public void LoadLevel(string lvl = null)
    {
        Prepare();

        InvokeRepeating("SetText", 0, 0.3f);

        loaderBar.SetActive(true);

        for (int i = 0; i < destroys.Length; i++)
        {
            Destroy(destroys[i]);
        }

        // Saved before the load starts, so it still holds the name of the scene being left.
        SceneManager.LastActiveScene = SceneManager.GetActiveSceneName();

        // A null lvl falls back to the serialized levelName, both for the recorded level and for
        // the load.
        LVL.gate.CurrentLevel = lvl == null ? levelName : lvl;

        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(lvl == null ? levelName : lvl, LoadSceneMode.Additive);
    }

    private void Update()
    {
        // The target never drops below half. It stays at 0.5 until loading starts, then follows
        // async.progress only upward: progress 0.3 keeps 0.5 and progress 0.8 raises it to 0.8.
        if (async == null || fillAmount < HALF_LOAD)
        {
            fillAmount = HALF_LOAD;
        }
        else
        {
            fillAmount = async.progress > fillAmount ? async.progress : fillAmount;
        }

        // The shown fill moves at most one unit per second, so going from empty to full takes at
        // least one second.
        currentFillAmount = Mathf.MoveTowards(currentFillAmount, fillAmount, Time.deltaTime);

        // The unload waits DESTROY_TIME after the bar reaches full, so the full bar stays visible
        // briefly.
        if (currentFillAmount >= 1 && !IsInvoking("DestroyAll"))
        {
            Invoke("DestroyAll", DESTROY_TIME);
        }
    }

    /// <summary>
    /// Caption and sprite advance together, but each index wraps on its own array length, so arrays
    /// of different sizes cycle independently.
    /// </summary>
    private void SetText()
    {
        if (dotIndex >= dots.Length)
        {
            dotIndex = 0;
        }
        if (spriteIndex >= sprites.Length)
        {
            spriteIndex = 0;
        }

        loaderText.text = dots[dotIndex++];
        bar.sprite = sprites[spriteIndex++];
    }

    private void DestroyAll()
    {
        // An additively loaded scene does not become active by itself, so the scene unloaded here
        // is the one that started the load.
        SceneManager.UnloadScene(SceneManager.GetActiveSceneName());
    }
}
