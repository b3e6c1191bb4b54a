/// <summary>
/// The four augment categories; MakeAugments casts table rows 0–3 to these.
/// </summary>
public enum AugmentCategory
{
    Offensive,
    Defensive,
    Agility,
    Support
}
