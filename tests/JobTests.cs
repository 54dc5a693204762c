// One test for each job of the game, run from its start through the scenes of examples/Play.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    [Fact]
    public void Menu_StartsShowsOptionsAndExits()
    {
        // The engine's state is static and shared between tests, so each test loads its own scene
        // first.
        Play.Load("Menu");
        var menu = GameObject.Find("Menu").GetComponent<Menu>();
        menu.ShowOptions();
        Play.Frames(1);
        Assert.NotNull(GameObject.Find("Options"));
        // Showing the options turns off the menu's canvas, and the Menu component stays usable for
        // the calls below.
        Assert.False(menu.GetComponent<Canvas>().enabled);
        menu.ExitGame();
        // ExitGame only raises Engine.quit; nothing stops frames, so the test goes on.
        Assert.True(Engine.quit);
        menu.StartGame();
        // The scene change waits for the end of a frame.
        Play.Frames(1);
        Assert.Equal("Game", Engine.scene);
    }

    [Fact]
    public void Options_ListsWideModesAppliesAndGoesBack()
    {
        Play.Load("Menu");
        GameObject.Find("Menu").GetComponent<Menu>().ShowOptions();
        Play.Frames(1);
        var options = GameObject.Find("Options").GetComponent<Options>();
        var dropdown = options.GetComponentInChildren<Dropdown>();
        var windowed = GameObject.Find("WindowedToggle").GetComponent<Toggle>();
        // Of the three modes set up in Scenes, 800x600 is left out; value 1 marks 1920x1080, the
        // starting size, and the toggle starts off because the screen starts full screen.
        Assert.Equal(new[] { "1280x720", "1920x1080" }, dropdown.options.Select(o => o.text));
        Assert.Equal(1, dropdown.value);
        Assert.False(windowed.isOn);
        dropdown.value = 0;
        windowed.isOn = true;
        options.applyNewSettings();
        // SetResolution applies at once here, so the new mode reads back right after Apply.
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        options.closeOptions();
        // Closing deactivates Options, so Find no longer sees it, and turns the menu canvas back
        // on.
        Assert.Null(GameObject.Find("Options"));
        Assert.True(GameObject.Find("Menu").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void GameScene_LocksAndHidesTheCursor()
    {
        // The cursor is set by hand first, since an earlier test may already have locked it.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Play.Load("Game");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void Player_WalksLooksJumpsAndCrouches()
    {
        Play.Load("Game");
        var player = Play.Player.transform;
        var controller = Play.Player.GetComponent<CharacterController>();
        Play.Hold("Vertical", 1, 60);
        Play.Hold("Horizontal", -1, 30);
        // The last argument is the number of decimal places compared.
        Assert.Equal(3, player.position.z, 1);
        Assert.Equal(-1.5, player.position.x, 1);
        Play.Hold("Mouse Y", -2, 2);
        // Looking down 10 degrees makes forward.y = -sin 10°, about -0.174.
        Assert.Equal(-MathF.Sin(10 * MathF.PI / 180), Camera.main.transform.forward.y, 3);
        Play.Press("Jump");
        Play.Frames(10);
        // Ten frames after the jump the player is well above the standing height of 0.875.
        Assert.True(player.position.y > 1.2f);
        Play.Seconds(1);
        // 0.875 is back on the floor: half the 1.75 height.
        Assert.Equal(.875, player.position.y, 2);
        Play.Press("Crouch");
        Play.Seconds(1);
        // Crouching shrinks the controller to 0.75 high; a second press restores 1.75.
        Assert.Equal(.75, controller.height, 2);
        Play.Press("Crouch");
        Play.Seconds(1);
        Assert.Equal(1.75, controller.height, 2);
    }

    [Fact]
    public void Aim_ShowsThePromptWithinThreeUnitsAndAClickUsesIt()
    {
        Play.Load("Game");
        // At load the player faces yaw 0, where the Note stands 2 units away.
        Assert.Equal("Read note", Play.Prompt);
        Play.Press("Click");
        Assert.True(RoomOne.Instance.readNote);
        Play.Hold("Vertical", -1, 30);
        Assert.Equal("", Play.Prompt);
    }

    [Fact]
    public void Crate_HangsOnTheHoldPointAndIsDropped()
    {
        Play.Load("Game");
        // Yaw 320 is the Crate's slot in Scenes.
        Play.Face(320);
        Assert.Equal("Grab", Play.Prompt);
        Play.Press("Click");
        var crate = GameObject.Find("Crate");
        var body = crate.GetComponent<Rigidbody>();
        var joint = GameObject.Find("HoldPoint").GetComponent<SpringJoint>();
        Assert.Same(body, joint.connectedBody);
        // While held the body gets drag 3.6 and frozen rotation; dropping resets both.
        Assert.Equal((3.6f, RigidbodyConstraints.FreezeRotation), (body.drag, body.constraints));
        Assert.True(crate.GetComponent<Pickupable>().pickedUp);
        Play.Press("Click");
        Assert.Null(joint.connectedBody);
        Assert.Equal((0f, RigidbodyConstraints.None), (body.drag, body.constraints));
        Assert.False(crate.GetComponent<Pickupable>().pickedUp);
        // The clone goes to the free slot at yaw 340, 2 units out at height 1.575 as Place would
        // put it; grabbing the crate and then the box leaves the crate dropped and the box on the
        // joint.
        var box = GameObject.Instantiate(crate);
        box.transform.position = new Vector3(2 * MathF.Sin(340 * MathF.PI / 180), 1.575f, 2 * MathF.Cos(340 * MathF.PI / 180));
        Play.Use(320);
        Play.Use(340);
        Assert.Same(box.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal((0f, false), (body.drag, crate.GetComponent<Pickupable>().pickedUp));
    }

    [Fact]
    public void Escape_LoadsTheMenu()
    {
        Play.Load("Game");
        Play.Press("Escape");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void RoomOne_NoteLockpickAndWardrobe()
    {
        Play.Load("Game");
        Play.Use(0);
        Assert.Equal("This is real. But what is real?", Play.Popup);
        Play.Seconds(5);
        Assert.Null(Play.Popup);
        Play.Use(40);
        Assert.Equal("Locked...", Play.Prompt);
        // Until the lockpick is held, using the wardrobe opens nothing.
        Assert.Equal(0, Play.Count("animation RoomOneWardrobe Open"));
        Play.Use(20);
        Assert.True(RoomOne.Instance.hasLockpick);
        Assert.Contains("sound pickup", Play.Log);
        Assert.Null(GameObject.Find("Lockpick"));
        Play.Use(40);
        Assert.Equal("Pick lock", Play.Prompt);
        Assert.Equal(1, Play.Count("animation RoomOneWardrobe Open"));
        Assert.False(GameObject.Find("RoomOneWardrobe").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void Wardrobe_OpensAndCloses()
    {
        Play.Load("Game");
        Play.Use(60);
        Assert.Contains("animation Wardrobe Open", Play.Log);
        Play.Frames(1);
        Assert.Equal("Close Door", Play.Prompt);
        Play.Press("Click");
        Assert.Contains("animation Wardrobe Close", Play.Log);
    }

    [Fact]
    public void RoomTwo_HammerBedCrowbarAndDoor()
    {
        Play.Load("Game");
        Play.Use(80);
        Assert.True(RoomTwo.Instance.hasHammer);
        Assert.Null(GameObject.Find("Hammer"));
        Play.Face(100);
        Assert.Equal("Craft Crowbar", Play.Prompt);
        Play.Press("Click");
        Assert.True(RoomTwo.Instance.craftedCrowbar);
        Assert.False(GameObject.Find("BedBody").GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("sound craft", Play.Log);
        Assert.Null(GameObject.Find("Bed"));
        Play.Face(120);
        Assert.Equal("Pry open using crowbar", Play.Prompt);
        Play.Press("Click");
        Assert.Contains("sound door", Play.Log);
        Assert.Contains("explosion force 150", Play.Log);
        Assert.False(GameObject.Find("RoomTwoDoor").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("The crowbar breaks", Play.Popup);
        Play.Seconds(2);
        Assert.Null(Play.Popup);
    }

    [Fact]
    public void RoomThree_DialsWardrobeKeyDrawerScrewdriverGrateAndSink()
    {
        Play.Load("Game");
        // The clicks on each dial match the codes 3, 1 and 4 set in Scenes.
        foreach (var (yaw, clicks) in new[] { (140, 3), (160, 1), (180, 4) })
        {
            Play.Face(yaw);
            for (int i = 0; i < clicks; i++) Play.Press("Click");
        }
        Play.Use(200);
        Assert.Contains("animation RoomThreeWardrobe Open", Play.Log);
        Play.Use(240);
        Assert.Equal("Locked", Play.Prompt);
        Play.Use(220);
        Assert.True(RoomThree.Instance.hasKey);
        Play.Use(240);
        Assert.Contains("animation Room3Draw Open", Play.Log);
        Play.Face(260);
        // Facing the screwdriver shows RoomThreeHands, which starts inactive.
        Assert.True(GameObject.Find("RoomThreeHands").activeInHierarchy);
        Play.Press("Click");
        Play.Use(280);
        Assert.True(GameObject.Find("Mirror").GetComponent<MirrorReflection>().enabled);
        var grate = GameObject.Find("Grate");
        // The grate ends 0.26 units along x from its slot at yaw 280.
        Assert.Equal(2 * MathF.Sin(280 * MathF.PI / 180) + .26f, grate.transform.position.x, 4);
        Assert.False(grate.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("sound unscrew", Play.Log);
        Play.Face(300);
        Assert.Equal("Disconnected", Play.Prompt);
    }

    [Fact]
    public void Popup_ShowsTextOrSpriteForItsTime()
    {
        Play.Load("Game");
        PopupManager.Instance.show("Hello", 1);
        Assert.Equal("Hello", Play.Popup);
        Play.Seconds(1);
        Assert.Null(GameObject.Find("Popup"));
        // The cast picks the Sprite overload; with a null sprite the popup still appears but shows
        // no text.
        PopupManager.Instance.show((Sprite)null, 1);
        Assert.NotNull(GameObject.Find("Popup"));
        Assert.Null(Play.Popup);
        Play.Seconds(1);
        Assert.Null(GameObject.Find("Popup"));
    }

    [Fact]
    public void Light_FlickersBetweenMinAndMax()
    {
        Play.Load("Game");
        var light = GameObject.Find("Light").GetComponent<Light>();
        // 120 frames is two seconds of flicker, sampled frame by frame.
        var seen = Enumerable.Range(0, 120).Select(_ => { Play.Frames(1); return light.intensity; }).ToList();
        Assert.All(seen, i => Assert.InRange(i, 1f, 1.5f));
        // The light must change, not just stay in range.
        Assert.True(seen.Max() - seen.Min() > .1f);
    }

    [Fact]
    public void Ending_KnocksTripsAndLoadsTheEndingScene()
    {
        Play.Load("Game");
        Play.Face(340);
        Play.Hold("Vertical", 1, 60);
        // (-2.05, 1.00, 5.64) is the LastDoor, 6 units out at yaw 340.
        Assert.Contains("sound knock at (-2.05, 1.00, 5.64) volume 10", Play.Log);
        Assert.False(GameObject.Find("EndTrigger").GetComponent<SphereCollider>().enabled);
        var controller = Play.Player.GetComponent<FirstPersonController>();
        // endGame turns on between 11.5 and 12 seconds after the walk, and the Ending scene loads
        // between 11.5 and 12 seconds after that.
        Play.Seconds(11.5f);
        Assert.False(controller.endGame);
        Play.Seconds(.5f);
        Assert.True(controller.endGame);
        // The position is compared as its two-decimal ToString text.
        Assert.Equal("(24.91, 1.07, 68.88)", Play.Player.transform.position.ToString());
        Assert.Contains("animation Camera Trip", Play.Log);
        Play.Seconds(11.5f);
        Assert.Equal("Game", Engine.scene);
        Play.Seconds(.5f);
        Assert.Equal("Ending", Engine.scene);
    }

    [Fact]
    public void EndScene_LoadsTheMenuAfter55Seconds()
    {
        Play.Load("Ending");
        // 54.5 s and 55 s bracket the switch to the menu.
        Play.Seconds(54.5f);
        Assert.Equal("Ending", Engine.scene);
        Play.Seconds(.5f);
        Assert.Equal("Menu", Engine.scene);
    }
}
