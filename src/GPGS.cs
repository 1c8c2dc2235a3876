using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Play Games sign-in and leaderboard: bLogin keeps the answer of the last sign-in.
/// </summary>
public class GPGS : MonoSingleton<GPGS>
{
    public bool bLogin;

    public void InitializeGPGS()
    {
        PlayGamesPlatform.Activate();
    }

    public void LoginGPGS()
    {
        PlayGamesPlatform.Instance.Authenticate(success => bLogin = success);
    }

    public void RankingShow()
    {
        if (bLogin)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            LoginGPGS();
        }
    }
}
