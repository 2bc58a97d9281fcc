/*
 * Pops up a window for each completed trophy not yet shown, one at a time. Check finds the first
 * pending trophy by index, SetTrophie fills the window, pays the reward and saves, and NextTrophie
 * repeats the scan.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trophies_GUI : MonoBehaviour
{
    [SerializeField]
    public GameObject trophiesWindow;
    [SerializeField]
    private Image trophieImage;
    [SerializeField]
    private Text trophieName;
    [SerializeField]
    private Text trophieDescription;
    [SerializeField]
    private Text trophieReward;

    public void NextTrophie()
    {
        Check();
    }

    /// <summary>
    /// Unlike the parameterless Check, this overload ignores Status.useTrophies.
    /// </summary>
    public bool Check(int i)
    {
        if (TrophiesController.TrophieDone(i) && !TrophiesController.trophies[i].showed)
        {
            SetTrophie(i);

            trophiesWindow.SetActive(true);

           
            return true;
        }

        return false;
    }

    public void Check()
    {
        if (!Status.useTrophies)
        {
            return;
        }

        // For example, with trophies 2 and 5 pending, Check shows 2, NextTrophie then shows 5, and
        // the next call closes the window.
        for (int i = 0; i < TrophiesController.trophies.Length; i++)
        {
            if (TrophiesController.TrophieDone(i) && !TrophiesController.trophies[i].showed)
            {
                SetTrophie(i);

                trophiesWindow.SetActive(true);
                return;
            }
        }

        trophiesWindow.SetActive(false);
    }

	private void SetTrophie(int i) 
	{
        trophieImage.sprite = TrophiesController.trophies[i].sprite;
        trophieName.text = TrophiesController.trophies[i].name;
        trophieDescription.text = TrophiesController.trophies[i].description;
        trophieReward.text = TrophiesController.trophies[i].rewardText;

        // Setting showed here stops later scans from picking this trophy again and paying its
        // reward twice.
        TrophiesController.trophies[i].showed = true;
        LVL.gate.Money += TrophiesController.trophies[i].reward;

        ProfilerSaver.SaveShop();
        ProfilerSaver.SaveTrophies();
        ProfilerSaver.SaveFile();
	}
}
