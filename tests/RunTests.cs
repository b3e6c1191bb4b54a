using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class RunTests : SceneTest
{
    private static void Play()
    {
        EngineLoop.Click("Play");
        EngineLoop.Click("Play");
    }

    private static void ShootUntil(string title)
    {
        InputAction.Press("Shoot", new Vector2(1, 0));
        // Waits at most 60 one-second frames for the title, then fails on the assert below.
        for (int i = 0; i < 60 && !Screen().Contains("text Title: " + title); i++)
        {
            EngineLoop.Wait(1);
        }
        // A zero vector releases Shoot, so the next step starts without firing.
        InputAction.Press("Shoot", new Vector2(0, 0));
        Assert.Contains("text Title: " + title, Screen());
    }

    [Fact]
    public void PlayHidesTheMenuMakesTheShipStartsMusicAndScrollsTheWorld()
    {
        Play();
        InputAction.Press("Shoot", new Vector2(1, 0));
        string screen = Screen();
        Assert.DoesNotContain("text Title", screen);
        Assert.Contains("PlayerShip PlayerShip(Clone) at (0, 0, -30)", screen);
        Assert.Matches("playing (BattleTheme|NebulaTheme) on Master/IngameMusic", screen);
        Assert.DoesNotContain("MenuTheme", screen);
        Assert.Equal(new[] { "Blaster", "Hull", "Thrusters", "Single" }, GameManager.Instance.ActiveAugments.Augments.Select(a => a.NameText));
        // The first Scout spawns within 1.2 s, which matches the spawner test below.
        EngineLoop.Wait(1.2f);
        Assert.Contains("Scout(Clone)", Enemies());
        EngineLoop.Wait(9.8f);
        SpacePlane plane = EngineLoop.FindAll<SpacePlane>().Single();
        Assert.Equal(-220f, plane.transform.position.z, 0.1f);
        Assert.Equal(-220f + 819.2f, plane.Divisions[0].transform.position.z, 0.1f);
        Assert.Equal(-220f + 204.8f, plane.Divisions[1].transform.position.z, 0.1f);
    }

    [Fact]
    public void EnemiesShootOnTheirOwnWithGunsThatTurn()
    {
        Play();
        EngineLoop.Wait(6);
        Vector3 ship = GameManager.Instance.Player.transform.position;
        foreach (string name in new[] { "Scout(Clone)", "Gunner(Clone)" })
        {
            Transform gun = EngineLoop.FindAll<Transform>().First(t => t.name == "Gun" && t.parent.name == name);
            Assert.True(Vector3.Distance(gun.forward, (ship - gun.position).normalized) < 0.01f, name);
        }
        Transform spinner = EngineLoop.FindAll<Transform>().First(t => t.name == "Gun" && t.parent.name == "Spinner(Clone)");
        Vector3 before = spinner.forward;
        EngineLoop.Wait(0.5f);
        Assert.True(Vector3.Distance(before, spinner.forward) > 0.5f);
        Assert.NotEmpty(EngineLoop.FindAll<EnemyProjectile>());
    }

    [Fact]
    public void SpawnersKeepTheirDelayIntervalAndMaximum()
    {
        // The listener is added before Play, so the first spawn is counted.
        int scouts = 0;
        EngineLoop.FindAll<EnemySpawner>().Single(spawner => spawner.name == "CenterSpawner").OnSpawn.AddListener(() => scouts++);
        int Scouts() => scouts;
        Play();
        InputAction.Press("Shoot", new Vector2(1, 0));
        EngineLoop.Wait(0.9f);
        Assert.Equal(0, Scouts());
        EngineLoop.Wait(0.3f);
        Assert.Equal(1, Scouts());
        // The first scout comes between 0.9 and 1.2 s and the second between 4.9 and 5.2 s, so
        // about 4 s apart.
        EngineLoop.Wait(3.7f);
        Assert.Equal(1, Scouts());
        EngineLoop.Wait(0.3f);
        Assert.Equal(2, Scouts());
        // At 4 s apart, 25.2 s would allow about seven scouts. The count stays at 4, so the
        // spawner's maximum caps it.
        EngineLoop.Wait(20);
        Assert.Equal(4, Scouts());
    }

    [Fact]
    public void WaypointLinesJoinTheirPathsOnceAndRunBackwards()
    {
        Dictionary<string, List<Vector3>> lines = EngineLoop.FindAll<WaypointLine>().ToDictionary(line => line.name, line => line.Waypoints);
        List<Vector3> joined = lines["JoinedLine"];
        // 41 points with index 20 and 21 unequal means the point where the two paths meet appears
        // once, not twice.
        Assert.Equal(41, joined.Count);
        Assert.Equal(new Vector3(-30, 0, 100), joined[0]);
        Assert.Equal(new Vector3(0, 0, 70), joined[20]);
        Assert.NotEqual(joined[20], joined[21]);
        Assert.Equal(new Vector3(0, 0, -190), joined[40]);
        List<Vector3> backwards = lines["BackwardsLine"];
        // Runs from z 100 down to -190, the end point of the joined line.
        Assert.Equal(21, backwards.Count);
        Assert.Equal(new Vector3(0, 0, 100), backwards[0]);
        Assert.Equal(new Vector3(0, 0, -190), backwards[20]);
    }

    [Fact]
    public void ZonesAndTheForceFieldClearWhatLeavesTheField()
    {
        // These shots are made outside a run. Whichever way they fly (right, forward or left),
        // they must be gone within 3 s.
        List<GameObject> shots = new List<GameObject>();
        foreach (Vector3 direction in new[] { Vector3.right, Vector3.forward, Vector3.left })
        {
            GameObject shot = new GameObject("Shot");
            shot.AddComponent<BoxCollider>();
            shot.AddComponent<EnemyProjectile>().Init(40, 1);
            shot.transform.rotation = Quaternion.LookRotation(direction);
            shots.Add(shot);
        }
        EngineLoop.Wait(3);
        Assert.All(shots, shot => Assert.False(shot));

        Play();
        // Without shooting, the run is lost within 12 s. Enemies that are left over are cleared
        // within a further 53 s.
        EngineLoop.Wait(12);
        Assert.Contains("text Title: EndLose", Screen());
        Assert.NotEmpty(Enemies());
        EngineLoop.Wait(53);
        Assert.Empty(Enemies());
    }

    [Fact]
    public void ALostRunStopsTheSpawnersAndHidesTheBossBar()
    {
        Play();
        EngineLoop.Wait(25);
        Assert.Contains("text Title: EndLose", Screen());
        // A loss within 25 s stops the spawners before the boss comes.
        Assert.DoesNotContain("Boss(Clone)", Enemies());
        Assert.DoesNotContain("BossHPBar", Screen());
        EngineLoop.Click("Back");
        Play();
        InputAction.Press("Shoot", new Vector2(1, 0));
        // With Shoot held, the boss spawns between 19 and 20.5 s.
        EngineLoop.Wait(19);
        Assert.DoesNotContain("Boss(Clone)", Enemies());
        EngineLoop.Wait(1.5f);
        Assert.Contains("Boss(Clone)", Enemies());
        InputAction.Press("Shoot", new Vector2(0, 0));
        // Releasing Shoot lets the run be lost with the boss still alive. The bar must still go
        // away.
        EngineLoop.Wait(60);
        Assert.Contains("text Title: EndLose", Screen());
        Assert.Contains("Boss(Clone)", Enemies());
        Assert.DoesNotContain("BossHPBar", Screen());
    }

    [Fact]
    public void BossSpawnShowsItsBarWhichFollowsItsHitPointsAndItsDeathEndsTheWave()
    {
        Play();
        InputAction.Press("Shoot", new Vector2(1, 0));
        EngineLoop.Wait(20.2f);
        Assert.Contains("image BossHPBar: HPBar, colour (1, 1, 1, 1), fill 1\n", Screen());
        EngineLoop.Wait(5);
        // A fill between 0 and 1 after 5 s of fire shows that the bar tracks damage.
        Assert.Matches("image BossHPBar: HPBar, colour \\(1, 1, 1, 1\\), fill 0\\.\\d+\n", Screen());
        ShootUntil("Transition");
        Assert.DoesNotContain("BossHPBar", Screen());
        Assert.Equal(1, GameManager.Instance.WaveCounter);
    }

    [Fact]
    public void TransitionOffersRewardsThatReplaceTheAugmentOfTheirCategory()
    {
        Play();
        ShootUntil("Transition");
        string screen = Screen();
        Assert.Contains("image InUse Icon 1: Blaster, colour (1, 1, 1, 1)", screen);
        // At turn 0 the first two rewards are tier 1 and tier 2 (see the tier test), so these are
        // the tints of those tiers.
        Assert.Matches("image Rewards Icon 1: \\w+, colour \\(0.3, 1, 0.3, 1\\)", screen);
        Assert.Matches("image Rewards Icon 2: \\w+, colour \\(0.3, 0.6, 1, 1\\)", screen);
        string reward = System.Text.RegularExpressions.Regex.Match(screen, "image Rewards Icon 1: (\\w+)").Groups[1].Value;
        AugmentSO picked = Augment(reward);
        EngineLoop.Click("Reward1");
        // The icon slot is the reward's category plus one.
        Assert.Contains($"image NewSetup Icon {(int)picked.Category + 1}: {reward}, colour (0.3, 1, 0.3, 1)", Screen());
        EngineLoop.Click("Play");
        Assert.Contains(picked, GameManager.Instance.ActiveAugments.Augments);
        // Still four augments, so the reward replaced the one of its category rather than being
        // added.
        Assert.Equal(4, GameManager.Instance.ActiveAugments.Augments.Count);
        Assert.True(GameManager.Instance.Player);
        Assert.DoesNotContain("text Title", Screen());
    }

    [Fact]
    public void RewardsFollowTheTurnAndFallBackWhenATierRunsDry()
    {
        AugmentRewardGenerator generator = EngineLoop.FindAll<AugmentRewardGenerator>(true).Single();
        List<AugmentSO> none = new List<AugmentSO>();
        string Tiers(int turn, List<AugmentSO> owned) => string.Join(",", generator.GenerateRewards(turn, owned).Select(a => (int)a.Tier));

        // Rewards are random, so each pattern is checked over 20 draws.
        for (int i = 0; i < 20; i++)
        {
            Assert.Matches("^1,2,[12]$", Tiers(0, none));
            Assert.Matches("^2,2,[13]$", Tiers(1, none));
            Assert.Matches("^3,2,[23]$", Tiers(2, none));
            // Owning three tier-1 augments turns the third slot into tier 2, while the first slot
            // still finds a tier-1 augment.
            Assert.Equal("1,2,2", Tiers(0, generator.Tier1.Take(3).ToList()));
            Assert.Matches("^2,[13],[13]$", Tiers(1, generator.Tier2.Take(3).ToList()));
            Assert.Equal("3,2,3", Tiers(2, generator.Tier2.Take(3).ToList()));
        }
        // Turn 3 is past the last turn that offers anything, so it gives no rewards.
        Assert.Equal("", Tiers(3, none));
        Assert.Equal(3, generator.GenerateRewards(0, none).Distinct().Count());
        Assert.DoesNotContain(generator.Tier1[0], generator.GenerateRewards(0, generator.Tier1.Take(1).ToList()));
    }

    [Fact]
    public void LosingShowsEndLoseWithTheAugmentsAndMenuMusicThenBackGoesToMain()
    {
        Play();
        // Without shooting, the run is lost within 40 s.
        EngineLoop.Wait(40);
        string screen = Screen();
        Assert.Contains("text Title: EndLose\ntext Message: Game over", screen);
        Assert.Contains("image Augments Icon 4: Single", screen);
        Assert.Contains("playing MenuTheme on Master/MenuMusic", screen);
        Assert.DoesNotContain("on Master/IngameMusic", screen);
        EngineLoop.Click("Back");
        Assert.Contains("text Title: Main", Screen());
    }

    [Fact]
    public void FourWonWavesShowEndWinAndTheNextRunStartsAtWaveOne()
    {
        Play();
        ShootUntil("Transition");
        // Waves 1 to 3 end in Transition and the fourth ends in EndWin. The next run's first win
        // shows that WaveCounter was reset.
        for (int wave = 2; wave <= 3; wave++)
        {
            EngineLoop.Click("Reward1");
            EngineLoop.Click("Play");
            ShootUntil("Transition");
        }
        EngineLoop.Click("Reward1");
        EngineLoop.Click("Play");
        ShootUntil("EndWin");
        string screen = Screen();
        Assert.Contains("text Message: You won!", screen);
        Assert.Contains("image Augments Icon 1", screen);
        Assert.Contains("playing MenuTheme on Master/MenuMusic", screen);
        EngineLoop.Click("Back");
        Play();
        ShootUntil("Transition");
        Assert.Equal(1, GameManager.Instance.WaveCounter);
    }

    [Fact]
    public void SplineWalkersFollowTheirModeAndTheDecoratorSpacesItsItems()
    {
        BezierCurve curve = EngineLoop.FindAll<BezierCurve>().Single(c => c.name == "Orbit");
        Dictionary<SplineWalkerMode, SplineWalker> walkers = new Dictionary<SplineWalkerMode, SplineWalker>();
        foreach (SplineWalkerMode mode in new[] { SplineWalkerMode.Once, SplineWalkerMode.Loop, SplineWalkerMode.PingPong })
        {
            walkers[mode] = new GameObject(mode.ToString()).AddComponent<SplineWalker>();
            walkers[mode].spline = curve;
            walkers[mode].duration = 4;
            walkers[mode].mode = mode;
        }
        // With a duration of 4, Once is at t 0.5 after 2 s. After 5 s, Once stops at 1, Loop wraps
        // 1.25 to 0.25, and PingPong turns 1.25 back to 0.75.
        EngineLoop.Wait(2);
        Assert.True(Vector3.Distance(curve.GetPoint(0.5f), walkers[SplineWalkerMode.Once].transform.position) < 0.01f);
        EngineLoop.Wait(3);
        Assert.True(Vector3.Distance(curve.GetPoint(1f), walkers[SplineWalkerMode.Once].transform.position) < 0.01f);
        Assert.True(Vector3.Distance(curve.GetPoint(0.25f), walkers[SplineWalkerMode.Loop].transform.position) < 0.01f);
        Assert.True(Vector3.Distance(curve.GetPoint(0.75f), walkers[SplineWalkerMode.PingPong].transform.position) < 0.01f);

        List<Vector3> beacons = EngineLoop.FindAll<Transform>().Where(t => t.name == "Beacon(Clone)").Select(t => t.position).ToList();
        Assert.Equal(5, beacons.Count);
        for (int i = 0; i < 5; i++)
        {
            // Five beacons sit at t 0, 0.25, 0.5, 0.75 and 1.
            Assert.True(Vector3.Distance(curve.GetPoint(i * 0.25f), beacons[i]) < 0.01f);
        }
    }
}
