using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Loads the scene and runs it on typed commands: click NAME, press ACTION X [Y],
    /// wait SECONDS, screen, quit.
    /// </summary>
    public static void Main()
    {
        GameScene.Load();
        EngineLoop.Run(Console.In, GameScene.Watched);
    }
}
