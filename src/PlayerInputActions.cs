using UnityEngine.InputSystem;

/// <summary>
/// The actions asset's class, as the Input System generates it: a Player map with Move and
/// Teleport (Vector2) and Shoot and Slow (buttons).
/// </summary>
public class PlayerInputActions
{
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions
    {
        public InputAction Move { get; } = new InputAction("Move");
        public InputAction Shoot { get; } = new InputAction("Shoot");
        public InputAction Slow { get; } = new InputAction("Slow");
        public InputAction Teleport { get; } = new InputAction("Teleport");
    }

    public void Enable()
    {
        Player.Move.Enable();
        Player.Shoot.Enable();
        Player.Slow.Enable();
        Player.Teleport.Enable();
    }

    public void Disable()
    {
        Player.Move.Disable();
        Player.Shoot.Disable();
        Player.Slow.Disable();
        Player.Teleport.Disable();
    }
}
