using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with a new save folder and only the "Tools" object, as the menu leaves it.</summary>
public abstract class EngineTest
{
    protected Tools Tools;

    protected EngineTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.platform = RuntimePlatform.Android;
        Tools = Scenes.Begin();
        Tools.OpenPackName = "Istanbul";
    }

    protected Game Campaign(int levelId)
    {
        SceneManager.LoadScene("Game");
        Tools.GameMode = "Campaign";
        Tools.LevelId = levelId;
        return Scenes.Game();
    }

    /// <summary>One shot at the yellow ball; the cue ball meets what contacts names, then all rest.</summary>
    protected static void Shot(Game game, params string[] contacts)
    {
        Scenes.Aim(game.STop.transform.position);
        game.BtnShoot();
        Scenes.Frame();
        foreach (string other in contacts)
        {
            Scenes.Contact(game.BTop, other);
        }
        Scenes.Rest();
        Scenes.Frame();
    }

    protected static void Misses(Game game, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Shot(game);
        }
    }

    protected LevelData Progress(int id)
    {
        return Tools.PlayerData.PackData.Find(x => x.Name == "Istanbul").LevelData[id - 1];
    }

    protected static string TextOf(GameObject o, string path)
    {
        Transform t = o.transform;
        foreach (string n in path.Split('/'))
        {
            t = t.Find(n);
        }
        return t.GetComponent<Text>().text;
    }
}
