using UnityEngine;

/// <summary>
/// Shows a reward popup when one is earned, and its success popup once the reward is handed out.
/// </summary>
public class ZRewardsMgr : MonoBehaviour
{
    public static ZRewardsMgr instance;

    public GameObject m_rewardPopup;
    public GameObject m_rewardSuccessPopup;
    public GameObject m_shopButton;

    private bool m_rewardEarned;

    void Awake()
    {
        instance = this;
    }

    public void ShowReward()
    {
        m_rewardEarned = true;
        m_rewardPopup.SetActive(true);
    }

    public bool WillShowRewardSuccess()
    {
        return m_rewardEarned;
    }

    public void ShowRewardSuccess()
    {
        m_rewardEarned = false;
        m_rewardPopup.SetActive(false);
        m_rewardSuccessPopup.SetActive(true);
    }

    public void ShowShopButton(bool show)
    {
        m_shopButton.SetActive(show);
    }
}
