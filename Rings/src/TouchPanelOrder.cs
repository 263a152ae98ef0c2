/// <summary>
/// Touch layers, sent as EventCenter keys. They stay clear of the keys 1 to 6 that the map and the
/// quit dialog use.
/// </summary>
public enum TouchPanelOrder
{
    Base = 10,
    MainPage = 11
}
