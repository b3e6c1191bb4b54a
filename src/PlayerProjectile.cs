using UnityEngine;

/// <summary>
/// Flies forward and hits the first enemy it meets; an enemy's collider may sit on a child.
/// </summary>
public class PlayerProjectile : MonoBehaviour
{
    [SerializeField]
    private float Speed;

    [SerializeField]
    private int Damage;

    private void Update()
    {
        transform.position += transform.forward * Speed * Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        Enemy enemy = other.transform.GetComponentInParent<Enemy>();
        if (enemy)
        {
            enemy.Hit(Damage);
            Destroy(gameObject);
        }
    }
}
