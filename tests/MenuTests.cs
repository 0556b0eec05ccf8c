/*
 * Checks the menu's opening animation: the four buttons start off to alternating sides, slide in
 * to x 0, then rise to their final heights while all but the start button fade from transparent to
 * opaque.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheButtonsSlideBackToTheirPlacesThenRiseToTheirHeightsWhileThreeFadeIn()
    {
        Run(3.5f);
        MoveUI ui = Find<MoveUI>();
        Transform[] buttons = { ui.startButton, ui.moreGamesButton, ui.rateButton, ui.quitButton };
        Image[] fading = buttons.Skip(1).Select(b => b.GetComponent<Image>()).ToArray();
        Assert.Equal(new float[] { -600, 600, -600, 600 }, buttons.Select(b => b.localPosition.x));
        Assert.All(fading, image => Assert.Equal(0, image.color.a));
        Run(1f);
        Assert.InRange(ui.startButton.localPosition.x, -400, -200);
        Run(0.6f);
        Assert.All(buttons, b => Assert.Equal(0, b.localPosition.x));
        // The lower two are already at -160 and -240 when the slide ends, and each rises 120 to
        // its final -40 and -120.
        Assert.Equal(new float[] { -160, -240 }, buttons.Skip(2).Select(b => b.localPosition.y));
        Run(1f);
        Assert.Equal(new float[] { 120, 40 }, buttons.Take(2).Select(b => b.localPosition.y));
        Assert.Equal(1, fading[0].color.a);
        Assert.InRange(fading[2].color.a, 0.5f, 0.9f);
        Run(0.4f);
        Assert.Equal(new float[] { 120, 40, -40, -120 }, buttons.Select(b => b.localPosition.y));
        Assert.All(fading, image => Assert.Equal(1, image.color.a));
    }
}
