/// <summary>
/// The game's workshops, as WorkshopStates.
/// </summary>
public class WindowTileListScrollWorkshopList : WindowTileListScroll
{
}
