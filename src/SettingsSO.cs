/*
 * Asset holding the four volume settings, each from 0 to 10. MasterRange is the top value, which
 * AudioSystem maps to 0 in the mixer.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Settings", menuName = "ScriptableObjects/Settings")]
public class SettingsSO : ScriptableObject
{
    public const int MasterRange = 10;

    [Header("Audio Settings")]
    [Range(0, 10)] public int MasterVolume;
    [Range(0, 10)] public int SFXVolume;
    [Range(0, 10)] public int MenuMusicVolume;
    [Range(0, 10)] public int IngameMusicVolume;
}
