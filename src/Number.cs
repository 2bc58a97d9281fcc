/*
 * Shows one clue value in a TextMeshPro label, with a strike mark and a dimmed look for finished
 * lines.
 */
using UnityEngine;
using TMPro;

public class Number : MonoBehaviour {

    [SerializeField]
    private int currentValue;
    [SerializeField]
    private TextMeshProUGUI numberText;
    [SerializeField]
    private GameObject strikeObject;

    /// <summary>
    /// Setting the value also rewrites the label when one is assigned.
    /// </summary>
    public int CurrentValue
    {
        get { return currentValue; }
        set {
            currentValue = value;
            if(NumberText != null)
            {
                NumberText.text = value.ToString();
            }
        }
    }

    public TextMeshProUGUI NumberText
    {
        get { return numberText; }
        set { numberText = value; }
    }

    public GameObject StrikeObject
    {
        get { return strikeObject; }
        set { strikeObject = value; }
    }

    public void EnableStrike(bool value)
    {
        StrikeObject.SetActive(value);
    }

    /// <summary>
    /// Subtracts from the current colour, so opaque white (1,1,1,1) becomes (0.85,0.85,0.85,0.45);
    /// each further call subtracts again.
    /// </summary>
    public void Done()
    {
        NumberText.color = NumberText.color - new Color(0.15f, 0.15f, 0.15f, 0.55f);
    }
}
