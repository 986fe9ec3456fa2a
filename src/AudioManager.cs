/*
 * Keeps one audio object alive across scene loads, gives each configured Sound its own
 * AudioSource, and lets other code switch sounds on or off by name. Play and Stop only change a
 * Sound's isPlaying flag. Starting the source happens in that flag's setter. Volume holding and
 * fade-out happen in each Sound's Tick, which Update calls every frame. Ticking the resetValues
 * box in the Inspector copies clip, volume, pitch and loop onto the sources one time.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using System;

public class AudioManager : MonoBehaviour
{
    public bool resetValues = false;
    public Sound[] sounds;
    /// <summary>
    /// Set by the first AudioManager to wake. Any later copy destroys its own GameObject in Awake.
    /// </summary>
    public static AudioManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // Returning here stops a duplicate from adding AudioSources to an object that is being
            // destroyed.
            return;
        }
        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            // The mixer group is only assigned here. ResetValues does not reapply it.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = s.mixerBus;
        }
    }

    void Start()
    {
        // If no Sound is named "Ambience", Play only logs a warning.
        instance.Play("Ambience");
    }

    void Update()
    {
        if(resetValues == true)
        {
            ResetValues();
            // Clearing the flag makes the reset run for one frame only.
            resetValues = false;
        }

        for (int i = 0; i < sounds.Length; i++)
        {
            sounds[i].Tick(Time.deltaTime);
        }
    }

    public void Play(string name)
    {
        // Array.Find returns the first Sound with a matching name, so later duplicates are never
        // reached.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound:" + name + " not found!");
            return;
        }
        // Going from false to true starts the source through the Sound's setter, unless it is
        // already playing.
        s.isPlaying = true;
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound:" + name + " not found!");
            return;
        }
        // The source keeps sounding after this. Tick then lowers its volume each frame and stops
        // it at zero.
        s.isPlaying = false;
    }

    void ResetValues()
    {
        foreach (Sound s in sounds)
        {
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }
}
