using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class ShipTests : SceneTest
{
    [Fact]
    public void ShipMovesWithinItsBoundsAndCanComeBack()
    {
        // The four names pick the offensive, defensive, agility and support tiers, in that order.
        PlayerShip ship = StartQuietRun("Blaster", "Hull", "Thrusters", "Single");
        InputAction.Press("Move", new Vector2(-1, 1));
        EngineLoop.Wait(4);
        // Four seconds pushing up-left ends near x -95 and z 51.5, so the ship is held at its
        // bounds.
        Assert.InRange(ship.transform.localPosition.x, -96f, -94f);
        Assert.InRange(ship.transform.localPosition.z, 50.5f, 52.5f);
        InputAction.Press("Move", new Vector2(1, 0));
        EngineLoop.Wait(1);
        // One second to the right must move it well off the edge, so the bound does not trap it.
        Assert.InRange(ship.transform.localPosition.x, -50f, -40f);
    }

    [Fact]
    public void ShootFiresTheOffensiveWeaponFromTheSupportTiersSpawnsAfterItsCooldown()
    {
        PlayerShip ship = StartQuietRun("Plasma", "Hull", "Thrusters", "Fan");
        InputAction.Press("Shoot", new Vector2(1, 0));
        EngineLoop.Frame();
        List<string> shots = EngineLoop.FindAll<PlayerProjectile>().Select(shot => shot.name).ToList();
        Assert.Equal(Enumerable.Repeat("PlasmaShot(Clone)", 5), shots);
        // Still five shots at 0.2 s and ten at 0.3 s puts the cooldown between those two times.
        EngineLoop.Wait(0.2f);
        Assert.Equal(5, EngineLoop.FindAll<PlayerProjectile>().Count());
        EngineLoop.Wait(0.1f);
        Assert.Equal(10, EngineLoop.FindAll<PlayerProjectile>().Count());
        // The Fan support also adds three Drone children under the ship.
        Assert.Equal(3, EngineLoop.FindAll<Transform>().Count(child => child.name == "Drone" && child.parent == ship.transform));
    }

    [Fact]
    public void SlowRaisesOnFreezeOnPressAndRelease()
    {
        PlayerShip ship = StartQuietRun("Blaster", "Hull", "Thrusters", "Single");
        List<bool> freezes = new List<bool>();
        ship.OnFreeze.AddListener(freezes.Add);
        InputAction.Press("Slow", new Vector2(1, 0));
        EngineLoop.Wait(0.5f);
        InputAction.Press("Slow", new Vector2(0, 0));
        EngineLoop.Wait(0.5f);
        Assert.Equal(new[] { true, false }, freezes);
    }

    [Fact]
    public void DashGoesAlongTheDominantAxisInvulnerableThenCoolsDownForTenSeconds()
    {
        PlayerShip ship = StartQuietRun("Blaster", "Hull", "Thrusters", "Single");
        InputAction.Press("Teleport", new Vector2(1, 0));
        EngineLoop.Wait(0.5f);
        // Teleport alone leaves x at 0; the dash starts only once Slow is also held.
        Assert.Equal(0f, ship.transform.localPosition.x);

        InputAction.Press("Slow", new Vector2(1, 0));
        EngineLoop.Frame();
        // A 10-damage hit during the dash leaves the ship alive.
        ship.Hit(10);
        EngineLoop.Wait(0.5f);
        Assert.True(ship);
        Assert.Equal(12f, ship.transform.localPosition.x, 0.01f);

        // Here z dominates the input, so the dash moves only along z. Teleport stays held, yet the
        // next 12-unit dash waits for the ten-second cooldown.
        InputAction.Press("Teleport", new Vector2(0.3f, -0.9f));
        EngineLoop.Wait(9);
        Assert.Equal(-30f, ship.transform.localPosition.z, 0.01f);
        EngineLoop.Wait(1.5f);
        Assert.Equal(-42f, ship.transform.localPosition.z, 0.01f);
    }

    [Fact]
    public void DefensiveAndAgilityTiersSetHitPointsAndDashSpeed()
    {
        PlayerShip ship = StartQuietRun("Blaster", "Armor", "Booster", "Single");
        InputAction.Press("Slow", new Vector2(1, 0));
        InputAction.Press("Teleport", new Vector2(-1, 0));
        EngineLoop.Wait(0.5f);
        // Booster dashes 21 units where Thrusters dash 12.
        Assert.Equal(-21f, ship.transform.localPosition.x, 0.01f);

        // Armor gives 8 hit points: a 7-damage hit is survived and one more kills.
        ship.Hit(7);
        EngineLoop.Frame();
        Assert.True(ship);
        ship.Hit(1);
        EngineLoop.Frame();
        Assert.False(ship);
        Assert.Contains("text Title: EndLose", Screen());
    }

    [Fact]
    public void ShieldAbsorbsHitsAndOverflowCostsHitPoints()
    {
        PlayerShip ship = StartQuietRun("Blaster", "Shield", "Thrusters", "Single");
        GameObject shield = EngineLoop.FindAll<Transform>(true).Single(child => child.name == "Shield" && child.parent == ship.transform).gameObject;
        Assert.True(shield.activeSelf);
        ship.Hit(2);
        Assert.True(shield.activeSelf);
        ship.Hit(2);
        Assert.False(shield.activeSelf);
        ship.Hit(1);
        EngineLoop.Frame();
        Assert.True(ship);
        ship.Hit(1);
        EngineLoop.Frame();
        Assert.False(ship);
    }

    [Fact]
    public void ShieldRegeneratesAfterAHit()
    {
        PlayerShip ship = StartQuietRun("Blaster", "Barrier", "Thrusters", "Single");
        ship.Hit(5);
        EngineLoop.Wait(10.1f);
        ship.Hit(6);
        EngineLoop.Frame();
        Assert.True(ship);
        ship.Hit(3);
        EngineLoop.Frame();
        Assert.False(ship);
    }
}
