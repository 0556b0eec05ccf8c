// Stand-in for the game's scenes (engine scenes are not written): builds in code what each scene
// holds, with the serialized fields filled as the scene would fill them. Art and sound are blank
// placeholders: named materials and clips with nothing in them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    const int BackgroundSlots = 2;
    const float Depth = 8.9f;

    internal static void Build(string name)
    {
        // An unknown name builds nothing and leaves an empty scene. Unity won't load a scene that
        // is not in the build.
        switch (name)
        {
            case "Splash": Splash(); break;
            case "3DMenu": Menu(); break;
            case "Game": Game(); break;
        }
    }

    static void Splash()
    {
        GameObject managerObject = Make("GameManager", 0, 0);
        GameManager manager = managerObject.AddComponent<GameManager>();
        manager._music = managerObject.AddComponent<AudioSource>();
        Set(manager, "MusicClips", new List<AudioClip> { new AudioClip { name = "menu music" }, new AudioClip { name = "game music" } });
        Set(manager, "Levels", Enumerable.Range(1, 8).Select(n => new LevelInfo
        {
            Name = "Level " + n,
            bgMatArray = Enumerable.Range(1, BackgroundSlots).Select(i => new Material { name = "level " + n + " background " + i }).ToArray()
        }).ToList());
        Make("SplashScreen", 0, 0).AddComponent<Load1ScreenLevel>();
    }

    static void Menu()
    {
        GameObject menu = Make("Menu", 0, 0);
        menu.AddComponent<MenuBro>().topScoreText = Make("TopScoreText", 0, 200).AddComponent<Text>();
        MoveUI move = menu.AddComponent<MoveUI>();
        move.startButton = Button("StartButton", 0, 1);
        move.moreGamesButton = Button("MoreGamesButton", -80, 0);
        move.rateButton = Button("RateButton", -160, 0);
        move.quitButton = Button("QuitButton", -240, 0);
        move.firstMoveFrom = -600;
        move.secondMoveFrom = 600;
        move.thirdMoveFrom = -600;
        move.fourthMoveFrom = 600;
        move.firstMoveTO = 120;
        move.secondMoveTO = 40;
        move.thirdMoveTO = -40;
        move.fourthMoveTO = -120;
        menu.AddComponent<MoreGamesLink>();
        Make("Planet", 0, 0).AddComponent<RotatePlanet>();
        Background("Background");
    }

    static void Game()
    {
        GameObject bro = Make("_LocalBro", 0, 0);
        GameSceneBro game = bro.AddComponent<GameSceneBro>();
        bro.AddComponent<GoogleMobileAdsDemoScript>();

        GameObject explosion = Prefab(Vanishing("Explosion"));
        GameObject sparkles = Prefab(Vanishing("Sparkles"));
        GameObject shot = Projectile("InvaderShot");
        game.alien1 = Invader("GrayInvader", 0, 10, explosion, shot, sparkles);
        game.alien2 = Invader("RedInvader", 1, 20, explosion, shot, sparkles);
        game.alien3 = Invader("ArmoredInvader", 2, 30, explosion, shot, sparkles);
        game.bulletPrefab = Projectile("Bullet");

        // The solid box takes invader shots; the trigger box tells invaders that they touch the ship.
        GameObject ship = Make("Ship", 0, -50);
        ship.tag = "Player";
        ship.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        Collider reach = ship.AddComponent<Collider>();
        reach.size = new Vector3(2, 2, 2);
        reach.isTrigger = true;
        ShipController controller = ship.AddComponent<ShipController>();
        controller.myModel = ship.transform;
        controller.explosion = explosion;
        game.muzzle = Make("Muzzle", 0, 2, ship.transform).transform;
        game.shipModel = ship;

        // Room for the formation to step down six times before it reaches the ship's height.
        Border("LeftBorder", -20, 0, new Vector3(2, 200, 20));
        Border("RightBorder", 20, 0, new Vector3(2, 200, 20));
        Border("LowBorder", 0, -76, new Vector3(60, 48, 20));

        game.scoreText = Make("ScoreText", 0, 20).AddComponent<Text>();
        game.greetPanel = Panel("GreetPanel", "GreetText", out game.greetText);
        game.finalScorePanel = Panel("FinalScorePanel", "FinalScoreText", out game.finalScoreText);
        game.gameOverPanel = Panel("ContinuePanel", "ChoiseText", out game.choiseText);
        game.Life1 = Make("Life1", -10, 20);
        game.Life2 = Make("Life2", -9, 20);
        game.Life3 = Make("Life3", -8, 20);
        game.bgArray = Enumerable.Range(1, BackgroundSlots).Select(i => Background("Background" + i)).ToArray();
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        if (parent)
            o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, parent ? 0 : Depth);
        return o;
    }

    // A prefab is kept out of the scene: nothing finds it and it gets no messages.
    static GameObject Prefab(GameObject o)
    {
        Engine.objects.Remove(o);
        o.transform.children.ForEach(c => Prefab(c.gameObject));
        return o;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static Transform Button(string name, float y, float alpha)
    {
        GameObject button = Make(name, 0, y);
        button.AddComponent<Image>().color = new Color(1, 1, 1, alpha);
        return button.transform;
    }

    static MeshRenderer Background(string name)
    {
        GameObject slot = Make(name, 0, 0);
        MeshRenderer renderer = slot.AddComponent<MeshRenderer>();
        renderer.material = new Material { name = "placeholder" };
        slot.AddComponent<CycleBG>();
        return renderer;
    }

    static GameObject Panel(string name, string textName, out Text text)
    {
        GameObject panel = Make(name, 0, 0);
        panel.SetActive(false);
        text = Make(textName, 0, 0, panel.transform).AddComponent<Text>();
        return panel;
    }

    static void Border(string name, float x, float y, Vector3 size)
    {
        GameObject border = Make(name, x, y);
        border.tag = name;
        Collider box = border.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = true;
    }

    static GameObject Vanishing(string name)
    {
        GameObject o = Make(name, 0, 0);
        o.AddComponent<KillTimer>();
        return o;
    }

    static GameObject Projectile(string name)
    {
        GameObject o = Vanishing(name);
        o.AddComponent<Rigidbody>();
        o.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        return Prefab(o);
    }

    static GameObject Invader(string name, int type, int points, GameObject explosion, GameObject shot, GameObject sparkles)
    {
        GameObject o = Make(name, 0, 0);
        o.tag = "Alien";
        o.AddComponent<Collider>().size = new Vector3(2.2f, 2, 2);
        AlienTrigger alien = o.AddComponent<AlienTrigger>();
        alien.AlienType = type;
        alien.rewardPoints = points;
        alien.explosionPrefab = explosion;
        alien.shotPrefab = shot;
        alien.SparclesPrefab = sparkles;
        alien.muzzle = Make("Muzzle", 0, -1.5f, o.transform).transform;
        InvaderAnim frames = o.AddComponent<InvaderAnim>();
        frames.frame1 = Make("Frame1", 0, 0, o.transform);
        frames.frame2 = Make("Frame2", 0, 0, o.transform);
        return Prefab(o);
    }
}
