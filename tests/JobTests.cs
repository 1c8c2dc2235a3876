/*
 * Each test drives the player's scene as a user would, using the Play helpers. Launch points
 * PlayerPrefs at a save file, resets the Gdata and GameConst statics to their first values,
 * rebuilds the scene and runs five simulated seconds. The test then calls UI handlers, feeds
 * touches or the back key, and advances time with Engine.Run or Engine.Frame. It checks the UI
 * objects, Gdata, Data.instance and the console output. Statics carry across calls, so a Launch in
 * the middle of a test acts as a restart of the app.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test a job, on the player's scene, from a fresh launch and an empty save.</summary>
public class JobTests
{
    [Fact]
    public void LaunchShowsTheSavedBestGoldAndCharacterAfterTheSplash()
    {
        // The first Launch makes a fresh empty save, so the values set next go into that file. The
        // second Launch keeps PLAYERPREFS_FILE and therefore reads them back.
        Launch();
        Data.instance.TopScore = 7;
        Data.instance.Gold = 12;
        Data.instance.LastCharPick = 2;
        // With pastSplash false the five seconds are not run, so the splash is still up until
        // Engine.Run(5) below.
        Launch(emptySave: false, pastSplash: false);
        Assert.True(UI.Splash.activeSelf);
        Engine.Run(5);
        Assert.False(UI.Splash.activeSelf);
        Assert.True(UI.UIMain.activeSelf);
        Assert.Equal("7", UI.Score.text);
        Assert.Equal("12", UI.Gold.text);
        // Index 2 is the saved LastCharPick; index 0, the default character, must be hidden in its
        // place.
        Assert.True(ResourceManager.instance.CharList[2].gameObject.activeSelf);
        Assert.False(ResourceManager.instance.CharList[0].gameObject.activeSelf);
    }

    [Fact]
    public void TheTutorialShowsOnTheFirstStartOnly()
    {
        Launch();
        UI.StartGame();
        Assert.True(UI.UI_Tutorial.activeSelf);
        // The tutorial holds the run: two seconds pass and the state is still Stop until
        // EndToturial is called.
        Engine.Run(2);
        Assert.Equal(GameState.Stop, Gdata.State);
        UI.EndToturial();
        // The run starts about a second after the tutorial ends; 1.05 s is the same wait that
        // StartRun uses.
        Engine.Run(1.05f);
        Assert.Equal(GameState.Play, Gdata.State);
        Assert.True(ResourceManager.instance.FloorsAndTouchArea.activeSelf);

        // emptySave false keeps the same file, so the tutorial is not shown on the second start.
        Launch(emptySave: false);
        UI.StartGame();
        Assert.False(UI.UI_Tutorial.activeSelf);
        Engine.Run(1.05f);
        Assert.Equal(GameState.Play, Gdata.State);
    }

    [Fact]
    public void ATouchOnAWallPlacesAPadThatBouncesTheCharacter()
    {
        Launch();
        StartRun();
        // Screen is 480 by 640 with y counted from the bottom, so (240, 630) is the top centre.
        // The pad lands on the top wall line at y 0.72.
        Touch(240, 630);
        Assert.Equal(new Vector3(0, 0.72f, 1), Pads().Single());
        Engine.Run(2);
        // After two seconds the character has hit the top pad and moves down.
        Assert.True(Hero.Rigi.velocity.y < 0);
        Assert.Equal(0.365f, Gdata.Force, 4);
        // The screen centre is on no wall line, so no second pad appears.
        Touch(240, 320);
        Assert.Single(Pads());
    }

    [Fact]
    public void APunchedSaucerScoresAndASecondKillInARowShowsACombo()
    {
        Launch();
        StartRun();
        // PunchSaucer puts a shown saucer 0.08 above the character and runs 0.05 s so that the
        // punch registers.
        PunchSaucer();
        Assert.Equal(1, Gdata.Count);
        Assert.Equal("1", UI.Score.text);
        // A single kill shows no combo popup.
        Assert.DoesNotContain(GameManager.Combos, c => c.IsDisplay);
        // The second punch comes 1.5 s later and counts as a kill in a row, so a combo popup is
        // displayed.
        Engine.Run(1.5f);
        PunchSaucer();
        Assert.Equal(2, Gdata.Count);
        Assert.Contains(GameManager.Combos, c => c.IsDisplay);
    }

    [Fact]
    public void ACoinThatTheCharacterTouchesAddsOneGold()
    {
        Launch();
        StartRun();
        var coin = GameManager.Coins[0];
        // For its first moments a coin flies out and cannot be taken. The 0.6 s run lets it finish
        // before it is moved onto the character.
        coin.MakeRandomCoin(Hero.transform.position + new Vector3(0.25f, 0, 0));
        Engine.Run(0.6f);
        coin.transform.position = Hero.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(1, Data.instance.Gold);
        Assert.Equal("1", UI.Gold.text);
        Assert.False(coin.gameObject.activeSelf);
    }

    [Fact]
    public void LeavingTheFieldEndsTheRunAndSavesANewBest()
    {
        Launch();
        StartRun();
        PunchSaucer();
        // Die runs three seconds with no pad, long enough for the character to leave the field.
        Die();
        Assert.True(UI.UI_GameOver.activeSelf);
        Assert.Equal("GameOver", UI.GetComponent<Animator>().state);
        Assert.Equal(GameState.Stop, Gdata.State);
        // One punched saucer beats the empty save's best of zero, so TopScore becomes 1.
        Assert.Equal(1, Data.instance.TopScore);
        Assert.Equal(Vector2.zero, Hero.Rigi.velocity);
    }

    [Fact]
    public void RewardedAdsContinueTheRunOrGiveGoldAndNeedTheNetwork()
    {
        Launch();
        StartRun();
        PunchSaucer();
        Die();
        // The offer on a game over varies, so the test retries for up to ten runs until the
        // continue offer (AdsType 0) is shown.
        for (int run = 0; !(UI.AdsMovie.activeSelf && UI.AdsType == 0) && run < 10; run++)
        {
            UI.GameRetry();
            PunchSaucer();
            Die();
        }
        Assert.Equal("SAVE ME FOR FREE?", UI.AdsMovieText.text);
        UI.StartAdsMovie();
        // Continuing counts down from 3, one step a second, and the run stays stopped until the
        // third second has passed.
        Assert.Equal("3", UI.GameOverContinueCountDownText.text);
        Engine.Run(1);
        Assert.Equal("2", UI.GameOverContinueCountDownText.text);
        Engine.Run(1);
        Assert.Equal("1", UI.GameOverContinueCountDownText.text);
        Assert.Equal(GameState.Stop, Gdata.State);
        int plays = Data.instance.PlayCount;
        Engine.Run(1);
        Assert.Equal(GameState.Play, Gdata.State);
        // A continue is not a new play, so PlayCount is unchanged, and the score of 1 carries
        // over.
        Assert.Equal(plays, Data.instance.PlayCount);
        Assert.Equal(0.55f, Gdata.Force);
        Assert.Equal("1", UI.Score.text);
        Assert.False(UI.UI_GameOver.activeSelf);

        Die();
        // This time the test waits for the gold offer, AdsType 1, and no saucer is punched.
        for (int run = 0; !(UI.AdsMovie.activeSelf && UI.AdsType == 1) && run < 10; run++)
        {
            UI.GameRetry();
            Die();
        }
        Assert.Equal("FREE GOLD +100", UI.AdsMovieText.text);
        UI.StartAdsMovie();
        // The save started empty and no coin was taken, so the 100 from the ad is the whole
        // balance.
        Assert.Equal(100, Data.instance.Gold);

        // With no network the ad offer is skipped and the countdown text shows "GameOver" instead.
        Application.internetReachability = NetworkReachability.NotReachable;
        UI.GameRetry();
        Die();
        Assert.False(UI.AdsMovie.activeSelf);
        Assert.Equal("GameOver", UI.GameOverContinueCountDownText.text);
    }

    [Fact]
    public void RetryStartsANewRunAndHomeBringsBackTheMainScreen()
    {
        Launch();
        StartRun();
        PunchSaucer();
        Die();
        UI.GameRetry();
        Assert.False(UI.UI_GameOver.activeSelf);
        Assert.Equal(GameState.Play, Gdata.State);
        // Retry starts from a score of 0.
        Assert.Equal("0", UI.Score.text);
        Die();
        UI.GoHome();
        Assert.True(UI.UIMain.activeSelf);
        Assert.False(UI.UI_GameOver.activeSelf);
        Assert.False(ResourceManager.instance.FloorsAndTouchArea.activeSelf);
        // The main screen shows the best score, still 1 from the first run, not the 0 of the last
        // run.
        Assert.Equal("1", UI.Score.text);
        Assert.Equal("Fly", Hero.GetComponent<Animator>().state);
        // Home from the character select parks the clouds, and only one pass a cloud places them again.
        Engine.Run(20);
        UI.SelectCharaterUI();
        UI.GoHome();
        var clouds = UnityEngine.Object.FindObjectsOfType<Cloud>();
        var placed = new int[clouds.Length];
        // Each step is one frame of Time.deltaTime, which is 1/60 s at the default frame rate, so
        // time tracks simulated seconds. A cloud whose local position changed in that frame counts
        // as placed once more.
        for (float time = 0; time < 5; time += Time.deltaTime)
        {
            var before = clouds.Select(c => c.transform.localPosition).ToArray();
            Engine.Frame();
            for (int i = 0; i < clouds.Length; i++)
                if (!clouds[i].transform.localPosition.Equals(before[i]))
                {
                    // No cloud may be placed again within the first half second after returning
                    // home.
                    Assert.True(time >= 0.5f);
                    placed[i]++;
                }
        }
        Assert.All(placed, count => Assert.True(count <= 1));
    }

    [Fact]
    public void PauseResumesOrGoesHomeAndTheBackKeyOrRegainedFocusPauses()
    {
        Launch();
        StartRun();
        UI.GameStop();
        Assert.True(UI.UI_Stop.activeSelf);
        var position = Hero.transform.position;
        Engine.Run(1);
        // While paused, a full second passes without the character moving.
        Assert.Equal(position, Hero.transform.position);
        UI.GameRestart();
        Assert.False(UI.UI_Stop.activeSelf);
        // Resuming restores the run's upward velocity of 0.35.
        Assert.Equal(new Vector2(0, 0.35f), Hero.Rigi.velocity);
        UI.GameStop();
        UI.GameStopAndHome();
        Assert.True(UI.UIMain.activeSelf);
        Assert.Equal(GameState.Stop, Gdata.State);

        StartRun();
        // The key is only read on the next frame, so Frame must run before the check.
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.True(UI.UI_Stop.activeSelf);
        UI.GameRestart();
        // Engine.Focus stands for the app regaining focus, and that pauses a running game again.
        Engine.Focus();
        Assert.True(UI.UI_Stop.activeSelf);
        Assert.Equal(GameState.Stop, Gdata.State);
    }

    [Fact]
    public void TheBackKeyOnTheMainScreenAsksBeforeQuitting()
    {
        Launch();
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.True(UI.UI_OutPopup.activeSelf);
        UI.GameEndCheckPopupNo();
        Assert.False(UI.UI_OutPopup.activeSelf);
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        UI.GameEndCheckPopupYes();
        // Engine.quit is the flag that Application.Quit sets to end the frame loop.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CharacterSelectWrapsShowsPricesBuysAndSavesThePick()
    {
        Launch();
        UI.SelectCharaterUI();
        // Moving one step from the first character wraps around to the last, index 7.
        UI.SelectCharLR(true);
        var robot = ResourceManager.instance.CharList[7];
        Assert.True(robot.gameObject.activeSelf);
        Assert.False(ResourceManager.instance.CharList[0].gameObject.activeSelf);
        Assert.Equal("1000G", UI.CharSelText.text);
        UI.SelectOrBuy();
        // Without 1000 gold the buy fails, plays the WantTheGold animation and leaves the robot
        // unowned.
        Assert.Equal("WantTheGold", UI.GetComponent<Animator>().state);
        Assert.False(Data.instance.CharacterCheck(CharType.Robot));
        Data.instance.Gold = 1000;
        UI.SelectOrBuy();
        // The purchase spends exactly the 1000 gold, and the button then offers SELECT.
        Assert.Equal(0, Data.instance.Gold);
        Assert.Equal("SELECT", UI.CharSelText.text);
        // A third press picks the owned robot: it saves LastCharPick, sets SelectCharIndex and
        // goes back to the main screen.
        UI.SelectOrBuy();
        Assert.Equal(7, Data.instance.LastCharPick);
        Assert.Equal(7, Gdata.SelectCharIndex);
        Assert.True(UI.UIMain.activeSelf);
    }

    [Fact]
    public void SoundOffIsReadBackOnTheNextLaunch()
    {
        Launch();
        UI.UISoundOnOff.isOn = false;
        UI.SoundOnOff(false);
        Launch(emptySave: false);
        Assert.False(UI.UISoundOnOff.isOn);
        // Launch resets GameConst to its first values, so a false Audio here can only come from
        // the saved setting.
        Assert.False(GameConst.Audio);
        StartRun();
        // These checks rely on played sounds being written to the console under these names.
        Assert.DoesNotContain("SoundPunch", Output(PunchSaucer));
        Touch(240, 630);
        Assert.DoesNotContain("SoundBounce", Output(() => Engine.Run(2)));
    }

    [Fact]
    public void TheLeaderboardButtonOpensTheBoardOnceSignedIn()
    {
        Launch();
        Assert.Contains("leaderboard shown", Output(UI.ShowTheRank));
        // Launch goes online by default, so the player is already signed in and the board opens on
        // the first press.
        Assert.True(GPGS.instance.bLogin);
    }

    [Fact]
    public void InPlayTheBackdropMovesOppositeAndTheCharacterPropelsParticles()
    {
        Launch();
        StartRun();
        Touch(240, 630);
        Engine.Run(2);
        // The backdrop moves opposite to the character at a tenth of its height, compared to five
        // decimals.
        Assert.Equal(-Hero.transform.position.y * 0.1f, ResourceManager.instance.Backgrounds.BackgroundImagePos.position.y, 5);
        // The character has bounced off the top pad and is moving down, so at least one particle
        // must be moving up.
        Assert.Contains(ResourceManager.instance.Particles, p => p.GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    [Fact]
    public void TheFifthGameOverShowsAnAd()
    {
        Launch();
        StartRun();
        // Game overs one to four show no ad; the fifth, outside the loop, does.
        for (int run = 1; run < 5; run++)
        {
            Assert.DoesNotContain("ad shown", Output(Die));
            UI.GameRetry();
        }
        Assert.Contains("ad shown", Output(Die));
    }
}
