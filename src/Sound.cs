/*
 * Holds the settings for one clip plus its runtime AudioSource, which AudioManager creates and
 * assigns. The isPlaying setter starts the source when the flag turns on. Tick, called every
 * frame, holds the configured volume while playing. Otherwise it lowers the volume by
 * audioFallOffSpeed per second and stops the source at zero.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public AudioMixerGroup mixerBus;

    [Range(0f, 1f)]
    public float volume = 1;
    [Range(.1f, 2f)]
    public float pitch =1;

    [HideInInspector]
    public AudioSource source;
    public bool loop;

    public bool fadeOut = false;
    public float fadeSpeed;

    public float audioFallOffSpeed = 3;

    private bool _isPlaying = false;
    public bool isPlaying { 
        get { return _isPlaying; }
        set {
            // The setter does nothing when the value is unchanged, so repeated Play calls do not
            // restart the source.
            if (_isPlaying != value)
            {
                _isPlaying = value;
                if (_isPlaying == true && source.isPlaying == false)
                {
                    source.Play();
                }
            }
        } 
    }

    public void Tick(float deltaTime)
    {
        if(isPlaying == false)
        {
            // With a fall-off of 3 and a volume of 1, the source goes silent and stops after about
            // a third of a second.
            source.volume -= audioFallOffSpeed * deltaTime;
            if(source.volume <= 0)
            {
                source.Stop();
            }
        }
        else
        {
            // The volume is reapplied every frame while playing, so volume changes on the source
            // itself do not last.
            source.volume = volume;
        }
    }
}
