/// <summary>
/// Counts launches: the first use in a run saves LaunchTimes plus one.
/// </summary>
public static class GameInfo
{
    static GameInfo()
    {
        PlayerSettingRW.SetPlayerValue("LaunchTimes", LaunchTimes + 1);
    }

    public static int LaunchTimes { get { return PlayerSettingRW.GetPlayerIntValue("LaunchTimes"); } }
}
