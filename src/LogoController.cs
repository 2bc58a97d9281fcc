/*
 * On Awake, looks for a Logo entry whose platform matches Status.platform and shows that entry's
 * sprite for the current language, which must be ru, en, de or fr.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Logo
{
    public string platform;
    public Sprite logoRu;
    public Sprite logoEn;
    public Sprite logoDe;
    public Sprite logoFr;
}

public class LogoController : MonoBehaviour
{
    public Image logoImage;
    public Logo[] logotypes;

    private void Awake()
    {
        for (int i = 0; i < logotypes.Length; i++)
        {
            if (logotypes[i].platform == Status.platform)
            {
                // With any other language code the switch matches nothing, so the image stays
                // unchanged and the loop goes on to later entries.
                switch(Status.language)
                {
                    case "ru": logoImage.sprite = logotypes[i].logoRu; return;
                    case "en": logoImage.sprite = logotypes[i].logoEn; return;
                    case "de": logoImage.sprite = logotypes[i].logoDe; return;
                    case "fr": logoImage.sprite = logotypes[i].logoFr; return;
                }
            }
        }
    }
}
