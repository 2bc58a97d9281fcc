/*
 * Plays the receipt frames for the current mini-game on the target renderer, waiting timeDelay
 * before each frame and once more after the last, so frame k appears after k delays, e.g. with
 * 0.25 s the fourth frame shows at 1 s.
 */
using System.Collections;
using UnityEngine;

public class ReceiptGenerator : MonoBehaviour
{
    [System.Serializable]
    public class ReceiptFrames
    {
        public Sprite[] frames;
    }
    [SerializeField]
    private float timeDelay;
    [SerializeField]
    private SpriteRenderer target;
    [SerializeField]
    private ReceiptFrames[] receipts;

    public void ShowReceipt()
    {
        StartCoroutine(E_ShowReceipt());
    }

    private IEnumerator E_ShowReceipt()
    {
        int i = 0;
        int world = LVL.gate.CurrentMiniGame;
        yield return new WaitForSeconds(timeDelay);
        while (i < receipts[world].frames.Length)
        {
            target.sprite = receipts[world].frames[i++];
            yield return new WaitForSeconds(timeDelay);
        }
    }
}
