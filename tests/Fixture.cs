using UnityEngine;

/// <summary>A fresh engine with the scene loaded and its first frame run, as the program starts.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        System.IO.File.Delete("PlayerPrefs.txt");
        EngineLoop.Reset();
        GameScene.Load();
        EngineLoop.Frame();
    }

    protected static string Screen() => EngineLoop.Screen(GameScene.Watched);
}
