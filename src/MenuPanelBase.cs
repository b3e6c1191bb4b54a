/*
 * Base for menu panels, each identified by a MenuState, which starts hidden after Init and is
 * shown or hidden by toggling its GameObject.
 */
using TMPro;
using UnityEngine;

public class MenuPanelBase : MonoBehaviour
{
    [HideInInspector]
    public PanelEvent OnChangePanel = new PanelEvent();

    [SerializeField]
    private TextMeshProUGUI TitleText;

    protected MenuState m_state;

    public virtual void Init()
    {
        if (TitleText != null)
        {
            // The title is the state's enum name, so m_state must be assigned before Init runs.
            TitleText.text = m_state.ToString();
        }

        gameObject.SetActive(false);
    }

    public bool IsPanel(MenuState stateToCheck)
    {
        return m_state == stateToCheck;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
