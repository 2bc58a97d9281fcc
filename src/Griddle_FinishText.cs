using UnityEngine;
using UnityEngine.UI;

public class Griddle_FinishText : MonoBehaviour
{
    public Text text;

    void OnEnable ()
    {
        text.text = Localizator.GetRegexText("finish_txt_header", "%s", ((LVL.gate.PackSelect * LVL.gate.LevelsInPack + LVL.gate.LevelSelect) + 1) + string.Empty);

        // NextLevel moved PackSelect on to the next pack, except at a world's end (levels 32, 64, ... 160).
        if (LVL.gate.LevelSelect == 3 && !LVL.gate.NextPackOpen)
        {
            text.text = Localizator.GetRegexText("finish_txt_header", "%s", ((LVL.gate.PackSelect * LVL.gate.LevelsInPack + LVL.gate.LevelSelect + 1) - 4) + string.Empty);
        }
    }
}
