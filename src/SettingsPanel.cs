/*
 * Menu panel that steps four volume settings up and down and saves them when the player leaves.
 * Init wires every button to a handler, fills the titles and values from the GameSettings asset,
 * and takes the cap from SettingsSO.MasterRange. Each handler edits GameSettings.Settings in
 * place, kept within zero and that cap, and rewrites only its own label. Nothing is written out
 * until the save button calls SaveSettings and returns to the main panel, so Init must run before
 * any button can act.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
public class SettingsPanel : MenuPanelBase
{
    [SerializeField]   private GameSettings GameSettings;
    [SerializeField]   private Button SaveButton;
    [SerializeField]   private Button FirstSelectedButton;

    [Space]
    [SerializeField] private Button MasterVolumeUp;
    [SerializeField] private Button MasterVolumeDown;
    [SerializeField] private Button SFXVolumeUp;
    [SerializeField] private Button SFXVolumeDown;
    [SerializeField] private Button MenuVolumeUp;
    [SerializeField] private Button MenuVolumeDown;
    [SerializeField] private Button IngameVolumeUp;
    [SerializeField] private Button IngameVolumeDown;
    [Space]
    [SerializeField] private TextMeshProUGUI MasterVolumeText;
    [SerializeField] private TextMeshProUGUI SFXVolumeText;
    [SerializeField] private TextMeshProUGUI MenuVolumeText;
    [SerializeField] private TextMeshProUGUI IngameVolumeText;
    [SerializeField] private TextMeshProUGUI MasterVolumeTitleText;
    [SerializeField] private TextMeshProUGUI SFXVolumeTitleText;
    [SerializeField] private TextMeshProUGUI MenuVolumeTitleText;
    [SerializeField] private TextMeshProUGUI IngameVolumeTitleText;

    private int m_maxVolume;
    public override void Init()
    {
        // m_state is assigned before base.Init runs, so it is already set during the base setup.
        m_state = MenuState.Settings;
        base.Init();
        // GameSettings.Init runs before any Settings value or identifier below is read.
        GameSettings.Init();
        // The save button is also the back action: it saves, then switches to the main panel.
        SaveButton.onClick.AddListener(OnBackClicked);
        // One bound shared by all four volumes, not only master; with a range of 10, every value
        // stays within 0 to 10 inclusive.
        m_maxVolume = SettingsSO.MasterRange;
        // Titles reuse the settings identifiers with every "Settings_" substring removed, so an
        // identifier "Settings_Master" would show as "Master".
        MasterVolumeTitleText.text = GameSettings.MasterVolumeIdentifier.Replace("Settings_", "");
        SFXVolumeTitleText.text = GameSettings.SFXVolumeIdentifier.Replace("Settings_", "");
        MenuVolumeTitleText.text = GameSettings.MenuMusicVolumeIdentifier.Replace("Settings_", "");
        IngameVolumeTitleText.text = GameSettings.IngameMusicVolumeIdentifier.Replace("Settings_", "");
        MasterVolumeUp.onClick.AddListener(OnMasterUpClicked);
        MasterVolumeDown.onClick.AddListener(OnMasterDownClicked);
        SFXVolumeUp.onClick.AddListener(OnSFXUpClicked);
        SFXVolumeDown.onClick.AddListener(OnSFXDownClicked);
        MenuVolumeUp.onClick.AddListener(OnMenuUpClicked);
        MenuVolumeDown.onClick.AddListener(OnMenuDownClicked);
        IngameVolumeUp.onClick.AddListener(OnIngameUpClicked);
        IngameVolumeDown.onClick.AddListener(OnIngameDownClicked);

        // Labels start from the values currently held in GameSettings.Settings and are then
        // updated only by the handlers.
        MasterVolumeText.text = GameSettings.Settings.MasterVolume.ToString();
        SFXVolumeText.text = GameSettings.Settings.SFXVolume.ToString();
        MenuVolumeText.text = GameSettings.Settings.MenuMusicVolume.ToString();
        IngameVolumeText.text = GameSettings.Settings.IngameMusicVolume.ToString();
    }

    void OnBackClicked()
    {
        // Settings are saved before the panel changes, so what is stored matches what the labels
        // showed.
        GameSettings.SaveSettings();
        OnChangePanel.Invoke(MenuState.Main);

    }

    /// <summary>
    /// Steps master volume up by one unless it already equals the cap; with cap 10 and value 10,
    /// neither value nor label changes.
    /// </summary>
    private void OnMasterUpClicked()
    {
        if (GameSettings.Settings.MasterVolume < m_maxVolume)
        {
            GameSettings.Settings.MasterVolume++;
            MasterVolumeText.text = GameSettings.Settings.MasterVolume.ToString();
        }
        
    }
    /// <summary>
    /// Steps down by one and stops at zero, so this button never makes the value negative.
    /// </summary>
    private void OnMasterDownClicked()
    {
        if (GameSettings.Settings.MasterVolume > 0)
        {
            GameSettings.Settings.MasterVolume--;
            MasterVolumeText.text = GameSettings.Settings.MasterVolume.ToString();
        }
        
    }
    /// <summary>
    /// The SFX, menu and ingame handlers repeat the master pattern on their own field and label,
    /// with the same shared cap.
    /// </summary>
    private void OnSFXUpClicked()
    {
        if (GameSettings.Settings.SFXVolume < m_maxVolume)
        {
            GameSettings.Settings.SFXVolume++;
            SFXVolumeText.text = GameSettings.Settings.SFXVolume.ToString();
        }

        
    }
    private void OnSFXDownClicked()
    {
        if (GameSettings.Settings.SFXVolume > 0)
        {
            GameSettings.Settings.SFXVolume--;
            SFXVolumeText.text = GameSettings.Settings.SFXVolume.ToString();
        }

        
    }
    private void OnMenuUpClicked()
    {
        if (GameSettings.Settings.MenuMusicVolume < m_maxVolume)
        {
            GameSettings.Settings.MenuMusicVolume++;
            MenuVolumeText.text = GameSettings.Settings.MenuMusicVolume.ToString();
        }
        
    }
    private void OnMenuDownClicked()
    {
        if (GameSettings.Settings.MenuMusicVolume > 0)
        {
            GameSettings.Settings.MenuMusicVolume--;
            MenuVolumeText.text = GameSettings.Settings.MenuMusicVolume.ToString();
        }
        
    }
    private void OnIngameUpClicked()
    {
        if (GameSettings.Settings.IngameMusicVolume < m_maxVolume)
        {
            GameSettings.Settings.IngameMusicVolume++;
            IngameVolumeText.text = GameSettings.Settings.IngameMusicVolume.ToString();
        }
        
    }
    private void OnIngameDownClicked()
    {
        if (GameSettings.Settings.IngameMusicVolume > 0)
        {
            GameSettings.Settings.IngameMusicVolume--;
            IngameVolumeText.text = GameSettings.Settings.IngameMusicVolume.ToString();
        }
        
    }

    public override void Show()
    {
        base.Show();
        // Each time the panel is shown, FirstSelectedButton gets selection focus, so keyboard or
        // controller input starts there.
        FirstSelectedButton.Select();
    }
}
