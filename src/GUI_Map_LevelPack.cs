/*
 * Drives one level-pack button on the map using the shared LVL.gate progress. Initialize picks one
 * of three looks: an opened pack shows its number and collected stars, a closed first pack of a
 * world whose star total reaches the current world cost shows spinning unlock images, and any
 * other pack shows blank texts. Releasing the pointer asks GUI_Map_Buttons to select this pack,
 * and Update spins the two lock images in opposite directions while anim is set.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class GUI_Map_LevelPack : MonoBehaviour, IPointerUpHandler
{
	public Text starsText;
	public TextMeshProUGUI numberText;
	private float time = 2.5f;
	private bool checkTime;
	public int Pack;
	public Image canOpenImage;
	public Image canOpenImage2;
	public Image canOpenImageOverlay;
	private static Vector3 SPD = new Vector3(0, 0, 60);
	private static Vector3 SPD2 = new Vector3(0, 0, -60);
	private bool anim;

	public Animator clip;
	public Van_state van_state;
	public string nameState;

	private void Initialize()
	{
		if (LVL.gate.LevelOpen[Pack, 0])
		{
			// Numbering restarts in each world, e.g. with 8 packs per world pack 7 gives (7+1)%8 =
			// 0, shown as 8, and pack 8 gives 1.
			int n = (Pack + 1) % LVL.gate.PacksInWorld;

			numberText.text = (n == 0 ? 8 : n) + string.Empty;

			int count = 0;

			for (int i = 0; i < LVL.gate.LevelsInPack; i++)
			{
				count += LVL.gate.LevelStars[Pack, i];
			}
			starsText.text = count + "/" + LVL.gate.LevelsInPack * LVL.StarsCount;
			int[] lastOpen = LVL.gate.GetLevelMax();

			// The one-time NextPackAnim flag is cleared only when the furthest open level is the
			// first level of this pack.
			if (LVL.gate.NextPackAnim && lastOpen[0] == Pack && lastOpen[1] == 0)
			{
                clip.Play(nameState);
				LVL.gate.NextPackAnim = false;
			}
			else
			{
				clip.Play(nameState);
            }

			canOpenImage.enabled = false;
			canOpenImage2.enabled = false;
			canOpenImageOverlay.enabled = false;
		}
		else if (Pack % LVL.gate.PacksInWorld == 0 && LVL.gate.GetAllStars() >= LVL.gate.WorldCost[LVL.gate.WorldOpens])
		{
            canOpenImage.enabled = true;
			canOpenImage2.enabled = true;
			canOpenImageOverlay.enabled = true;
			LVL.gate.OpenWorldTime = true;
			numberText.text = "1";

			numberText.gameObject.SetActive(true);
			// Enables the component so Update can rotate the unlock images.
			enabled = true;

			anim = true;
		}
		else
		{
			starsText.text = string.Empty;
			numberText.text = string.Empty;

			canOpenImage.enabled = false;
			canOpenImage2.enabled = false;
			canOpenImageOverlay.enabled = false;
		}
    }

	public void OnPointerUp(PointerEventData eventData)
	{
		GUI_Map_Buttons.gate.LevelSelect(Pack);
    }

    private void Update()
	{
        if (!anim) return;
		canOpenImage.transform.Rotate(SPD * Time.deltaTime);
		canOpenImage2.transform.Rotate(SPD2 * Time.deltaTime);
	}
}
