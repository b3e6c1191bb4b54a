/*
 * HighscoreEntry variant that exposes its augment image filling to TransitionPanel.
 */
using UnityEngine;

public class TransitionEntry : HighscoreEntry
{
    public void FillTransitionAugmentImages(AugmentData augments)
    {
        FillAugmentImages(augments);
    }
}
