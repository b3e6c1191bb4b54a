/*
 * Main menu panel that wires each button to a panel change: Play goes to the Start state, and the
 * other buttons go to Highscore, Credits, Augments and Settings. Exit quits the application
 * instead. Show gives the Augments button focus for keyboard or gamepad navigation.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : MenuPanelBase
{
    [SerializeField]
    private Button PlayButton;

    [SerializeField]
    private Button ExitButton;

    [SerializeField]
    private Button HighscoreButton;

    [SerializeField]
    private Button CreditsButton;

    [SerializeField]
    private Button AugmentsButton;

    [SerializeField]
    private Button SettingsButton;

    public override void Init()
    {
        // m_state is set before base.Init, so it is already assigned when the base initialization
        // runs.
        m_state = MenuState.Main;
        base.Init();
        PlayButton.onClick.AddListener(OnPlayClicked);
        ExitButton.onClick.AddListener(OnExitClicked);
        HighscoreButton.onClick.AddListener(OnHighscoreClicked);
        CreditsButton.onClick.AddListener(OnCreditsClicked);
        AugmentsButton.onClick.AddListener(OnAugmentsClicked);
        SettingsButton.onClick.AddListener(OnSettingsClicked);
    }

    private void OnPlayClicked()
    {
        OnChangePanel.Invoke(MenuState.Start);
    }

    private void OnExitClicked()
    {
        // Application.Quit has no effect while running inside the editor.
        Application.Quit();
    }

    private void OnHighscoreClicked()
    {
        OnChangePanel.Invoke(MenuState.Highscore);
    }

    private void OnCreditsClicked()
    {
        OnChangePanel.Invoke(MenuState.Credits);
    }

    private void OnAugmentsClicked()
    {
        OnChangePanel.Invoke(MenuState.Augments);
    }

    private void OnSettingsClicked()
    {
        OnChangePanel.Invoke(MenuState.Settings);
    }

    public override void Show()
    {
        base.Show();
        AugmentsButton.Select();
    }
}
