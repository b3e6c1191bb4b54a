/*
 * Asset holding the audio mixer and the menu, in-game and effect clip pools that AudioSystem draws
 * from.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(fileName = "Audio", menuName = "ScriptableObjects/Audio")]
public class AudioSO : ScriptableObject
{
    public AudioMixer m_audioMixer;
    public AudioClip[] MenuMusic;
    public AudioClip[] IngameMusic;
    public AudioClip[] m_sfx;
}
