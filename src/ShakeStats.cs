/// <summary>
/// Multipliers that a skin gives the can; 1 leaves a value as it is.
/// </summary>
[System.Serializable]
public class ShakeStats
{
    public float shakeModifier = 1;
    public float volumeModifier = 1;
    public float drainModifier = 1;
    public float timeModifier = 1;
    public float coinsModifier = 1;
}
