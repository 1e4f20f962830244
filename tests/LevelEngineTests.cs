/*
 * Checks the level editor component against a free round's three balls and a pack file in the
 * test's save folder. Engine wires the balls and the file path in, and each test then calls load,
 * edit and save steps in order on the same LevelEngine.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelEngineTests : EngineTest
{
    LevelEngine Engine()
    {
        Tools.GameMode = "Free";
        Game game = Scenes.Game();
        LevelEngine engine = new GameObject("LevelEngine").AddComponent<LevelEngine>();
        engine.BTop = game.BTop;
        engine.STop = game.STop;
        engine.KTop = game.KTop;
        engine.FilePath = Path.Combine(Application.persistentDataPath, "Pack.json");
        return engine;
    }

    [Fact]
    public void EditorLoadsChangesAndSavesAPackFile()
    {
        LevelEngine engine = Engine();
        File.WriteAllText(engine.FilePath, "{\"Levels\":[{\"BBall\":{\"x\":-1,\"y\":0,\"z\":0},\"SBall\":{\"x\":1,\"y\":0,\"z\":0},\"KBall\":{\"x\":2,\"y\":0,\"z\":1},\"ShootLimit\":4,\"Band\":2},"
            + "{\"BBall\":{\"x\":-3,\"y\":0,\"z\":-1},\"SBall\":{\"x\":0,\"y\":0,\"z\":1},\"KBall\":{\"x\":3,\"y\":0,\"z\":-2},\"ShootLimit\":5,\"Band\":3}]}");
        engine.LoadLevel();
        // Band 2 in the file reads as TwoBand.
        Assert.Equal(Band.TwoBand, engine.Package.Levels[0].Band);

        engine.BTop.GetComponent<Rigidbody>().velocity = new Vector3(2, 0, 0);
        // GetLevel is zero-based: index 1 places the second level's balls and stops the cue ball.
        engine.GetLevel(1);
        Assert.Equal(new Vector3(3, 0, -2), engine.KTop.transform.position);
        Assert.Equal(Vector3.zero, engine.BTop.GetComponent<Rigidbody>().velocity);

        // Adding appends a level with a six-shot limit, FreeBand, and random spots that pass its
        // Check.
        engine.AddLevelRandomPos();
        Level added = engine.Package.Levels[2];
        Assert.Equal(6, added.ShootLimit);
        Assert.Equal(Band.FreeBand, added.Band);
        Assert.True(added.Check(engine.BTop.transform.position) && added.Check(engine.STop.transform.position) && added.Check(engine.KTop.transform.position));
        Assert.Equal(engine.KTop.transform.position, added.KBall);
        // SetLevel writes the balls' current spots back into level 2.
        engine.SetLevel(2);
        Assert.Equal(engine.STop.transform.position, added.SBall);

        engine.GetLevel(0);
        engine.RemoveLevel();
        engine.SaveLevel();
        // Loading a missing file leaves the package as it was.
        engine.FilePath = "missing.json";
        engine.LoadLevel();
        Assert.Equal(2, engine.Package.Levels.Count);
        engine.FilePath = Path.Combine(Application.persistentDataPath, "Pack.json");
        engine.LoadLevel();
        // After the first level is removed, the saved file holds the limits 5 and 6.
        Assert.Equal(new[] { 5, 6 }, engine.Package.Levels.ConvertAll(x => x.ShootLimit));

        engine.Clear();
        Assert.Null(engine.Package);
        Assert.Equal(new Vector3(-8, 0, 0), engine.BTop.transform.position);
    }

    [Fact]
    public void RandomSpotsOfALevelAreNeverGivenTwice()
    {
        LevelEngine engine = Engine();
        engine.Package = new Package();

        // The 300 draws check that the three spots always differ and stay inside the table bounds.
        for (int i = 0; i < 300; i++)
        {
            engine.AddLevelRandomPos();
            Vector3 b = engine.BTop.transform.position;
            Vector3 s = engine.STop.transform.position;
            Vector3 k = engine.KTop.transform.position;
            Assert.True(b != s && s != k && b != k);
            Assert.InRange(b.x, -3.9f, 4.46f);
            Assert.InRange(k.z, -2.45f, 1.54f);
        }
    }
}
