/*
 * Shows one trophy page at a time with previous and next buttons and a centered row of pagination
 * dots, and keeps the active page object, the highlighted dot and the button states in step as
 * page changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophiesRoom : ASwipe
{
    [SerializeField]
    private GUI_ButtonState btnPrevious;
    [SerializeField]
    private GUI_ButtonState btnNext;

    [Header("Trophie")]
    [SerializeField]
    private GameObject[] trophiePages;
    private int maxPage = 0;
    private int page = 0;

    [Header("Paginations")]
    [SerializeField]
    private Pagin[] paginations;
    [SerializeField]
    private Vector2 paginationsStart;
    [SerializeField]
    private float paginationsSize;
    [SerializeField]
    private float paginationsLength;
    [SerializeField]
    private Sprite paginationsOn;
    [SerializeField]
    private Sprite paginationsOff;

	void Start() 
	{
        maxPage = trophiePages.Length;
        // The room starts on page 0, so only the previous button needs disabling here.
        btnPrevious.enabled = false;
        Paginations();
    }

    public override void PreviousPage()
    {
        if(page > 0)
        {
            paginations[page].img.sprite = paginationsOff;
            trophiePages[page].SetActive(false);

            page--;
            trophiePages[page].SetActive(true);
            paginations[page].img.sprite = paginationsOn;
        }

        // The buttons are refreshed even when the page can't move.
        PageEnabled();
    }

    public override void NextPage()
    {
        if(page < maxPage - 1)
        {
            paginations[page].img.sprite = paginationsOff;
            trophiePages[page].SetActive(false);

            page++;
            trophiePages[page].SetActive(true);
            paginations[page].img.sprite = paginationsOn;
        }

        PageEnabled();
    }

    private void PageEnabled()
    {
        btnNext.enabled = page >= maxPage - 1 ? false : true;
        btnPrevious.enabled = page <= 0 ? false : true;
    }

    public void Menu()
    {
        SceneManager.LoadScene(Status.previousScene);
    }

    private void Paginations()
    {
        // Centers the visible dots in a strip paginationsLength wide; e.g. length 300, size 40 and
        // 5 pages give a start of 50, so dot 0 sits 70 and dot 4 sits 230 past paginationsStart.x.
        float start = (paginationsLength - maxPage * paginationsSize) / 2;
        float size = paginationsSize;

        for (int i = 0; i < paginations.Length; i++)
        {
            if (i < maxPage)
            {
                paginations[i].obj.SetActive(true);
            }
            else
            {
                paginations[i].obj.SetActive(false);
            }
            if (i == page)
            {
                paginations[i].img.sprite = paginationsOn;
            }
            else
            {
                paginations[i].img.sprite = paginationsOff;
            }

            paginations[i].rect.anchoredPosition = new Vector2(
                paginationsStart.x + start + size / 2 + (size * i), paginationsStart.y);
        }
    }
}
