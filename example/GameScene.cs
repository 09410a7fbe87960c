// The host's part: builds what the Unity scene would hold, with blank placeholders for art, pairs
// each character with a device of its own as PlayerInput would, and runs the first frame.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Seconds per simulated frame; Wait turns a duration into a whole number of frames, so Wait(1)
    /// runs 50 of them.
    /// </summary>
    public const float FrameTime = 0.02f;
    public readonly InputDevice keyboard, gamepad;
    public readonly CharacterMove penguin, bear;
    public readonly PenguinConstruct construct;
    public readonly PolarBearPickup pickup;
    public readonly GameObject pauseMenu, waitMenu, playerOneText;
    public readonly Rigidbody2D player;
    public readonly ShootingStarSpawn stars;
    public readonly TMP_Text costText;
    readonly GameObject scene, prefabs;

    public GameScene()
    {
        // Empties the engine's global object, timer and input lists, so a second GameScene starts
        // from nothing; it must run before the devices below are made, because it also clears the
        // device list they join.
        Engine.Reset();
        keyboard = new InputDevice("Keyboard");
        gamepad = new InputDevice("Gamepad");
        scene = new GameObject("Scene");
        // The scene root stays inactive while components are added and wired, so no Awake or
        // OnEnable runs on half-set fields; the constructor activates it once everything is in
        // place.
        scene.SetActive(false);
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        GameObject planet = Make("Planet", scene);
        planet.tag = "PlanetCenter";
        RotationCenter center = planet.AddComponent<RotationCenter>();
        center.radius = 5;
        GameObject camera = Make("Main Camera", scene, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 8;

        GameObject managers = Make("Managers", scene);
        managers.AddComponent<Baubehoerde>();
        PlanetOreManager ores = managers.AddComponent<PlanetOreManager>();
        ores.redOre = Ore("RedOre");
        ores.greenOre = Ore("GreenOre");
        InvManager inv = managers.AddComponent<InvManager>();
        inv.redOre = 5;
        inv.greenOre = 5;
        costText = Make("CostText", scene).AddComponent<TMP_Text>();
        managers.AddComponent<CostDisplayPenguin>().text = costText;

        penguin = Character("Penguin", center);
        construct = penguin.gameObject.AddComponent<PenguinConstruct>();
        construct.slider = Make("Slider", penguin.gameObject).AddComponent<Slider>();
        // Each entry is red cost, green cost and construction time; with the starting stock of 5
        // red and 5 green an Igloo can be paid five times but a Tower only once, as it needs 3
        // green.
        construct.b = new List<PenguinConstruct.BuildingType>
        {
            Building("Igloo", 1, 0, 1f),
            Building("Drill", 2, 1, 2f),
            Building("Tower", 0, 3, 1.5f)
        };

        bear = Character("PolarBear", center);
        pickup = bear.gameObject.AddComponent<PolarBearPickup>();
        pickup.slider = Make("Slider", bear.gameObject).AddComponent<Slider>();
        // The pickup spot sits 7 units up in the bear's own frame, 2 above its sprite at radius 5,
        // so it turns round the planet with the bear.
        pickup.pickupSpot = Make("PickupSpot", bear.gameObject, 0, 7).transform;
        bear.transform.GetChild(0).gameObject.AddComponent<Animator>();

        GameObject spawner = Make("MeteorSpawner", scene);
        Meteorite meteorite = spawner.AddComponent<Meteorite>();
        meteorite.meteoriteSpawn = Make("Spawn", spawner, 0, 12);
        meteorite.rotSpeed = 30;
        meteorite.meteorSpeed = 0.5f;
        meteorite.meteorite = Make("Meteor", prefabs);
        meteorite.meteorite.AddComponent<Rigidbody2D>();
        meteorite.meteorite.AddComponent<MeteoriteGravity>();

        stars = Make("StarSpawner", scene).AddComponent<ShootingStarSpawn>();
        stars.shootingstar = Make("Star", prefabs);
        stars.shootingstar.AddComponent<SpriteRenderer>();

        pauseMenu = Make("PauseMenu", scene);
        pauseMenu.SetActive(false);
        managers.AddComponent<PauseGame>().pauseMenu = pauseMenu;
        waitMenu = Make("WaitMenu", scene);
        waitMenu.SetActive(false);
        playerOneText = Make("PlayerOneText", scene);
        WaitPlayer wait = managers.AddComponent<WaitPlayer>();
        wait._waitMenu = waitMenu;
        wait.playerOneText = playerOneText;

        GameObject playerObject = Make("Player", scene);
        player = playerObject.AddComponent<Rigidbody2D>();
        // Player's speed is a private field, so it is set to 3 by reflection; if no instance field
        // of that name exists, GetField gives null and SetValue throws.
        typeof(Player).GetField("_speed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(playerObject.AddComponent<Player>(), 3f);

        // The penguin's asset hears only the keyboard and the bear's only the gamepad, so keys
        // never move the bear and the stick never moves the penguin.
        PlayerActions penguinActions = Pair(penguin, keyboard);
        penguinActions.Player_Map.SwitchBuilding.performed += construct.SwitchBuildingType;
        Pair(bear, gamepad);

        // Activating the root runs Awake then OnEnable on each behaviour beneath it, which is when
        // the managers set their instance fields; the first Frame then calls Start and one Update.
        scene.SetActive(true);
        Engine.Frame(FrameTime);
    }

    public void Wait(float seconds)
    {
        // Wait(0.1) runs 5 frames; a duration under half a frame, such as 0.009 s, runs none.
        for (int i = 0; i < System.MathF.Round(seconds / FrameTime); i++)
            Engine.Frame(FrameTime);
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A blank sprite as the first child, lifted onto the surface by Placeable.Setup.
    GameObject Placed(string name)
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<Placeable>();
        Make(name + "Sprite", go).AddComponent<SpriteRenderer>();
        return go;
    }

    GameObject Ore(string name)
    {
        GameObject ore = Placed(name);
        ore.AddComponent<OreShine>();
        ore.transform.GetChild(0).gameObject.AddComponent<Animator>();
        return ore;
    }

    PenguinConstruct.BuildingType Building(string name, int red, int green, float time)
    {
        return new PenguinConstruct.BuildingType { building = Placed(name), redOreCost = red, greenOreCost = green, constructionTime = time };
    }

    CharacterMove Character(string name, RotationCenter center)
    {
        GameObject go = Make(name, scene);
        // The sprite is lifted to the planet radius in the character's local frame while the
        // character stays at the origin, so rotating the character carries the sprite round the
        // surface.
        Make(name + "Sprite", go, 0, center.radius).AddComponent<SpriteRenderer>();
        Make("FailParticle", go).AddComponent<ParticleSystem>();
        CharacterMove cm = go.AddComponent<CharacterMove>();
        cm.center = center;
        return cm;
    }

    static PlayerActions Pair(CharacterMove cm, InputDevice device)
    {
        PlayerActions actions = new PlayerActions();
        // Setting devices is what pairs: Refresh then reads only this device instead of every
        // device.
        actions.asset.devices = new[] { device };
        actions.Player_Map.Movement.performed += cm.OnMovement;
        // Hooking canceled too hands OnMovement the zero vector on release, so the character
        // stops.
        actions.Player_Map.Movement.canceled += cm.OnMovement;
        // Enable puts the actions into the enabled list that InputDevice.Set refreshes; without it
        // input never reaches them.
        actions.asset.Enable();
        return actions;
    }
}
