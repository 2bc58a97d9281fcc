/*
 * Fills every configured LocalizationModule with translated text once, on Awake, so labels are set
 * before any Start call in the scene.
 */
using UnityEngine;

public class LocalizationController : MonoBehaviour
{
    [SerializeField] private LocalizationModule[] localizationModules;

    private void Awake()
    {
        if (localizationModules != null && localizationModules.Length > 0)
        {
            for (int i = 0; i < localizationModules.Length; i++)
            {
                localizationModules[i].LocalizeText();
            }
        }
    }
}
