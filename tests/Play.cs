using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game from its first scene, as on a first run, and keeps what it writes.
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        File.Delete("PlayerPrefs.txt");
        Engine.Boot();
    }

    public void Dispose() { Console.SetOut(console); }

    protected string Output { get { return output.ToString(); } }

    protected static void Run(float seconds) { Engine.Run(seconds); }

    protected static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    protected static GameObject[] Invaders { get { return GameObject.FindGameObjectsWithTag("Alien"); } }

    protected static GameObject[] Named(string name) { return Engine.Live().Where(o => o.name == name).ToArray(); }

    protected static GameSceneBro NewGame()
    {
        Run(3.1f);
        Find<MenuBro>().StartNewGame();
        Run(0.1f);
        return Find<GameSceneBro>();
    }

    // Puts an invader where the object is; the next step's physics sees it.
    protected static void Move(GameObject invader, GameObject onto)
    {
        invader.transform.position = onto.transform.position;
        Run(0.02f);
    }

    // Holds invaders in the ship's line of fire, a step at a time, until the condition holds; the
    // formation doesn't step down meanwhile.
    protected static void HoldInLineOfFire(GameSceneBro game, Func<GameObject[]> invaders, Func<bool> until)
    {
        for (int i = 0; i < 200 && !until(); i++)
        {
            foreach (GameObject invader in invaders())
                invader.transform.position = game.muzzle.position + new Vector3(0, 6, 0);
            AlienTrigger.needMoveDown = false;
            Run(0.02f);
        }
    }

    protected static void ShootOne(GameSceneBro game)
    {
        GameObject target = Invaders[0];
        HoldInLineOfFire(game, () => new[] { target }, () => !target);
    }

    // Shoots every invader, stepping the ship aside after each kill so that a red invader's last
    // shot misses it.
    protected static void ShootAll(GameSceneBro game)
    {
        for (int kills = 0; kills < 10 && game.alienNumber > 0; kills++)
        {
            int left = game.alienNumber;
            HoldInLineOfFire(game, () => Invaders, () => game.alienNumber < left);
            Find<ShipController>().MoveRight(true);
            Run(0.2f);
            Find<ShipController>().MoveRight(false);
        }
    }
}
