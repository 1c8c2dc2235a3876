/*
 * Drives the main menu, character select, pause, quit-confirm, tutorial and game-over panels, and
 * forwards player actions to GameManager through ResourceManager. Awake shows the splash for 4.5
 * s, restores the last picked character and the sound toggle, and fills the score and gold labels.
 * Gdata.BackKeyCheck is true while the pause or quit popup is open and false once it closes. Game
 * over can offer a rewarded ad, whose outcome StartAdsMovie settles using AdsType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIManager : MonoBehaviour
{
    private Animator Anim;

    //UI---------------
    public GameObject UIBasic;
    public GameObject UIMain;
    public GameObject UICharacterSelect;
    public GameObject UI_Gameing;
    public GameObject UI_GameOver;
    public GameObject UI_Tutorial;
    public GameObject UI_Stop;
    public GameObject Tutorial;
    public GameObject UI_OutPopup;
    public GameObject Splash;

    public Text CharSelText;
    public Toggle UISoundOnOff;
    public Text Score;
    public Text TopScore;
    public Text Gold;
    public GameObject AdsMovie;
    public Text AdsMovieText;
    public GameObject GameOverBtn;
    public Text GameOverContinueCountDownText;

    //상태 변수--------------
    public int AdsType;
    /// <summary>
    /// The CharList index shown on screen. ShowIndexChar reads it to hide the old character before
    /// overwriting it.
    /// </summary>
    public int NowSelectChar;

    void Awake ()
    {
        Anim = GetComponent<Animator>();

        Splash.SetActive(true);
        Anim.Play("Splash");

        UIBasic.SetActive(true);
        UIMain.SetActive(true);
        UICharacterSelect.SetActive(false);
        UI_Gameing.SetActive(true);
        UI_GameOver.SetActive(false);
        UI_Tutorial.SetActive(false);
        UI_Stop.SetActive(false);
        UI_OutPopup.SetActive(false);

        // Needs LastCharPick to be a valid CharList index, and Data and ResourceManager to be
        // ready before this Awake.
        NowSelectChar = Data.instance.LastCharPick;
        ResourceManager.instance.CharList[NowSelectChar].gameObject.SetActive(true);
        ResourceManager.instance.CharList[NowSelectChar].ThisSelectDisplay();

        Gdata.SelectCharIndex = NowSelectChar;

        // The main menu shows the best score in the Score label and leaves the TopScore label
        // empty.
        ScoreUI(Data.instance.TopScore);
        TopScoreUI(0);
        GoldUI();

        // IsAudio 1 means muted, matching the values that SoundOnOff writes.
        if(Data.instance.IsAudio == 1)
        {
            UISoundOnOff.isOn = false;
        }

        StartCoroutine ("SplashHide");
    }

    IEnumerator SplashHide ()
    {
        yield return new WaitForSeconds(4.5f);
        Splash.SetActive(false);
    }

    public void GameRestart ()
    {
        UI_Stop.SetActive(false);
        Gdata.BackKeyCheck = false;

        ResourceManager.instance.GameManagers.GameReStart();
    }

    public void GameStop ()
    {
        Gdata.BackKeyCheck = true;
        UI_Stop.SetActive(true);
        ResourceManager.instance.GameManagers.GameStop();
    }

    public void GameStopAndHome ()
    {
        UI_Stop.SetActive(false);
        Gdata.BackKeyCheck = false;
        // The state is set to Stop before GoHome resets the game.
        Gdata.State = GameState.Stop;

        GoHome();
    }

    public void GameEndCheckPopup ()
    {
        Gdata.BackKeyCheck = true;

        UI_OutPopup.SetActive(true);
    }

    public void GameEndCheckPopupNo ()
    {
        Gdata.BackKeyCheck = false;
        UI_OutPopup.SetActive(false);
    }

    public void GameEndCheckPopupYes ()
    {
        Application.Quit();
    }

    public void ScoreUI(int S)
    {
        // Zero or negative scores show "0"; TopScoreUI hides its label for those values instead.
        if(S <= 0)
        {
            Score.text = "0";
        }
        else
        {
            Score.text = S.ToString();
        }
    }

    /// <summary>
    /// For example, 250 shows "TOP250".
    /// </summary>
    public void TopScoreUI (int S)
    {
        if(S <= 0)
        {
            TopScore.text = string.Empty;
        }
        else
        {
            TopScore.text = "TOP" + S.ToString();
        }
    }

    public void GoldUI ()
    {
        Gold.text = Data.instance.Gold.ToString();
    }

    public void GamePlayUISetting()
    {
        UIBasic.SetActive(false);
        UIMain.SetActive(false);
        UICharacterSelect.SetActive(false);

        ScoreUI(0);
        TopScoreUI(0);
    }

    /// <summary>
    /// Tutorial 1 marks it as seen. The flag is set before the tutorial is shown, so leaving midway
    /// still skips it next time.
    /// </summary>
    public void StartGame()
    {
        if (Data.instance.Tutorial == 1)
        {
            ResourceManager.instance.GameManagers.PickAndGameStart();
        }
        else
        {
            Data.instance.Tutorial = 1;

            UI_Tutorial.SetActive(true);
            Tutorial.SetActive(true);
            UIBasic.SetActive(false);
            UIMain.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the menu panels hidden by StartGame, then starts the game.
    /// </summary>
    public void EndToturial ()
    {
        UIBasic.SetActive(true);
        UIMain.SetActive(true);
        UI_Tutorial.SetActive(false);
        Tutorial.SetActive(false);

        ResourceManager.instance.GameManagers.PickAndGameStart();
    }

    public void ShowTheRank ()
    {
        GPGS.instance.RankingShow();
    }

    /// <summary>
    /// Ignores the parameter and reads the toggle itself: on stores IsAudio 0 and enables
    /// GameConst.Audio, off stores 1 and disables it.
    /// </summary>
    public void SoundOnOff (bool t)
    {
        if (UISoundOnOff.isOn == true)
        {
            Data.instance.IsAudio = 0;
            GameConst.Audio = true;
        }
        else
        {
            Data.instance.IsAudio = 1;
            GameConst.Audio = false;
        }
    }

    public void MainUI()
    {
        Anim.Play("Idle");
        ResourceManager.instance.FloorsAndTouchArea.SetActive(false);

        UIBasic.SetActive(true);
        UIMain.SetActive(true);
        UICharacterSelect.SetActive(false);
        UI_GameOver.SetActive(false);

        ScoreUI(Data.instance.TopScore);
        TopScoreUI(0);
    }

    public void SelectCharaterUI()
    {
        UIBasic.SetActive(true);
        UIMain.SetActive(false);
        UICharacterSelect.SetActive(true);

        // Resets the display to the saved pick only when the active selection differs from it.
        // Otherwise the last browsed character stays on screen.
        if (Gdata.SelectCharIndex != Data.instance.LastCharPick)
        {
            ShowIndexChar(Data.instance.LastCharPick);
        }
    }

    void ShowIndexChar (int Inx)
    {
        ResourceManager.instance.CharList[NowSelectChar].gameObject.SetActive(false);
        ResourceManager.instance.CharList[Inx].gameObject.SetActive(true);
        ResourceManager.instance.CharList[Inx].ThisSelectDisplay();

        // An owned character shows "SELECT" in red. Otherwise the price is shown in orange, e.g. a
        // BuyGold of 300 gives "300G".
        if(Data.instance.CharacterCheck(ResourceManager.instance.CharList[Inx].CharT) == true)
        {
            CharSelText.text = "SELECT";
            CharSelText.color = new Color(1f, 0.31764707f, 0.31764707f, 1f);
        }
        else
        {
            CharSelText.text = ResourceManager.instance.CharList[Inx].BuyGold.ToString()+"G";
            CharSelText.color = new Color(0.8901961f, 0.49019608f, 0.25490198f, 1f);
        }

        NowSelectChar = Inx;

    }

    public void SelectCharLR(bool IsLeft)
    {
        int Now = NowSelectChar;

        // With CharacterCount 8, left from 0 wraps to 7 and right from 7 wraps to 0.
        if (IsLeft == true)
        {
            Now -= 1;

            if (Now < 0)
                Now = GameConst.CharacterCount - 1;
        }
        else
        {
            Now += 1;

            if (Now > GameConst.CharacterCount - 1)
                Now = 0;
        }

        ShowIndexChar(Now);
    }

    public void SelectOrBuy ()
    {
        // An owned character becomes the selection, is saved as LastCharPick, and the main menu
        // returns.
        if(Data.instance.CharacterCheck(ResourceManager.instance.CharList[NowSelectChar].CharT) == true )
        {
            Gdata.SelectCharIndex = NowSelectChar;
            Data.instance.LastCharPick = NowSelectChar;
            MainUI();
        }
        else
        {
            // Passes the negated price to ComputeTheGold. On true, the character is marked owned
            // and the label turns to "SELECT", but choosing it takes another press. On false, the
            // WantTheGold animation plays.
            if( ResourceManager.instance.GameManagers.ComputeTheGold( - ResourceManager.instance.CharList[NowSelectChar].BuyGold) == true)
            {
                Data.instance.CharacterSet(ResourceManager.instance.CharList[NowSelectChar].CharT, true);
                ShowIndexChar(NowSelectChar);
            }
            else
            {
                Anim.Play ("WantTheGold");
            }
        }
    }

    public void GameOver ()
    {
        UI_GameOver.SetActive(true);
        Anim.Play("GameOver");

        GameOverBtn.SetActive(true);
        GameOverContinueCountDownText.gameObject.SetActive(false);

        // An ad is offered only when online and an ad is ready. Otherwise the "GameOver" text
        // replaces the ad button.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.isReady())
            {
                // Every fifth play (PlayCount 0, 5, 10 and so on) offers 100 gold when Gdata.IsAds
                // is true. Otherwise there is a 50% chance of a continue offer while
                // Gdata.Continue is false.
                if (Data.instance.PlayCount % 5 == 0 && Gdata.IsAds == true)
                {
                    AdsType = 1;
                    AdsMovieText.text = "FREE GOLD +100";
                    AdsMovie.SetActive(true);
                }
                else if(Random.Range (0, 2) == 0 && Gdata.IsAds && Gdata.Continue == false)
                {
                    AdsType = 0;
                    AdsMovieText.text = "SAVE ME FOR FREE?";
                    AdsMovie.SetActive (true);
                }
                else
                {
                    AdsMovie.SetActive (false);
                    GameOverContinueCountDownText.gameObject.SetActive(true);
                    GameOverContinueCountDownText.text = "GameOver";
                }
            }
            else
            {
                AdsMovie.SetActive (false);
                GameOverContinueCountDownText.gameObject.SetActive(true);
                GameOverContinueCountDownText.text = "GameOver";
            }
        }
        else
        {
            AdsMovie.SetActive(false);
            GameOverContinueCountDownText.gameObject.SetActive(true);
            GameOverContinueCountDownText.text = "GameOver";
        }
    }

    public void StartAdsMovie ()
    {
        AdsMovie.SetActive (false);

        // Plays the "rewardedVideoZone" placement with pause set to false.
        Advertisement.Show("rewardedVideoZone", new ShowOptions()
        {
            pause = false,
            resultCallback = result =>
            {
                // AdsType, set in GameOver, picks the reward: 0 continues the run, 1 grants 100
                // gold. Only a finished ad earns it.
                if (result != ShowResult.Finished)
                    return;
                if (AdsType == 0)
                {
                    // Hides the game-over button and shows "3" before GameManager.Continue resumes
                    // the run.
                    GameOverBtn.SetActive(false);
                    GameOverContinueCountDownText.gameObject.SetActive(true);
                    GameOverContinueCountDownText.text = "3";
                    ResourceManager.instance.GameManagers.Continue();
                }
                else if (AdsType == 1)
                {
                    ResourceManager.instance.GameManagers.ComputeTheGold(100);
                }
                
            }
        });
    }

    public void GameRetry ()
    {
        // Closes the game-over panel before GameManager.Reset starts a new run.
        UI_GameOver.SetActive(false);

        ResourceManager.instance.GameManagers.Reset();
    }

    public void GoHome()
    {
        // Resets the game, shows the chosen character again and brings back the background before
        // the menu panels reappear.
        ResourceManager.instance.GameManagers.ResetBase ();
        ResourceManager.instance.CharList[NowSelectChar].ThisSelectDisplay();
        ResourceManager.instance.FloorsAndTouchArea.SetActive(false);
        ResourceManager.instance.UIBackgrounds.Show();

        Anim.Play("Idle");
        ResourceManager.instance.FloorsAndTouchArea.SetActive(false);

        UIBasic.SetActive(true);
        UIMain.SetActive(true);
        UICharacterSelect.SetActive(false);
        UI_GameOver.SetActive(false);

        ScoreUI(Data.instance.TopScore);
        TopScoreUI(0);
    }    

}
