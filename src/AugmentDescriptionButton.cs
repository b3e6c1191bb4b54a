/*
 * Turns a UI button into a picker for one augment. Awake labels the button with the augment's name
 * and sprite, and clicking it, or calling CallFromOutside, writes the augment's text into a shared
 * description field.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AugmentDescriptionButton : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI DescriptionText;

    [SerializeField]
    private AugmentSO Augment;

    private Button m_button;

    private void Awake() 
    {
        m_button = transform.GetComponent<Button>();
        m_button.onClick.AddListener(ChangeText);
        m_button.transform.GetComponentInChildren<TextMeshProUGUI>().text = Augment.NameText;
        m_button.image.sprite = Augment.Representation;
    }

    void ChangeText() 
    {
        DescriptionText.text = Augment.Text;
    }

    public void CallFromOutside()
    {
        ChangeText();
    }
}
