/*
 * Keeps the four volume settings in PlayerPrefs under fixed keys and copies them into a
 * SettingsSO. Init writes m_defaultVolume for any key not yet stored, then loads all four, so a
 * first run starts at the default.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    public SettingsSO Settings;
    public const string MasterVolumeIdentifier = "Settings_MasterVolume";
    public const string SFXVolumeIdentifier = "Settings_SFXVolume";
    public const string MenuMusicVolumeIdentifier = "Settings_MenuMusicVolume";
    public const string IngameMusicVolumeIdentifier = "Settings_IngameMusicVolume";

    [SerializeField] private int m_defaultVolume;

    public void Init()
    {
        InitializeSaves();
        // InitializeSaves must come first: GetInt returns 0 for a missing key, which AudioSystem
        // would map to -80.
        LoadSettings();
    }

    public void SaveSettings()
    {
        // Writes the current SettingsSO values back under the same keys that LoadSettings reads.
        PlayerPrefs.SetInt(MasterVolumeIdentifier, Settings.MasterVolume);
        PlayerPrefs.SetInt(SFXVolumeIdentifier, Settings.SFXVolume);
        PlayerPrefs.SetInt(MenuMusicVolumeIdentifier, Settings.MenuMusicVolume);        
        PlayerPrefs.SetInt(IngameMusicVolumeIdentifier, Settings.IngameMusicVolume);
    }

    protected void LoadSettings()
    {
        // Values are copied as stored, with no clamp to the 0 to 10 range that SettingsSO
        // declares.
        Settings.MasterVolume = PlayerPrefs.GetInt(MasterVolumeIdentifier);
        Settings.SFXVolume = PlayerPrefs.GetInt(SFXVolumeIdentifier);
        Settings.MenuMusicVolume = PlayerPrefs.GetInt(MenuMusicVolumeIdentifier);
        Settings.IngameMusicVolume = PlayerPrefs.GetInt(IngameMusicVolumeIdentifier);
    }

    protected void InitializeSaves()
    {
        if (!PlayerPrefs.HasKey(MasterVolumeIdentifier))
        {
            PlayerPrefs.SetInt(MasterVolumeIdentifier, m_defaultVolume);
        }

        if (!PlayerPrefs.HasKey(SFXVolumeIdentifier))
        {
            PlayerPrefs.SetInt(SFXVolumeIdentifier, m_defaultVolume);
        }

        if (!PlayerPrefs.HasKey(MenuMusicVolumeIdentifier))
        {
            PlayerPrefs.SetInt(MenuMusicVolumeIdentifier, m_defaultVolume);
        }

        if (!PlayerPrefs.HasKey(IngameMusicVolumeIdentifier))
        {
            PlayerPrefs.SetInt(IngameMusicVolumeIdentifier, m_defaultVolume);
        }
    }
}
