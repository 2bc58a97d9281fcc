using UnityEngine;
using UnityEngine.UI;

public class Griddle_FinishText : MonoBehaviour
{
    public Text text;

    void OnEnable ()
    {
        text.text = Localizator.GetRegexText("finish_txt_header", "%s", ((LVL.gate.PackSelect * LVL.gate.LevelsInPack + LVL.gate.LevelSelect) + 1) + string.Empty);

        if (LVL.gate.LevelSelect == 3 && LVL.gate.PackSelect * LVL.gate.LevelsInPack + LVL.gate.LevelSelect + 1 != 160)
        {
            text.text = Localizator.GetRegexText("finish_txt_header", "%s", ((LVL.gate.PackSelect * LVL.gate.LevelsInPack + LVL.gate.LevelSelect + 1) - 4) + string.Empty);
        }
    }
}
