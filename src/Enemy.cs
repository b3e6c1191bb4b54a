using UnityEngine;

/// <summary>
/// General logic for an enemy
/// </summary>
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// When false, Update never counts or fires, so the enemy only shoots if some other code calls
    /// into it.
    /// </summary>
    public bool IsShootingAutomatic;

    #region General

    [SerializeField]
    protected float ShootCD;

    [SerializeField]
    protected int HitPoints;

    #endregion

    #region Attack

    [SerializeField]
    protected GameObject Projectile; // The projectile to spawn

    [SerializeField]
    protected Transform ProjectileSpawn; // Where to spawn the projectile

    [SerializeField]
    private float ProjectileSpeed; // How fast should the projectile move

    [SerializeField]
    private int ProjectileDamage; // How much damage should the projectile do

    [SerializeField]
    private Transform[] MoreSpawns;

    #endregion Attack

    private float m_shotTimer;



    void Update()
    {
        if (IsShootingAutomatic)
        {
            // Check for cooldown
            if (m_shotTimer > ShootCD)
            {
                // The timer is reset before Shoot. The check is strict, so a shot comes on the
                // first frame after the timer passes ShootCD, not on the frame it reaches it.
                m_shotTimer = 0;
                Shoot();
            }
            else
            {
                 m_shotTimer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Internal shoot function
    /// </summary>
    void Shoot()
    {
        // With no extra spawns the single ProjectileSpawn is used. With any extra spawns,
        // ProjectileSpawn is ignored and each entry gets one projectile with the same speed and
        // damage.
        if (MoreSpawns == null || MoreSpawns.Length < 1)
        {
            GameObject enemyProjectile = Instantiate(Projectile, ProjectileSpawn.position, ProjectileSpawn.rotation);
            // The projectile prefab must carry an EnemyProjectile component.
            enemyProjectile.transform.GetComponent<EnemyProjectile>().Init(ProjectileSpeed, ProjectileDamage);
        }
        else
        {
            for (int i = 0; i < MoreSpawns.Length; i++)
            {
                GameObject enemyProjectile = Instantiate(Projectile, MoreSpawns[i].position, MoreSpawns[i].rotation);
                enemyProjectile.transform.GetComponent<EnemyProjectile>().Init(ProjectileSpeed, ProjectileDamage);
            }
        }
    }

    /// <summary>
    /// Hit function
    /// </summary>
    /// <param name="damage"></param>
    public virtual void Hit(int damage)
    {
        // Any hit that leaves HitPoints at zero or below destroys the enemy; e.g. 3 HP hit for 3
        // dies.
        HitPoints -= damage;
        if (HitPoints < 1)
        {
            Die();
        }
    }

    public void Die()
    {
        PlayDie();
        Destroy(gameObject);
    }

    /// <summary>
    /// Hook for a death effect; currently does nothing
    /// </summary>
    void PlayDie()
    {
    }
}
