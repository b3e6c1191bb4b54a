/*
 * Menu-creatable asset holding an HP maximum and a current HP.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BossHP", menuName = "ScriptableObjects/BossHp", order = 1)]
public class EnemyHPSO : ScriptableObject
{
    public int MaxHP;
    public int HP;
}
