/*
 * Turns horizontal drags into page turns on mobile. The x position is recorded at press and on
 * every frame the button is held, and on release a move of more than DISTANCE pixels calls the
 * assigned ASwipe's NextPage for a leftward drag or PreviousPage for a rightward one. On other
 * platforms the component removes itself in Start.
 */
using UnityEngine;

/// <summary>
/// Paging contract that Swipe calls; HelpController implements it.
/// </summary>
public abstract class ASwipe : MonoBehaviour
{
   public abstract void NextPage();
   public abstract void PreviousPage();
}

public class Swipe : MonoBehaviour
{
    [SerializeField]
    ASwipe swipe;
    float endPos, startPos;
    const float DISTANCE = 50;
    void Start()
    {
        if (!Status.isMobile)
        {
            // Destroy removes only this component, not its GameObject.
            Destroy(this);
            return;
        }
    }
    
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            StartMove();
        }
        if(Input.GetMouseButton(0))
        {
            Move();
        }
        if(Input.GetMouseButtonUp(0))
        {
            EndMove();
        }
    }
    void StartMove()
    {
        startPos = Input.mousePosition.x;
    }
    void Move()
    {
        endPos = Input.mousePosition.x;
    }
    void EndMove()
    {
        // A positive result means the pointer moved left; e.g. pressing at 300 and releasing at
        // 200 gives 100, which is over 50, so NextPage runs, while a move of 40 either way does
        // nothing.
        float resutl = startPos - endPos;
        if (resutl > DISTANCE)
        {
            swipe.NextPage();
        }
        if (resutl < -DISTANCE)
        {
            swipe.PreviousPage();
        }
    }
}
