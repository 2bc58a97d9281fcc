/*
 * A reusable mover: a SetSpeed overload sets the per-call step once, and MoveTowards then applies
 * it to whatever value and target it is given.
 */
using UnityEngine;

public class Value
{
    /// <summary>
    /// Distance moved per call. It is zero until SetSpeed runs, so MoveTowards returns the value
    /// unchanged before then.
    /// </summary>
    private float speed;

    public Value()
    {

    }

    public void SetSpeed(Vector2 start, Vector2 target, float time)
    {
        speed = Vector2.Distance(target, start) / (time / Const.timeStep);
    }

    public void SetSpeed(Vector3 start, Vector3 target, float time)
    {
        speed = Vector3.Distance(target, start) / (time / Const.timeStep);
    }

    public void SetSpeed(Color start, Color target, float time)
    {
        // Colours are measured as four-component vectors, so a change in alpha counts toward the
        // distance too.
        speed = Vector4.Distance(target, start) / (time / Const.timeStep);
    }

    public Vector2 MoveTowards(Vector2 value, Vector2 target)
    {
        return Vector2.MoveTowards(value, target, speed);
    }

    public Vector3 MoveTowards(Vector3 value, Vector3 target)
    {
        return Vector3.MoveTowards(value, target, speed);
    }

    public Color MoveTowards(Color value, Color target)
    {
        return Vector4.MoveTowards(value, target, speed);
    }
}
