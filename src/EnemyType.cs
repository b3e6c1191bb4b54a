/// <summary>
/// Which side a death zone clears.
/// </summary>
public enum EnemyType
{
    Player,
    Enemy
}
