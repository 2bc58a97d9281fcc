/*
 * Pages through recipe cards, one page per pack, and shows only pages whose LVL.gate.MiniGame flag
 * is set. page indexes both receipPages and the MiniGame flags, while paginPage counts unlocked
 * pages and picks the pagination dot, so the two differ when locked pages are skipped. Start lays
 * out the dots and opens the first unlocked page. PreviousPage and NextPage step to the
 * neighbouring unlocked page, and PageEnabled then refreshes the buttons, caption and caption
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Receipts : ASwipe
{
    public GUI_ButtonState btnPrevious;
    public GUI_ButtonState btnNext;

    [Header("trophie")]
    public GameObject[] receipPages;
    public Text receiptText;
    public Color[] receiptTextColor;
    private int maxPage;

    [Header("Paginations")]
    public Pagin[] paginations;
    public Vector2 paginationsStart;
    public float paginationsSize;
    public float paginationsLength;
    public Sprite paginationsOn;
    public Sprite paginationsOff;

    private int page = 0;
    private int paginPage = 0;

    private void Start()
    {
        maxPage = receipPages.Length;

        btnPrevious.enabled = false;

        Paginations();

        // Runs only when there are at least two pages, and moves page forward to the first
        // unlocked one: flags false, false, true leave page at 2.
        if (page < maxPage - 1)
        {
            for (int i = page; i < LVL.gate.MiniGame.Length; i++)
            {
                if (LVL.gate.MiniGame[page])
                {
                    break;
                }
                else
                {
                    page++;
                }
            }

            receipPages[page].SetActive(true);
            // The lit dot stays at index 0, because the first unlocked page is also the first dot
            // whatever its page index.
            paginations[paginPage].img.sprite = paginationsOn;
        }

        PageEnabled();
    }

    public override void PreviousPage()
    {
        if (paginPage > 0)
        {
            paginations[paginPage].img.sprite = paginationsOff;
            receipPages[page].SetActive(false);

            paginPage--;

            // Steps page back one at a time until it reaches an unlocked page: from page 3 with
            // flags true, false, false, true it lands on 0, while paginPage goes from 1 to 0.
            for (int i = page; i >= 0; i--)
            {
                page--;

                if (LVL.gate.MiniGame[page])
                {
                    break;
                }
            }

            receipPages[page].SetActive(true);
            paginations[paginPage].img.sprite = paginationsOn;
        }

        PageEnabled();
    }

    public override void NextPage()
    {
        if (paginPage < LVL.gate.ReceiptsCount - 1)
        {
            paginations[paginPage].img.sprite = paginationsOff;
            receipPages[page].SetActive(false);

            paginPage++;

            // Steps page forward until it reaches an unlocked page: from page 0 with flags true,
            // false, true it moves to 2, while paginPage goes from 0 to 1.
            for (int i = page; i < LVL.gate.MiniGame.Length; i++)
            {
                page++;

                if (LVL.gate.MiniGame[page])
                {
                    break;
                }
            }

            receipPages[page].SetActive(true);
            paginations[paginPage].img.sprite = paginationsOn;
        }

        PageEnabled();
    }

    private void PageEnabled()
    {
        // Button states depend on the dot index compared with LVL.gate.ReceiptsCount, the number
        // of dots shown, not on page or maxPage.
        btnNext.enabled = paginPage < LVL.gate.ReceiptsCount - 1;
        btnPrevious.enabled = paginPage > 0;

        // Keys are built from page + 1, so page 0 reads map_txt_pack01_name and recipe_txt_name01.
        receiptText.text = Localizator.GetText("map_txt_pack0" + (page + 1) + "_name") + ".\n" +
            Localizator.GetText("recipe_txt_name0" + (page + 1));

        // receiptTextColor needs an entry for every page index that can be reached, not only for
        // each dot.
        receiptText.color = receiptTextColor[page];
    }

    public void Menu()
    {
        SceneManager.LoadScene(Status.previousScene);
    }

    private void Paginations()
    {
        int receiptsCount = LVL.gate.ReceiptsCount;
        // Centres receiptsCount + 1 slots of paginationsSize inside paginationsLength. With length
        // 200, size 20 and 4 receipts, firstPosition is (200 - 100) / 2 = 50, so dot i sits at
        // start.x + 60 + 20i.
        float firstPosition = (paginationsLength - (receiptsCount + 1) * paginationsSize) / 2;
        float size = paginationsSize;

        for (int i = 0; i < paginations.Length; i++)
        {
            // Dots beyond receiptsCount are hidden but still positioned.
            if (i < receiptsCount)
            {
                paginations[i].obj.SetActive(true);
            }
            else
            {
                paginations[i].obj.SetActive(false);
            }

            // Called from Start before page moves, so dot 0 is the one lit here.
            if (i == page)
            {
                paginations[i].img.sprite = paginationsOn;
            }
            else
            {
                paginations[i].img.sprite = paginationsOff;
            }

            paginations[i].rect.anchoredPosition =
                new Vector2(paginationsStart.x + firstPosition + size / 2 +
                            size * i,
                            paginationsStart.y);
        }
    }
}
