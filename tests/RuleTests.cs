/*
 * These tests cover the rules behind the jobs, each on a freshly launched scene: how touches are
 * clamped to pads, the force cap, the combo digits, when a coin can be taken, where saucers
 * appear, and signing in before the leaderboard. Each test puts an object straight into a state
 * and checks what follows after a set amount of simulated time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on, each grouped with its related cases.</summary>
public class RuleTests
{
    [Fact]
    public void PadsAreClampedToTheirWallLineAndOnlyTheNewestStays()
    {
        Launch();
        StartRun();
        // Near the top-right corner the touch clamps to the top wall line at (0.48, 0.72). Thirty
        // pixels lower it clamps to the right wall line at (0.52, 0.68).
        Touch(470, 630);
        Assert.Contains(new Vector3(0.48f, 0.72f, 1), Pads());
        Touch(470, 600);
        Assert.Contains(new Vector3(0.52f, 0.68f, 1), Pads());
        Touch(10, 10);
        Assert.Contains(new Vector3(-0.48f, -0.72f, 1), Pads());
        Touch(10, 40);
        Assert.Contains(new Vector3(-0.52f, -0.68f, 1), Pads());
        // Half a second later, only the newest of the four pads remains.
        Engine.Run(0.5f);
        Assert.Equal(new[] { new Vector3(-0.52f, -0.68f, 1) }, Pads());
    }

    [Fact]
    public void ForceStopsGrowingAtItsCapAndAPadBouncesOnlyOnce()
    {
        Launch();
        StartRun();
        Gdata.Force = Gdata.MaxForce;
        Touch(240, 630);
        Engine.Run(2);
        Assert.Equal(Gdata.MaxForce, Gdata.Force);
        // The speed does not grow past the cap: after the bounce the character moves straight down
        // at exactly MaxForce.
        Assert.Equal(new Vector2(0, -Gdata.MaxForce), Hero.Rigi.velocity);
        // Once used, the pad is no longer an enabled collider, so it cannot bounce the character a
        // second time.
        Assert.DoesNotContain(Object.FindObjectsOfType<CircleCollider2D>(), c => c.CompareTag("Circle") && c.enabled && c.transform.position.x < 5);
    }

    [Fact]
    public void ComboPopupsShowTwoDigitsAndIgnoreCallsWhileShowing()
    {
        Launch();
        var combo = GameManager.Combos[0];
        var numbers = ResourceManager.instance.Numbers;
        combo.Make(47, Vector2.zero);
        // This call comes while 47 is still showing and is ignored: Number0 keeps the tens digit 4
        // and Number1 the units digit 7.
        combo.Make(3, Vector2.zero);
        Assert.Same(numbers[4], combo.Number0.sprite);
        Assert.Same(numbers[7], combo.Number1.sprite);
        Assert.Equal("ShowHide2", combo.GetComponent<Animator>().state);
        // After 2.05 s the popup is hidden, so 3 is accepted and shows as one digit, with Number1
        // hidden.
        Engine.Run(2.05f);
        Assert.False(combo.IsDisplay);
        combo.Make(3, Vector2.zero);
        Assert.Same(numbers[3], combo.Number0.sprite);
        Assert.False(combo.Number1.gameObject.activeSelf);
    }

    [Fact]
    public void ACoinCannotBeTakenWhileFlyingOutAndGoesBackWhenItLandsOutside()
    {
        Launch();
        StartRun();
        GameManager.Coins[0].MakeRandomCoin(Hero.transform.position);
        GameManager.Coins[1].MakeRandomCoin(new Vector2(0.5f, 0));
        Engine.Run(0.6f);
        // The coin made on the character is not taken while flying out, so gold stays 0.
        Assert.Equal(0, Data.instance.Gold);
        // The coin sent to (0.5, 0) lands outside and is hidden.
        Assert.False(GameManager.Coins[1].IsDisplay);
    }

    [Fact]
    public void SaucersNeverAppearOnTheCharacter()
    {
        Launch();
        var saucer = ResourceManager.instance.GameManagers.UFOs[0];
        for (int i = 0; i < 100; i++)
        {
            saucer.ShowUFO(Vector3.zero);
            // Over 100 tries, no saucer lands within 0.15 on both axes of the origin passed in.
            Assert.False(Mathf.Abs(saucer.transform.position.x) < 0.15f && Mathf.Abs(saucer.transform.position.y) < 0.15f);
        }
    }

    [Fact]
    public void TheLeaderboardButtonSignsInFirstWhenNotSignedIn()
    {
        Launch(online: false);
        Assert.False(GPGS.instance.bLogin);
        // Once the network is back, the first press only signs in, and the board opens on the
        // second.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.DoesNotContain("leaderboard shown", Output(UI.ShowTheRank));
        Assert.True(GPGS.instance.bLogin);
        Assert.Contains("leaderboard shown", Output(UI.ShowTheRank));
    }
}
