/*
 * Shows a trophy's name, description and reward in a hover tooltip, and shows its image only once
 * the trophy is done. TrophiesController.PrepareTrophies must have filled the array before Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophiesToltip : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private TrophieId id;
    [SerializeField]
    private UIShowHide UIS;
    [SerializeField]
    private UITextShowHide UITS;
    [SerializeField]
    private Text name;
    [SerializeField]
    private Text description;
    [SerializeField]
    private Text reward;
    [SerializeField]
    private GameObject clipObj;
    [SerializeField]
    private Animator clip;
    [SerializeField]
    private string nameState;

    private bool enable;

    private const float START_TIME = 0.2f;

	void Start() 
	{
        image.enabled = TrophiesController.TrophieDone((int)id);
        name.text = TrophiesController.trophies[(int)id].name;
        description.text = TrophiesController.trophies[(int)id].description;
        reward.text = TrophiesController.trophies[(int)id].rewardText;

        // For the first 0.2 seconds, both mouse handlers return without acting.
        Invoke("Enabled", START_TIME);
	}

    private void Enabled()
    {
        enable = true;
    }

    /// <summary>
    /// Unity sends mouse enter and exit only when this object has a collider.
    /// </summary>
    private void OnMouseEnter()
    {
        if (!enable)
        {
            return;
        }

        UIS.Show();
        UITS.Show();
		AudioManager.gate.PlaySound (AudioKeys.items);
    }

    private void OnMouseExit()
    {

        if (!enable)
        {
            return;
        }

        UIS.Hide();
        UITS.Hide();
    }
}
