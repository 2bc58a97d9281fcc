/*
 * Shows a hint's localized price with the player's money and buys the selected hint. A purchase
 * checks and deducts money, adds the hint, refreshes the hint counter and saves. In tutorial mode
 * hints are granted without charge.
 */
using UnityEngine;
using UnityEngine.UI;

public class GriddleBuyHint : MonoBehaviour
{
    public static GriddleBuyHint gate;

    public int[] hintPrices;
    public GameObject noMoney;
    public GameObject buyHint;
    public Text hintText;
    private int num;
    public GUI_ButtonState cancelButton;

    private void Awake()
    {
        gate = this;
    }

    public void fSetNum(int num)
    {
        this.num = num;
        // The key embeds num + 1, so num 0 reads "items_txt_currency01_name"; the regex then puts
        // the price in place of "%a" or "%a.".
        string text = Localizator.GetRegexText("items_txt_currency0" + (num + 1) + "_name", "%s", LVL.gate.Money + string.Empty);
        hintText.text = System.Text.RegularExpressions.Regex.Replace(text, "(%a\\.?)", hintPrices[num] + string.Empty);
        // In tutorial mode, choosing a hint grants it at once, closes the purchase panel and
        // unpauses.
        if (Tutorial_Static.enable)
        {
            LVL.gate.Hints[num]++;
            TrophiesController.AddHints(1);
            Griddle_Button_Menu.gate.HintsCount();
            buyHint.SetActive(false);
            Griddle_Button_Menu.gate.Pause(false);
            ProfilerSaver.SaveLevels();
            ProfilerSaver.SaveFile();
        }
    }

    public void fBuyHints()
    {
        // E.g. a price of 50 with 40 money only shows the noMoney panel; with 60 money, 10 remains
        // after buying.
        if (hintPrices[num] > LVL.gate.Money && !Tutorial_Static.enable)
        {
            noMoney.SetActive(true);
            return;
        }

        if(!Tutorial_Static.enable)
        {
            LVL.gate.Money -= hintPrices[num];
        }
            
        LVL.gate.Hints[num]++;
        TrophiesController.AddHints(1);
        Griddle_Button_Menu.gate.HintsCount();

        ProfilerSaver.SaveShop();
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();

        string text = Localizator.GetRegexText("items_txt_currency0" + (num + 1) + "_name", "%s", LVL.gate.Money + string.Empty);
        hintText.text = System.Text.RegularExpressions.Regex.Replace(text, "(%a\\.?)", hintPrices[num] + string.Empty); 

    }
}
