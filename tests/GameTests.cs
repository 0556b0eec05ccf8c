using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void SplashShowsForThreeSecondsThenTheMenu()
    {
        Run(2.9f);
        Assert.Equal("Splash", Engine.scene);
        // The switch to the menu falls between 2.9 and 3.1 seconds after boot.
        Run(0.2f);
        Assert.Equal("3DMenu", Engine.scene);
    }

    [Fact]
    public void MusicFadesInForTheMenuAndChangesForANewGame()
    {
        AudioSource music = GameManager.instance._music;
        Run(1.5f);
        Assert.Equal("menu music", music.clip.name);
        Assert.True(music.isPlaying);
        // A volume between 0.4 and 0.6 at 1.5 seconds shows the menu music still fading in.
        Assert.InRange(music.volume, 0.4f, 0.6f);
        NewGame();
        Assert.Equal("game music", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void NoAtThePromptEndsTheGameAndTheMenuShowsTheBeatenTopScore()
    {
        Run(3.1f);
        // Play deletes the prefs file before each boot, so the first menu shows a top score of
        // zero, padded to six digits.
        Assert.Equal("Top score:    000000", Find<MenuBro>().topScoreText.text);
        GameSceneBro game = NewGame();
        ShootOne(game);
        Assert.Equal(10, GameManager.instance.currentScore);
        Move(Invaders[0], GameObject.Find("LowBorder"));
        game.ChooseNO();
        // After the NO choice the scene is still Game at 1.9 seconds and the menu by 2.1, and the
        // final score reaches the prefs file on the way.
        Run(1.9f);
        int score = GameManager.instance.currentScore;
        Assert.Contains("GreetText: Game Over", Output);
        Assert.False(game.shipModel);
        Assert.Equal("Game", Engine.scene);
        Run(0.2f);
        Assert.Equal("3DMenu", Engine.scene);
        Assert.Equal("menu music", GameManager.instance._music.clip.name);
        Assert.Equal("Top score:    " + score.ToString("000000"), Find<MenuBro>().topScoreText.text);
        Assert.Contains("topScore=" + score, File.ReadAllText("PlayerPrefs.txt"));

        Find<MenuBro>().StartNewGame();
        Run(0.1f);
        Assert.Equal("000000", Find<GameSceneBro>().scoreText.text);
    }

    [Fact]
    public void ANewGameBuildsTheFirstFormationAndShowsThreeLives()
    {
        GameSceneBro game = NewGame();
        Assert.Equal("Game", Engine.scene);
        Assert.Equal(18, Invaders.Length);
        Assert.Equal(18, game.alienNumber);
        Assert.Equal(new[] { "level 1 background 1", "level 1 background 2" }, game.bgArray.Select(slot => slot.material.name));
        Assert.True(game.Life1.activeSelf && game.Life2.activeSelf && game.Life3.activeSelf);
        Assert.Equal("000000", game.scoreText.text);
        Assert.Equal(3, GameManager.instance.lives);
        Assert.Equal(0, GameManager.instance.currentLevel);
    }

    /// <summary>
    /// How far an invader moves sideways in one 0.02-second step, used below as a measure of the
    /// formation's horizontal speed.
    /// </summary>
    static float Stride(GameObject invader)
    {
        float x = invader.transform.position.x;
        Run(0.02f);
        return Math.Abs(invader.transform.position.x - x);
    }

    [Fact]
    public void TheShipFiresEveryHalfSecondAndAKillScoresLeavesAnExplosionAndSpeedsTheFormationUp()
    {
        GameSceneBro game = NewGame();
        GameObject top = Invaders.OrderBy(i => i.transform.position.y).Last();
        float before = Stride(top);
        // Counting the 0.1 seconds of NewGame and the 0.02 of Stride, no bullet exists 1.0 seconds
        // into the game, one does by 1.1, and a second one after a further 0.5.
        Run(0.88f);
        Assert.Empty(Named("Bullet"));
        Run(0.1f);
        Assert.Single(Named("Bullet"));
        Run(0.5f);
        Assert.Equal(2, Named("Bullet").Length);
        ShootOne(game);
        Assert.Equal(17, game.alienNumber);
        Assert.Equal("000010", game.scoreText.text);
        Assert.Single(Named("Explosion"));
        // One kill adds 0.02 to the per-step stride, one unit a second of horizontal speed;
        // compared to three decimals.
        Assert.Equal(before + 0.02f, Stride(top), 3);
    }

    [Fact]
    public void AnArmoredInvaderTakesTwoHitsAndARedOneFiresALastShotThatCostsTheShipALife()
    {
        GameSceneBro game = NewGame();
        GameObject armored = (GameObject)UnityEngine.Object.Instantiate(game.alien3, Vector3.zero, Quaternion.identity);
        HoldInLineOfFire(game, () => new[] { armored }, () => Named("Sparkles").Any());
        Assert.True(armored);
        HoldInLineOfFire(game, () => new[] { armored }, () => !armored);
        // The test expects 30 points once the armored invader falls on the second hit.
        Assert.Equal(30, GameManager.instance.currentScore);

        GameObject red = (GameObject)UnityEngine.Object.Instantiate(game.alien2, Vector3.zero, Quaternion.identity);
        HoldInLineOfFire(game, () => new[] { red }, () => !red);
        Assert.Single(Named("InvaderShot"));
        // The red invader's last shot reaches the ship within 0.8 seconds: one life goes, Life3 is
        // the icon hidden first, the phone vibrates and an explosion is left at the ship's height.
        Run(0.8f);
        Assert.Equal(2, GameManager.instance.lives);
        Assert.False(game.Life3.activeSelf);
        Assert.True(game.Life1.activeSelf && game.Life2.activeSelf);
        Assert.Contains("the phone vibrates", Output);
        Assert.Contains(Named("Explosion"), e => e.transform.position.y == game.shipModel.transform.position.y);
    }

    [Fact]
    public void TheFormationMovesSidewaysAndStepsDownOnceWhenItTouchesASideBorder()
    {
        NewGame();
        Transform top = Invaders.OrderBy(i => i.transform.position.y).Last().transform;
        float y = top.position.y, x = top.position.x;
        Run(0.02f);
        int direction = Math.Sign(top.position.x - x);
        Assert.NotEqual(0, direction);
        // Steps at most 200 times, 4 seconds, until the top invader's height changes, which marks
        // the first touch of a side border.
        for (int i = 0; i < 200 && top.position.y == y; i++)
            Run(0.02f);
        Assert.Equal(y - 8, top.position.y, 3);
        x = top.position.x;
        Run(0.5f);
        Assert.Equal(-direction, Math.Sign(top.position.x - x));
        // Half a second later the formation moves the other way without dropping again, so one
        // border touch gives a single 8-unit drop.
        Assert.Equal(y - 8, top.position.y, 3);
    }

    [Fact]
    public void HoldingLeftOrRightMovesAndTiltsTheShipWithinTheBordersAndLettingGoEasesTheTiltBack()
    {
        Transform model = NewGame().shipModel.transform;
        ShipController ship = Find<ShipController>();
        ship.MoveLeft(true);
        Run(0.5f);
        // After 0.5 seconds held left the ship is at x -5; the last part of this test checks the
        // same 5 units per half second from anywhere, so the speed is 10 units a second.
        Assert.Equal(-5, model.position.x, 1);
        Assert.InRange(model.eulerAngles.y, 44, 51);
        Run(1f);
        // A further second held left stops the ship near -9 rather than -15, so movement is
        // clamped at the border.
        Assert.InRange(model.position.x, -9.2f, -8.91f);
        ship.MoveLeft(false);
        Run(0.5f);
        Assert.InRange(model.eulerAngles.y, 0.01f, 5);
        ship.MoveRight(true);
        Run(2f);
        Assert.InRange(model.position.x, 8.91f, 9.2f);
        // A tilt of 309 to 316 is the 44 to 51 degrees of the left tilt, the other way, in
        // 0-to-360 form.
        Assert.InRange(model.eulerAngles.y, 309, 316);

        // Left held while right is tapped: the ship still goes left.
        ship.MoveRight(false);
        ship.MoveLeft(true);
        ship.MoveRight(true);
        ship.MoveRight(false);
        float x = model.position.x;
        Run(0.5f);
        Assert.Equal(x - 5, model.position.x, 1);
    }

    [Fact]
    public void AnInvaderAtTheLowBorderBringsUpThePromptWithAnInterstitialAndPauses()
    {
        GameSceneBro game = NewGame();
        Move(Invaders[0], GameObject.Find("LowBorder"));
        Assert.True(game.gameOverPanel.activeSelf && game.finalScorePanel.activeSelf);
        Assert.Equal("18 invaders left!\nrestart lives?", game.choiseText.text);
        Assert.Equal("score: 0", game.finalScoreText.text);
        Assert.Contains("interstitial ad shows", Output);
        float x = Invaders[1].transform.position.x;
        Run(1f);
        Assert.Equal(x, Invaders[1].transform.position.x);
    }

    [Fact]
    public void ClearingALevelFliesTheShipOffThenBuildsTheNextFormationAndTheLastLevelRepeats()
    {
        // Formation sizes for levels 0 to 8; index 8 matches index 7 because play past the last
        // level repeats it, which the final currentLevel of 7 confirms.
        int[] formations = { 18, 18, 24, 16, 22, 22, 20, 22, 22 };
        NewGame();
        for (int level = 0; level < formations.Length; level++)
        {
            GameSceneBro game = Find<GameSceneBro>();
            Assert.Equal(formations[level], game.alienNumber);
            ShootAll(game);
            Assert.True(game.greetPanel.activeSelf);
            // The greeting shows level + 1 capped at 8, so the ninth clear still says Level 8.
            Assert.Equal("Level " + Math.Min(level + 1, 8) + " is clear\n\nGood Job", game.greetText.text);
            Run(0.2f);
            Assert.Equal(-50, game.shipModel.transform.position.y);
            Run(2.16f);
            Assert.Equal(20, game.shipModel.transform.position.y);
            // The ship is off at y -50 0.2 seconds after the clear and back at 20 by 2.36, and the
            // next level is still run by the same GameSceneBro object.
            Assert.Same(game, Find<GameSceneBro>());
            Run(0.7f);
        }
        Assert.Equal(7, GameManager.instance.currentLevel);
    }

    [Fact]
    public void ALaterLevelStepsUpSpeedAndDropsByItsOwnSettings()
    {
        var levels = (System.Collections.Generic.List<LevelInfo>)typeof(GameManager)
            .GetField("Levels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameManager.instance);
        // Level index 1 is changed through the private Levels list before the game starts, so the
        // second formation uses a multiplier of 3 and a drop of 4.
        levels[1].HorizontalSpeedMultiplier = 3;
        levels[1].VerticalSpeed = 4;
        ShootAll(NewGame());
        Run(3.2f);
        GameSceneBro game = Find<GameSceneBro>();
        Transform top = Invaders.OrderBy(i => i.transform.position.y).Last().transform;
        float before = Stride(top.gameObject);
        ShootOne(game);
        // With multiplier 3 one kill adds 3 × 0.02 = 0.06 to the stride, against 0.02 on the first
        // level.
        Assert.Equal(before + 0.06f, Stride(top.gameObject), 3);
        float y = top.position.y;
        for (int i = 0; i < 200 && top.position.y == y; i++)
            Run(0.02f);
        // The border drop is 4 units here instead of the 8 seen on the first level.
        Assert.Equal(y - 4, top.position.y, 3);
    }

    [Fact]
    public void ALevelReachedWithOneLifeLeftShowsOneLifeIcon()
    {
        GameSceneBro game = NewGame();
        Move(Invaders[0], game.shipModel);
        Move(Invaders[0], game.shipModel);
        ShootAll(game);
        Run(3.2f);
        GameSceneBro next = Find<GameSceneBro>();
        Assert.Equal(1, GameManager.instance.currentLevel);
        Assert.Equal(new[] { true, false, false }, new[] { next.Life1.activeSelf, next.Life2.activeSelf, next.Life3.activeSelf });
    }

    [Fact]
    public void TheBackgroundScrollsThePlanetTurnsInvadersFlipFramesAndExplosionsVanish()
    {
        Run(4f);
        // After 4 seconds the planet has turned 9 to 11 degrees, about 2.5 a second, and the
        // background's texture offset is 0.1 × time.
        Assert.InRange(Find<RotatePlanet>().transform.eulerAngles.y, 9, 11);
        Assert.Equal(Time.time * 0.1f, Find<CycleBG>().GetComponent<Renderer>().material.mainTextureOffset.y, 2);

        GameSceneBro game = NewGame();
        InvaderAnim frames = Invaders[0].GetComponent<InvaderAnim>();
        bool shown = frames.frame1.activeSelf;
        Assert.NotEqual(shown, frames.frame2.activeSelf);
        // After 0.76 seconds the invader has swapped its shown frame, and exactly one of the two
        // frames is active.
        Run(0.76f);
        Assert.NotEqual(shown, frames.frame1.activeSelf);
        Assert.NotEqual(frames.frame1.activeSelf, frames.frame2.activeSelf);

        ShootOne(game);
        GameObject explosion = Named("Explosion").Single();
        Run(1.7f);
        Assert.True(explosion);
        Run(0.4f);
        // The explosion still exists 1.7 seconds after the kill and is gone by 2.1.
        Assert.False(explosion);
    }

    [Fact]
    public void MoreGamesAndRateOpenTheTwoStorePages()
    {
        Run(3.1f);
        Find<MoreGamesLink>().MoreGames();
        Find<MoreGamesLink>().RateThisGame();
        Assert.Contains("opens https://play.google.com/store/apps/developer?id=Sample+Studio", Output);
        Assert.Contains("opens https://play.google.com/store/apps/details?id=com.DorroVan.alien.spaceCraft", Output);
    }
}
