/*
 * Shared tuning constants live in GameConst, and mutable round state lives in Gdata. Both hold
 * static fields that GameManager, Character, Coin and the other components read and write
 * directly.
 */
using UnityEngine;

public static class GameConst {
    //이 위치 넘어가면 끝.
    public const float FitLineX = 0.48f;
    //y = 0.68
    public const float FitLineY = 0.68f;

    //튕길때 서클 위치
    public const float FloorLinePosX = 0.68f - 0.16f;

    public const float FloorLinePosY = 0.72f;
    public const int MaxDisplayUFO = 50;
    //UFO랜덤 시간
    public const float DisplayUFOTimeMin = 1f;
    public const float DisplayUFOTimeMax = 1.5f;

    //ufo 코인 공식
    public const int UFO_MinCoin = 1;
    public const int UFO_MaxCoin = 2;
    /// <summary>
    /// Pooled coins park here when unused, well outside the ±0.48 by ±0.68 play bounds.
    /// </summary>
    public static Vector3 HidePos = new Vector3(15, 15, 0);
    public static int CharacterCount = 0;
    public static bool Audio = true;
}


public static class Gdata {
    public static int SelectCharIndex;
    public static int Damage = 1;
    public static bool Continue;
    public static bool BackKeyCheck;
    public static int GameStartCount;
    public static int BounceCount;
    public static int Combo;
    public static int Count;
    /// <summary>
    /// Bounce speed. Reset sets it to 0.35 and Continue to 0.55, and each circle bounce adds
    /// PlusForce while it is below MaxForce.
    /// </summary>
    public static float Force;
    public static float MaxForce = 1f;
    public static float PlusForce = 0.015f;

    public static Vector2 TemForce;
    /// <summary>
    /// Play enables touch input, bounds checks and UFO spawning in GameManager.Update; Stop halts
    /// them.
    /// </summary>
    public static GameState State = GameState.Stop;
    public static int DisplayUFO;
    public static float UFOTime;

    public static bool IsAds = true;
}
