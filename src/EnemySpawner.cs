/*
 * Spawns a prefab on a timer and sends each spawned object along a waypoint line. BeginSpawning
 * arms the spawner, optionally after a delay, FixedUpdate counts physics time and spawns each time
 * the interval is reached, and StopWorking halts it and cancels a pending delayed start. Every
 * spawn raises OnSpawn before the object is created.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class EnemySpawner : MonoBehaviour
{
    public UnityEvent OnSpawn = new UnityEvent();

    [SerializeField]
    private GameObject m_spawnPrefab;

    [SerializeField]
    private WaypointLine m_waypointLine;

    [SerializeField]
    private bool m_destroyWhenFinished;

    [SerializeField]
    private float m_spawnTime;

    [SerializeField]
    private bool m_isInstantSpawning;

    [SerializeField]
    private int m_maxSpawnAmount;

    [SerializeField]
    private float m_spawnDelay; // How long should a delay last before starting the first spawn. Set <=0 to ignore.

    private float m_timer;

    /// <summary>
    /// Spawns made since the last BeginSpawning; it is only compared when m_maxSpawnAmount is
    /// positive.
    /// </summary>
    private int m_counter;



    private bool m_isWorking;

    public void BeginSpawning()
    {
        m_counter = 0;
        if (m_spawnDelay > 0.0f)
        {
            StartCoroutine(DelayedStart());
        }
        else
        {
            m_isWorking = true;
            // Setting the timer to the full interval makes the very next FixedUpdate spawn,
            // instead of waiting one interval first.
            if(m_isInstantSpawning && m_spawnTime > 0.0f)
            {
                m_timer = m_spawnTime;
            }
        }
    }

    void FixedUpdate()
    {
        // A spawn time of zero or less turns off timed spawning; StartSpawning can still be called
        // directly.
        if (m_isWorking && m_spawnTime > 0.0f)
        {
            if (m_timer >= m_spawnTime)
            {
                m_timer = 0;
                // A max of zero or less means no limit; once a positive limit is reached the timer
                // keeps cycling but nothing spawns until BeginSpawning resets the counter.
                if (m_maxSpawnAmount > 0)
                {
                    if(m_counter < m_maxSpawnAmount)
                    {
                        StartSpawning();
                        m_counter++;
                    }
                }
                else
                {
                    StartSpawning();
                }
            }
            else
            {
                m_timer += Time.fixedDeltaTime;
            }
        }
    }

    public void StartSpawning()
    {
        OnSpawn.Invoke();
        GameObject spawnedObject = Instantiate(m_spawnPrefab);
        spawnedObject.transform.SetParent(m_waypointLine.gameObject.transform);
        // The prefab must carry an AnimatedEnemy, which receives the line's waypoints and whether
        // to destroy itself at the end.
        spawnedObject.transform.GetComponent<AnimatedEnemy>().StartAnimation(m_waypointLine.Waypoints, m_destroyWhenFinished);
    }

    IEnumerator DelayedStart()
    {
        yield return new WaitForSeconds(m_spawnDelay);

        m_isWorking = true;
        
        if (m_isInstantSpawning && m_spawnTime > 0.0f)
        {
            m_timer = m_spawnTime;
        }
    }

    public void StopWorking()
    {
        m_isWorking = false;
        // This also stops DelayedStart, so a stop issued during the delay keeps the spawner from
        // switching itself on later.
        StopAllCoroutines();
    }
}
