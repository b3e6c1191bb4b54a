/*
 * Path samples a Bézier curve into 21 points at t = 0, 0.05, ..., 1. At Awake, WaypointLine joins
 * the samples of its paths, in list order, into one waypoint list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Path : MonoBehaviour
{
    public Vector3[] Waypoints { get; private set; }
    private const int IterationSteps = 20;

    [SerializeField] private BezierCurve m_actualCurve;

    public void Setup()
    {
        Waypoints = new Vector3[IterationSteps + 1];
        CalculateWaypoints(m_actualCurve, IterationSteps);
    }

    private void CalculateWaypoints(BezierCurve curve, float iterations)
    {
        // With no curve, Waypoints keeps its 21 zero vectors.
        if (curve != null)
        {
            float t = 1f / iterations;
            for (int i = 0; i < iterations + 1; i++)
            {
                Waypoints[i] = curve.GetPoint(i * t);
            }
        }
    }
}

public class WaypointLine : MonoBehaviour
{
    public List<Vector3> Waypoints { get; private set; }

    [SerializeField] private List<Path> m_paths;
    [SerializeField] private bool m_isBackwards;

    public Vector3 Start { get { return Waypoints[0]; } }
    public Vector3 End { get { return Waypoints[Waypoints.Count - 1]; } }
    
    private void Awake()
    {
        Waypoints = new List<Vector3>();
        for (int j = 0; j < m_paths.Count; j++)
        {
            m_paths[j].Setup();
            for (int i = 0; i < m_paths[j].Waypoints.Length; i++)
            {
                // The sample taken on the final pass is skipped except on the last path, so where
                // one curve's end meets the next one's start, the joint appears once. Three paths
                // give 20 + 20 + 21 = 61 points.
                if (i != m_paths[j].Waypoints.Length - 1)
                {
                    // Backwards reverses the points inside each path only. The paths keep their
                    // list order, and the skipped point becomes each path's first sample.
                    Waypoints.Add(m_paths[j].Waypoints[m_isBackwards ? m_paths[j].Waypoints.Length - i - 1 : i]);
                }
                else
                {
                    if (j == m_paths.Count - 1) // When it's last point in last curve add point to wp list
                    {
                        Waypoints.Add(m_paths[j].Waypoints[m_isBackwards ? m_paths[j].Waypoints.Length - i - 1: i]);
                    }
                }
            }
        }
    }
}
