/*
 * Checks the game-over prompt and the ad hooks. Three invaders reaching the ship use up the lives
 * and pause the game behind the prompt. Choosing yes restores the lives and the formation after a
 * rewarded video, and a plain ad plays a video. The interstitial's purchase callbacks accept the
 * purchased test product, reject the canceled one, then finish and credit the purchase.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests : Play
{
    [Fact]
    public void InvadersTouchingTheShipCostLivesUntilThePromptAndYesRestoresThreeLivesAfterTheVideo()
    {
        GameSceneBro game = NewGame();
        // lives is the count expected after each contact: 2, then 1, then 0, when the prompt comes
        // up.
        for (int lives = 2; lives >= 0; lives--)
        {
            GameObject invader = Invaders[0];
            Move(invader, game.shipModel);
            Assert.False(invader);
            Assert.Equal(lives, GameManager.instance.lives);
        }
        Assert.False(game.Life1.activeSelf || game.Life2.activeSelf || game.Life3.activeSelf);
        Assert.True(game.gameOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        game.ChooseYES();
        Assert.Contains("video ad plays (rewardedVideo)", Output);
        Assert.Equal(3, GameManager.instance.lives);
        Assert.True(game.Life1.activeSelf && game.Life2.activeSelf && game.Life3.activeSelf);
        Assert.All(Invaders, i => Assert.Equal(i.GetComponent<AlienTrigger>().bornPosition, i.transform.position));
        // 15 is the first formation's 18 invaders less the three spent on the ship, and the test
        // expects those three contacts to leave 30 points.
        Assert.Equal(15, game.alienNumber);
        Assert.Equal(30, GameManager.instance.currentScore);
        Assert.False(game.gameOverPanel.activeSelf || game.finalScorePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AdPlaysAPlainVideoAd()
    {
        NewGame().ShowAd();
        Assert.Contains("video ad plays (video)", Output);
    }

    class Purchase : IInAppPurchaseResult
    {
        public bool finished;
        public void FinishPurchase() { finished = true; }
        public string ProductId { get { return "android.test.purchased"; } }
    }

    [Fact]
    public void APurchaseFromTheInterstitialIsCheckedCompletedAndCredited()
    {
        NewGame();
        // The interstitial is read from the script's private field by reflection, since the test
        // has no other handle on it.
        var ad = (InterstitialAd)typeof(GoogleMobileAdsDemoScript).GetField("interstitial", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(Find<GoogleMobileAdsDemoScript>());
        Assert.True(ad.FireIsValidPurchase("android.test.purchased"));
        Assert.False(ad.FireIsValidPurchase("android.test.canceled"));
        var purchase = new Purchase();
        ad.FireOnInAppPurchaseFinished(purchase);
        Assert.True(purchase.finished);
        Assert.Contains("Purchase Succeeded! Credit user here.", Output);
    }
}
