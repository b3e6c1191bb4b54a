/*
 * Bundles a run's chosen augments and looks one up by category, returning the first match in list
 * order, or logging an error and returning null when no augment has that category.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct AugmentData
{
    public List<AugmentSO> Augments;

    public AugmentData(List<AugmentSO> augments)
    {
        Augments = augments;
    }

    public AugmentSO GetByCategory(AugmentCategory category)
    {
        for (int i = 0; i < Augments.Count; i++)
        {
            if (category == Augments[i].Category)
            {
                return Augments[i];
            }
        }
        Debug.LogError("No category: " + category.ToString() + " found!");
        return null;
    }
}
