using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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

    protected static AugmentSO Augment(string name)
    {
        FieldInfo field = typeof(AugmentDescriptionButton).GetField("Augment", BindingFlags.Instance | BindingFlags.NonPublic);
        return EngineLoop.FindAll<AugmentDescriptionButton>(true).Select(button => (AugmentSO)field.GetValue(button)).Single(augment => augment.NameText == name);
    }

    protected static AugmentData Setup(params string[] names) => new AugmentData(names.Select(Augment).ToList());

    /// <summary>Starts a wave with these augments and switches the spawners off, so no enemy comes.</summary>
    protected static PlayerShip StartQuietRun(params string[] names)
    {
        GameManager.Instance.StartGame(Setup(names));
        EngineLoop.FindAll<EnemySpawner>().First().transform.parent.gameObject.SetActive(false);
        return GameManager.Instance.Player;
    }

    protected static List<string> Enemies() => EngineLoop.FindAll<Enemy>().Select(enemy => enemy.name).ToList();
}
