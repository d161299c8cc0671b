/*
 * Tests for this client's player. Each test builds a fresh Game from the example's scene and
 * drives it with the same command lines a user would type. They cover walking by keys and
 * joystick, running, jumping, turning and tilting the camera, the wall and shot effects on the
 * camera, footsteps, the back key, player registration and a reloaded game info. Each check reads
 * positions, angles, animator flags or printed sounds after a command, so the expected numbers are
 * worked from the 0.02 s steps the comments count.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// The forward coordinate of this client's player, which starts at 15, as the joystick check
    /// below shows before any step has moved it.
    /// </summary>
    static float Z(Game g) => g.Me.transform.position.z;

    [Fact]
    public void KeysWalkForwardAndSlowerBackJoystickWalksAtOnceLiftStops()
    {
        using var game = new Game();
        game.Do("hold W", "wait 1", "release W");                   // 51 steps of 4 * 0.02
        // 15 + 51 × 0.08 = 19.08.
        Assert.Equal(19.08f, Z(game), 3);
        game.Do("hold S", "wait 1", "release S");                   // backwards at 2
        // 19.08 − 51 × 0.04 = 17.04, half the forward speed.
        Assert.Equal(17.04f, Z(game), 2);
        // With no key held after the release, the walk flag is cleared.
        Assert.False(game.Me.GetComponent<Animator>().GetBool("IsWalk"));

        using var pad = new Game();
        pad.Do("touch 300 540", "move 300 640");                    // knob at full radius: speed 5 from the next step
        Assert.Equal(15f, Z(pad), 3);
        pad.Do("wait 1");
        // One second at 5 adds 5: 15 + 5 = 20.
        Assert.Equal(20f, Z(pad), 3);
        pad.Do("lift", "wait 0.5");
        // One more step at speed 5 (0.1) passes before the lift stops the walk; moving by joystick
        // leaves the facing unchanged.
        Assert.Equal(20.1f, Z(pad), 3);
        Assert.Equal(0f, pad.Me.transform.eulerAngles.y);

        // A finger on the right half first: the joystick keeps its own finger when the first one lifts.
        using var two = new Game();
        // Finger 0 lands on the right half, finger 1 on the joystick; after finger 0 lifts, finger
        // 1 still walks at full speed, so the result matches the single-finger case.
        two.Do("touch 1500 540 0", "touch 300 540 1", "lift 0", "move 300 640 1", "wait 1");
        Assert.Equal(20f, Z(two), 3);
        for (int finger = 2; finger <= 10; finger++)
            two.Do($"touch 1500 540 {finger}");                     // an eleventh finger is ignored
        // Nothing was read from this session's output before, so this searches everything printed
        // since the Game was built.
        Assert.DoesNotContain("Exception", two.Printed());
    }

    [Fact]
    public void LeftShiftRunsUntilReleasedOrWalkingBack()
    {
        using var game = new Game();
        var anim = game.Me.GetComponent<Animator>();
        game.Do("hold W", "hold LeftShift");
        Assert.True(PlayerController.instance.GetIsRun());
        Assert.True(anim.GetBool("IsRun"));
        game.Do("release LeftShift", "wait 0.02");                  // the release is seen by the next step
        Assert.False(PlayerController.instance.GetIsRun());
        Assert.False(anim.GetBool("IsRun"));
        // Left shift held while walking backwards does not start a run.
        game.Do("release W", "hold S", "hold LeftShift");
        Assert.False(PlayerController.instance.GetIsRun());
        Assert.False(anim.GetBool("IsRun"));
    }

    [Fact]
    public void SpaceAndJumpButtonJumpOnceFromTheGround()
    {
        using var game = new Game();
        // Clears the output printed while building the scene, so the next check sees only the
        // jump's sound.
        game.Printed();
        game.Do("press Space");
        Assert.Equal("Sound: Jump at (-60.0, 1.0, 15.0) distance 30\n", game.Printed());
        Assert.Equal(new[] { "Jump" }, game.Me.GetComponent<Animator>().triggers);
        Assert.Equal(1.116f, game.Me.transform.position.y, 3);     // the press is seen by the next step: one step up
        game.Do("wait 0.5");
        Assert.True(game.Me.transform.position.y > 2.5f);
        // The empty output below shows neither the key nor the jump button jumped again while
        // airborne.
        game.Do("press Space", "down Jump", "up Jump");             // in the air: no second jump
        Assert.Equal("", game.Printed());
        game.Do("wait 1");
        // After a second the player is back on the ground at 1.
        Assert.Equal(1f, game.Me.transform.position.y, 3);
        game.Do("down Jump", "up Jump");
        Assert.Contains("Sound: Jump", game.Printed());
        // 1.228 = 1 + 0.116 + 0.112: each step climbs a little less than the one before.
        Assert.Equal(1.228f, game.Me.transform.position.y, 3);     // two steps up from 6 a second

        // At 100 frames a second every other frame runs no physics step; a press in one is kept.
        using var fast = new Game();
        // fps 100 makes each frame 0.01 s.
        fast.Do("fps 100", "press Space");
        Assert.Contains("Sound: Jump", fast.Printed());
    }

    [Fact]
    public void DragOnRightHalfTurnsAndTiltsNotWhileStoreOpen()
    {
        using var game = new Game();
        var cam = game.Me.transform.GetChild(0);
        game.Do("touch 1500 540", "move 1600 500");                 // delta (100, -40) * 0.02 * 3
        // 100 × 0.06 = 6 degrees of turn, and −40 × 0.06 tilts the camera's x to 2.4.
        Assert.Equal(6f, game.Me.transform.eulerAngles.y, 3);
        Assert.Equal(2.4f, cam.localEulerAngles.x, 3);
        game.Do("move 1600 -1000");                                 // tilt past 40 degrees: refused
        Assert.Equal(2.4f, cam.localEulerAngles.x, 3);
        // With the store open, the same drag changes neither the turn nor the tilt.
        game.Do("lift", "tap Store", "touch 1500 540", "move 1700 400");
        Assert.Equal(6f, game.Me.transform.eulerAngles.y, 3);
        Assert.Equal(2.4f, cam.localEulerAngles.x, 3);

        // The joystick's finger first: the turning finger keeps turning when the first one lifts.
        using var two = new Game();
        two.Do("touch 300 540 0", "touch 1500 540 1", "lift 0", "move 1600 500 1");
        Assert.Equal(6f, two.Me.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void WallBehindDrawsCameraInAndShotKicksItForward()
    {
        using var game = new Game();
        var cam = game.Me.transform.GetChild(0);
        game.Do("hold S", "wait 2", "release S", "wait 1");        // back to z 10.96, the wall ends at 8.5
        Assert.Equal(10.96f, Z(game), 2);
        Assert.Equal(2f, cam.localPosition.y, 3);
        // Both probes hit (at 2.67 and 3.44): each frame eases a fifth to 0.65 of each, settling between.
        Assert.Equal(-1.855f, cam.localPosition.z, 3);
        game.Do("hold W", "wait 2", "release W", "wait 2");
        // Once the wall is clear, the camera height goes back to 1.2.
        Assert.Equal(1.2f, cam.localPosition.y, 3);                 // clear again: eased back out to 4
        Assert.Equal(-3.6824f, cam.localPosition.z, 3);

        // Opens the store, picks the blue base gun, buys it and closes the store again, so the gun
        // is held in the right hand.
        game.Do("tap Store", "tap BaseGunBlue", "tap Buy", "tap Store");
        float z = cam.localPosition.z;
        game.Do("down FireR");                                      // kick 0.1, eased back a fifth the same frame
        // The shot takes 20 from the other player's 100.
        Assert.Equal(80, game.Other.GetComponent<TanksMP.Player>().health);
        Assert.Equal(z + 0.08f, cam.localPosition.z, 3);
    }

    [Fact]
    public void FootstepsEveryPointFourSecondsWhileWalking()
    {
        using var game = new Game();
        game.Printed();
        game.Do("hold W", "wait 0.8");
        // 1.6 apart: 0.4 s at 4 a second.
        Assert.Equal(new[] { "Sound: FootStep at (-60.0, 1.0, 16.6) distance 30", "Sound: FootStep at (-60.0, 1.0, 18.2) distance 30" },
            game.Printed().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
        game.Do("release W", "wait 1");
        // With no walking, no footstep sounds are printed.
        Assert.Equal("", game.Printed());
    }

    [Fact]
    public void BackKeyOnAndroidShowsDisconnectDisconnectsAndQuits()
    {
        using var game = new Game();
        // The Game starts on Android, so Escape shows the Disconnect panel, disconnects and asks
        // to quit.
        game.Do("press Escape");
        Assert.True(Scene.Find("Disconnect").activeSelf);
        Assert.False(PhotonNetwork.connected);
        Assert.True(Application.quitRequested);

        using var pc = new Game();
        // The platform is set after this Game is built, so this Escape press sees Windows.
        Application.platform = RuntimePlatform.WindowsPlayer;
        pc.Do("press Escape");
        Assert.False(Scene.Find("Disconnect").activeSelf);
        Assert.True(PhotonNetwork.connected);
        Assert.False(Application.quitRequested);
    }

    [Fact]
    public void GameManagerRegistersPlayersAndStartsPastTwo()
    {
        using var game = new Game();
        MyPlayer a = game.Me.GetComponent<MyPlayer>(), b = game.Other.GetComponent<MyPlayer>();
        var c = new GameObject("c", typeof(MyPlayer)).GetComponent<MyPlayer>();
        MyGameManager.RegisterPlayer("1", a);
        MyGameManager.RegisterPlayer("2", b);
        Assert.False(MyGameManager.IsGameStart);
        // The registered object is renamed to "Player" followed by its id.
        Assert.Equal("Player2", b.name);
        Assert.Same(b, MyGameManager.GetPlayer("Player2"));
        // Registering an id that is already taken throws.
        Assert.Throws<System.ArgumentException>(() => MyGameManager.RegisterPlayer("2", c));
        MyGameManager.UnRegisterPlayer("Player1");
        Assert.Throws<KeyNotFoundException>(() => MyGameManager.GetPlayer("Player1"));
        MyGameManager.RegisterPlayer("3", c);                       // one left, one joined: still two
        Assert.False(MyGameManager.IsGameStart);
        MyGameManager.RegisterPlayer("1", a);
        // A third player starts the game, so two are not enough.
        Assert.True(MyGameManager.IsGameStart);
        Assert.Same(c, MyGameManager.GetPlayer("Player3"));
    }

    [Fact]
    public void ASecondLoadOfTheGameInfoRefillsItsTables()
    {
        using var game = new Game();
        // A second copy of the GameInfo object, whose jump sound is then set to a clip named
        // Jump2.
        var again = Object.Instantiate(Scene.Find("GameInfo"), null);
        Host.Set(again.GetComponent<SoundInfo>(), "Sound_Jump", new AudioClip("Jump2"));
        game.Printed();
        game.Do("press Space");
        // The printed name shows that the jump sound now comes from the copy's tables.
        Assert.Equal("Sound: Jump2 at (-60.0, 1.0, 15.0) distance 30\n", game.Printed());
    }
}
