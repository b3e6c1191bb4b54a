/*
 * Asset describing one augment: ID, display name, icon, description, tier and category.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Augment", menuName = "ScriptableObjects/Augment")]
public class AugmentSO : ScriptableObject
{
    public int ID;
    public string NameText;
    public Sprite Representation;
    [TextArea]
    public string Text;
    public AugmentTier Tier;
    public AugmentCategory Category;
}
