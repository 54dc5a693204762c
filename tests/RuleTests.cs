// The rules that the jobs rest on: limits, branches and the error paths of the puzzles.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads a fresh "Game" scene through Play and drives it only by input and frames, so
/// positions and yaws in the asserts follow the scene's fixed layout.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Look_PitchStopsAtEightyDegreesEachWay()
    {
        Play.Load("Game");
        // One frame of a large mouse input overshoots the limit, so the pitch must clamp; a camera
        // pitched 80 degrees down has forward.y of -sin 80°, about -0.985.
        Play.Hold("Mouse Y", -100);
        Assert.Equal(-MathF.Sin(80 * MathF.PI / 180), Camera.main.transform.forward.y, 3);
        Play.Hold("Mouse Y", 100);
        Assert.Equal(MathF.Sin(80 * MathF.PI / 180), Camera.main.transform.forward.y, 3);
    }

    [Fact]
    public void Walk_DiagonalSpeedIsClampedAndHalvedCrouched()
    {
        Play.Load("Game");
        var player = Play.Player.transform;
        // Horizontal is set directly so it stays held while Hold drives Vertical; Load never
        // clears Input.axes, hence the Clear below.
        Input.axes["Horizontal"] = 1;
        Play.Hold("Vertical", 1, 60);
        // Sixty frames are one second, and a (1,1) input scaled to length 1 at 3 units a second
        // gives z = 3/√2, about 2.12.
        Assert.Equal(3 / MathF.Sqrt(2), player.position.z, 1);
        Play.Press("Crouch");
        float z = player.position.z;
        Play.Hold("Vertical", 1, 60);
        Input.axes.Clear();
        // Crouched, the same second covers half that: 1.5/√2, about 1.06.
        Assert.Equal(1.5 / MathF.Sqrt(2), player.position.z - z, 1);
    }

    [Fact]
    public void LowCeiling_StopsAJumpAndKeepsThePlayerCrouched()
    {
        Play.Load("Game");
        var ceiling = new GameObject("Ceiling");
        ceiling.transform.position = new Vector3(0, 1.5f, 0);
        // The slab spans y 1.4 to 1.6 over a 4 by 4 area around the origin, just above the
        // player's head.
        ceiling.AddComponent<BoxCollider>().size = new Vector3(4, .2f, 4);
        Play.Press("Jump");
        Play.Frames(10);
        Assert.Equal(.875, Play.Player.transform.position.y, 2);
        Play.Press("Crouch");
        Play.Seconds(1);
        // The second Crouch asks to stand, yet the slab must keep the controller at the crouched
        // height of .75.
        Play.Press("Crouch");
        Play.Seconds(1);
        Assert.Equal(.75, Play.Player.GetComponent<CharacterController>().height, 2);
    }

    [Fact]
    public void Carry_AClickAtNothingDropsTheCrate()
    {
        Play.Load("Game");
        Play.Use(320);
        // The first Use picks up the crate; this click at 340 hits nothing.
        Play.Use(340);
        Assert.Null(GameObject.Find("HoldPoint").GetComponent<SpringJoint>().connectedBody);
        Assert.False(GameObject.Find("Crate").GetComponent<Pickupable>().pickedUp);
    }

    [Fact]
    public void Dials_WrapFromNineToZeroAndOneWrongDialKeepsTheWardrobeShut()
    {
        Play.Load("Game");
        var dial = GameObject.Find("LockOne").GetComponent<DialLock>();
        var spinner = dial.GetComponentInChildren<DialSpinner>().transform;
        Play.Use(140);
        // One click turns the spinner 36 degrees, a tenth of a circle.
        Assert.Equal(-MathF.Sin(36 * MathF.PI / 180), spinner.forward.x, 3);
        // With Use's own click, that makes ten clicks in all, which wraps the code back to 0.
        for (int i = 0; i < 9; i++) Play.Press("Click");
        Assert.Equal(0, dial.code);
        for (int i = 0; i < 3; i++) Play.Press("Click");
        // Use clicks once itself, so the dials end at 3, 4 and 1.
        Play.Use(180);
        for (int i = 0; i < 3; i++) Play.Press("Click");
        Play.Use(200);
        Assert.DoesNotContain("animation RoomThreeWardrobe", Play.Log);
    }

    [Fact]
    public void Tools_AreNeededAndTheDoorAndGrateActOnce()
    {
        Play.Load("Game");
        foreach (var yaw in new[] { 100, 120, 240, 280 }) Play.Use(yaw);
        Assert.DoesNotContain("sound", Play.Log);
        Assert.DoesNotContain("animation", Play.Log);
        Assert.NotNull(GameObject.Find("Bed"));
        // The tool flags are set directly; the repeated clicks after each Use must not trigger a
        // second effect.
        RoomTwo.Instance.craftedCrowbar = RoomThree.Instance.hasScrewdriver = true;
        Play.Use(120);
        Play.Press("Click");
        Play.Use(280);
        Play.Press("Click");
        Assert.Equal(1, Play.Count("explosion force"));
        Assert.Equal(1, Play.Count("sound unscrew"));
        Assert.Equal(2 * MathF.Sin(280 * MathF.PI / 180) + .26f, GameObject.Find("Grate").transform.position.x, 4);
    }

    [Fact]
    public void EndTrigger_IgnoresOthersAndEscapeLeavesTheEnding()
    {
        Play.Load("Game");
        Play.Player.tag = "Untagged";
        Play.Face(340);
        Play.Hold("Vertical", 1, 60);
        Assert.DoesNotContain("knock", Play.Log);
        // Walking out first lets the retagged player enter the trigger afresh.
        Play.Hold("Vertical", -1, 60);
        Play.Player.tag = "Player";
        Play.Hold("Vertical", 1, 60);
        Play.Seconds(12);
        Assert.True(Play.Player.GetComponent<FirstPersonController>().endGame);
        Play.Press("Escape");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void Popup_ShowsAgainAfterTheGameIsReloaded()
    {
        Play.Load("Game");
        Play.Use(0);
        Play.Press("Escape");
        // Load clears the rooms' static flags, so the popup is not suppressed on reload.
        Play.Load("Game");
        Play.Use(0);
        Assert.Equal("This is real. But what is real?", Play.Popup);
    }
}
