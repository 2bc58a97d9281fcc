// A stand-in for the Unity engine: TextMesh Pro text holders (TMPro namespace).
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public Color32 faceColor = new Color32(255, 255, 255, 255);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder;
    }
}
