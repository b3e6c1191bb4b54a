/*
 * Component holding four local control points of a cubic Bézier curve. It returns points and
 * directions in world space and draws the curve as a gizmo.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
    // Bezier curve with points
    private const int lineSteps = 20;

    public Color Color;
    public Vector3[] points;
    
    public Vector3 GetPoint(float t)
    {
        // points needs at least four entries; only the first four are used.
        return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
    }

    public Vector3 GetVelocity(float t)
    {
        // Subtracting transform.position cancels the translation that TransformPoint adds, leaving
        // the derivative only rotated and scaled.
        return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
    }

    public Vector3 GetDirection(float t)
    {
        return GetVelocity(t).normalized;
    }

    public void Reset()
    {
        points = new Vector3[]
        {
            new Vector3(1f, 0f, 0f),   // P0 Start
            new Vector3(2f, 0f, 0f),   // P1 
            new Vector3(3f, 0f, 0f),   // P2
            new Vector3(4f, 0f, 0f) // P3 end
        };
    }
    
    private void OnDrawGizmos()
    {
        Gizmos.color = Color;

        Vector3 p0 = GetPoint(0f);
        Vector3 p1 = Vector3.zero;
        // Draws 20 straight segments from t = 0 to t = 1.
        for (int i = 1; i <= lineSteps; i++)
        {
            p1 = GetPoint(i / (float)lineSteps);
            Gizmos.DrawLine(p0, p1); // Draw Visual Line to see curve
            p0 = p1;
        }
    }
}
