/*
 * One card of the memory mini-game. Rotate sets a target of 180 or 0 degrees about Y, and Update
 * turns toward it at Speed degrees per second with the collider off, then re-enables the collider
 * and disables itself on arrival. A card that lands face up is reported to
 * MiniGame_Controller.CheckCard, which calls Away on matched cards or Rotate again on mismatched
 * ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniGame_Card : MonoBehaviour
{
    [SerializeField]
    public int Number;

    [SerializeField]
    private float Speed;

    [SerializeField]
    private BoxCollider Click;

    private const float SPEED = 6;

    private const int DISTANCE = 1000;

    private const int MAX_RANDOM = 100;

    private Vector3 Rot = new Vector3(0, 0, 0);

    //Когда нажимают на карту
    void OnMouseDown()
    {
        // Only a card whose target is face down accepts clicks, so a face-up card waits for the
        // controller.
        if (Rot == Vector3.zero)
            Rotate();
    }

    //Эта функция будет запущена, когда карты бут повернуты
    public void Rotate()
    {
        if (Status.AnyWindowActive) return;
        AudioManager.gate.PlaySound(AudioKeys.card);
        // The target depends on the current angle, so the same call turns a face-down card up and
        // a face-up card back down.
        if (gameObject.transform.eulerAngles == Vector3.zero)
        {
            Rot = new Vector3(0, 180, 0);
        }
        else
        {
            Rot = Vector3.zero;
        }
        Click.enabled = false;
        this.enabled = true;
    }

    //выполняется каждый кадр
    void Update()
    {
        // Pausing freezes both the turn and the report to the controller.
        if (Status.onPause) return;


        if (transform.rotation != Quaternion.Euler(Rot))
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(Rot), Time.deltaTime * Speed);
        }
        else
        {
            Click.enabled = true;
            this.enabled = false;
            if (Rot != Vector3.zero)
            {
                MiniGame_Controller.gate.CheckCard(this);
            }
        }
    }

    public void Away()
    {
        Click.enabled = false;
        this.enabled = false;
        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        // Each axis gets -1 or 1 with even odds, giving one of four diagonal directions; the loop
        // counts only unpaused frames toward DISTANCE.
        int x = Random.Range(0, MAX_RANDOM) < 50 ? -1 : 1;
        int y = Random.Range(0, MAX_RANDOM) < 50 ? -1 : 1;
        transform.position -= new Vector3(0, 0, 0.1f);
        for (int i = 0; i < DISTANCE;)
        {
            if (!Status.onPause)
            {
                transform.Translate(x * Time.deltaTime * SPEED, y * Time.deltaTime * SPEED, 0);
                i++;
            }
            yield return null;
        }
    }
}
