/*
 * At Awake, places steps copies of items[0] along a Bézier curve, each facing along the curve and
 * parented to this object.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour
{
    public BezierCurve spline;
    public int steps;
    public Transform[] items;

    // Equidistant 
    private float m_overallLength;
    private float m_uniformLength;
    private float m_stepSize;
    
    private void Update()
    {
        
    }

    private void Awake()
    {
        CalculateUniformLength(steps);
        
        // m_uniformLength is m_overallLength / (steps - 1), so this reduces to 1 / (steps - 1).
        // With 5 steps, t is 0, 0.25, 0.5, 0.75 and 1. steps must be at least 2.
        m_stepSize = m_uniformLength / m_overallLength;
        for (int i = 0; i < steps; i++)
        {
            Component clone = Instantiate(items[0]);
            Vector3 position = spline.GetPoint(i * m_stepSize);
            // No parent is set yet, so localPosition is the world position; assigning the parent
            // afterwards keeps that world position.
            clone.transform.localPosition = position;
            clone.transform.LookAt(position + spline.GetDirection(i * m_stepSize));
            clone.transform.parent = transform;
        }
    }

    private void CalculateUniformLength(float iterations)
    {
        m_overallLength = 0;
        Vector3 p0 = spline.GetPoint(0f);
        Vector3 p1 = p0;

        for (int i = 0; i < iterations; i++)
        {
            float t = 1f / iterations;
            p0 = spline.GetPoint(i * t);
            m_overallLength += Vector3.Distance(p0, p1);
            p1 = p0;
        }
        
        m_uniformLength = m_overallLength / (iterations - 1f);
        Debug.Log($"overallLength: {m_overallLength} single step length in m: {m_uniformLength}");
    }
}
