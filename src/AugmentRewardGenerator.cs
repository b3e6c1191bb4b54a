/*
 * Builds the augment choices offered for a turn. Each call rebuilds three tier pools from the
 * public lists, leaving out anything already purchased. It then draws from the pools without
 * replacement through GetRandomItem, so one offer never repeats an augment, and removals do not
 * carry over to the next call. Turns 0, 1 and 2 each yield three items; any other turn yields an
 * empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AugmentRewardGenerator : MonoBehaviour
{
    public List<AugmentSO> Tier1;
    public List<AugmentSO> Tier2;
    public List<AugmentSO> Tier3;

    private List<AugmentSO> m_internalTier1;
    private List<AugmentSO> m_internalTier2;
    private List<AugmentSO> m_internalTier3;

    /// <summary>
    /// Generates Rewards per turn:
    ///     - Turn 0: 1 item tier 1, 1 item tier 2, then random tier 1 or tier 2
    ///     - Turn 1: 1 item tier 2, then random tier 1 or tier 3 until new refresh size reached or no options left
    ///     - Turn 2: 1 item tier 3, then random tier 2 or tier 3 until new refresh size reached or no options left
    ///     - other turns: return empty list
    /// </summary>
    public List<AugmentSO> GenerateRewards(int turnNumber, List<AugmentSO> purchasedAugments)
    {
        // Contains checks the purchased list, so a purchased asset is left out of its pool. The
        // same filter is repeated for tiers 2 and 3.
        m_internalTier1 = new List<AugmentSO>();
        for (int i = 0; i < Tier1.Count; i++)
        {
            if (!purchasedAugments.Contains(Tier1[i]))
            {
                m_internalTier1.Add(Tier1[i]);
            }
        }
        m_internalTier2 = new List<AugmentSO>();
        for (int i = 0; i < Tier2.Count; i++)
        {
            if (!purchasedAugments.Contains(Tier2[i]))
            {
                m_internalTier2.Add(Tier2[i]);
            }
        }
        m_internalTier3 = new List<AugmentSO>();
        for (int i = 0; i < Tier3.Count; i++)
        {
            if (!purchasedAugments.Contains(Tier3[i]))
            {
                m_internalTier3.Add(Tier3[i]);
            }
        }
        List<AugmentSO> tempRewards = new List<AugmentSO>();
        int rewards;
        // A turn number other than 0, 1 or 2 matches no case, and the empty list is returned.
        switch (turnNumber)
        {
            case 0:
                // These two draws run before any count check, so turn 0 needs at least one
                // unpurchased item in each of tiers 1 and 2.
                tempRewards.Add(GetRandomItem(0));
                tempRewards.Add(GetRandomItem(1));

                if (m_internalTier1.Count > 0 && m_internalTier2.Count > 0)
                {
                    // Range with int bounds excludes the upper bound, so this is 0 or 1 and picks
                    // tier 1 or tier 2 directly.
                    int random = UnityEngine.Random.Range(0, 2);
                    tempRewards.Add(GetRandomItem(random));
                }
                else if (m_internalTier1.Count == 0)
                {
                    tempRewards.Add(GetRandomItem(1));
                }
                else
                {
                    tempRewards.Add(GetRandomItem(0));
                }

                break;

            case 1:
                tempRewards.Add(GetRandomItem(1));

                // A second tier-2 item is added if one is left. Otherwise its slot moves to the
                // tier-1/tier-3 loop, so the turn still yields three items.
                rewards = 1;
                if (m_internalTier2.Count > 0)
                {
                    tempRewards.Add(GetRandomItem(1));
                }
                else
                {
                    rewards += 1;
                }

                // Each slot picks tier 1 or tier 3 at random when both have items, and otherwise
                // falls back to whichever pool is non-empty.
                for (int i = 0; i < rewards; i++)
                {
                    if (m_internalTier1.Count > 0 && m_internalTier3.Count > 0)
                    {
                        int random = UnityEngine.Random.Range(0, 2);
                        if (random == 0)
                        {
                            tempRewards.Add(GetRandomItem(0));
                        }
                        else
                        {
                            tempRewards.Add(GetRandomItem(2));
                        }
                    }
                    else if (m_internalTier1.Count == 0)
                    {
                        tempRewards.Add(GetRandomItem(2));
                    }
                    else
                    {
                        tempRewards.Add(GetRandomItem(0));
                    }
                }
                break;

            case 2:
                // Same shape as turn 1: tier 3 comes first, then tier 2 if any is left, then the
                // remaining slots are drawn from tiers 2 and 3.
                tempRewards.Add(GetRandomItem(2));

                rewards = 1;
                if (m_internalTier2.Count > 0)
                {
                    tempRewards.Add(GetRandomItem(1));
                }
                else
                {
                    rewards += 1;
                }

                for (int i = 0; i < rewards; i++)
                {
                    if (m_internalTier2.Count > 0 && m_internalTier3.Count > 0)
                    {
                        int random = UnityEngine.Random.Range(0, 2);
                        if (random == 0)
                        {
                            tempRewards.Add(GetRandomItem(1));
                        }
                        else
                        {
                            tempRewards.Add(GetRandomItem(2));
                        }
                    }
                    else if (m_internalTier2.Count == 0)
                    {
                        tempRewards.Add(GetRandomItem(2));
                    }
                    else
                    {
                        tempRewards.Add(GetRandomItem(1));
                    }
                }
                break;
        }
        return tempRewards;
    }

    /// <summary>
    /// Returns random object, and deletes item from internal Tier list
    /// </summary>
    /// <param name="tierList"> 0 = internalT1, 1 = internalT2, 2 = internalT3</param>
    private AugmentSO GetRandomItem(int tierList)
    {
        // On an empty pool, Range(0, 0) returns 0 and indexing position 0 throws, so callers must
        // draw only from non-empty pools.
        int index = -1;
        AugmentSO choice = null;

        if (tierList == 0)
        {
            index = UnityEngine.Random.Range(0, m_internalTier1.Count);
            choice = m_internalTier1[index];
            // Removing the pick keeps later draws in the same call from returning it again.
            m_internalTier1.RemoveAt(index);
        }
        else if (tierList == 1)
        {
            index = UnityEngine.Random.Range(0, m_internalTier2.Count);
            choice = m_internalTier2[index];
            m_internalTier2.RemoveAt(index);
        }
        else
        {
            index = UnityEngine.Random.Range(0, m_internalTier3.Count);
            choice = m_internalTier3[index];
            m_internalTier3.RemoveAt(index);
        }
        return choice;
    }
}
