/*
 * Tests an audio manager component through a host that creates objects and advances frames. Each
 * test builds a manager holding two sounds with the Manager helper, steps one or more frames, then
 * checks the audio source attached to each sound. Together the tests cover one source per sound,
 * the manager surviving a level load, restoring source values on request, keeping a single
 * instance, fading out on stop, and warning on an unknown name.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class SoundTests : EngineTest
{
    static AudioManager Manager(string name)
    {
        GameObject o = Host.Make(name);
        // The object stays inactive while the sounds array is assigned, so the component already
        // has both sounds when the object is switched back on.
        o.active = false;
        AudioManager manager = o.AddComponent<AudioManager>();
        manager.sounds = new[] { new Sound { name = "Ambience", pitch = 0.5f }, new Sound { name = "Shot", volume = 0.4f } };
        o.active = true;
        return manager;
    }

    [Fact]
    public void OneManagerGivesEachSoundItsOwnSourceAndLivesThroughLoads()
    {
        AudioManager manager = Manager("AudioManager");
        Sound ambience = manager.sounds[0];
        Sound shot = manager.sounds[1];
        Assert.NotSame(ambience.source, shot.source);
        Host.Frame();
        Assert.True(ambience.source.isPlaying);

        Application.LoadLevel("Cliffside");
        Host.Frame();
        Assert.True(manager);
        manager.Play("Shot");
        Host.Frame();
        Assert.True(shot.source.isPlaying);
        Assert.Equal(0.4f, shot.source.volume);

        // Pitch is changed on the source only; one frame with resetValues set copies the Sound's
        // 0.5 pitch back onto the source and clears the flag.
        ambience.source.pitch = 2;
        manager.resetValues = true;
        Host.Frame();
        Assert.Equal(0.5f, ambience.source.pitch);
        Assert.False(manager.resetValues);
    }

    [Fact]
    public void SecondManagerDestroysItselfWithoutAddingSources()
    {
        AudioManager first = Manager("AudioManager");
        AudioManager second = Manager("Second");
        Host.Frame();
        Assert.Same(first, AudioManager.instance);
        // The second manager has been destroyed by now, and its first sound never received a
        // source.
        Assert.False(second);
        Assert.Null(second.sounds[0].source);
    }

    [Fact]
    public void StoppedSoundFadesOutThenStopsAndAnUnknownNameWarns()
    {
        AudioManager manager = Manager("AudioManager");
        Host.Frame();
        manager.Stop("Ambience");
        Host.Frame(0.1f);
        AudioSource source = manager.sounds[0].source;
        // After 0.1 s of fading the sound is still playing, with its volume between 0.6 and 0.8.
        // Three more 0.1 s frames end playback.
        Assert.True(source.isPlaying && source.volume > 0.6f && source.volume < 0.8f);
        Host.Run(0.3f, 0.1f);
        Assert.False(source.isPlaying);

        var log = Log();
        manager.Play("Nothing");
        Assert.Contains("Sound:Nothing not found!", log.ToString());
    }
}
