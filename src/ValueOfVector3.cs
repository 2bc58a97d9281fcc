/*
 * Three small movers that step a Vector3, a Vector2 or a colour toward a fixed target by a
 * constant amount per call. The step is the start-to-target distance divided by the number of
 * Const.timeStep intervals in time, so one MoveTowards call per interval reaches the target after
 * about time seconds.
 */
using UnityEngine;

public class ValueOfVector3
{
    private Vector3 target;
    private float step;

    public ValueOfVector3(Vector3 start, Vector3 target, float time)
    {
        this.target = target;
        // A distance of 10 over time 2, with Const.timeStep at 0.04, gives 50 steps of 0.2 each.
        this.step = Vector3.Distance(target, start) / (time / Const.timeStep);
    }

    public Vector3 MoveTowards(Vector3 value)
    {
        return Vector3.MoveTowards(value, target, step);
    }
}

public class ValueOfVector2
{
    private Vector2 target;
    private float step;

    public ValueOfVector2(Vector2 start, Vector2 target, float time)
    {
        this.target = target;
        this.step = Vector2.Distance(target, start) / (time / Const.timeStep);
    }

    public Vector2 MoveTowards(Vector2 value)
    {
        return Vector2.MoveTowards(value, target, step);
    }
}

public class ValueOfColor
{
    private Vector4 target;
    private float step;

    public ValueOfColor(Vector4 start, Vector4 target, float time)
    {
        this.target = target;
        this.step = Vector4.Distance(target, start) / (time / Const.timeStep);
    }

    public Color MoveTowards(Vector4 value)
    {
        // The Vector4 result converts implicitly to Color.
        return Vector4.MoveTowards(value, target, step);
    }
}
