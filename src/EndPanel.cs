/*
 * End-of-run panel whose inspector-set Ending decides both the menu state it answers to and
 * whether the win or the lose content is enabled. Back returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndPanel : MenuPanelBase
{
    [SerializeField]
    private Button BackButton;

    [SerializeField]
    private GameEnding Ending;

    [SerializeField]
    private GameObject WinningContent;

    [SerializeField]
    private GameObject LosingContent;

    [SerializeField]
    private TransitionEntry Entry;

    public override void Init()
    {
        if (Ending == GameEnding.Win)
        {
            m_state = MenuState.EndWin;
            WinningContent.SetActive(true);
        }
        else
        {
            m_state = MenuState.EndLose;
            LosingContent.SetActive(true);
        }

        base.Init();
        BackButton.onClick.AddListener(OnBackClicked);
    }

    private void OnBackClicked()
    {
        OnChangePanel.Invoke(MenuState.Main);
    }

    public override void Show()
    {
        base.Show();
        BackButton.Select();
        // Runs on every Show rather than once in Init, so the images match the augments active
        // when the panel appears.
        Entry.FillTransitionAugmentImages(GameManager.Instance.ActiveAugments);
    }
}
