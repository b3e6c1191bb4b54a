using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuOpensOnMainAndItsButtonsOpenThePanels()
    {
        // The scene opens on the Main panel with no clicks, so each test starts from there.
        Assert.Contains("text Title: Main", Screen());
        foreach (string panel in new[] { "Highscore", "Credits", "Augments", "Settings" })
        {
            Assert.True(EngineLoop.Click(panel));
            Assert.Contains("text Title: " + panel, Screen());
            // Settings has no Back button in this walk: it closes with Save, like the settings
            // test below.
            EngineLoop.Click(panel == "Settings" ? "Save" : "Back");
            Assert.Contains("text Title: Main", Screen());
        }
        EngineLoop.Click("Play");
        Assert.Contains("text Title: Start", Screen());
    }

    [Fact]
    public void ExitQuitsBeforeTheNextCommand()
    {
        // Exit ends the run, so the Credits click that follows never runs and Main is still
        // showing.
        EngineLoop.Run(new StringReader("click Exit\nclick Credits\n"));
        Assert.Contains("text Title: Main", Screen());
    }

    [Fact]
    public void CreditsShowTheGameVersion()
    {
        EngineLoop.Click("Credits");
        Assert.Contains("text Version: " + typeof(GameScene).Assembly.GetName().Version.ToString(3), Screen());
    }

    [Fact]
    public void HighscoreShowsTheSeededEntriesWithTierTints()
    {
        EngineLoop.Click("Highscore");
        string screen = Screen();
        Assert.Contains("text Rank: 1\ntext Time: 62.40\ntext Name: Vega", screen);
        Assert.Contains("text Rank: 3\ntext Time: 120.90\ntext Name: Lyra", screen);
        Assert.Contains("image Entry1 Icon 1: Railgun, colour (1, 0.8, 0.2, 1)", screen);
        Assert.Contains("image Entry3 Icon 2: Hull, colour (1, 1, 1, 1)", screen);
    }

    [Fact]
    public void NewHighscoresTakeTheirPlaceAndDropTheLast()
    {
        EngineLoop.Click("Highscore");
        HighscorePanel panel = EngineLoop.FindAll<HighscorePanel>().Single();
        List<AugmentSO> augments = EngineLoop.FindAll<HighscoreEntry>().First().GetData().Augments;
        string[] Names() => EngineLoop.FindAll<HighscoreEntry>().Select(entry => entry.GetData().Name).ToArray();

        // The list keeps three entries. 130 is slower than Lyra's 120.90, so it is dropped.
        panel.CheckNewEntry(new HighscoreData(130f, "Slow", augments));
        Assert.Equal(new[] { "Vega", "Orion", "Lyra" }, Names());
        // 70 falls between Vega (62.40) and Orion, so Lyra is pushed out.
        panel.CheckNewEntry(new HighscoreData(70f, "Fast", augments));
        Assert.Equal(new[] { "Vega", "Fast", "Orion" }, Names());
        // 62.4 equals Vega's time and goes ahead of it, so on a tie the newer entry ranks first.
        panel.CheckNewEntry(new HighscoreData(62.4f, "Tie", augments));
        Assert.Equal(new[] { "Tie", "Vega", "Fast" }, Names());
        Assert.Contains("text Rank: 2\ntext Time: 62.40\ntext Name: Vega", Screen());
    }

    [Fact]
    public void AugmentsPanelOpensOnTheFirstTextAndShowsEachAugment()
    {
        EngineLoop.Click("Augments");
        string screen = Screen();
        Assert.Contains("text Description: One shot of 1 damage every 0.2 s.", screen);
        Assert.Contains("button Blaster \"Blaster\" (selected)", screen);
        Assert.Contains("button Barrier \"Barrier\"\n", screen);
        Assert.Contains("image Barrier: Barrier", screen);
        EngineLoop.Click("Barrier");
        Assert.Contains("text Description: 3 hit points and a shield of 5 that regenerates fast.", Screen());
    }

    [Fact]
    public void VolumesStepWithinZeroToTenAndSetTheMixer()
    {
        EngineLoop.Click("Settings");
        Assert.Contains("text MasterTitle: MasterVolume\ntext MasterVolume: 7", Screen());
        // Master starts at 7, so eight Up clicks would reach 15 but stop at 10. Six Down clicks
        // take Menu to 1, so it also starts at 7.
        for (int i = 0; i < 8; i++)
        {
            EngineLoop.Click("MasterUp");
            EngineLoop.Click("SFXDown");
        }
        for (int i = 0; i < 6; i++)
        {
            EngineLoop.Click("MenuDown");
        }
        EngineLoop.Frame();
        string screen = Screen();
        Assert.Contains("text MasterVolume: 10\n", screen);
        Assert.Contains("text SFXVolume: 0\n", screen);
        Assert.Contains("text MenuVolume: 1\n", screen);
        // Each step is one decibel below 0 at 10. Master 10 gives 0, Ingame 7 gives -3 and Menu 1
        // gives -9, but a volume of 0 gives -80 rather than -10.
        Assert.Contains("mixer Mixer: IngameMusicVolume -3, MasterVolume 0, MenuMusicVolume -9, SFXVolume -80", screen);
    }

    [Fact]
    public void SavedSettingsAreLoadedAtTheNextStart()
    {
        EngineLoop.Run(new StringReader("click Settings\nclick IngameDown\nclick IngameDown\nclick Save\nquit\n"));
        // Reset and Load stand for a restart, so the saved volume must outlive the cleared scene.
        // The two Down clicks take Ingame from 7 to 5.
        EngineLoop.Reset();
        GameScene.Load();
        EngineLoop.Frame();
        EngineLoop.Click("Settings");
        Assert.Contains("text IngameVolume: 5\n", Screen());
    }

    [Fact]
    public void MenuMusicPlaysFromTheStartAndPlaySFXPlaysAnEffect()
    {
        Assert.Contains("playing MenuTheme on Master/MenuMusic", Screen());
        EngineLoop.FindAll<AudioSystem>().Single().PlaySFX();
        // PlaySFX picks one of two clips, so either name passes.
        Assert.Matches("playing (LaserShot|Explosion) on Master/SFX", Screen());
    }
}
