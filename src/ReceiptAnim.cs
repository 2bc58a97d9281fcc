/*
 * Animates the mini-game receipt. Awake picks the sprite and localized name for the current
 * mini-game and builds position and scale interpolations from the current values, the targets and
 * time; FixedUpdate applies them each physics step. Half a second after time has passed, End shows
 * the text and OK button, stops the animation and starts the ReceiptGenerator frame sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceiptAnim : MonoBehaviour
{
    [SerializeField]
    private Vector3 targetPos;
    [SerializeField]
    private Vector3 targetScale;
    [SerializeField]
    private float time;
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private GameObject buttonOk;
    [SerializeField]
    private Text receiptText;
    [SerializeField]
    private ReceiptGenerator RG;

    private ValueOfVector3 vPosition;
    private ValueOfVector3 vScale;

    void Awake()
    {
        GetComponent<SpriteRenderer>().sprite = sprites[LVL.gate.CurrentMiniGame];
        receiptText.text = Localizator.GetText("recipe_txt_name0" + (LVL.gate.CurrentMiniGame + 1).ToString());
        vPosition = new ValueOfVector3(transform.position, targetPos, time);
        vScale = new ValueOfVector3(transform.localScale, targetScale, time);
        Invoke("End", time + 0.5f);
    }

    private void FixedUpdate()
    {
        transform.position = vPosition.MoveTowards(transform.position);
        transform.localScale = vScale.MoveTowards(transform.localScale);
    }

    private void End()
    {
        receiptText.gameObject.SetActive(true);
        buttonOk.SetActive(true);
        enabled = false;
        RG.ShowReceipt();
    }
}
