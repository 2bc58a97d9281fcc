/*
 * Pages through the help or rules screens by sliding a RectTransform. IsHelpPage picks which
 * HelpPages record (hpHelp or hpRules) is current, lays out the pagination dots and sets the
 * buttons; it must be called before paging, because HP has no value until then. SetPage computes a
 * target offset and enables the component, and FixedUpdate moves the content toward it and
 * disables the component on arrival, so it runs only while a slide is in progress. Start shows the
 * PC or mobile page set and chooses the rules page count for the platform.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HelpController : ASwipe
{
    [SerializeField]
    GameObject helpWindowGameObject, pagesGameObject, pagesHelpGameObject, pagesRulesGameObject;
    [SerializeField]
    GUI_ButtonState previousButton, nextButton;
    [SerializeField]
    TextMeshProUGUI headerSolvingText,headerGameplayText;

    [Header("Objects")]
    [SerializeField]
    GameObject pagesEnablePC, pagesEnableMobile;
    [SerializeField]
    RectTransform pagesHelp, pagesRules;

    [Header("Var")]
    [SerializeField]
    int pagePC;
    [SerializeField]
    int pageMobile;
    [SerializeField]
    HelpPages hpHelp, hpRules;
    /// <summary>
    /// Refers to hpHelp or hpRules; paging changes that record's page field directly, so each
    /// section keeps its own current page.
    /// </summary>
    HelpPages HP;
    [SerializeField]
    Vector2 pageStep;
    [SerializeField]
    float scrollTime;
    ValueOfVector3 V;
    /// <summary>
    /// Anchored position the current pages should reach; FixedUpdate stops once the content is
    /// there.
    /// </summary>
    Vector2 target;

    [Header("Paginations")]    
    [SerializeField]
    Pagin[] paginations;
    [SerializeField]
    Vector2 paginationsStart;
    [SerializeField]
    float paginationsSize, paginationsLength;
    [SerializeField]
    Sprite paginationsOn;
    [SerializeField]
    Sprite paginationsOff;
    [SerializeField]
    LoaderBar loaderBar;

    public void Awake()
    {
        headerSolvingText.text = Localizator.GetText("help_btn_solving");
        headerGameplayText.text = Localizator.GetText("help_btn_gameplay");
    }
    public void IsHelpPage(bool help)
    {
        HP = help?hpHelp:hpRules;
        headerSolvingText.gameObject.SetActive(help);
        headerGameplayText.gameObject.SetActive(!help);
        Paginations();        
        PageEnabled();
    }
    void Paginations()
    {
        // Centres the visible dots in paginationsLength; e.g. length 200, size 20 and 4 pages give
        // startPos 60, so the dot centres sit at 70, 90, 110 and 130 past paginationsStart.x.
        float startPos = (paginationsLength - HP.maxPage * paginationsSize) / 2;
        float size = paginationsSize;
        for (int i = 0; i < paginations.Length; i++)
        {
            // Dots beyond maxPage are hidden but still positioned; SetPage indexes paginations by
            // page, so the array needs at least maxPage entries.
            if (i < HP.maxPage)
            {
                paginations[i].obj.SetActive(true);                
            }else paginations[i].obj.SetActive(false);
            if (i == HP.page)
            {
                paginations[i].img.sprite = paginationsOn;
            }else paginations[i].img.sprite = paginationsOff;
            paginations[i].rect.anchoredPosition = new Vector2(paginationsStart.x + startPos + size/2 + size*i,paginationsStart.y);
        }
    }
    void Start()
    {
        if (!Status.isMobile) pagesEnablePC.SetActive(true);
        else pagesEnableMobile.SetActive(true);
        // Only the rules page count depends on the platform; hpHelp keeps its inspector value.
        hpRules.maxPage = !Status.isMobile?pagePC:pageMobile;
        
        // Disabled so FixedUpdate does not run until SetPage starts a slide.
        enabled = false;
    }
    public override void PreviousPage()
    {
        if (HP.page > 0)
        {
            SetPage(HP.page-1);
        }
    }
    public override void NextPage()
    {
        if (HP.page < HP.maxPage-1)
        {
            SetPage(HP.page+1);
        }
    }
    public void SetPage(int newPage)
    {
        // A new page swaps the dot sprites and sets target to -page times pageStep (e.g. page 2
        // with step (800,0) gives (-1600,0)). There is no range check here; PreviousPage and
        // NextPage keep the page within 0..maxPage-1.
        if (HP.page != newPage)
        {
            paginations[newPage].img.sprite = paginationsOn;
            paginations[HP.page].img.sprite = paginationsOff;
            HP.page = newPage;
            target = pageStep * (-HP.page);
             V = new ValueOfVector3(HP.pages.anchoredPosition,target , scrollTime);
            enabled = true;
        }
        PageEnabled();
    }
    void PageEnabled()
    {
        // Next is off on the last page and Previous on the first; with maxPage 1 both are off.
        nextButton.enabled = HP.page >= HP.maxPage -1? false: true;
        previousButton.enabled = HP.page <= 0 ?false : true;
    }
    void FixedUpdate()
    {
        // Unity's Vector2 inequality allows tiny differences, so the slide ends once the content
        // is effectively at target.
        if (HP.pages.anchoredPosition != target)
        {
            HP.pages.anchoredPosition = V.MoveTowards(HP.pages.anchoredPosition); 
        }
        else enabled = false;
    }
    public void ShowHelp(bool b)
    {
        pagesGameObject.SetActive(b);
        pagesHelpGameObject.SetActive(b);
    }
    public void ShowRules(bool b)
    {
        pagesGameObject.SetActive(b);
        pagesRulesGameObject.SetActive(b);
    }
    public void ShowHelpWindow(bool b)
    {
        helpWindowGameObject.SetActive(b);
    }
    public void GoTutorial () {
        // Resets pack and level to 0 before loading the tutorial scene, through loaderBar when one
        // is assigned.
        LVL.gate.PackSelect = 0;
        LVL.gate.LevelSelect = 0;
        LVL.gate.SetLevelWay(0);
        if(loaderBar == null)
        SceneManager.LoadScene(Scenes.tutorial);
        else 
        loaderBar.LoadLevel(Scenes.tutorial);
    }
}
