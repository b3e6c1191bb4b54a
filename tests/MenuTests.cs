using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuOpensOnMainAndItsButtonsOpenThePanels()
    {
        Assert.Contains("text Title: Main", Screen());
        foreach (string panel in new[] { "Highscore", "Credits", "Augments", "Settings" })
        {
            Assert.True(EngineLoop.Click(panel));
            Assert.Contains("text Title: " + panel, Screen());
            EngineLoop.Click(panel == "Settings" ? "Save" : "Back");
        }
        EngineLoop.Click("Play");
        Assert.Contains("text Title: Start", Screen());
    }
}
