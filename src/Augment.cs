/*
 * Component holding an augment's ID, sprite and description text.
 */
using UnityEngine;

public class Augment : MonoBehaviour
{
    public int ID;
    public Sprite Representation;
    [TextArea]
    public string Text;
}
