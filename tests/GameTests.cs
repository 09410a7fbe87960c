/*
 * Tests for a game scene that drive simulated keyboard and gamepad input, advance time, and then
 * check shared singletons such as Baubehoerde.instance, InvManager.instance and
 * WaitPlayer.instance. Each test starts from a new GameScene, sets controls with Set and moves
 * time forward with Wait. Tap presses a control for one frame and releases it, Build uses Tap and
 * then waits, and Type feeds characters through a text validator.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Object = UnityEngine.Object;

// One class, so that the tests, which share the engine's statics, run one after another.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for every test, so each test builds its own scene
    /// from this initializer.
    /// </summary>
    readonly GameScene s = new GameScene();
    static Baubehoerde Bau => Baubehoerde.instance;
    static int Meteors => Object.FindObjectsOfType<MeteoriteGravity>().Length;
    /// <summary>
    /// Tests compare this count before and after an action to see whether a refusal effect played
    /// again.
    /// </summary>
    static int Fails(Component c) => c.GetComponentInChildren<ParticleSystem>().plays;

    /// <summary>
    /// The control is held for exactly one frame and then set back to zero, so a press-triggered
    /// action fires once.
    /// </summary>
    void Tap(InputDevice device, string path, float x, float y = 0)
    {
        device.Set(path, new Vector2(x, y));
        s.Wait(GameScene.FrameTime);
        device.Set(path, Vector2.zero);
    }

    void Build()
    {
        Tap(s.keyboard, "<Keyboard>/s", 1);
        s.Wait(2.5f);
    }

    /// <summary>
    /// Text starts empty with the caret at 0, and both are passed by ref, so the validator can
    /// rewrite the text and move the caret after each character.
    /// </summary>
    static string Type(TMP_InputValidator validator, string input)
    {
        string text = "";
        int pos = 0;
        foreach (char ch in input)
            validator.Validate(ref text, ref pos, ch);
        return text;
    }

    [Fact]
    public void WaveOneLaunchesTwoMeteorsApartThenOres()
    {
        // The first meteor exists by 2.1 s and the second by 2.4 s; each has added two ores by 2.9
        // s.
        s.Wait(2.1f);
        Assert.Equal(1, Meteors);
        s.Wait(0.3f);
        Assert.Equal(2, Meteors);
        Assert.Equal(2, Bau.ores.Count);
        s.Wait(0.5f);
        Assert.Equal(4, Bau.ores.Count);
    }

    [Fact]
    public void MeteorTestLaunchesOneMeteorAtOnce()
    {
        s.keyboard.Set("<Keyboard>/t", new Vector2(1, 0));
        Assert.Equal(1, Meteors);
    }

    [Fact]
    public void MeteorsArePulledTowardThePlanetCenter()
    {
        s.keyboard.Set("<Keyboard>/t", new Vector2(1, 0));
        Transform meteor = Object.FindObjectsOfType<MeteoriteGravity>()[0].transform;
        float start = ((Vector2)meteor.position).sqrMagnitude;
        s.Wait(0.5f);
        // Distance is measured in the XY plane, and the squared distance must drop by more than 1
        // in half a second.
        Assert.True(((Vector2)meteor.position).sqrMagnitude < start - 1);
    }

    [Fact]
    public void OresShineAgainWithinThreeSeconds()
    {
        s.Wait(3.1f);
        Assert.All(Bau.ores.Take(2), o => Assert.InRange(o.GetComponentInChildren<Animator>().triggers, 2, 7));
    }

    [Fact]
    public void MenuPausesAndResumes()
    {
        // A player has joined, so the pause menu is the only thing that controls the time scale
        // here.
        WaitPlayer.instance.WaitForPlayers(1);
        Tap(s.keyboard, "<Keyboard>/escape", 1);
        Assert.True(s.pauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Tap(s.keyboard, "<Keyboard>/escape", 1);
        Assert.False(s.pauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseWhileWaitingForPlayersHidesTheWaitMenuAndKeepsTimeFrozen()
    {
        // With no players, the wait menu hides while paused and comes back after unpausing, and
        // time stays at 0 because nobody has joined yet.
        WaitPlayer.instance.WaitForPlayers(0);
        Tap(s.keyboard, "<Keyboard>/escape", 1);
        Assert.False(s.waitMenu.activeSelf);
        Tap(s.keyboard, "<Keyboard>/escape", 1);
        Assert.True(s.waitMenu.activeSelf);
        Assert.False(s.pauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WaitingForPlayersFreezesTimeUntilOneJoins()
    {
        WaitPlayer.instance.WaitForPlayers(0);
        Assert.True(s.waitMenu.activeSelf);
        Assert.False(s.playerOneText.activeSelf);
        Assert.Equal(0, Time.timeScale);
        WaitPlayer.instance.WaitForPlayers(1);
        Assert.False(s.waitMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PenguinBuildsAheadAfterPaying()
    {
        Tap(s.keyboard, "<Keyboard>/s", 1);
        Assert.True(s.construct.slider.gameObject.activeSelf);
        s.Wait(1.3f);
        Assert.Equal(0.02f, Assert.Single(Bau.buildings).progress, 3);
        Assert.Equal(4, InvManager.instance.redOre);
        Assert.False(s.construct.slider.gameObject.activeSelf);
    }

    [Fact]
    public void RefusedBuildTakesNoOre()
    {
        Tap(s.keyboard, "<Keyboard>/e", 1);
        InvManager.instance.redOre = 1;
        Tap(s.keyboard, "<Keyboard>/s", 1);
        // Red ore is set to 1, which is below the 2-red cost of type 1, so the build is refused,
        // green stays at 5 and the fail effect plays once.
        Assert.Equal((1, 5, 1), (InvManager.instance.redOre, InvManager.instance.greenOre, Fails(s.penguin)));
        InvManager.instance.redOre = 5;
        Build();
        Tap(s.keyboard, "<Keyboard>/s", 1);
        // Building costs 2 red and 1 green (5−2=3, 5−1=4), and a second tap on the same spot is
        // refused without taking any ore.
        Assert.Equal((3, 4, 2), (InvManager.instance.redOre, InvManager.instance.greenOre, Fails(s.penguin)));
        Bau.RemoveBuilding(Bau.buildings[0]);
        // Placing an ore at 0.03, close to the penguin, blocks placement: no building is made, no
        // ore is spent and the fail effect does not play.
        Bau.ores[0].progress = 0.03f;
        Tap(s.keyboard, "<Keyboard>/s", 1);
        Assert.Equal((3, 4, 2), (InvManager.instance.redOre, InvManager.instance.greenOre, Fails(s.penguin)));
        Assert.Empty(Bau.buildings);
    }

    [Fact]
    public void SwitchShowsTheChosenTypesCost()
    {
        Tap(s.keyboard, "<Keyboard>/e", 1);
        Assert.Equal(1, s.construct.activeBuilding);
        Assert.Equal("2 red, 1 green", s.costText.text);
    }

    [Fact]
    public void SwitchWrapsBothWays()
    {
        // A gamepad press does not change the penguin's type. With the keyboard, q wraps 0 back to
        // 2 and e wraps 2 forward to 0.
        Tap(s.gamepad, "<Gamepad>/leftShoulder", 1);
        Assert.Equal(0, s.construct.activeBuilding);
        Tap(s.keyboard, "<Keyboard>/q", 1);
        Assert.Equal(2, s.construct.activeBuilding);
        Tap(s.keyboard, "<Keyboard>/e", 1);
        Assert.Equal(0, s.construct.activeBuilding);
    }

    [Fact]
    public void PolarBearCarriesABuildingElsewhere()
    {
        Build();
        Placeable igloo = Bau.buildings[0];
        // A downward stick tap starts the pickup; after 0.8 s the building has left the list and
        // hangs from the pickup spot.
        Tap(s.gamepad, "<Gamepad>/leftStick", 0, -1);
        s.Wait(0.8f);
        Assert.Same(igloo, s.pickup.carriedBuilding);
        Assert.Empty(Bau.buildings);
        Assert.Same(s.pickup.pickupSpot, s.pickup.carriedRepres.transform.parent);
        s.gamepad.Set("<Gamepad>/leftStick", new Vector2(-1, 0));
        s.Wait(1);
        Tap(s.gamepad, "<Gamepad>/leftStick", 0, -1);
        s.Wait(0.6f);
        Assert.Equal(-0.12f, Assert.Single(Bau.buildings).progress, 3);
        Assert.True(igloo.gameObject.activeSelf);
        Assert.Null(s.pickup.carriedBuilding);
    }

    [Fact]
    public void PickupFailsWithNothingInRangeOrWhenTheBuildingChanges()
    {
        Tap(s.gamepad, "<Gamepad>/leftStick", 0, -1);
        Assert.Equal(1, Fails(s.bear));
        Build();
        Tap(s.gamepad, "<Gamepad>/leftStick", 0, -1);
        // The building is removed during the pickup delay, so the pickup fails, nothing is carried
        // and the bear can move again.
        Bau.RemoveBuilding(Bau.buildings[0]);
        s.Wait(0.8f);
        Assert.Equal(2, Fails(s.bear));
        Assert.Null(s.pickup.carriedBuilding);
        Assert.True(s.bear.canMove);
    }

    [Fact]
    public void CharactersWalkAroundThePlanetEachWithItsOwnDevice()
    {
        s.keyboard.Set("<Keyboard>/d", new Vector2(1, 0));
        s.gamepad.Set("<Gamepad>/leftStick", new Vector2(-1, 0));
        s.Wait(1);
        // One second of input moves each character 0.1 of a turn, in opposite directions.
        Assert.Equal(0.1f, s.penguin.position, 3);
        Assert.Equal((-0.1f, -1), (MathF.Round(s.bear.position, 3), s.bear.dir));
        // A position of 0.1 turn is an angle of 0.2π radians, so on a radius of 5 the child's x is
        // −5·sin(0.2π).
        Assert.Equal(-5 * MathF.Sin(0.2f * MathF.PI), s.penguin.transform.GetChild(0).position.x, 3);
    }

    [Fact]
    public void PlayerMovesSidewaysAtItsSpeed()
    {
        s.keyboard.Set("<Keyboard>/d", new Vector2(1, 0));
        s.keyboard.Set("<Keyboard>/w", new Vector2(1, 0));
        s.Wait(1);
        // Vertical input leaves the y velocity at 0, and sideways speed is 3 units per second.
        Assert.Equal((3f, 0f), (s.player.velocity.x, s.player.velocity.y));
        Assert.Equal(3f, s.player.transform.position.x, 3);
    }

    [Fact]
    public void ShootingStarsComeAtRandomAndGoAfterFiveSeconds()
    {
        // Exactly one star clone must exist at the start.
        GameObject star = Object.FindObjectsOfType<GameObject>().Single(o => o.name == "Star(Clone)");
        Assert.InRange(star.transform.localScale.x, 1, 10);
        Vector3 first = s.stars.pastPos;
        s.Wait(5.05f);
        // A destroyed Unity object converts to false, which shows the star is gone after five
        // seconds.
        Assert.False(star);
        s.Wait(10);
        Assert.NotEqual(first, s.stars.pastPos);
    }

    [Fact]
    public void DigitValidatorTakesDigitsOnly()
    {
        Assert.Equal("123", Type(new TMP_DigitValidator(), "1a2-3"));
    }

    [Fact]
    public void PhoneValidatorFormatsAndKeepsAFullNumber()
    {
        Assert.Equal("(123) 456-7890", Type(new TMP_PhoneNumberValidator(), "1234567890"));
        // Letters are ignored, and digits after the tenth are dropped once the number is full.
        Assert.Equal("(123) 456-7890", Type(new TMP_PhoneNumberValidator(), "12x34567890123"));
    }

    [Fact]
    public void PlacementRangeWrapsAroundAFullTurn()
    {
        Placeable hut = new GameObject("Hut").AddComponent<Placeable>();
        hut.progress = 0.99f;
        Bau.AddBuilding(hut);
        // The hut sits at 0.99. Position 0.01 is only 0.02 away across the wrap, so placement
        // there is refused, and −0.03 (0.04 away) still finds the hut. Position 0.1 is 0.11 away,
        // so it finds nothing and placement is allowed.
        Assert.False(Bau.AllowPlacement(0.01f));
        Assert.Same(hut, Bau.FindPlaceableInRange(-0.03f));
        Assert.Null(Bau.FindPlaceableInRange(0.1f));
        Assert.True(Bau.AllowPlacement(0.1f));
    }
}
