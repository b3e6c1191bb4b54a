/*
 * Overrides DeathZone so the trigger destroys only enemy projectiles, ignoring KillTarget.
 */
using UnityEngine;

public class ForceField : DeathZone
{
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.transform.GetComponent<EnemyProjectile>())
        {
            Destroy(other.gameObject);
        }
    }
}
