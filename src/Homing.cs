/*
 * Turns this object toward the player each frame, skipping frames without a player.
 */
using UnityEngine;
public class Homing : MonoBehaviour
{
    private void Update()
    {
        if (GameManager.Instance.Player != null)
        {
            transform.LookAt(GameManager.Instance.Player.gameObject.transform.position);
        }
    }
}
