/*
 * Builds the whole game as one object tree, with Scene holding Menu, Game, Splines and an inactive
 * Prefabs holder, plus the augment, settings and audio assets that menu and game share. Load makes
 * the root first, then MakeAugments, MakeAudio, MakeMenu, MakeGame and MakeSplines fill it in that
 * order. The 4×4 augment table from MakeAugments is the one data set used by the menu buttons, the
 * starting set, the reward generator, the highscore seeds and the player's weapon bay, all indexed
 * by category and tier. The helpers Make, Add, Text and MakeButton create a named child at a local
 * x/z position and attach components. Set then hands each built object to a named member of its
 * owner.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static UnityEngine.SceneManagement.SceneLoader;

/// <summary>
/// Builds in C# what the scene and prefab files hold: the menu and its panels, the augment, audio
/// and settings assets, and the game with its world, prefabs, lanes, spawners and zones. Everything
/// is built under an inactive root, so the scripts get Awake once the root is switched on.
/// </summary>
public static class GameScene
{
    /// <summary>The objects whose position the screen shows.</summary>
    public static readonly Type[] Watched = { typeof(PlayerShip), typeof(Enemy), typeof(SpacePlane), typeof(SplineWalker) };

    /// <summary>
    /// Rows are categories in AugmentCategory order (Offensive, Defensive, Agility, Support) and
    /// columns are tiers Default to Tier3, because MakeAugments reads it as [category, tier];
    /// reordering either enum shifts every name.
    /// </summary>
    private static readonly string[,] AugmentNames =
    {
        { "Blaster", "Laser", "Plasma", "Railgun" },
        { "Hull", "Armor", "Shield", "Barrier" },
        { "Thrusters", "Booster", "Afterburner", "Warp" },
        { "Single", "Twin", "Triple", "Fan" }
    };

    /// <summary>
    /// Same [category, tier] layout as AugmentNames. The Offensive row describes the damage and
    /// cooldown in MakePlayer's weapons table, which is a separate array, so the two agree only if
    /// they are edited together.
    /// </summary>
    private static readonly string[,] AugmentTexts =
    {
        { "One shot of 1 damage every 0.2 s.", "Fast shots of 1 damage every 0.12 s.", "Shots of 2 damage every 0.25 s.", "Fast shots of 3 damage every 0.3 s." },
        { "3 hit points.", "8 hit points.", "3 hit points and a shield of 3 that regenerates slowly.", "3 hit points and a shield of 5 that regenerates fast." },
        { "Dash at speed 200.", "Dash at speed 350.", "Dash at speed 350.", "Dash at speed 350." },
        { "Fires from one point.", "Fires from two points; one drone.", "Fires from three points; two drones.", "Fires from five points in a fan; three drones." }
    };

    /// <summary>
    /// A single TierColor instance that Entry hands to every highscore, transition and end panel
    /// entry.
    /// </summary>
    private static readonly TierColor Colors = new TierColor
    {
        Tier1 = new Color(0.3f, 1f, 0.3f),
        Tier2 = new Color(0.3f, 0.6f, 1f),
        Tier3 = new Color(1f, 0.8f, 0.2f)
    };

    public static void Load()
    {
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        Transform prefabs = Make("Prefabs", scene.transform);
        // Prefabs stays inactive even after the root is switched on, so the templates under it
        // never wake or update; they only serve as originals to copy, as WeaponBase does with its
        // projectile.
        prefabs.gameObject.SetActive(false);

        // The order is needed: the augment table and settings asset come first because later
        // builders take them as arguments, and MakeGame needs the AudioSystem that MakeAudio
        // returns.
        AugmentSO[,] augments = MakeAugments();
        SettingsSO settings = new SettingsSO { name = "Settings" };
        AudioSystem audioSystem = MakeAudio(scene.transform, settings);
        MakeMenu(scene.transform, augments, settings, audioSystem);
        MakeGame(scene.transform, prefabs, augments, audioSystem);
        MakeSplines(scene.transform, prefabs);
        // Every Set call has run by this point, so no Awake or OnEnable sees an unset reference.
        scene.SetActive(true);
    }

    /// <summary>
    /// The y coordinate is always 0, so every object built here lies on the x/z plane.
    /// </summary>
    private static Transform Make(string name, Transform parent, float x = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = new Vector3(x, 0, z);
        return gameObject.transform;
    }

    private static T Add<T>(string name, Transform parent, float x = 0, float z = 0) where T : Component
    {
        return Make(name, parent, x, z).gameObject.AddComponent<T>();
    }

    private static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI label = Add<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The caption goes on a child named Label, not on the button's own object.
    /// </summary>
    private static Button MakeButton(string name, Transform parent, string label)
    {
        Button button = Add<Button>(name, parent);
        Text("Label", button.transform, label);
        return button;
    }

    /// <summary>
    /// Each image gets a new blank Sprite that carries only the given name.
    /// </summary>
    private static Image MakeImage(string name, Transform parent, string sprite)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = new Sprite { name = sprite };
        return image;
    }

    /// <summary>
    /// Height is fixed at 4 and x and z set the footprint, so AddCollider(t, 6, 6) gives a 6 by 4
    /// by 6 box.
    /// </summary>
    private static BoxCollider AddCollider(Transform target, float x, float z)
    {
        BoxCollider collider = target.gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(x, 4, z);
        return collider;
    }

    private static AugmentSO[,] MakeAugments()
    {
        AugmentSO[,] augments = new AugmentSO[4, 4];
        for (int category = 0; category < 4; category++)
        {
            for (int tier = 0; tier < 4; tier++)
            {
                // ID is category * 4 + tier, which gives each of the 16 augments a distinct value:
                // Support at Tier2 is 3 * 4 + 2 = 14. The asset name, NameText and sprite name all
                // take the same string.
                augments[category, tier] = new AugmentSO
                {
                    name = AugmentNames[category, tier],
                    ID = category * 4 + tier,
                    NameText = AugmentNames[category, tier],
                    Representation = new Sprite { name = AugmentNames[category, tier] },
                    Text = AugmentTexts[category, tier],
                    Tier = (AugmentTier)tier,
                    Category = (AugmentCategory)category
                };
            }
        }
        return augments;
    }

    /// <summary>
    /// Takes one augment per category in category order, using tiers[i] for category i. Fewer than
    /// four tiers leaves later categories out, and a fifth tier throws because the table has four
    /// rows. For example, Pick(a, Tier3, Tier2, Tier1, Tier3) gives Railgun, Shield, Booster and
    /// Fan.
    /// </summary>
    private static List<AugmentSO> Pick(AugmentSO[,] augments, params AugmentTier[] tiers)
    {
        List<AugmentSO> picked = new List<AugmentSO>();
        for (int category = 0; category < tiers.Length; category++)
        {
            picked.Add(augments[category, (int)tiers[category]]);
        }
        return picked;
    }

    /// <summary>
    /// All four categories at one tier: Tier(a, Default) gives Blaster, Hull, Thrusters and Single.
    /// </summary>
    private static List<AugmentSO> Tier(AugmentSO[,] augments, AugmentTier tier)
    {
        return Pick(augments, tier, tier, tier, tier);
    }

    private static AudioSystem MakeAudio(Transform scene, SettingsSO settings)
    {
        AudioSystem audioSystem = Add<AudioSystem>("AudioSystem", scene);
        audioSystem.m_settings = settings;
        // The group paths are listed in AudioMixerGroup's order. Each clip's second argument is
        // its length in seconds, and the AudioSource uses that length to end isPlaying: a
        // MenuTheme played at time 0 stops reporting isPlaying at 150.
        audioSystem.m_audio = new AudioSO
        {
            name = "Audio",
            m_audioMixer = new AudioMixer("Mixer", "Master", "Master/MenuMusic", "Master/IngameMusic", "Master/SFX"),
            MenuMusic = new[] { new AudioClip("MenuTheme", 150) },
            IngameMusic = new[] { new AudioClip("BattleTheme", 120), new AudioClip("NebulaTheme", 100) },
            m_sfx = new[] { new AudioClip("LaserShot", 0.3f), new AudioClip("Explosion", 1.2f) }
        };
        return audioSystem;
    }

    /// <summary>
    /// Each panel gets its own Title label as TitleText. The method is generic so callers get the
    /// concrete panel type back for their later Set calls.
    /// </summary>
    private static T Panel<T>(string name, Transform menu) where T : MenuPanelBase
    {
        T panel = Add<T>(name, menu);
        Set(panel, "TitleText", Text("Title", panel.transform));
        return panel;
    }

    /// <summary>
    /// The images argument is how many augment icons the entry shows, named like "Entry1 Icon 1".
    /// Callers pass 4 for a full setup and 3 for the reward row.
    /// </summary>
    private static T Entry<T>(string name, Transform parent, int images) where T : HighscoreEntry
    {
        T entry = Add<T>(name, parent);
        Image[] icons = new Image[images];
        for (int i = 0; i < images; i++)
        {
            icons[i] = Add<Image>(name + " Icon " + (i + 1), entry.transform);
        }
        Set(entry, "UsedAugmentImages", icons);
        Set(entry, "Colors", Colors);
        return entry;
    }

    private static void MakeMenu(Transform scene, AugmentSO[,] augments, SettingsSO settings, AudioSystem audioSystem)
    {
        Transform menu = Make("Menu", scene);
        MenuLogic logic = menu.gameObject.AddComponent<MenuLogic>();
        Set(logic, "Background", MakeImage("Background", menu, "Starfield"));
        // This member receives the image's GameObject, whereas Background receives the Image
        // component itself.
        Set(logic, "TitelLogo", MakeImage("TitelLogo", menu, "Logo").gameObject);

        MainPanel main = Panel<MainPanel>("MainPanel", menu);
        // The Set key is the label plus "Button" (Play gives PlayButton), so renaming a label here
        // also changes which member it is set to.
        foreach (string button in new[] { "Play", "Exit", "Highscore", "Credits", "Augments", "Settings" })
        {
            Set(main, button + "Button", MakeButton(button, main.transform, button));
        }

        StartPanel start = Panel<StartPanel>("StartPanel", menu);
        Set(start, "PlayButton", MakeButton("Play", start.transform, "Play"));
        Set(start, "AudioSystem", audioSystem);
        // The starting set is the four Default-tier augments: Blaster, Hull, Thrusters and Single.
        Set(start, "StartingAugments", new AugmentData(Tier(augments, AugmentTier.Default)));

        HighscorePanel highscore = Panel<HighscorePanel>("HighscorePanel", menu);
        List<HighscoreEntry> entries = new List<HighscoreEntry>();
        // The seeds are listed from the lowest time to the highest and become Entry1 to Entry3 in
        // that order. Each holds the four augments that Pick returns.
        HighscoreData[] seeds =
        {
            new HighscoreData(62.4f, "Vega", Pick(augments, AugmentTier.Tier3, AugmentTier.Tier2, AugmentTier.Tier1, AugmentTier.Tier3)),
            new HighscoreData(88.15f, "Orion", Pick(augments, AugmentTier.Tier2, AugmentTier.Tier1, AugmentTier.Default, AugmentTier.Tier2)),
            new HighscoreData(120.9f, "Lyra", Pick(augments, AugmentTier.Tier1, AugmentTier.Default, AugmentTier.Tier1, AugmentTier.Default))
        };
        for (int i = 0; i < seeds.Length; i++)
        {
            HighscoreEntry entry = Entry<HighscoreEntry>("Entry" + (i + 1), highscore.transform, 4);
            Set(entry, "RankText", Text("Rank", entry.transform));
            Set(entry, "TimeText", Text("Time", entry.transform));
            Set(entry, "NameText", Text("Name", entry.transform));
            Set(entry, "Data", seeds[i]);
            entries.Add(entry);
        }
        Set(highscore, "Entries", entries);
        Set(highscore, "BackButton", MakeButton("Back", highscore.transform, "Back"));

        CreditsPanel credits = Panel<CreditsPanel>("CreditsPanel", menu);
        Set(credits, "VersionNumberText", Text("Version", credits.transform));
        Set(credits, "BackButton", MakeButton("Back", credits.transform, "Back"));

        AugmentPanel augmentPanel = Panel<AugmentPanel>("AugmentPanel", menu);
        // A single Description label is shared by every augment button built below.
        TextMeshProUGUI description = Text("Description", augmentPanel.transform);
        // foreach walks a 4×4 array row by row, so the buttons come in category then tier order
        // (Blaster, Laser, Plasma, Railgun, Hull and so on), and Blaster's is the first Button
        // among the panel's children.
        foreach (AugmentSO augment in augments)
        {
            Button button = Add<Button>(augment.NameText, augmentPanel.transform);
            button.gameObject.AddComponent<Image>();
            Text("Label", button.transform);
            AugmentDescriptionButton describer = button.gameObject.AddComponent<AugmentDescriptionButton>();
            Set(describer, "DescriptionText", description);
            Set(describer, "Augment", augment);
        }
        // This runs before Back is added, so the first selected button is an augment button and
        // not Back.
        Set(augmentPanel, "FirstSelectedButton", augmentPanel.transform.GetComponentInChildren<Button>());
        Set(augmentPanel, "BackButton", MakeButton("Back", augmentPanel.transform, "Back"));

        SettingsPanel settingsPanel = Panel<SettingsPanel>("SettingsPanel", menu);
        // GameSettings sits on the settings panel's own object and receives the same SettingsSO
        // instance that MakeAudio gave the AudioSystem, so both use one settings asset.
        GameSettings gameSettings = settingsPanel.gameObject.AddComponent<GameSettings>();
        gameSettings.Settings = settings;
        Set(gameSettings, "m_defaultVolume", 7);
        Set(settingsPanel, "GameSettings", gameSettings);
        // Member names are built by pattern: Master gives MasterVolumeTitleText, MasterVolumeText,
        // MasterVolumeUp and MasterVolumeDown.
        foreach (string volume in new[] { "Master", "SFX", "Menu", "Ingame" })
        {
            Set(settingsPanel, volume + "VolumeTitleText", Text(volume + "Title", settingsPanel.transform));
            Set(settingsPanel, volume + "VolumeText", Text(volume + "Volume", settingsPanel.transform));
            Set(settingsPanel, volume + "VolumeUp", MakeButton(volume + "Up", settingsPanel.transform, "+"));
            Set(settingsPanel, volume + "VolumeDown", MakeButton(volume + "Down", settingsPanel.transform, "-"));
        }
        Set(settingsPanel, "SaveButton", MakeButton("Save", settingsPanel.transform, "Save"));
        // The first Button under this panel is MasterUp, because it is created before the other
        // volume buttons and Save.
        Set(settingsPanel, "FirstSelectedButton", settingsPanel.transform.GetComponentInChildren<Button>());

        TransitionPanel transition = Panel<TransitionPanel>("TransitionPanel", menu);
        // Each tier list holds four augments, one per category. No Default list is given to the
        // generator here.
        AugmentRewardGenerator generator = transition.gameObject.AddComponent<AugmentRewardGenerator>();
        generator.Tier1 = Tier(augments, AugmentTier.Tier1);
        generator.Tier2 = Tier(augments, AugmentTier.Tier2);
        generator.Tier3 = Tier(augments, AugmentTier.Tier3);
        Set(transition, "RewardGenerator", generator);
        // InUse and NewSetup show four icons, a full setup, while Rewards shows three, one for
        // each reward button below.
        Set(transition, "InUse", Entry<TransitionEntry>("InUse", transition.transform, 4));
        Set(transition, "Rewards", Entry<TransitionEntry>("Rewards", transition.transform, 3));
        Set(transition, "NewSetup", Entry<TransitionEntry>("NewSetup", transition.transform, 4));
        Set(transition, "FirstReward", MakeButton("Reward1", transition.transform, "Take reward 1"));
        Set(transition, "SecondReward", MakeButton("Reward2", transition.transform, "Take reward 2"));
        Set(transition, "ThirdReward", MakeButton("Reward3", transition.transform, "Take reward 3"));
        Set(transition, "PlayButton", MakeButton("Play", transition.transform, "Next wave"));

        EndPanel win = MakeEndPanel("WinPanel", menu, GameEnding.Win, "WinningContent", "You won!");
        EndPanel lose = MakeEndPanel("LosePanel", menu, GameEnding.Lose, "LosingContent", "Game over");

        // The panels are listed in the same order as MenuState's values after None: Main, Start,
        // Highscore, Credits, Augments, Settings, Transition, EndWin, EndLose.
        PanelReferences references = new PanelReferences();
        Set(references, "Panels", new MenuPanelBase[] { main, start, highscore, credits, augmentPanel, settingsPanel, transition, win, lose });
        Set(logic, "PanelReferences", references);
    }

    private static EndPanel MakeEndPanel(string name, Transform menu, GameEnding ending, string contentField, string message)
    {
        // Win and lose panels differ only in the ending, the member that holds the content, and
        // the message.
        EndPanel panel = Panel<EndPanel>(name, menu);
        Set(panel, "Ending", ending);
        TextMeshProUGUI content = Text("Message", panel.transform, message);
        // The message starts hidden, and the panel keeps its GameObject under the member named by
        // contentField.
        content.gameObject.SetActive(false);
        Set(panel, contentField, content.gameObject);
        Set(panel, "Entry", Entry<TransitionEntry>("Augments", panel.transform, 4));
        Set(panel, "BackButton", MakeButton("Back", panel.transform, "Back"));
        return panel;
    }

    private static void MakeGame(Transform scene, Transform prefabs, AugmentSO[,] augments, AudioSystem audioSystem)
    {
        Transform game = Make("Game", scene);
        GameManager manager = game.gameObject.AddComponent<GameManager>();
        Set(manager, "AudioSystem", audioSystem);

        SpaceEnvironment environment = Add<SpaceEnvironment>("Environment", game);
        SpacePlane plane = Add<SpacePlane>("SpacePlane", environment.transform);
        plane.Divisions = new GameObject[4];
        for (int i = 0; i < plane.Divisions.Length; i++)
        {
            // The divisions are spaced 204.8 apart along z, at 0, 204.8, 409.6 and 614.4.
            plane.Divisions[i] = Make("Division" + (i + 1), plane.transform, 0, i * 204.8f).gameObject;
        }
        Set(environment, "SpacePlane", plane);
        Set(environment, "RotationSpeed", 20f);
        Set(manager, "Environment", environment);

        // The same EnemyHPSO instance goes to the bar here and to the boss prefab below, and that
        // shared asset is what links the bar to the boss.
        EnemyHPSO bossHP = new EnemyHPSO { name = "BossHP" };
        BossHPBar bar = Add<BossHPBar>("BossUI", game);
        Set(bar, "BossHP", bossHP);
        Set(bar, "HPBar", MakeImage("BossHPBar", bar.transform, "HPBar"));
        Set(bar, "Root", bar.gameObject);
        // The bar starts hidden. The manager holds this object as BossUI, and the boss spawner's
        // OnSpawn calls manager.ShowBossUI.
        bar.gameObject.SetActive(false);
        Set(manager, "BossUI", bar.gameObject);

        Set(manager, "PlayerPrefab", MakePlayer(prefabs, augments));

        // One projectile prefab serves all four enemies. EnemyProjectile keeps speed and damage at
        // 0 until its Init is called.
        GameObject enemyProjectile = Add<EnemyProjectile>("EnemyProjectile", prefabs).gameObject;
        AddCollider(enemyProjectile.transform, 1, 1);
        // The arguments after the projectile are body width, hit points, shoot cooldown, turn
        // speed and gun angles. Gunner fires from three spawns at -15, 0 and 15 degrees; Scout and
        // Spinner pass one angle and get no extra spawns.
        GameObject scout = MakeEnemy<AnimatedEnemy, Homing>("Scout", prefabs, enemyProjectile, 6, 2, 2.5f, 0, 0);
        GameObject gunner = MakeEnemy<AnimatedEnemy, Aiming>("Gunner", prefabs, enemyProjectile, 6, 2, 7, 0, -15, 0, 15);
        GameObject spinner = MakeEnemy<AnimatedEnemy, Frenzy>("Spinner", prefabs, enemyProjectile, 6, 2, 1, 120, 0);
        // The boss is a BossEnemy with a 14-wide body and 40 hit points, firing from four spawns
        // 90 degrees apart.
        GameObject boss = MakeEnemy<BossEnemy, Frenzy>("Boss", prefabs, enemyProjectile, 14, 40, 1.2f, 90, 0, 90, 180, 270);
        Set(boss.GetComponent<BossEnemy>(), "HP", bossHP);

        Transform lanes = Make("Lanes", game);
        // Each line takes its points in groups of four, one Bezier path per group. CenterLine is
        // one path ending at z -190, which lies inside EnemyZone.
        WaypointLine center = MakeLine("CenterLine", lanes, false, new Vector3(0, 0, 100), new Vector3(0, 0, 25), new Vector3(0, 0, -50), new Vector3(0, 0, -190));
        // Eight points make two paths; the first ends and the second starts at (0, 0, 70), so they
        // join there.
        WaypointLine joined = MakeLine("JoinedLine", lanes, false, new Vector3(-30, 0, 100), new Vector3(-30, 0, 80), new Vector3(-10, 0, 70), new Vector3(0, 0, 70),
            new Vector3(0, 0, 70), new Vector3(10, 0, 70), new Vector3(0, 0, 40), new Vector3(0, 0, -190));
        WaypointLine backwards = MakeLine("BackwardsLine", lanes, true, new Vector3(0, 0, -190), new Vector3(1, 0, -40), new Vector3(-1, 0, 40), new Vector3(0, 0, 100));
        WaypointLine bossLine = MakeLine("BossLine", lanes, false, new Vector3(0, 0, 110), new Vector3(0, 0, 90), new Vector3(0, 0, 60), new Vector3(0, 0, 40));

        Transform spawners = Make("Spawners", game);
        // The boss spawner has a delay of 20, an interval of 1 and a maximum of 1, so it spawns a
        // single boss.
        EnemySpawner bossSpawner = MakeSpawner("BossSpawner", spawners, boss, bossLine, false, 20, 1, 1);
        bossSpawner.OnSpawn.AddListener(manager.ShowBossUI);
        // The arguments are destroyWhenFinished, delay, interval and maximum. CenterSpawner starts
        // after 1, spawns every 4 and stops at 4 scouts, and it is the only spawner with
        // destroyWhenFinished set.
        Set(manager, "Spawners", new[]
        {
            MakeSpawner("CenterSpawner", spawners, scout, center, true, 1, 4, 4),
            MakeSpawner("JoinedSpawner", spawners, gunner, joined, false, 3, 6, 3),
            MakeSpawner("BackwardsSpawner", spawners, spinner, backwards, false, 5, 7, 2),
            bossSpawner
        });

        // An enemy zone destroys any collider that enters it, so it touches no other zone.
        Transform zones = Make("Zones", game);
        // Each zone box is placed at (x, z) with its width along x and its depth along z, so
        // TopZone spans z 85 to 195.
        MakeZone<DeathZone>("TopZone", zones, 0, 140, 400, 110, EnemyType.Player);
        MakeZone<DeathZone>("BottomZone", zones, 0, -120, 400, 100, EnemyType.Player);
        MakeZone<DeathZone>("LeftZone", zones, -150, 15, 100, 370, EnemyType.Player);
        // The right edge is a ForceField rather than a DeathZone. MakeZone accepts it because its
        // constraint is T : DeathZone.
        MakeZone<ForceField>("ForceField", zones, 150, 15, 100, 370, EnemyType.Player);
        // EnemyZone spans z -205 to -175, while BottomZone and LeftZone reach down only to -170,
        // which leaves a 5-unit gap.
        MakeZone<DeathZone>("EnemyZone", zones, 0, -190, 400, 30, EnemyType.Enemy);
    }

    private static GameObject MakePlayer(Transform prefabs, AugmentSO[,] augments)
    {
        PlayerShip ship = Add<PlayerShip>("PlayerShip", prefabs, 0, -30);
        ship.gameObject.AddComponent<Rigidbody>();
        AddCollider(ship.transform, 6, 6);

        // Rows are Offensive tiers Default to Tier3; the columns are projectile speed, damage and
        // cooldown. For example, Plasma in row 2 flies at 100, deals 2 and fires every 0.25.
        float[,] weapons = { { 100, 1, 0.2f }, { 140, 1, 0.12f }, { 100, 2, 0.25f }, { 160, 3, 0.3f } };
        WeaponBase[] weaponBay = new WeaponBase[4];
        for (int tier = 0; tier < 4; tier++)
        {
            // Each weapon gets its own projectile prefab named after the augment, such as
            // LaserShot.
            PlayerProjectile projectile = Add<PlayerProjectile>(augments[0, tier].NameText + "Shot", prefabs);
            Set(projectile, "Speed", weapons[tier, 0]);
            Set(projectile, "Damage", (int)weapons[tier, 1]);
            AddCollider(projectile.transform, 1, 2);
            // There is one weapon child per Offensive augment, and each is tied to its augment so
            // that WeaponBase.IsAugment can find the matching one.
            weaponBay[tier] = Add<WeaponBase>(augments[0, tier].NameText, ship.transform);
            Set(weaponBay[tier], "Augment", augments[0, tier]);
            Set(weaponBay[tier], "Projectile", projectile.gameObject);
            Set(weaponBay[tier], "ShootCD", weapons[tier, 2]);
        }
        Set(ship, "WeaponBay", weaponBay);

        // These are the spawn x offsets for Support tiers Default to Tier3. Each point sits 3
        // ahead on z and is turned 2 degrees per unit of offset, so Fan's outer points at ±5 turn
        // ±10 degrees.
        float[][] spawns = { new[] { 0f }, new[] { -2f, 2f }, new[] { -3f, 0f, 3f }, new[] { -5f, -3f, 0f, 3f, 5f } };
        // Each string is both the Set key and the prefix of the point names, as in DefaultSpawns1.
        string[] tiers = { "DefaultSpawns", "Tier1Spawns", "Tier2Spawns", "Tier3Spawns" };
        for (int tier = 0; tier < 4; tier++)
        {
            Transform[] points = new Transform[spawns[tier].Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Make(tiers[tier] + (i + 1), ship.transform, spawns[tier][i], 3);
                points[i].localRotation = Quaternion.Euler(0, 2 * spawns[tier][i], 0);
            }
            Set(ship, tiers[tier], points);
        }

        Transform shield = Make("Shield", ship.transform);
        shield.gameObject.SetActive(false);
        Set(ship, "ShieldRepresentation", shield.gameObject);
        // Tier t gets t hidden drones at x = 4i - 4 and z -4, so Tier3's three drones sit at x -4,
        // 0 and 4, stored as T3Objects.
        for (int tier = 1; tier < 4; tier++)
        {
            GameObject[] drones = new GameObject[tier];
            for (int i = 0; i < tier; i++)
            {
                drones[i] = Make("Drone", ship.transform, 4 * i - 4, -4).gameObject;
                drones[i].SetActive(false);
            }
            Set(ship, "T" + tier + "Objects", drones);
        }
        return ship.gameObject;
    }

    /// <summary>
    /// An enemy whose collider sits on its Body child and whose Gun child turns; with more than one
    /// angle it fires from a spawn per angle. A Frenzy gun spins at the turn speed.
    /// </summary>
    private static GameObject MakeEnemy<TEnemy, TTurn>(string name, Transform prefabs, GameObject projectile, float size, int hitPoints, float shootCD, float turnSpeed, params float[] angles)
        where TEnemy : AnimatedEnemy where TTurn : MonoBehaviour
    {
        TEnemy enemy = Add<TEnemy>(name, prefabs);
        Transform gun = Make("Gun", enemy.transform);
        TTurn turn = gun.gameObject.AddComponent<TTurn>();
        // Only a Frenzy gun takes the turn speed; for Homing and Aiming the argument is ignored.
        if (turn is Frenzy)
        {
            Set(turn, "RotationSpeed", turnSpeed);
        }
        // The box sits on a Body child; PlayerProjectile finds the Enemy with
        // GetComponentInParent, so hits on Body still reach it.
        AddCollider(Make("Body", enemy.transform), size, 6);
        enemy.IsShootingAutomatic = true;
        Set(enemy, "Speed", 8f);
        Set(enemy, "HitPoints", hitPoints);
        Set(enemy, "ShootCD", shootCD);
        Set(enemy, "Projectile", projectile);
        Set(enemy, "ProjectileSpawn", gun);
        Set(enemy, "ProjectileSpeed", 40f);
        Set(enemy, "ProjectileDamage", 1);
        // With a single angle no extra spawns are made, so that angle's value is not applied and
        // only ProjectileSpawn on Gun is set.
        if (angles.Length > 1)
        {
            Transform[] spawns = new Transform[angles.Length];
            for (int i = 0; i < angles.Length; i++)
            {
                spawns[i] = Make("Spawn" + (i + 1), gun);
                spawns[i].localRotation = Quaternion.Euler(0, angles[i], 0);
            }
            Set(enemy, "MoreSpawns", spawns);
        }
        return enemy.gameObject;
    }

    private static BezierCurve MakeCurve(string name, Transform parent, params Vector3[] points)
    {
        BezierCurve curve = Add<BezierCurve>(name, parent);
        curve.points = points;
        return curve;
    }

    /// <summary>A line of Bezier paths, four points a path, joined in order.</summary>
    private static WaypointLine MakeLine(string name, Transform lanes, bool backwards, params Vector3[] points)
    {
        WaypointLine line = Add<WaypointLine>(name, lanes);
        List<Path> paths = new List<Path>();
        // The loop steps i through 0, 4, 8 and so on. A point count that is not a multiple of four
        // makes the last range run past the array and throw.
        for (int i = 0; i < points.Length; i += 4)
        {
            BezierCurve curve = MakeCurve("Path" + (i / 4 + 1), line.transform, points[i..(i + 4)]);
            Path path = curve.gameObject.AddComponent<Path>();
            // The Path goes on the curve's own object and is given that curve.
            Set(path, "m_actualCurve", curve);
            paths.Add(path);
        }
        Set(line, "m_paths", paths);
        Set(line, "m_isBackwards", backwards);
        return line;
    }

    private static EnemySpawner MakeSpawner(string name, Transform parent, GameObject prefab, WaypointLine line, bool destroyWhenFinished, float delay, float interval, int maximum)
    {
        EnemySpawner spawner = Add<EnemySpawner>(name, parent);
        Set(spawner, "m_spawnPrefab", prefab);
        Set(spawner, "m_waypointLine", line);
        Set(spawner, "m_destroyWhenFinished", destroyWhenFinished);
        Set(spawner, "m_spawnDelay", delay);
        Set(spawner, "m_spawnTime", interval);
        // Every spawner built here has instant spawning turned on.
        Set(spawner, "m_isInstantSpawning", true);
        Set(spawner, "m_maxSpawnAmount", maximum);
        return spawner;
    }

    private static void MakeZone<T>(string name, Transform zones, float x, float z, float width, float depth, EnemyType killTarget) where T : DeathZone
    {
        T zone = Add<T>(name, zones, x, z);
        Set(zone, "KillTarget", killTarget);
        AddCollider(zone.transform, width, depth);
    }

    private static void MakeSplines(Transform scene, Transform prefabs)
    {
        // A single four-point curve from x -60 to 60 is set up. The walker goes back and forth
        // along it (PingPong) over a duration of 4, and the decorator places 5 copies of Beacon,
        // an empty object from the inactive Prefabs holder.
        BezierCurve curve = MakeCurve("Orbit", Make("Splines", scene), new Vector3(-60, 0, 0), new Vector3(-20, 0, 60), new Vector3(20, 0, -60), new Vector3(60, 0, 0));
        SplineWalker walker = Add<SplineWalker>("Walker", curve.transform);
        walker.spline = curve;
        walker.duration = 4;
        walker.lookForward = true;
        walker.mode = SplineWalkerMode.PingPong;
        SplineDecorator decorator = Add<SplineDecorator>("Decorator", curve.transform);
        decorator.spline = curve;
        decorator.steps = 5;
        decorator.items = new[] { Make("Beacon", prefabs) };
    }
}
