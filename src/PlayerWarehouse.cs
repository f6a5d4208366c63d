/// <summary>
/// Saved player totals, each a PlayerPrefs integer under its own key, read and written on every
/// access, so they last between runs and read 0 until first set.
/// </summary>
public static class PlayerWarehouse
{
    public static int BestScoreRecord
    {
        get { return PlayerSettingRW.GetPlayerIntValue("BestScoreRecord"); }
        set { PlayerSettingRW.SetPlayerValue("BestScoreRecord", value); }
    }

    public static int PlayerMoney
    {
        get { return PlayerSettingRW.GetPlayerIntValue("PlayerMoney"); }
        set { PlayerSettingRW.SetPlayerValue("PlayerMoney", value); }
    }

    public static int TotalGamePlayRounds
    {
        get { return PlayerSettingRW.GetPlayerIntValue("TotalGamePlayRounds"); }
        set { PlayerSettingRW.SetPlayerValue("TotalGamePlayRounds", value); }
    }
}
