using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapon of one offensive augment. PlayerShip hands it the spawn points of its support tier.
/// </summary>
public class WeaponBase : MonoBehaviour
{
    [SerializeField]
    private AugmentSO Augment;

    [SerializeField]
    private GameObject Projectile; // Needs a PlayerProjectile component

    [SerializeField]
    private float ShootCD;

    private List<Transform> m_spawns = new List<Transform>();

    private float m_nextShotTime;

    public bool IsAugment(AugmentSO augment)
    {
        return Augment == augment;
    }

    public void Init(List<Transform> spawns)
    {
        m_spawns = spawns;
    }

    /// <summary>
    /// Fires one projectile from each spawn point, in its facing, once the cooldown has passed.
    /// </summary>
    public void Shoot()
    {
        if (Time.time < m_nextShotTime)
        {
            return;
        }
        m_nextShotTime = Time.time + ShootCD;
        for (int i = 0; i < m_spawns.Count; i++)
        {
            Instantiate(Projectile, m_spawns[i].position, m_spawns[i].rotation);
        }
    }
}
