/*
 * Runs the game scripts on the host that Scenes provides. It starts Tools, picks Campaign level 1
 * of Istanbul and builds the Game scene. It then aims at the yellow ball, sets the power, shoots,
 * feeds the contacts (yellow, top cushion, red), stops the balls and runs one frame. Afterwards it
 * prints the pop-ups shown, the stars, the save file and, once the Level scene is rebuilt, every
 * level item.
 */
using System;
using System.IO;
using UnityEngine;

// Plays one Campaign round of the shipped pack as a player would, then goes back to the level list.
Application.platform = RuntimePlatform.Android;
Tools tools = Scenes.Begin();
// These are set before Scenes.Game, whose objects get Awake and Start at once when it is built.
tools.GameMode = "Campaign";
tools.OpenPackName = "Istanbul";
tools.LevelId = 1;

Game game = Scenes.Game();
Level level = tools.PackageObj.Levels[0];
Console.WriteLine($"Istanbul level 1: {level.Band}, {level.ShootLimit} shots; cue ball at {game.BTop.transform.position}");

Scenes.Aim(game.STop.transform.position);
Scenes.Power(2.5f);
game.BtnShoot();
Scenes.Frame();
Console.WriteLine($"Shot with power {game.ShootBar.GetComponent<ShootBar>().Power}: cue ball velocity {game.BTop.GetComponent<Rigidbody>().velocity}");

Scenes.Contact(game.BTop, "Sari");
Scenes.Contact(game.BTop, "BandTop");
Scenes.Contact(game.BTop, "Kirmizi");
Scenes.Rest();
Scenes.Frame();

foreach (GameObject popUp in new[] { game.PopUpComplate, game.PopUpReward, game.PopUpFailed })
{
    if (popUp.activeSelf)
    {
        Console.WriteLine($"Pop-up shown: {popUp.name}");
    }
}
Console.WriteLine($"Stars: {game.StarBar.GetComponent<StarBar>().Star}");
Console.WriteLine($"Saved progress: {File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerData.json"))}");

game.BtnMainMenu();
Scenes.Load();
Console.WriteLine($"Level list, star total {GameObject.Find("TopBar").transform.Find("StarBar").Find("Txt").GetComponent<UnityEngine.UI.Text>().text}:");
foreach (GameObject o in GameObject.All)
{
    LvlItem item = o.GetComponent<LvlItem>();
    if (item != null)
    {
        // A Star of -1 is the mark of a level never cleared.
        Console.WriteLine($"  level {item.Id}: {(item.Lock ? "locked" : item.Star == -1 ? "open" : item.Star + " stars")}");
    }
}
