/// <summary>
/// Three independent state enums; members number from zero in listed order.
/// </summary>
public enum GAME_STATE
{
    START,
    RESULTS,
    IDLE
}

public enum EGAME_STATE
{
    INGAME,
    RESULT
}

public enum KGAME_STATE
{
    START,
    IDLE,
    RESULT
}
