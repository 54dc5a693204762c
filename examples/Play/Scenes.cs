// The host's part that scene files would hold: the scenes "Menu", "Game" and "Ending" and the popup
// prefab, built in code from the classes of src/ and registered with the engine's stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    const int PlayerLayer = 8;

    public static void Register()
    {
        // Three modes, with the screen starting at the largest one in full screen.
        Screen.resolutions = new[] { Mode(800, 600), Mode(1280, 720), Mode(1920, 1080) };
        (Screen.width, Screen.height, Screen.fullScreen) = (1920, 1080, true);
        var popup = new GameObject("Popup");
        popup.AddComponent<Canvas>();
        popup.AddComponent<Popup>();
        // The Text child starts inactive, so a search that skips inactive objects doesn't find it
        // until it is switched on.
        Child("Text", popup).AddComponent<Text>().gameObject.SetActive(false);
        // Resources.Add takes the prefab out of the scene roots, so GameObject.Find misses it and
        // a scene load doesn't destroy it; only copies made from it appear in a scene.
        Resources.Add("Prefabs/Popup", popup);
        // Engine.Frame calls these builders after it has cleared the old scene's objects.
        Engine.scenes["Menu"] = BuildMenu;
        Engine.scenes["Game"] = BuildGame;
        Engine.scenes["Ending"] = () => new GameObject("Ending").AddComponent<EndScene>();
    }

    static Resolution Mode(int width, int height) => new() { width = width, height = height };

    static void BuildMenu()
    {
        var menu = new GameObject("Menu");
        menu.AddComponent<Canvas>();
        var options = new GameObject("Options");
        options.AddComponent<Canvas>();
        Child("Resolution", options).AddComponent<Dropdown>();
        Child("WindowedToggle", options).AddComponent<Toggle>();
        options.AddComponent<Options>().mainMenu = menu.transform;
        // Options starts inactive, so GameObject.Find("Options") gives null until the menu shows
        // it.
        options.SetActive(false);
        var m = menu.AddComponent<Menu>();
        m.initialSceneName = "Game";
        m.optionsMenu = options.transform;
    }

    /// <summary>The player stands at the origin; each interactable hangs at eye height 2 units away at its own yaw (README.md).</summary>
    static void BuildGame()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        var player = new GameObject("Player") { tag = "Player", layer = PlayerLayer };
        // Y = 0.875 is half the 1.75 height, so the foot rests on the floor at y = 0 that
        // CharacterController.Move keeps.
        player.transform.position = new Vector3(0, .875f, 0);
        player.AddComponent<CharacterController>().height = 1.75f;
        var camera = Child("Camera", player);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        var fpc = player.AddComponent<FirstPersonController>();
        fpc.interactText = Child("Prompt", new GameObject("HUD")).AddComponent<Text>();
        // Every layer but PlayerLayer, so raycasts skip the player's own CharacterController.
        fpc.playerMask = ~(1 << PlayerLayer);
        fpc.holdPoint = Child("HoldPoint", player).transform;
        fpc.holdPoint.gameObject.AddComponent<SpringJoint>();
        fpc.roomThreeHands = Child("RoomThreeHands", player).transform;
        fpc.roomThreeHands.gameObject.SetActive(false);
        new GameObject("Light").AddComponent<Light>().gameObject.AddComponent<LightFlicker>();
        new GameObject("Mirror").AddComponent<MirrorReflection>().enabled = false;

        // Yaws step by 20 degrees from 0 to 320; Place puts each object 2 units out, so yaw 0
        // lands at (0, 1.575, 2) and yaw 90 at (2, 1.575, 0).
        Place<Note>(0);
        Place<Lockpick>(20).pickupSound = Clip("pickup");
        Place<RoomOneWardrobe>(40).gameObject.AddComponent<Animator>();
        Place<Wardrobe>(60).gameObject.AddComponent<Animator>();
        Place<Hammer>(80);
        var bed = Place<Bed>(100);
        bed.bedRb = Body(new GameObject("BedBody"));
        bed.source = bed.bedRb.gameObject.AddComponent<AudioSource>();
        bed.source.clip = Clip("craft");
        var door = Place<RoomTwoDoor>(120).gameObject;
        Body(door);
        door.AddComponent<AudioSource>().clip = Clip("door");
        // Each dial gets its own code: 3, 1 and 4.
        foreach (var (name, yaw, code) in new[] { ("LockOne", 140, 3), ("LockTwo", 160, 1), ("LockThree", 180, 4) })
        {
            var dial = Place<DialLock>(yaw, name);
            dial.correctCode = code;
            Child("Spinner", dial.gameObject).AddComponent<DialSpinner>();
        }
        Place<RoomThreeWardrobe>(200).gameObject.AddComponent<Animator>();
        Place<RoomThreeKey>(220).pickupSound = Clip("pickup");
        Place<Room3Draw>(240).gameObject.AddComponent<Animator>();
        Place<Screwdriver>(260);
        var grate = Place<Grate>(280);
        grate.pickupSound = Clip("unscrew");
        Body(grate.gameObject);
        Place<Sink>(300);
        Place<Pickupable>(320, "Crate").gameObject.AddComponent<Rigidbody>();

        // The trigger sits 3.5 units out at yaw 340 and the last door 6 units out at height 1: (6
        // sin 340°, 1, 6 cos 340°) = (-2.05, 1.00, 5.64), where the knock sounds in the tests.
        var end = Put("EndTrigger", 340, 3.5f, .5f);
        end.AddComponent<SphereCollider>().isTrigger = true;
        var trigger = end.AddComponent<EndGameTrigger>();
        trigger.triggerSound = Clip("knock");
        trigger.lastDoor = Put("LastDoor", 340, 6, 1);
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Put(string name, float yaw, float distance, float height)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(distance * MathF.Sin(yaw * MathF.PI / 180), height, distance * MathF.Cos(yaw * MathF.PI / 180));
        return g;
    }

    static T Place<T>(float yaw, string name = null) where T : InteractableObject, new()
    {
        var g = Put(name ?? typeof(T).Name, yaw, 2, 1.575f);
        // A half-unit box is what the raycasts hit.
        g.AddComponent<BoxCollider>().size = new Vector3(.5f, .5f, .5f);
        return g.AddComponent<T>();
    }

    static Rigidbody Body(GameObject g)
    {
        var body = g.AddComponent<Rigidbody>();
        // Bodies start kinematic; the tests check that using the object clears isKinematic.
        body.isKinematic = true;
        return body;
    }

    /// <summary>
    /// A clip is only a name, which the printed sound lines show.
    /// </summary>
    static AudioClip Clip(string name) => new() { name = name };
}
