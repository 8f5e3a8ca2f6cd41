/*
 * Holds four control points and evaluates a Catmull-Rom curve. As t runs from 0 to 1, the point
 * moves from the second control point to the third, while the outer two shape the tangents.
 */
using UnityEngine;

public class SplineCurve
{
    private readonly Vector2[] _points;

    public SplineCurve()
    {
        _points = new Vector2[4];
    }

    public void ApplyPoints(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        _points[0] = p1;
        _points[1] = p2;
        _points[2] = p3;
        _points[3] = p4;
    }

    public Vector2 GetPoint(float t) => GetPoint(_points[0], _points[1], _points[2], _points[3], t);

    public static Vector2 GetPoint(Vector2 a, Vector2 b, Vector2 c, Vector2 d, float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        // Example: at t=0 only 0.5*2b remains, giving b. At t=1 the a, b and d terms cancel,
        // leaving 0.5*2c = c.
        return 0.5f * ((-a + 3f * b - 3f * c + d) * t3 + (2f * a - 5f * b + 4f * c - d) * t2 + (-a + c) * t +
                       2f * b);
    }
}
