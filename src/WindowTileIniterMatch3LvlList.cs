/*
 * Fills one row of five match-3 level tiles from a list item description. Init casts the inherited
 * itemDescription, gives each tile a back-reference to this list, then hands tile k the level info
 * at index k−1 (0 to 4). The back-reference must be set before InitWiew, because each tile reads
 * colorDisabled and the loop colors from this object while painting itself.
 */
using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------------------------
public class WindowTileIniterMatch3LvlList : WindowTileIniter {

    public Match3LvlListItemDescription match3LvlListItemDescription;
    public WindowTileIniterMatch3LvlTile lvlTile_1;
    public WindowTileIniterMatch3LvlTile lvlTile_2;
    public WindowTileIniterMatch3LvlTile lvlTile_3;
    public WindowTileIniterMatch3LvlTile lvlTile_4;
    public WindowTileIniterMatch3LvlTile lvlTile_5;

    //variables fot edit Match3 tile  colors by color loop
    public Color colorLoop0;
    public Color colorLoop1;
    public Color colorLoop2;
    public Color colorLoop3;
    public Color colorLoop4;
    /// <summary>
    /// Used for locked tiles, and as the fallback color when the loop counter is outside 0–4.
    /// </summary>
    public Color colorDisabled;

    /// <summary>
    /// Read only by the tile's OutlineTextColorByLoop, which maps loop counter values 0–4 to these
    /// five.
    /// </summary>
    public Color colorTextOutlineLoop0;
    public Color colorTextOutlineLoop1;
    public Color colorTextOutlineLoop2;
    public Color colorTextOutlineLoop3;
    public Color colorTextOutlineLoop4;

    // Use this for initialization
    public override void Init()
    {
        base.Init();

        match3LvlListItemDescription = (Match3LvlListItemDescription)itemDescription;
        lvlTile_1.WindowTileIniterMatch3LvlList = this;
        lvlTile_2.WindowTileIniterMatch3LvlList = this;
        lvlTile_3.WindowTileIniterMatch3LvlList = this;
        lvlTile_4.WindowTileIniterMatch3LvlList = this;
        lvlTile_5.WindowTileIniterMatch3LvlList = this;

        // Indexes are fixed, so lvlTile_1 always shows GetMatch3LvlInfo(0) and lvlTile_5 shows
        // GetMatch3LvlInfo(4).
        lvlTile_1.InitWiew(match3LvlListItemDescription.GetMatch3LvlInfo(0));
        lvlTile_2.InitWiew(match3LvlListItemDescription.GetMatch3LvlInfo(1));
        lvlTile_3.InitWiew(match3LvlListItemDescription.GetMatch3LvlInfo(2));
        lvlTile_4.InitWiew(match3LvlListItemDescription.GetMatch3LvlInfo(3));
        lvlTile_5.InitWiew(match3LvlListItemDescription.GetMatch3LvlInfo(4));
        
    }
   
}
