/*
 * Spins the object around its local Y axis, RotationSpeed degrees per second.
 */
using UnityEngine;
public class Frenzy : MonoBehaviour
{
    [SerializeField] private float RotationSpeed;
    void Update()
    {
        transform.Rotate(0, RotationSpeed * Time.deltaTime, 0, Space.Self);    
    }
}
