/// <summary>
/// One line of the levels data file: with timeRecurring the timer refills on every can.
/// </summary>
[System.Serializable]
public class Level
{
    public bool timeRecurring;
    public int time;
    public int quota;
    public int volume;
    public int reward;
}
