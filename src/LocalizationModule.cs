/*
 * Pairs one translation key with an optional legacy UI Text and an optional TextMeshPro label, and
 * writes the translated string into each one that is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class LocalizationModule
{
    [SerializeField] private string key;

    [SerializeField] private Text localizableText;
    [SerializeField] private TMP_Text localizableTextMeshPro;

    public void LocalizeText()
    {
        if (localizableText != null)
        {
            localizableText.text = Localizator.GetText(key);
        }

        if (localizableTextMeshPro != null)
        {
            localizableTextMeshPro.text = Localizator.GetText(key);
        }
    }
}
