/*
 * Builds the fixed catalog of raw materials. The constructor creates twenty MaterialDescription
 * entries, one for each of four metals (steel, aluminum, brass, copper) in each of five shapes
 * (rod, hexahedron, square, sheet, pipe), and appends them to the inherited itemList. Each entry
 * gets a ruble and a gold price, and its experience reward is copied from the gold price.
 */
using UnityEngine;
using System.Xml.Serialization;

public class MaterialItemRepository : ItemRepository
{
	/// <summary>
	/// Entries are grouped by shape, with metals in the order steel, aluminum, brass, copper. Ruble
	/// prices rise 200 per step for rods, hexahedra and squares, so rods cost 400, 600, 800 and
	/// 1000, and 300 per step for sheets and pipes.
	/// </summary>
	public MaterialItemRepository()
	{
		MaterialDescription item;

        item = new MaterialDescription(MaterialDescription.MaterialType.SteelRod);
        item.priceRUB = 400;
        item.priceGold = 1;
        // Only this entry assigns playerLvl; the others keep MaterialDescription's starting value.
        item.playerLvl = 0;
        // expUp is read from priceGold, so this line must follow the priceGold assignment or it
        // would copy the earlier value; the (int) conversion turns 1 gold into 1 experience point
        // here.
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.AluminumRod);
        item.priceRUB = 600;
        item.priceGold = 1;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.BrassRod);
        item.priceRUB = 800;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.CopperRod);
        item.priceRUB = 1000;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.SteelHexahedron);
        item.priceRUB = 500;
        item.priceGold = 1;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.AluminumHexahedron);
        item.priceRUB = 700;
        item.priceGold = 1;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.BrassHexahedron);
        item.priceRUB = 900;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.CopperHexahedron);
        item.priceRUB = 1100;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.SteelSquare);
        item.priceRUB = 600;
        item.priceGold = 1;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.AluminumSquare);
        item.priceRUB = 800;
        item.priceGold = 1;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.BrassSquare);
        item.priceRUB = 1000;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.CopperSquare);
        item.priceRUB = 1200;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        // Gold prices across the sheet group run 2, 2, 3, 4, and expUp follows them exactly.
        item = new MaterialDescription(MaterialDescription.MaterialType.SteelSheet);
        item.priceRUB = 1000;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.AluminumSheet);
        item.priceRUB = 1300;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.BrassSheet);
        item.priceRUB = 1600;
        item.priceGold = 3;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.CopperSheet);
        item.priceRUB = 1900;
        item.priceGold = 4;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        // Pipes carry the highest ruble price of the five shapes for each metal, from 1200 for
        // steel up to 2100 for copper.
        item = new MaterialDescription(MaterialDescription.MaterialType.SteelPipe);
        item.priceRUB = 1200;
        item.priceGold = 2;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.AluminumPipe);
        item.priceRUB = 1500;
        item.priceGold = 3;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.BrassPipe);
        item.priceRUB = 1800;
        item.priceGold = 4;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);

        item = new MaterialDescription(MaterialDescription.MaterialType.CopperPipe);
        item.priceRUB = 2100;
        item.priceGold = 4;
        item.expUp = (int)item.priceGold;
        itemList.Add(item);
	}
}
