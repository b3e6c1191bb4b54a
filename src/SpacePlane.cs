/*
 * Scrolls a plane of repeating divisions backward and recycles them. SwitchQuadrant moves the
 * front division in the queue ahead by 204.8 units per division and re-queues it. Init must run
 * first to fill the queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpacePlane : MonoBehaviour
{
    public GameObject[] Divisions;

    private Queue<GameObject> m_quadrants;
    
    public void Init()
    {
        m_quadrants = new Queue<GameObject>();
        for (int i = 0; i < Divisions.Length; i++)
        {
            m_quadrants.Enqueue(Divisions[i]);
        }
    }

    public void Move(float distance)
    {
        transform.position -= transform.forward * distance; // Planes moving along -z-axis (is forward)
    }

    public void SwitchQuadrant()
    {
        GameObject quadrant = m_quadrants.Dequeue();
        // With 4 divisions the jump is 2048 * 0.1 * 4 = 819.2 units.
        quadrant.transform.position += transform.forward * 2048f * 0.1f * Divisions.Length;
        m_quadrants.Enqueue(quadrant);
    }
}
