/*
 * Rebuilds one level tile from the selected pack's open flags and star counts each time it is
 * enabled, and swaps the highlight color on pointer enter and exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUI_Map_Level : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image status;
    public Image prewiew;
    public Image lighter;
    /// <summary>
    /// Both loops index up to LVL.StarsCount, so the inspector array needs at least that many
    /// images.
    /// </summary>
    public Image[] StarSprite = new Image[LVL.StarsCount];
    public int Level;
    public GUI_MapData GMD;
	public Animator van;

	void OnEnable () 
	{

        // Reset on every enable so the tile starts in the normal color even if it was last left
        // hovered.
        lighter.color = GMD.normalColor;

        prewiew.sprite = GMD.Transparent;

        // The status image becomes opaque again here; levels that already have stars set it
        // transparent below.
        status.color = new Color(1, 1, 1, 1);
        if (LVL.gate.LevelOpen[LVL.gate.PackSelect, Level])
		{
            status.sprite = GMD.LevelOpen;

            // A level with at least one star hides the status image and shows its preview instead.
            if (LVL.gate.LevelStars[LVL.gate.PackSelect, Level] > 0)
			{
                status.color = new Color(1, 1, 1, 0);
                // Example with 4 packs per world and 10 levels per pack, PackSelect 5 and Level 2:
                // the path is "LevelsPreview/Pack_1/Level_12", since 5 / 4 = 1 and 2 + 10 * (5 %
                // 4) = 12.
                prewiew.sprite = Resources.Load("LevelsPreview/Pack_" + LVL.gate.PackSelect / LVL.gate.PacksInWorld + "/Level_" + (Level + LVL.gate.LevelsInPack * (LVL.gate.PackSelect % LVL.gate.PacksInWorld)), typeof(Sprite)) as Sprite;


            }

            for (int i = 0; i < LVL.StarsCount; i++)
			{
                StarSprite[i].enabled = true;

                // Star i is filled when the level's stars exceed i; for example, 2 stars fill
                // indices 0 and 1.
                if (LVL.gate.LevelStars[LVL.gate.PackSelect, Level] > i)
                {
                    StarSprite[i].sprite = GMD.LevelStar;
                }
                else
                {
                    StarSprite[i].sprite = GMD.LevelNonStar;
                }
            }
		}
		else
		{
            status.sprite = GMD.LevelClose;
            // Locked tiles hide all their stars.
            for(int i=0;i<LVL.StarsCount;i++)
			{
				StarSprite[i].enabled = false;
			}

		}

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        lighter.color = GMD.hoveredColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        lighter.color = GMD.normalColor;
    }

}
