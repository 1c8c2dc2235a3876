/*
 * Runs each round of the game. Awake sets the frame rate and orientation, sets up the
 * EncryptedPlayerPrefs keys, ads and the GPGS login, then builds fixed pools of circles, UFOs,
 * coins and combo objects. PickAndGameStart selects the character, and one second later Reset
 * starts play. During play, Update turns a touch on one of four floor strips into a bounce circle
 * on that edge, ends the round when the character leaves the area, and spawns UFOs on a random
 * timer. Gameover, Continue, GameStop and GameReStart switch Gdata.State and the character's
 * velocity between play and pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Pool sizes are 20 UFOs, 10 circles, 60 coins and 10 combos. The coin and combo arrays are
    /// static, so they can be reached without an instance.
    /// </summary>
    int MaxUFO = 20;
    public GameObject PF_Cicle;
    int CircleNum = 10;
    /// <summary>
    /// Parking spot for idle circles, away from the play area.
    /// </summary>
    Vector3 CircleBasePos = new Vector3(10, 10, 0);
    Touch Touchs = new Touch();

    Transform CharPos;
    Character CharCs;
    public GameObject GameOver;
    public AudioClip SoundFail;

    public GameObject PF_UFO;
    public UFO[] UFOs;

    public GameObject PF_Coin;
    public static int MaxCoin = 60;
    public static Coin[] Coins;

    public GameObject PF_Combo;
    public static int MaxCombo = 10;
    public static Combo[] Combos;

    Transform[] CircleObj;
    Animator[] CircleAnim;
    int NowCircleInx = 0;
    RaycastHit2D HitObj;

    float CheckTouchTime;

    float TemVal;
    Vector3 TemVec3;
    Quaternion TemQua;

    void Awake() {
        Application.targetFrameRate = 70;
        Screen.orientation = ScreenOrientation.Portrait;

        // The keys are assigned here, before the Data.IsAudio read at the end of Awake goes
        // through EncryptedPlayerPrefs.
        EncryptedPlayerPrefs.keys = new string[5];

        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

        // Gdata.IsAds records whether ads are supported on this platform.
        if (Advertisement.isSupported) {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("ADS_GAME_ID_PLACEHOLDER", false);
            Gdata.IsAds = true;
        }
        else {
            Gdata.IsAds = false;
        }


        MonoSingleton<GPGS>.instance.InitializeGPGS();

        if (!MonoSingleton<GPGS>.instance.bLogin) {
            MonoSingleton<GPGS>.instance.LoginGPGS();
        }

        // Stores how many CharType values exist.
        GameConst.CharacterCount = System.Enum.GetValues(typeof(CharType)).Length;

        CircleObj = new Transform[CircleNum];
        CircleAnim = new Animator[CircleNum];

        // Every circle starts at CircleBasePos, and MakeCircle moves it into place when it is
        // used.
        for (int a = 0; a < CircleNum; a++) {
            CircleObj[a] = (Instantiate(PF_Cicle, CircleBasePos, Quaternion.identity) as GameObject).GetComponent<Transform>();
            CircleObj[a].name = "Circle_" + a;
            CircleAnim[a] = CircleObj[a].GetComponent<Animator>();
        }

        UFOs = new UFO[MaxUFO];
        for (int a = 0; a < MaxUFO; a++) {
            UFOs[a] = Instantiate(PF_UFO).GetComponent<UFO>();
        }

        Coins = new Coin[MaxCoin];
        for (int a = 0; a < MaxCoin; a++) {
            Coins[a] = Instantiate(PF_Coin).GetComponent<Coin>();
        }

        Combos = new Combo[MaxCombo];
        for (int a = 0; a < MaxCombo; a++) {
            Combos[a] = Instantiate(PF_Combo).GetComponent<Combo>();
        }

        Gdata.State = GameState.Stop;

        // A stored 1 turns sound off; any other value leaves it on.
        if (MonoSingleton<Data>.instance.IsAudio == 1) {
            GameConst.Audio = false;
        }
        else {
            GameConst.Audio = true;
        }
    }

    /// <summary>
    /// Applies a gold change only if the balance stays at or above zero. For example, 5 gold plus
    /// -8 returns false and changes nothing. On success, the gold UI is refreshed and true is
    /// returned.
    /// </summary>
    public bool ComputeTheGold(int SGold) {
        if (MonoSingleton<Data>.instance.Gold + SGold >= 0) {
            MonoSingleton<Data>.instance.Gold += SGold;
            MonoSingleton<ResourceManager>.instance.UIManagers.GoldUI();
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// On regaining focus on Android during play, opens the pause screen unless BackKeyCheck is
    /// set.
    /// </summary>
    void OnApplicationFocus(bool b) {
        if (b) {
            if (!Gdata.BackKeyCheck && Application.platform == RuntimePlatform.Android) {
                if (Gdata.State == GameState.Play) {
                    MonoSingleton<ResourceManager>.instance.UIManagers.GameStop();
                }
            }
        }
    }

    /// <summary>
    /// CharCs and CharPos are set here; Update's bounds check and Reset both depend on them.
    /// </summary>
    public void PickAndGameStart() {

        CharCs = MonoSingleton<ResourceManager>.instance.CharList[Gdata.SelectCharIndex];
        CharPos = CharCs.transform;

        MonoSingleton<ResourceManager>.instance.UIManagers.GamePlayUISetting();
        MonoSingleton<ResourceManager>.instance.UIBackgrounds.Hide();
        MonoSingleton<ResourceManager>.instance.Backgrounds.Reset();

        CharCs.PlayReady();
        StartCoroutine("WaitStart");

    }

    /// <summary>
    /// The one-second wait covers most of PlayReady's shrink before the floors appear and play
    /// begins.
    /// </summary>
    IEnumerator WaitStart() {
        yield return new WaitForSeconds(1f);

        MonoSingleton<ResourceManager>.instance.FloorsAndTouchArea.SetActive(true);
        Reset();
    }

    /// <summary>
    /// Returns every circle, UFO and coin to its idle state, and re-enables circle colliders that
    /// earlier bounces disabled.
    /// </summary>
    public void ResetBase() {
        for (int a = 0; a < CircleNum; a++) {
            CircleObj[a].position = CircleBasePos;
            CircleObj[a].GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        }

        for (int a = 0; a < MaxUFO; a++) {
            UFOs[a].Reset();
        }

        for (int a = 0; a < MaxCoin; a++) {
            Coins[a].Reset();
        }
    }

    /// <summary>
    /// Round counters are cleared before ResetBase and the switch to Play, so the first Play frame
    /// starts with Count 0 and force 0.35. CharCs.ReStart then launches the character at that
    /// force.
    /// </summary>
    public void Reset() {

        MonoSingleton<Data>.instance.PlayCount++;
        Gdata.GameStartCount++;
        Gdata.BounceCount = 0;
        Gdata.Combo = 0;
        Gdata.Damage = 1;

        Gdata.Continue = false;
        Gdata.UFOTime = 0;
        Gdata.DisplayUFO = 0;
        Gdata.Count = 0;
        Gdata.Force = 0.35f;

        ResetBase();
        Gdata.State = GameState.Play;
        // The best-score display is cleared to 0 for the round; Gameover fills in the stored best.
        MonoSingleton<ResourceManager>.instance.UIManagers.ScoreUI(0);
        MonoSingleton<ResourceManager>.instance.UIManagers.TopScoreUI(0);
        CharCs.ReStart();

    }

    public void Continue() {

        // Count is kept so the score carries over, and Force is raised to 0.55 for the resumed
        // run.
        Gdata.Continue = true;
        Gdata.Force = 0.55f;

        MonoSingleton<ResourceManager>.instance.UIManagers.ScoreUI(Gdata.Count);
        MonoSingleton<ResourceManager>.instance.UIManagers.TopScoreUI(0);
        StartCoroutine("ContinueCountDown");
    }

    IEnumerator ContinueCountDown() {
        MonoSingleton<ResourceManager>.instance.UIManagers.GameOverContinueCountDownText.text = "3";
        yield return new WaitForSeconds(1f);
        MonoSingleton<ResourceManager>.instance.UIManagers.GameOverContinueCountDownText.text = "2";
        yield return new WaitForSeconds(1f);
        MonoSingleton<ResourceManager>.instance.UIManagers.GameOverContinueCountDownText.text = "1";
        yield return new WaitForSeconds(1f);
        // State returns to Play only after the three-second countdown, so Update ignores touches
        // and bounds until then. ReStart relaunches the character from the centre at the raised
        // force.
        Gdata.State = GameState.Play;
        MonoSingleton<ResourceManager>.instance.UIManagers.UI_GameOver.SetActive(false);
        CharCs.ReStart();
    }

    void Update() {
        if (!Gdata.BackKeyCheck)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKey(KeyCode.Escape))
                {
                    // Escape during play pauses the game; in any other state it asks whether to
                    // quit.
                    if (Gdata.State == GameState.Play) {
                        MonoSingleton<ResourceManager>.instance.UIManagers.GameStop();
                    }
                    else {
                        MonoSingleton<ResourceManager>.instance.UIManagers.GameEndCheckPopup();
                    }
                }
            }
        }

        if (Gdata.State == GameState.Play) {
            // CheckTouchTime counts down toward zero, and a touch places a circle only once it is
            // zero or less.
            if (CheckTouchTime > 0) {
                CheckTouchTime -= Time.deltaTime;
            }

            // Only one or two simultaneous touches are handled, and only the Began phase of the
            // first touch places a circle.
            if (Input.touchCount <= 2 && Input.touchCount > 0) {
                Touchs = Input.GetTouch(0);
                if (Touchs.phase == TouchPhase.Began) {
                    if (CheckTouchTime <= 0) {
                        // TouchPos is the world point under the finger; MakeCircle uses it to
                        // position the circle along the tapped edge.
                        Vector3 TouchPos = Camera.main.ScreenToWorldPoint(new Vector3(Touchs.position.x, Touchs.position.y, 0f));

                        HitObj = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Touchs.position), Touchs.position);
                        if (HitObj.collider) {
                            // Each floor tag maps to an edge type for MakeCircle: 0 top, 1 right,
                            // 2 bottom, 3 left.
                            if (HitObj.transform.CompareTag("Floor_Top")) {
                                MakeCircle(TouchPos, 0);
                            }
                            else if (HitObj.transform.CompareTag("Floor_Right")) {
                                MakeCircle(TouchPos, 1);
                            }
                            else if (HitObj.transform.CompareTag("Floor_Bottom")) {
                                MakeCircle(TouchPos, 2);
                            }
                            else if (HitObj.transform.CompareTag("Floor_Left")) {
                                MakeCircle(TouchPos, 3);
                            }
                        }

                    }
                }
            }

            // The round ends once |y| reaches 0.73 or |x| reaches 0.53, just past the edge lines
            // where circles are placed (0.72 and 0.52).
            if (Mathf.Abs(CharPos.position.y) >= 0.73f || Mathf.Abs(CharPos.position.x) >= 0.53f) {
                Gameover();
            }

            // When the timer runs out and Gdata.DisplayUFO is below 50, the first hidden UFO in
            // the pool is shown using the character's position, and the timer is reset to 1 to 1.5
            // s. If all 20 UFOs are showing, the timer stays at zero and the next frame tries
            // again.
            if (Gdata.UFOTime <= 0) {
                if (Gdata.DisplayUFO < GameConst.MaxDisplayUFO) {
                    for (int a = 0; a < MaxUFO; a++) {
                        if (!UFOs[a].IsDisplay) {
                            UFOs[a].ShowUFO(CharPos.position);
                            Gdata.UFOTime = Random.Range(GameConst.DisplayUFOTimeMin, GameConst.DisplayUFOTimeMax);
                            break;
                        }
                    }
                }
            }
            else {
                Gdata.UFOTime -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Stops play, zeroes the character's velocity after Stop's delay, and stores Count as the top
    /// score when it beats the stored value. The top-score UI is filled before that store, so it
    /// shows the previous best. On every fifth round start (the 5th, 10th and so on), an ad is
    /// shown if one is ready.
    /// </summary>
    void Gameover() {
        MonoSingleton<ResourceManager>.instance.UIManagers.GameOver();
        Gdata.State = GameState.Stop;
        CharCs.Stop();
        if (GameConst.Audio) {
            AudioSource.PlayClipAtPoint(SoundFail, Vector2.zero, 0.3f);
        }

        MonoSingleton<ResourceManager>.instance.UIManagers.TopScoreUI(MonoSingleton<Data>.instance.TopScore);
        MonoSingleton<ResourceManager>.instance.UIManagers.GameOver();

        if (Gdata.Count > MonoSingleton<Data>.instance.TopScore) {
            MonoSingleton<Data>.instance.TopScore = Gdata.Count;
        }
        if (Gdata.GameStartCount % 5 == 0) {
            if (Advertisement.isReady()) {
                Advertisement.Show();
            }
        }
    }

    /// <summary>
    /// Saves the velocity in Gdata.TemForce and zeroes it; GameReStart restores that saved
    /// velocity, so the two calls go in pairs.
    /// </summary>
    public void GameStop() {
        Gdata.State = GameState.Stop;
        Gdata.TemForce = CharCs.Rigi.velocity;
        CharCs.Rigi.velocity = Vector2.zero;
    }

    public void GameReStart() {
        Gdata.State = GameState.Play;
        CharCs.Rigi.velocity = Gdata.TemForce;
    }

    /// <summary>
    /// Places the next pooled circle on the tapped edge, clamping its coordinate along that edge to
    /// the play bounds. The rotation is set per edge: top -180, right 90, bottom 0, left -90
    /// degrees. For example, a top tap at x 0.6 gives the position (0.48, 0.72, 1).
    /// </summary>
    void MakeCircle(Vector3 Pos, int Type) {
        switch (Type) {
            case 0:
                TemVal = Pos.x;
                if (TemVal > GameConst.FitLineX) {
                    TemVal = GameConst.FitLineX;
                }
                else if (TemVal < -GameConst.FitLineX) {
                    TemVal = -GameConst.FitLineX;
                }
                TemVec3 = new Vector3(TemVal, GameConst.FloorLinePosY, 1);
                TemQua = Quaternion.Euler(new Vector3(0, 0, -180));
                break;
            case 1:
                TemVal = Pos.y;
                if (TemVal > GameConst.FitLineY) {
                    TemVal = GameConst.FitLineY;
                }
                else if (TemVal < -GameConst.FitLineY) {
                    TemVal = -GameConst.FitLineY;
                }
                TemVec3 = new Vector3(GameConst.FloorLinePosX, TemVal, 1);
                TemQua = Quaternion.Euler(new Vector3(0, 0, 90));
                break;
            case 2:
                TemVal = Pos.x;
                if (TemVal > GameConst.FitLineX) {
                    TemVal = GameConst.FitLineX;
                }
                else if (TemVal < -GameConst.FitLineX) {
                    TemVal = -GameConst.FitLineX;
                }
                TemVec3 = new Vector3(TemVal, -GameConst.FloorLinePosY, 1);
                TemQua = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case 3:
                TemVal = Pos.y;
                if (TemVal > GameConst.FitLineY) {
                    TemVal = GameConst.FitLineY;
                }
                else if (TemVal < -GameConst.FitLineY) {
                    TemVal = -GameConst.FitLineY;
                }
                TemVec3 = new Vector3(-GameConst.FloorLinePosX, TemVal, 1);
                TemQua = Quaternion.Euler(new Vector3(0, 0, -90));
                break;
        }
        // Reuses slot NowCircleInx and re-enables its collider, which a bounce may have disabled.
        CircleObj[NowCircleInx].position = TemVec3;
        CircleObj[NowCircleInx].localRotation = TemQua;
        CircleObj[NowCircleInx].GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        CircleAnim[NowCircleInx].Play("Touch");
        // Starts hiding the circle placed just before this one, wrapping from slot 0 back to slot
        // 9, so each new circle retires the previous one.
        StartCoroutine(CircleHide(NowCircleInx - 1 < 0 ? CircleNum - 1 : NowCircleInx - 1));

        // Advances the ring index through 0 to 9 and wraps back to 0.
        NowCircleInx = (NowCircleInx + 1 > CircleNum - 1) ? 0 : NowCircleInx + 1;
    }

    IEnumerator CircleHide(int Inx) {
        CircleAnim[Inx].Play("Hide");
        yield return new WaitForSeconds(0.5f);
        CircleObj[Inx].position = CircleBasePos;

    }

    /// <summary>
    /// Adds to the round score and refreshes the score UI; Character.Kill calls this with 1.
    /// </summary>
    public void ScorePlus(int p) {
        Gdata.Count += p;
        MonoSingleton<ResourceManager>.instance.UIManagers.ScoreUI(Gdata.Count);
    }

    /// <summary>
    /// Launches up to Num idle coins from Pos, scanning the pool in order. If fewer than Num are
    /// free, it launches only those it finds.
    /// </summary>
    public void CoinSpray(int Num, Vector2 Pos) {
        for (int a = 0; a < MaxCoin; a++) {
            if (!Coins[a].IsDisplay) {
                Coins[a].MakeRandomCoin(Pos);
                Num--;
            }
            if (Num <= 0) break;
        }
    }

}
