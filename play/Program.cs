// The start: loads the first scene, then takes commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Printed for any line that no case takes: an unknown word, an empty line, or a known command
    /// whose object is not in the scene at the moment.
    /// </summary>
    const string Commands = "commands: wait SECONDS | start | more | rate | left | right | release | yes | no | ad";

    static void Main()
    {
        // Boot loads the Splash scene; game time moves only on a wait line, so every other command
        // acts on the scene as it stood after the last wait.
        Engine.Boot();
        string line;
        // The loop ends when standard input ends and ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The objects are looked up again for each line because a scene load during a wait
            // ends the old ones; each when guard below tests its object by the bool conversion, so
            // a missing object sends the line to default.
            GameSceneBro game = Find<GameSceneBro>();
            ShipController ship = Find<ShipController>();
            MoreGamesLink links = Find<MoreGamesLink>();
            switch (words.FirstOrDefault())
            {
                // Needs exactly one number, read with the invariant culture, so "wait 1,5" or a
                // bare "wait" prints the help; Run rounds to whole 0.02 s steps, so 0.5 gives 25
                // steps.
                case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    Engine.Run(seconds);
                    // Found again rather than reusing game, since the wait may have loaded another
                    // scene.
                    Console.WriteLine(Screen(Find<GameSceneBro>()));
                    break;
                case "start" when Find<MenuBro>(): Find<MenuBro>().StartNewGame(); break;
                case "more" when links: links.MoreGames(); break;
                case "rate" when links: links.RateThisGame(); break;
                case "left" when ship: ship.MoveLeft(true); break;
                case "right" when ship: ship.MoveRight(true); break;
                // Both directions are cleared, so a single release ends a press of either key.
                case "release" when ship:
                    ship.MoveLeft(false);
                    ship.MoveRight(false);
                    break;
                case "yes" when game: game.ChooseYES(); break;
                case "no" when game: game.ChooseNO(); break;
                case "ad" when game: game.ShowAd(); break;
                default: Console.WriteLine(Commands); break;
            }
        }
    }

    /// <summary>
    /// Gives null when no live object of the type exists.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    // One line of what the screen shows.
    static string Screen(GameSceneBro game)
    {
        // For example "[3.00 s] scene Game", with the time from Time.time to two decimals.
        string line = string.Format(CultureInfo.InvariantCulture, "[{0:0.00} s] scene {1}", Time.time, Engine.scene);
        // On the splash and menu scenes there is no GameSceneBro, so only time and scene are
        // shown.
        if (!game)
            return line;
        // Counts active life icons, from 0 to 3.
        int lives = new[] { game.Life1, game.Life2, game.Life3 }.Count(icon => icon.activeSelf);
        // Names the active panels in a fixed order: greeting, final score, continue.
        string panels = string.Join(", ", new[] { ("greeting", game.greetPanel), ("final score", game.finalScorePanel), ("continue", game.gameOverPanel) }
            .Where(p => p.Item2.activeSelf).Select(p => p.Item1));
        string ship = game.shipModel ? string.Format(CultureInfo.InvariantCulture, "ship at ({0:0.0}, {1:0.0})",
            game.shipModel.transform.position.x, game.shipModel.transform.position.y) : "no ship";
        // The invader count is every object tagged Alien at this moment.
        return line + " | life icons " + lives + " | panels: " + (panels == "" ? "none" : panels)
            + " | invaders " + GameObject.FindGameObjectsWithTag("Alien").Length + " | " + ship;
    }
}
