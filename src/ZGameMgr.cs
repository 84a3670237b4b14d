using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's settings (the leaderboards of the modes, the store and social addresses) and its pause state.
/// </summary>
public class ZGameMgr : MonoBehaviour
{
    public static ZGameMgr instance;

    public bool isPause;

    public List<ZLeaderboardEntry> m_listLeaderboard;

    public string FOLLOWUS_URL_ANDROID;
    public string LIKEUS_URL_ANDROID;
    public string RATEUS_URL_ANDROID;
    public string MOREGAMES_URL_ANDROID;
    public string GAME_HASHTAG;

    void Awake()
    {
        instance = this;
    }

    public void Resume()
    {
        isPause = false;
        Time.timeScale = 1;
    }
}

/// <summary>
/// One mode's leaderboard: saveName is the PlayerPrefs key that keeps its best level.
/// </summary>
[System.Serializable]
public class ZLeaderboardEntry
{
    public string saveName;
}
