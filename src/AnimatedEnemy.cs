/*
 * Moves an enemy along a list of waypoints at a fixed speed. It steers toward the next point and
 * can destroy itself at the last one. StartAnimation must run before FixedUpdate, because it fills
 * the list and the index that FixedUpdate reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatedEnemy : Enemy
{
    [SerializeField] private float Speed;
    
    private bool m_isDestroyedAtEnd;
    private List<Vector3> m_waypoints;
    private bool m_isFinished;
    private int m_actualWaypointIndex;
    
    private void FixedUpdate()
    {
        if (!m_isFinished)
        {
            // Approach First Waypoint
            if (Vector3.Distance(transform.position, m_waypoints[m_actualWaypointIndex + 1]) < 0.1)
            {
                m_actualWaypointIndex++;
                // With three points, reaching point 1 sets the index to 1 and the enemy turns
                // toward point 2. Reaching point 2 sets the index to 2, which equals Count - 1, so
                // the walk ends.
                if (m_actualWaypointIndex >= m_waypoints.Count - 1)
                {
                    m_isFinished = true;
                    if (m_isDestroyedAtEnd)
                    {
                        Destroy(gameObject);
                    }
                }
                else
                {
                    transform.LookAt(m_waypoints[m_actualWaypointIndex + 1]);
                }
            }

            // This step still runs on the frame that finishes the walk.
            Vector3 position = transform.position + transform.forward * Speed * Time.fixedDeltaTime;
            transform.position = position;
        }
    }

    public void StartAnimation(List<Vector3> lanePoints, bool destroyWhenFinished)
    {
        m_waypoints = lanePoints;
        m_isDestroyedAtEnd = destroyWhenFinished;
        m_isFinished = false;
        m_actualWaypointIndex = 0;
        transform.position = m_waypoints[m_actualWaypointIndex];
        // StartAnimation needs at least two points, since it reads the next point right away.
        transform.LookAt(m_waypoints[m_actualWaypointIndex + 1]);
    }
}
