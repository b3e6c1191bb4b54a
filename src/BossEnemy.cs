/*
 * Mirrors the enemy's hit points into an EnemyHPSO asset, which is reset on enable and kept at or
 * above zero on each hit.
 */
using UnityEngine.Events;
using UnityEngine;

public class BossEnemy : AnimatedEnemy
{
    [SerializeField] private EnemyHPSO HP;

    private void OnEnable()
    {
        HP.MaxHP = HitPoints;
        HP.HP = HitPoints;
    }

    public override void Hit(int damage)
    {
        HP.HP -= damage;
        if (HP.HP < 0) HP.HP = 0;
        base.Hit(damage);
    }
}
