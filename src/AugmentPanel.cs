/*
 * Menu panel that lists the augments. Init fills the description area from the first button so it
 * does not start empty, Show puts focus on that button, and Back returns to the main menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AugmentPanel : MenuPanelBase
{
    [SerializeField]
    private Button BackButton;

    [SerializeField]
    private Button FirstSelectedButton;

    public override void Init()
    {
        m_state = MenuState.Augments;
        base.Init();
        BackButton.onClick.AddListener(OnBackClicked);
        FirstSelectedButton.transform.GetComponent<AugmentDescriptionButton>().CallFromOutside();
    }

    private void OnBackClicked()
    {
        OnChangePanel.Invoke(MenuState.Main);
    }

    public override void Show()
    {
        base.Show();
        FirstSelectedButton.Select();
    }
}
