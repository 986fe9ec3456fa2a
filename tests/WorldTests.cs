/*
 * Runs scene-level checks on the Cliffside scene built by Cliffside.Build. The Gunman helper
 * creates the named objects that the tests look up with Find, then wires the shooter's
 * conversations and skip node. One group of tests checks the shot timed at forty seconds. Another
 * checks the clock, which fixes the camera field of view, raises the noise volume, jitters the
 * camera and finally loads TheWorldEnded.
 */
using System;
using EngineHost;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
    static BLAM Gunman()
    {
        Cliffside.Build();
        Host.Make("AliveGunMan");
        Host.Make("DeadGunMan");
        Host.Make("GunGuyZone");
        Conversation gun = Host.Make("GunConvo").AddComponent<Conversation>();
        gun.convocam = Host.Make("GunCam");
        GameObject shooter = Host.Make("BLAM");
        shooter.AddComponent<AudioSource>();
        BLAM blam = shooter.AddComponent<BLAM>();
        blam.kids_convo = Convo;
        blam.gun_convo = gun;
        // The skip node is the fixture's Branch object. After the shot, a click should move the
        // kids' conversation to this node.
        blam.skip_kid_convo_node = Branch.gameObject;
        return blam;
    }

    [Fact]
    public void AfterFortySecondsTheGunmanShootsAndTheKidsStartFromTheSkipNode()
    {
        BLAM blam = Gunman();
        // Nothing fires at 39.9 s, but two more 0.1 s frames trigger the shot, which places the
        // trigger at forty seconds.
        Host.Run(39.9f, 0.1f);
        Assert.False(blam.GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("DeadGunMan"));

        Host.Run(0.2f, 0.1f);
        Assert.True(blam.GetComponent<AudioSource>().isPlaying);
        Assert.True(GameObject.Find("DeadGunMan"));
        // The shot swaps the alive gunman for the dead one and removes the gunman's zone.
        Assert.False(GameObject.Find("AliveGunMan") || GameObject.Find("GunGuyZone"));
        ClickAt(400, 300);
        Assert.Same(blam.skip_kid_convo_node, Convo.curnode);

        blam.KillPlayer();
        Host.Frame();
        Assert.Equal("YouDied", Host.LoadedScene);
    }

    [Fact]
    public void GunshotHappensOnceAndNotAfterTheKidsConversation()
    {
        AudioSource shot = Gunman().GetComponent<AudioSource>();
        // While the kids' conversation is marked finished, no shot fires even after 41 s. Clearing
        // the flag fires it on the next frame, and once stopped it does not restart.
        Convo.has_finished = true;
        Host.Run(41, 0.1f);
        Assert.False(shot.isPlaying);

        Convo.has_finished = false;
        Host.Frame();
        Assert.True(shot.isPlaying);
        shot.Stop();
        Host.Frame();
        Assert.False(shot.isPlaying);
    }

    [Fact]
    public void TheClockRaisesTheNoiseJittersTheCameraAndEndsTheWorld()
    {
        Cliffside.Build();
        Camera camera = Camera.main;
        Host.Run(30, 0.1f);
        // After 30 s the field of view is still 60, within 0.01.
        Assert.InRange(camera.fov, 60, 60.01f);
        Host.Run(30, 0.1f);
        // After 60 s in total the noise wall's volume lies between 0.17 and 0.18.
        Assert.InRange(GameObject.Find("HarshNoiseWall").GetComponent<AudioSource>().volume, 0.17f, 0.18f);

        Host.Run(50, 0.1f);
        float widest = 0;
        // From 110 s the loop steps at most 110 frames, stopping as soon as a scene loads, and
        // records the widest field of view. A value above 62 shows the camera jittered before the
        // world ended.
        for (int i = 0; i < 110 && Host.LoadedScene == null; i++)
        {
            Host.Frame(0.1f);
            widest = Math.Max(widest, camera.fov);
        }
        Assert.True(widest > 62);
        Assert.Equal("TheWorldEnded", Host.LoadedScene);
    }
}
