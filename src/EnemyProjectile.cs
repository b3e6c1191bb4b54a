using UnityEngine;

/// <summary>
/// Flies forward at the speed the shooting enemy gives it and hits the player ship it meets.
/// </summary>
public class EnemyProjectile : MonoBehaviour
{
    private float m_speed;
    private int m_damage;

    public void Init(float speed, int damage)
    {
        m_speed = speed;
        m_damage = damage;
    }

    private void Update()
    {
        transform.position += transform.forward * m_speed * Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        PlayerShip ship = other.transform.GetComponent<PlayerShip>();
        if (ship)
        {
            ship.Hit(m_damage);
            Destroy(gameObject);
        }
    }
}
