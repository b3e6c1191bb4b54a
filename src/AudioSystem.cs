/*
 * Plays menu music, in-game music and sound effects through one AudioSource per AudioMixerGroup
 * enum entry, each routed to a mixer group. Every frame it pushes the four SettingsSO volumes into
 * the mixer. Tracks are drawn at random from the AudioSO pools. When a track ends, an Invoke
 * queued for its length starts a random in-game track, so playback chains until another Play call
 * cancels the queued Invoke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioSystem : MonoBehaviour
{
    private const int MinVolume = -80;

    public AudioSO m_audio;
    public SettingsSO m_settings;
    private List<AudioSource> m_audioSources;

    private void Awake()
    {
        m_audioSources = new List<AudioSource>();
        for (int i = 0; i < Enum.GetNames(typeof(AudioMixerGroup)).Length; i++)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            m_audioSources.Add(source);
            // The i-th group under Master goes to the i-th source, so the mixer's group order must
            // match the enum order used to index m_audioSources.
            m_audioSources[i].outputAudioMixerGroup = m_audio.m_audioMixer.FindMatchingGroups("Master")[i];
        }

        PlayMenuMusic();
    }

    // Update is called once per frame
    private void Update()
    {
        ChangeVolume();
    }

    // Change Global Volume in Mixer
    private void ChangeVolume()
    {
        SetMixerVolume(MapAudioSettings(m_settings.MasterVolume), "MasterVolume");
        SetMixerVolume(MapAudioSettings(m_settings.MenuMusicVolume), "MenuMusicVolume");
        SetMixerVolume(MapAudioSettings(m_settings.IngameMusicVolume), "IngameMusicVolume");
        SetMixerVolume(MapAudioSettings(m_settings.SFXVolume), "SFXVolume");
    }

    /// <summary>
    /// Maps Setting Scriptable Object Range [0,10] to [-80,0]
    /// If 0, then Volume -80
    /// </summary>
    private int MapAudioSettings(int settingsValue)
    {
        // Settings 1 to 10 map to the value minus 10: 10 gives 0, 5 gives -5 and 1 gives -9. A
        // setting of 0 maps to MinVolume, -80.
        return (settingsValue > 0) ? (SettingsSO.MasterRange - settingsValue) * -1 : MinVolume;
    }

    private void SetMixerVolume(float volume, string mixer)
    {
        m_audio.m_audioMixer.SetFloat(mixer, volume);
    }
    
    public void PlaySFX()
    {
        m_audioSources[(int)AudioMixerGroup.SFX].clip = m_audio.m_sfx[UnityEngine.Random.Range(0, m_audio.m_sfx.Length)];
        m_audioSources[(int)AudioMixerGroup.SFX].Play();
    }

    public void PlayMenuMusic()
    {
        // Drops any pending PlayIngameMusic call, so an earlier track's timer cannot switch the
        // music mid-song.
        CancelInvoke();
        m_audioSources[(int)AudioMixerGroup.MenuMusic].clip = ChooseRandomAudioClip(AudioMixerGroup.MenuMusic);
        // Once this menu track's length has passed, in-game music starts.
        Invoke("PlayIngameMusic", m_audioSources[(int)AudioMixerGroup.MenuMusic].clip.length);
        m_audioSources[(int)AudioMixerGroup.MenuMusic].Play();
    }

    public void StopMenuMusic()
    {
        m_audioSources[(int) AudioMixerGroup.MenuMusic].Stop();
    }
    
    public void PlayIngameMusic()
    {
        CancelInvoke();
        m_audioSources[(int)AudioMixerGroup.IngameMusic].clip = ChooseRandomAudioClip(AudioMixerGroup.IngameMusic);
        // Queues itself again, so each in-game track is followed by another random one.
        Invoke("PlayIngameMusic", m_audioSources[(int) AudioMixerGroup.IngameMusic].clip.length);
        m_audioSources[(int)AudioMixerGroup.IngameMusic].Play();
    }

    public void StopIngameMusic()
    {
        m_audioSources[(int) AudioMixerGroup.IngameMusic].Stop();
    }

    private AudioClip ChooseRandomAudioClip(AudioMixerGroup group)
    {
        if (group == AudioMixerGroup.MenuMusic)
            return m_audio.MenuMusic[UnityEngine.Random.Range(0, m_audio.MenuMusic.Length)];
        else
            return m_audio.IngameMusic[UnityEngine.Random.Range(0, m_audio.IngameMusic.Length)];
    }

    private void NextSong()
    {
    }
}
