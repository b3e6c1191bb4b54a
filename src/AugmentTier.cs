/// <summary>
/// Augment tiers; MakeAugments casts table columns 0–3 to these, Default first.
/// </summary>
public enum AugmentTier
{
    Default,
    Tier1,
    Tier2,
    Tier3
}
