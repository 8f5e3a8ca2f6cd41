/*
 * Builds the fixed catalog of machine descriptions that this repository serves. The constructor
 * creates one MachineDescription per model, fills in its prices, unlock level, worker level,
 * placement vectors, tile footprint, experience reward and lifetime, and appends it to the
 * inherited itemList. The first twenty-eight entries form a level ladder, and the last seven are
 * special offers with a daily gold profit and a translated offer label. After every entry is
 * filled, a final pass calls InitMaxRepair on each one. FindMachine serves lookups by delegating
 * to the inherited Find and casting the result.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// The class has no fields of its own; itemList and Find come from ItemRepository.
/// </summary>
public class MachineItemRepository : ItemRepository
{

	/// <summary>
	/// Entries are appended in the order written, so itemList holds the ladder in ascending
	/// playerLvl and then the special offers, which all sit at playerLvl 1.
	/// </summary>
	public MachineItemRepository()
	{
		// One local is reused for every entry, but each new call makes a fresh object, so
		// reassigning item never changes an entry already added to itemList.
		MachineDescription item;
		// For ladder entries up to TN600, priceGold is priceRUB divided by 500: 5000 / 500 = 10
		// here, and 480000 / 500 = 960 for CT61160.
		item = new MachineDescription (MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT16k20);
		item.priceRUB = 5000;
		item.priceGold = 10;
        // workersLvl rises in bands over playerLvl: 0 for levels 1 to 4, 1 for 5 to 14, 2 for 15
        // to 24, and 3 from 25 on and for every special offer.
        item.playerLvl = 1;
        item.workersLvl = 0;
        // zeroTilePos and offsetWorkerPos are set by hand for each model and are not computed from
        // tileWidth or tileHeight, so changing the footprint does not move them.
        item.zeroTilePos = new Vector2(0.355f, -3.509f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        // The footprint is tileWidth by tileHeight, 4 by 2 here; every size in the catalog is
        // even, from 2 by 2 up to 12 by 6 for V4000.
        item.tileWidth = 4;
        item.tileHeight = 2;
        // expUp is 2 here although playerLvl is 1; from the next entry through KTM25, expUp equals
        // playerLvl.
        item.expUp = 2;
	    // TotalSeconds is a double and the int cast truncates it; 1.75 days gives 1.75 × 86400 =
	    // 151200, a whole number, so nothing is cut off.
	    item.lifeTime = (int)(TimeSpan.FromDays(1.75f).TotalSeconds);  // 1 день 18 ч.
        // Only this entry assigns scaleIcon; every other entry keeps the value MachineDescription
        // starts with.
        item.scaleIcon = false;
        // Add appends, so the position of each block in this constructor is its position in
        // itemList.
        itemList.Add (item);

		item = new MachineDescription (MachineDescription.KindOfMachine.Milling, MachineDescription.TypeOfMachine.STM_V);
		item.priceRUB = 5000;
		item.priceGold = 10;
        item.playerLvl = 2;
        item.workersLvl = 0;
        item.zeroTilePos = new Vector2(0.058f, -3.302f);
        item.offsetWorkerPos = new Vector2(1f, -1f);
        item.tileWidth = 2;
        item.tileHeight = 2;
        item.expUp = 2;
        // Same lifetime as CT16k20, 151200 seconds.
        item.lifeTime = (int)(TimeSpan.FromDays(1.75f).TotalSeconds);   // 1 день 18 ч.
        itemList.Add (item);

		item = new MachineDescription (MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT16k25);
		item.priceRUB = 8000;
		item.priceGold = 16;
        item.playerLvl = 3;
        item.workersLvl = 0;
        item.zeroTilePos = new Vector2(0.556f, -3.287f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 3;
        // The TimeSpan(days, hours, minutes, seconds) form gives whole hours: (1 × 24 + 20) × 3600
        // = 158400 seconds.
        item.lifeTime = (int)(new TimeSpan(1, 20, 0, 0).TotalSeconds);   // 1 день 20 ч.
        itemList.Add (item);

		item = new MachineDescription (MachineDescription.KindOfMachine.Milling, MachineDescription.TypeOfMachine.STM_H);
		item.priceRUB = 9000;
		item.priceGold = 18;
        item.playerLvl = 4;
        item.workersLvl = 0;
        item.zeroTilePos = new Vector2(0.063f, -3.283f);
        item.offsetWorkerPos = new Vector2(1f, -1f);
        item.tileWidth = 2;
        item.tileHeight = 2;
        item.expUp = 4;
        // (24 + 23) × 3600 = 169200 seconds.
        item.lifeTime = (int)(new TimeSpan(1, 23, 0, 0).TotalSeconds);   // 1 день 23 ч.
        itemList.Add (item);

        item = new MachineDescription(MachineDescription.KindOfMachine.TurningCNC, MachineDescription.TypeOfMachine.SMECPL1600);
        item.priceRUB = 10000;
        item.priceGold = 20;
        item.playerLvl = 5;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.28f, -3.46f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 5;
        item.lifeTime = (int)(new TimeSpan(2, 1, 0, 0).TotalSeconds);   // 2 дня 1 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT6180);
        item.priceRUB = 15000;
        item.priceGold = 30;
        item.playerLvl = 6;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.507f, -3.177f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 6;
        item.lifeTime = (int)(new TimeSpan(2, 4, 0, 0).TotalSeconds);   // 2 дня 4 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.FlatGrinding, MachineDescription.TypeOfMachine.PSH7140);
        item.priceRUB = 20000;
        item.priceGold = 40;
        item.playerLvl = 7;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.368f, -3.236f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 7;
        // The fractional day counts passed to FromDays here and below (2.25, 2.75, 3.125, 3.375,
        // 4.375 and others) are multiples of 1/8, exact in float, so the seconds come out whole:
        // 2.25 × 86400 = 194400.
        item.lifeTime = (int)(TimeSpan.FromDays(2.25f).TotalSeconds);   // 2 дня 6 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.Drilling, MachineDescription.TypeOfMachine.STD30);
        item.priceRUB = 25000;
        item.priceGold = 50;
        item.playerLvl = 8;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.119f, -3.483f);
        item.offsetWorkerPos = new Vector2(1f, -1f);
        item.tileWidth = 2;
        item.tileHeight = 2;
        item.expUp = 8;
        item.lifeTime = (int)(new TimeSpan(2, 9, 0, 0).TotalSeconds);   // 2 дня 9 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.RoundGrinding, MachineDescription.TypeOfMachine.KSH1432);
        item.priceRUB = 35000;
        item.priceGold = 70;
        item.playerLvl = 9;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.365f, -3.353f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 9;
        item.lifeTime = (int)(new TimeSpan(2, 11, 0, 0).TotalSeconds);   // 2 дня 11 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.Drilling, MachineDescription.TypeOfMachine.STD40);
        item.priceRUB = 40000;
        item.priceGold = 80;
        item.playerLvl = 10;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.05833191f, -3.4f);
        item.offsetWorkerPos = new Vector2(1f, -1f);
        item.tileWidth = 2;
        item.tileHeight = 2;
        item.expUp = 10;
        item.lifeTime = (int)(new TimeSpan(2, 15, 0, 0).TotalSeconds);   // 2 дня 15 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.BandSawMachine, MachineDescription.TypeOfMachine.LP350);
        item.priceRUB = 50000;
        item.priceGold = 100;
        item.playerLvl = 11;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.4f, -3.32f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 11;
        item.lifeTime = (int)(TimeSpan.FromDays(2.75f).TotalSeconds);   // 2 дня 18 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.TurningCNC, MachineDescription.TypeOfMachine.SMECPL25);
        item.priceRUB = 75000;
        item.priceGold = 150;
        item.playerLvl = 12;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.297f, -3.301f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 12;
        // 3.125 × 86400 = 270000 seconds.
        item.lifeTime = (int)(TimeSpan.FromDays(3.125f).TotalSeconds);   // 3 дня 3 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.CrankPress, MachineDescription.TypeOfMachine.KP30);
        item.priceRUB = 100000;
        item.priceGold = 200;
        item.playerLvl = 13;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.115f, -3.205f);
        item.offsetWorkerPos = new Vector2(1f, -1f);
        item.tileWidth = 2;
        item.tileHeight = 2;
        item.expUp = 13;
        item.lifeTime = (int)(TimeSpan.FromDays(3.25f).TotalSeconds);   // 3 дня 6 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.Milling, MachineDescription.TypeOfMachine.STM_T);
        item.priceRUB = 150000;
        item.priceGold = 300;
        item.playerLvl = 14;
        item.workersLvl = 1;
        item.zeroTilePos = new Vector2(0.106f, -3.23f);
        item.offsetWorkerPos = new Vector2(1f, -1f);
        item.tileWidth = 2;
        item.tileHeight = 2;
        item.expUp = 14;
        item.lifeTime = (int)(TimeSpan.FromDays(3.375f).TotalSeconds);   // 3 дня 9 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.VerticalMachiningCenter, MachineDescription.TypeOfMachine.VTM3L);
        item.priceRUB = 200000;
        item.priceGold = 400;
        item.playerLvl = 15;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.265f, -3.223f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 15;
        item.lifeTime = (int)(TimeSpan.FromDays(3.5f).TotalSeconds);   // 3 дня 12 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT61100);
        item.priceRUB = 250000;
        item.priceGold = 500;
        item.playerLvl = 16;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.731f, -3.116f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 8;
        item.tileHeight = 2;
        item.expUp = 16;
        item.lifeTime = (int)(TimeSpan.FromDays(3.75f).TotalSeconds);   // 3 дня 18 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.TurningCNC, MachineDescription.TypeOfMachine.SMECPL45);
        item.priceRUB = 300000;
        item.priceGold = 600;
        item.playerLvl = 17;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.487f, -3.091f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 17;
        item.lifeTime = (int)(TimeSpan.FromDays(4f).TotalSeconds);   // 4 дня
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.VerticalMachiningCenter, MachineDescription.TypeOfMachine.VTM9L);
        item.priceRUB = 350000;
        item.priceGold = 700;
        item.playerLvl = 18;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.302f, -3.169f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 18;
        item.lifeTime = (int)(TimeSpan.FromDays(4.25f).TotalSeconds);   // 4 дня 6 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.GuillotineShears, MachineDescription.TypeOfMachine.GN10);
        item.priceRUB = 380000;
        item.priceGold = 760;
        item.playerLvl = 19;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.5f, -3.06f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 19;
        item.lifeTime = (int)(TimeSpan.FromDays(4.375f).TotalSeconds);   // 4 дня 9 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.Drilling, MachineDescription.TypeOfMachine.STD50);
        item.priceRUB = 400000;
        item.priceGold = 800;
        item.playerLvl = 20;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.042f, -3.227444f);
        item.offsetWorkerPos = new Vector2(1f, -1f);
        item.tileWidth = 2;
        item.tileHeight = 2;
        item.expUp = 20;
        item.lifeTime = (int)(TimeSpan.FromDays(4.5f).TotalSeconds);   // 4 дня 12 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.AutomaticLathe, MachineDescription.TypeOfMachine.TA200);
        item.priceRUB = 430000;
        item.priceGold = 860;
        item.playerLvl = 21;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.288f, -3.225f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 2;
        item.expUp = 21;
        item.lifeTime = (int)(new TimeSpan(4, 14, 0, 0).TotalSeconds);   // 4 дня 14 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.VerticalMachiningCenter, MachineDescription.TypeOfMachine.LCV380);
        item.priceRUB = 450000;
        item.priceGold = 900;
        item.playerLvl = 22;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.416f, -2.851f);
        item.offsetWorkerPos = new Vector2(4f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 4;
        item.expUp = 22;
        item.lifeTime = (int)(new TimeSpan(4, 16, 0, 0).TotalSeconds);   // 4 дня 16 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT61160);
        item.priceRUB = 480000;
        item.priceGold = 960;
        item.playerLvl = 23;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.798f, -3.1468f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 8;
        item.tileHeight = 2;
        item.expUp = 23;
        item.lifeTime = (int)(TimeSpan.FromDays(4.75f).TotalSeconds);   // 4 дня 18 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.PipecuttingMachineCNC, MachineDescription.TypeOfMachine.TN600);
        item.priceRUB = 500000;
        item.priceGold = 1000;
        item.playerLvl = 24;
        item.workersLvl = 2;
        item.zeroTilePos = new Vector2(0.53f, -3.04f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 24;
        item.lifeTime = (int)(new TimeSpan(4, 22, 0, 0).TotalSeconds);   // 4 дня 22 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.HorizontalBoringMachine, MachineDescription.TypeOfMachine.TK611C);
        // From here the ladder sets the ruble price to 0 and charges gold only, and the 500-to-1
        // ratio no longer holds: 450, 460, 470 and 500 gold for levels 25, 26, 27 and 35.
        item.priceRUB = 0;
        item.priceGold = 450;
        item.playerLvl = 25;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.418f, -2.881f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 4;
        item.expUp = 25;
        item.lifeTime = (int)(new TimeSpan(5, 5, 0, 0).TotalSeconds);   // 5 дней 5 ч.
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.VerticalMachiningCenter, MachineDescription.TypeOfMachine.VTM15L);
        item.priceRUB = 0;
        item.priceGold = 460;
        item.playerLvl = 26;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.454f, -2.987f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 26;
        item.lifeTime = (int)(new TimeSpan(6, 1, 0, 0).TotalSeconds);   // 6 дней 1 час
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.TurningCNC, MachineDescription.TypeOfMachine.SMECPL80);
        item.priceRUB = 0;
        item.priceGold = 470;
        item.playerLvl = 27;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.51f, -3.026f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 27;
        item.lifeTime = (int)(new TimeSpan(6, 16, 0, 0).TotalSeconds);   // 6 дней 16 часов
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.LatheBoringMachiningCenter, MachineDescription.TypeOfMachine.KTM25);
        item.priceRUB = 0;
        item.priceGold = 500;
        // playerLvl jumps from 27 to 35, so no ladder entry unlocks at levels 28 to 34.
        item.playerLvl = 35;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.342f, -2.129f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 8;
        item.tileHeight = 6;
        item.expUp = 35;
        // (7 × 24 + 22) × 3600 = 684000 seconds.
        item.lifeTime = (int)(new TimeSpan(7, 22, 0, 0).TotalSeconds);    // 7 дней 22 часа
        itemList.Add(item);


        // Every entry from here on is a special offer with playerLvl 1, workersLvl 3, priceRUB 0,
        // a 10-day lifetime and an expUp equal to its priceGold.
        item = new MachineDescription(MachineDescription.KindOfMachine.LaserCuttingMachine, MachineDescription.TypeOfMachine.LM50);
        item.priceRUB = 0;
        item.priceGold = 300;
        item.playerLvl = 1;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.415f, -3.13f);
        item.offsetWorkerPos = new Vector2(5f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 4;
        item.expUp = 300;
        // 10 × 86400 = 864000 seconds, the same for all special offers.
        item.lifeTime = (int)(TimeSpan.FromDays(10f).TotalSeconds);
        // isSpecOffer, profitGoldPerDay and offerWindowTypeName are set only on these last seven
        // entries; ladder entries keep their starting values.
        item.isSpecOffer = true;
        item.profitGoldPerDay = 40;
        // The label is translated once, here, while the repository is built, and the result is
        // stored on the entry.
        item.offerWindowTypeName = LangManager.Translate("LBLY0497");
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.FiveAxialMachiningCenter, MachineDescription.TypeOfMachine.V300);
        item.priceRUB = 0;
        item.priceGold = 350;
        item.playerLvl = 1;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.2802702f, -3.016367f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 4;
        item.tileHeight = 4;
        item.expUp = 350;
        item.lifeTime = (int)(TimeSpan.FromDays(10f).TotalSeconds);
        item.isSpecOffer = true;
        item.profitGoldPerDay = 45;
        // V300, V700 and V4000 share this label key.
        item.offerWindowTypeName = LangManager.Translate("LBLY0499");
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.FiveAxialMachiningCenter, MachineDescription.TypeOfMachine.V700);
        item.priceRUB = 0;
        item.priceGold = 500;
        item.playerLvl = 1;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.3595949f, -2.547029f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 4;
        item.expUp = 500;
        item.lifeTime = (int)(TimeSpan.FromDays(10f).TotalSeconds);
        item.isSpecOffer = true;
        item.profitGoldPerDay = 55;
        item.offerWindowTypeName = LangManager.Translate("LBLY0499");
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.RoboticProductionLine, MachineDescription.TypeOfMachine.RB400);
        item.priceRUB = 0;
        item.priceGold = 2000;
        item.playerLvl = 1;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(-0.306f, -2.886f);
        item.offsetWorkerPos = new Vector2(2f, -1f);
        item.tileWidth = 8;
        item.tileHeight = 4;
        item.expUp = 2000;
        item.lifeTime = (int)(TimeSpan.FromDays(10f).TotalSeconds);
        item.isSpecOffer = true;
        item.profitGoldPerDay = 165;
        item.offerWindowTypeName = LangManager.Translate("LBLX0190");
        // RB400 is the only entry that sets isRobot.
        item.isRobot = true;
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.FiveAxialMachiningCenter, MachineDescription.TypeOfMachine.V4000);
        item.priceRUB = 0;
        item.priceGold = 4000;
        item.playerLvl = 1;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.709f, -2.406f);
        item.offsetWorkerPos = new Vector2(5f, -1f);
        // V4000 has the largest footprint in the catalog at 12 by 6 tiles, and the highest
        // priceGold and profitGoldPerDay.
        item.tileWidth = 12;
        item.tileHeight = 6;
        item.expUp = 4000;
        item.lifeTime = (int)(TimeSpan.FromDays(10f).TotalSeconds);
        item.isSpecOffer = true;
        item.profitGoldPerDay = 335;
        item.offerWindowTypeName = LangManager.Translate("LBLY0499");
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.VerticalMachiningCenter, MachineDescription.TypeOfMachine.LCV500);
        item.priceRUB = 0;
        item.priceGold = 250;
        item.playerLvl = 1;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.3985698f, -2.790366f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 4;
        item.expUp = 250;
        item.lifeTime = (int)(TimeSpan.FromDays(10f).TotalSeconds);
        item.isSpecOffer = true;
        item.profitGoldPerDay = 35;
        item.offerWindowTypeName = LangManager.Translate("LBLY0498");
        itemList.Add(item);

        item = new MachineDescription(MachineDescription.KindOfMachine.SheetPress, MachineDescription.TypeOfMachine.LG67);
        item.priceRUB = 0;
        item.priceGold = 150;
        item.playerLvl = 1;
        item.workersLvl = 3;
        item.zeroTilePos = new Vector2(0.625f, -3.158f);
        item.offsetWorkerPos = new Vector2(3f, -1f);
        item.tileWidth = 6;
        item.tileHeight = 2;
        item.expUp = 150;
        item.lifeTime = (int)(TimeSpan.FromDays(10f).TotalSeconds);
        item.isSpecOffer = true;
        item.profitGoldPerDay = 25;
        item.offerWindowTypeName = LangManager.Translate("LBLY0500");
        itemList.Add(item);

        // This pass runs only after every entry's fields are assigned, so InitMaxRepair works on
        // finished descriptions. Calling it inside each block before the assignments would run it
        // on partly filled data.
        foreach(var i in itemList)
        {
            // The as-cast yields null for any element that is not a MachineDescription, and the
            // next call would then throw; every entry added above is a MachineDescription.
            var m = i as MachineDescription;
            m.InitMaxRepair();
        }
    }

	/// <summary>
	/// Forwards the id and _showError unchanged to the inherited Find. If Find returns an item that
	/// is not a MachineDescription, the cast throws InvalidCastException; a null result passes
	/// through as null.
	/// </summary>
	public MachineDescription FindMachine(string _machineId, bool _showError = true)
	{
		return (MachineDescription)Find (_machineId, _showError);
	}
}
