/*
 * At start, copies one language's four sprites into the GUI_ButtonState and shows its normal
 * sprite; indexes 0 to 3 follow de, en, fr and ru, and any other language keeps the sprites
 * already set.
 */
using UnityEngine;

public class GUI_ButtonState_Localizator : MonoBehaviour {

    public GUI_ButtonState GUIB;

    public Sprite[] normal = new Sprite[4];
    public Sprite[] hover = new Sprite[4];
    public Sprite[] pressed = new Sprite[4];
    public Sprite[] disable = new Sprite[4];

    void Start()
    {
		switch (Status.language) {
		case "de": SetSprite (0);
			break;
		case "en": SetSprite (1);
			break;
		case "fr": SetSprite (2);
			break;
		case "ru": SetSprite (3);
			break;
		default: break;
		}
    }

    void SetSprite(int i)
    {
		GUIB.buttonImage.sprite = normal[i];
		GUIB.normal = normal[i];
		GUIB.hover = hover[i];
		GUIB.pressed = pressed[i];
		GUIB.disable = disable[i];
    }
}
