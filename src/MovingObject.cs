/*
 * Base for objects that glide to FinishPosition and then destroy themselves; HintObject supplies
 * its own Move.
 */
using UnityEngine;
using System.Collections;

public class MovingObject : MonoBehaviour {

    [SerializeField]
    private Vector3 finishPosition;
    [SerializeField]
    private float speed;

    public Vector3 FinishPosition
    {
        get { return finishPosition; }
        set { finishPosition = value; }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    /// <summary>
    /// Speed is the largest step per frame in local space and is not scaled by time, so a distance
    /// of 23 at speed 5 takes five frames.
    /// </summary>
    public IEnumerator Move()
    {
        while (gameObject.transform.localPosition != FinishPosition)
        {
            gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, FinishPosition, Speed);
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        Destroy(gameObject);
    }
}
