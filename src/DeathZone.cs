/*
 * A trigger volume that destroys what enters it, with KillTarget choosing which colliders count.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour
{
    [SerializeField] private EnemyType KillTarget;
    protected virtual void OnTriggerEnter(Collider other)
    {
        // With a Player target, only player and enemy projectiles are destroyed; other colliders
        // pass through.
        if (KillTarget == EnemyType.Player)
        {
            if (other.transform.GetComponent<PlayerProjectile>())
            {
                Destroy(other.gameObject);
            }
            if (other.transform.GetComponent<EnemyProjectile>())
            {
                Destroy(other.gameObject);
                return;
            }
        }
        else
        {
            // For other targets, a collider under an AnimatedEnemy takes its parent object with
            // it.
            if (other.transform.GetComponentInParent<AnimatedEnemy>())
            {
                Destroy(other.transform.parent.gameObject);
                return;
            }
            Destroy(other.gameObject);
        }
        
    }
}
