/*
 * Plays music, looping background sounds and one-shot effects through five AudioSources created on
 * the singleton's object, and sets DoozyUI's Soundy volume alongside them. Stored volumes are
 * 0–100 percentages scaled to 0–1; Mute zeroes every source, and Unmute reapplies the stored
 * values without changing them. Clips are loaded by name from Resources under "Sounds/" or
 * "Musics/".
 */
using System;
using DoozyUI;
using Inherits;
using UnityEngine;

public class SoundManager : SingletonObject<SoundManager>
{
    public AudioSource SinnerSource;
    public AudioSource ToolSource;
    public AudioSource MeatSource;
    public AudioSource MusicSource;
    public AudioSource BackgroundSource;
    private string _prevMusicName;
    private string _prevBackgroundSound;

    private void Awake()
    {
        SinnerSource = gameObject.AddComponent<AudioSource>();
        ToolSource = gameObject.AddComponent<AudioSource>();
        MeatSource = gameObject.AddComponent<AudioSource>();
        MusicSource = gameObject.AddComponent<AudioSource>();
        BackgroundSource = gameObject.AddComponent<AudioSource>();
    }

    private void Start()
    {       
        SetMusicVolume(GameManager.Instance.Storage.MusicVolume);
        SetSoundsVolume(GameManager.Instance.Storage.AudioVolume);
    }

    public void SetMusicVolume(float volume)
    {
        // volume is a float, so 80 becomes 0.8 instead of integer-dividing to 0.
        MusicSource.volume = volume / 100;
    }

    public void SetSoundsVolume(float volume)
    {
        volume = volume / 100;
        ToolSource.volume = volume;
        MeatSource.volume = volume;
        SinnerSource.volume = volume;
        BackgroundSource.volume = volume;
        // Soundy's master volume follows the effects volume, not the music volume.
        DoozyUI.UIManager.Soundy.masterVolume = volume;
    }
    
    public void Mute()
    {
        MusicSource.volume = 0f;
        ToolSource.volume = 0f;
        MeatSource.volume = 0f;
        SinnerSource.volume = 0f;
        BackgroundSource.volume = 0f;
        DoozyUI.UIManager.Soundy.masterVolume = 0f;
    }
    
    public void Unmute()
    {
        SetMusicVolume(GameManager.Instance.Storage.MusicVolume);
        SetSoundsVolume(GameManager.Instance.Storage.AudioVolume);
    }

    /// <summary>
    /// With stoppedPrev the source is stopped first; either way the new clip replaces the old one.
    /// A missing resource leaves the clip null. Exceptions from Play are logged and rethrown.
    /// </summary>
    private void PlaySound(AudioSource source, string soundName, bool stoppedPrev = false)
    {
        if (stoppedPrev && source.isPlaying)
        {
            source.Stop();
        }

        AudioClip clip = Resources.Load("Sounds/" + soundName, typeof(AudioClip)) as AudioClip;
        source.clip = clip;
        try
        {
            source.Play();
        }
        catch (Exception e)
        {
            Debug.Log(e);
            throw;
        }
    }

    public void PlayMusic(string musicName)
    {
        // Skips by name alone, so asking again for the same music after it has stopped does not
        // restart it; PlayBackground also checks isPlaying.
        if (musicName == _prevMusicName)
        {
            return;
        }

        _prevMusicName = musicName;
        AudioClip clip = Resources.Load("Musics/" + musicName, typeof(AudioClip)) as AudioClip;
        MusicSource.clip = clip;
        MusicSource.loop = true;
        MusicSource.Play();
    }

    public void PlayBackground(string soundName)
    {
        // A repeat of the current background name restarts only when the source is no longer
        // playing, as after SceneLoader stops it.
        if (soundName == _prevBackgroundSound && BackgroundSource.isPlaying)
        {
            return;
        }

        _prevBackgroundSound = soundName;
        Debug.Log(soundName);
        AudioClip clip = Resources.Load("Sounds/" + soundName, typeof(AudioClip)) as AudioClip;
        BackgroundSource.clip = clip;
        BackgroundSource.loop = true;
        BackgroundSource.Play();
    }

    public void PlaySinnerSound(string soundName)
    {
        PlaySound(SinnerSource, soundName);
    }

    public void PlayToolSound(string soundName)
    {
        PlaySound(ToolSource, soundName);
    }

    public void PlayMeatSound(string soundName)
    {
        // A new meat sound is dropped while one is still playing, so rapid hits do not cut each
        // other off.
        if (MeatSource.isPlaying)
        {
            return;
        }
        
        PlaySound(MeatSource, soundName);
    }
    
    public void PlayClickSound()
    {
        DoozyUI.UIManager.Soundy.PlaySound("Camera Shutter");
    }
    
    public void PlayBuySound()
    {
        DoozyUI.UIManager.Soundy.PlaySound("Cash Register");
    }

    public void PlayBuyFailedSound()
    {
        DoozyUI.UIManager.Soundy.PlaySound("Cartoon Squeak");
    }
}
