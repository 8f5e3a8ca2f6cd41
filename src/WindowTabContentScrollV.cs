/// <summary>
/// The list of a window's scrolled tab, and whether its tiles must be made again.
/// </summary>
public class WindowTabContentScrollV
{
	public bool needReinit;
	public WindowTileListScroll scrollItemList;
}
