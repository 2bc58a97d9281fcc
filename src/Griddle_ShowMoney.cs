/*
 * Sets up the in-level money and input widgets. Griddle_Clicker switches a button between mobile
 * and desktop looks, Griddle_Clicker_Thumb slides a thumb between two positions, and
 * Griddle_ShowMoney shows money through a static handle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Griddle_Clicker : MonoBehaviour {
    public Image image;
    public Button button;

    public Sprite notMobile;
    public Sprite mobile;

    public GameObject text;
    public GameObject thumb;

    void Start() {
        if (Status.isMobile) {
            button.interactable = true;
            image.sprite = mobile;
            text.SetActive(false);
            thumb.SetActive(true);
        } else {
            button.interactable = false;
            image.sprite = notMobile;
            text.SetActive(true);
            thumb.SetActive(false);
        }
    }

}

public class Griddle_Clicker_Thumb : MonoBehaviour {
    public RectTransform thumb;

    public Vector2 ok;
    public Vector2 cross;

    public float speed;

    private Vector2 pos;

    void Start() {
        pos = cross;
    }

    public void fSwitchThumb() {
        // paintType[1] of 0 selects ok and anything else selects cross; Update then moves the
        // thumb speed units per second until it arrives.
        pos = Griddle.gate.paintType[1] == 0 ? ok : cross;
    }

    void Update() {
        if (thumb.anchoredPosition != pos) {
            thumb.anchoredPosition = Vector2.MoveTowards(thumb.anchoredPosition, pos, Time.deltaTime * speed);
        }
    }

}

public class Griddle_ShowMoney : MonoBehaviour {
    public static Griddle_ShowMoney gate = null;

    public Text money;

    void Awake() {
        gate = this;   

        fShowMoney();
    }

    public void fShowMoney() {
        // Mobile shows the stored total LVL.gate.Money, and other platforms show only this level's
        // Griddle.gate.money.
        money.text = Status.isMobile ? LVL.gate.Money + string.Empty : Griddle.gate.money + string.Empty;
    }
}
