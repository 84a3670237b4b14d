using UnityEngine;

/// <summary>
/// One game mode as GameScene shows it. GameScene tells the modes apart by their object's name.
/// </summary>
public class GameMode : MonoBehaviour
{
    public string displayName;
    public Color bgColor;
    public Color particleColor;
    public string leaderboardAndroid;
}
