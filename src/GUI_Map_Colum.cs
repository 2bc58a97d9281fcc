/*
 * Handles the map's Initialize message by writing one world's star counter. When the world's first
 * pack is open, it shows the stars earned in its packs over the world maximum; otherwise it shows
 * total stars over WorldCost indexed by WorldOpens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Map_Colum : MonoBehaviour {
    public Text Txt;
    public int World;
    void Initialize ()
    {
        if (LVL.gate.LevelOpen[World * LVL.gate.PacksInWorld,0])
        {
            Txt.text = LVL.gate.GetAllStars(World * LVL.gate.PacksInWorld, (World + 1) * LVL.gate.PacksInWorld) + "/" + LVL.gate.GetMaxStarPerWorld();
        }
        else
        {
            Txt.text = LVL.gate.GetAllStars() + "/" + LVL.gate.WorldCost[LVL.gate.WorldOpens];
        }
    }
}
