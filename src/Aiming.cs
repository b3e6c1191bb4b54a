/*
 * Each frame, turns this object to face GameManager.Instance.AimingMid's position.
 */
using UnityEngine;
public class Aiming : MonoBehaviour
{
    void Update()
    {
        transform.LookAt(GameManager.Instance.AimingMid.position);
    }
}
