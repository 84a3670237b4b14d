// Stand-ins for the outside services that the game talks to: ads (ZAdsMgr), the app store (ZIAPMgr: it answers
// unpaid and grants nothing), sign-in and leaderboards (ZPlatformCenterMgr), analytics (ZAnalytics), notifications
// (ZNotificationMgr) and the native share sheet (ZFollowUsMgr). Each logs what it is asked.
using UnityEngine;

/// <summary>
/// Beyond writing log lines, these classes keep only two pieces of state. ZAdsMgr reads removeAds
/// from the PlayerPrefs key "Removeads" on Awake, taking 0 when the key is unset. It reports an
/// interstitial as available once RequestInterstitial has run, and nothing here clears that flag.
/// ZAnalytics joins the event name and its values with spaces, trimming the trailing space that an
/// event without values would leave.
/// </summary>
public enum BANNER_TYPE { BOTTOM_BANNER }

public enum ZIAPItem { COIN_400, COIN_1000, COIN_3000, COIN_5000 }

public class ZAdsMgr : MonoBehaviour
{
    public int removeAds;
    bool m_interstitialRequested;

    void Awake()
    {
        removeAds = PlayerPrefs.GetInt("Removeads", 0);
    }

    public void ShowBanner(BANNER_TYPE type)
    {
        Debug.Log("ZAdsMgr.ShowBanner " + type);
    }

    public void RequestInterstitial()
    {
        m_interstitialRequested = true;
        Debug.Log("ZAdsMgr.RequestInterstitial");
    }

    public bool IsInterstitialAvailable()
    {
        return m_interstitialRequested;
    }

    public void ShowInsterstitial()
    {
        Debug.Log("ZAdsMgr.ShowInsterstitial");
    }
}

public class ZIAPMgr : MonoBehaviour
{
    public void PurchaseRemoveAds()
    {
        Debug.Log("ZIAPMgr.PurchaseRemoveAds: not paid");
    }

    public void PurchaseCoins(ZIAPItem item)
    {
        Debug.Log("ZIAPMgr.PurchaseCoins " + item + ": not paid");
    }

    public void RestorePurchases()
    {
        Debug.Log("ZIAPMgr.RestorePurchases: nothing to restore");
    }
}

public class ZPlatformCenterMgr : MonoBehaviour
{
    public void Login()
    {
        Debug.Log("ZPlatformCenterMgr.Login");
    }

    public void PostScore(int score, string leaderboardId)
    {
        Debug.Log("ZPlatformCenterMgr.PostScore " + score + " " + leaderboardId);
    }

    public void PostUnlockAchievement(string achievementId)
    {
        Debug.Log("ZPlatformCenterMgr.PostUnlockAchievement " + achievementId);
    }

    public void ShowLeaderboardUI(string leaderboardId)
    {
        Debug.Log("ZPlatformCenterMgr.ShowLeaderboardUI " + leaderboardId);
    }

    public void OpenAchievements()
    {
        Debug.Log("ZPlatformCenterMgr.OpenAchievements");
    }
}

public class ZAnalytics : MonoBehaviour
{
    static void Send(string eventName, params object[] values)
    {
        Debug.Log(("ZAnalytics." + eventName + " " + string.Join(" ", values)).TrimEnd());
    }

    public void SendEarnCoinsEvent(string source, int level) { Send("SendEarnCoinsEvent", source, level); }
    public void SendLevelComplete(string mode, int level, int attempts) { Send("SendLevelComplete", mode, level, attempts); }
    public void SendLevelStart(string mode, int level, int attempts) { Send("SendLevelStart", mode, level, attempts); }
    public void SendCurrentCoins(int coins) { Send("SendCurrentCoins", coins); }
    public void SendSpendShopItemEvent(string item, int price) { Send("SendSpendShopItemEvent", item, price); }
    public void SendCharComplete(string kind, int count) { Send("SendCharComplete", kind, count); }
    public void SendModesButton() { Send("SendModesButton"); }
    public void SendNoAdsButton() { Send("SendNoAdsButton"); }
    public void SendShareButton() { Send("SendShareButton"); }
    public void SendShopButton() { Send("SendShopButton"); }
    public void SendRateUsButton() { Send("SendRateUsButton"); }
    public void SendRestoreIAPButton() { Send("SendRestoreIAPButton"); }
    public void SendMoreGamesButton() { Send("SendMoreGamesButton"); }
    public void SendSkipComplete() { Send("SendSkipComplete"); }
}

public class ZNotificationMgr : MonoBehaviour
{
}

public class ZFollowUsMgr : MonoBehaviour
{
    public void Share()
    {
        Debug.Log("ZFollowUsMgr.Share: native share sheet");
    }
}
