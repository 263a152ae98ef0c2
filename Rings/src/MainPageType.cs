/// <summary>
/// The lobby pages that MainPageManager opens.
/// </summary>
public enum MainPageType
{
    DailyReward,
    Store,
    Treasure,
    Friend,
    Setting
}
