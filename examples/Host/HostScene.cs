// The host's part of Unity: builds what the game's scenes hold, one GameObject for each of the
// game's MonoBehaviours with its inspector fields filled as a scene would fill them, the prefab
// trees that the game instantiates, and the buttons' persistent listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the objects, fields and listeners the game expects from its scenes; Program's scene
/// loader calls Build again, which starts from an empty roots table.
/// </summary>
public static class HostScene
{
	// The scene's objects by type name; those listed inactive are windows and menus, shown later
	static readonly string[] activeRoots = {
		"CamController", "Singleton", "Match3Manager", "LevelManager", "AI", "TutorialManager", "InitScript",
		"GameFieldAnim", "BundleAssetManager", "ThreadManager", "GiftAdvertManager", "FirebaseController", "INAPP",
		"PrivacyPolicy", "TargetHolder", "SelectLevels", "MusicBase", "Timer", "SoundManager", "SoundBase",
		"BotButtonsController", "InfoPanelController", "LoadSceneProgressController", "WindowTileIniterOrderListAll",
		"WindowTileIniterNewLvlInfo", "ButtonCustom", "NicerOutline", "ImageDefaultSize", "GraphTabButtonController",
		"ParticleSorting", "LangTextLabel" };
	/// <summary>
	/// Built and filled like the active roots but left inactive at the end of Build.
	/// </summary>
	static readonly string[] inactiveRoots = {
		"Match3LvlListWindowController", "GoToWorkshopWindowController", "ImproveFactoryServicesWindow",
		"StockWindowController", "FraudMessageWindow", "FraudSceneLocker", "GiftAdvertWindowController",
		"LoadScenePreloaderController", "InfoActionDialogController", "WindowOrdersInfoController",
		"MainEngineerMessageWindowController", "CommonPreloaderController", "ChangeLanguagePreloaderController" };
	// Under the match-3 canvas, which RunMatch3Game shows
	static readonly string[] canvasChildren = {
		"GUIEvents", "MovesLabel", "Match3LevelController", "Match3MenuCompleteController", "MenuFailedController",
		"PreFailed", "Tutorial", "HandTutorial" };

	static readonly Assembly game = typeof(Singleton).Assembly;
	/// <summary>
	/// One component per type; a field of one of these types gets the shared object instead of a
	/// new child.
	/// </summary>
	static readonly Dictionary<Type, Component> roots = new Dictionary<Type, Component>();

	public static GameObject Find(string _path)
	{
		string[] lParts = _path.Split('/');
		// The first part is matched among parentless objects, inactive ones included; the rest is
		// a relative path, e.g. "Match3CanvasGlobal/MenuPlay".
		GameObject lRoot = Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(g => g.transform.parent == null && g.name == lParts[0]);
		Transform lT = lParts.Length == 1 || lRoot == null ? lRoot?.transform : lRoot.transform.Find(string.Join("/", lParts.Skip(1)));
		// Null when either the root or the child is missing.
		return lT ? lT.gameObject : null;
	}

	/// <summary>
	/// Throws when the path finds nothing.
	/// </summary>
	public static T Get<T>(string _path) where T : Component { return Find(_path).GetComponent<T>(); }

	public static void Build()
	{
		roots.Clear();
		// Every root starts inactive, so the components' Awake and OnEnable wait until the fields
		// are filled and the last loop activates them.
		GameObject lCamera = NewRoot("Main Camera");
		lCamera.AddComponent<Camera>();
		roots[typeof(CamController)] = lCamera.AddComponent<CamController>();
		var lCreated = new List<GameObject> { lCamera };
		// Skip(1) drops CamController, which is already on the camera.
		foreach (string lName in activeRoots.Concat(inactiveRoots).Skip(1))
		{
			Type lType = game.GetType(lName);
			GameObject lGo = NewRoot(lName);
			roots[lType] = lGo.AddComponent(lType);
			lCreated.Add(lGo);
		}
		// Not in lCreated, so the canvas stays inactive after Build.
		GameObject lCanvas = NewRoot("Match3CanvasGlobal");
		foreach (string lName in canvasChildren)
		{
			Type lType = game.GetType(lName);
			// The PreFailed component lives on an object named MenuPreFailed.
			GameObject lGo = NewChild(lCanvas, lName == "PreFailed" ? "MenuPreFailed" : lName);
			roots[lType] = lGo.AddComponent(lType);
			// E.g. Match3MenuCompleteController, MenuFailedController, Tutorial and HandTutorial
			// start hidden; the other canvas children stay active.
			if (lName == "MenuFailedController" || lName.StartsWith("Match3Menu") || lName.EndsWith("Tutorial")) lGo.SetActive(false);
		}
		NewChild(lCanvas, "MenuPlay").SetActive(false);
		NewChild(lCanvas, "MenuPause").SetActive(false);
		NewChild(Get<GUIEvents>(), "Loading").SetActive(false);
		Get<MovesLabel>().gameObject.AddComponent<Image>();
		// The pre-failed menu: continue offer, its advert and the animation that goes on
		GameObject lPreFailed = Get<PreFailed>().gameObject;
		lPreFailed.SetActive(false);
		// This second MenuFailedController is not in roots, which keep the plain failed menu's
		// one, so it is filled on its own.
		MenuFailedController lPreFailedMenu = lPreFailed.AddComponent<MenuFailedController>();
		lPreFailedMenu.useAdvertButton = true;
		lPreFailedMenu.animationManagerPrefailed = lPreFailed.AddComponent<AnimationManager>();
		Fill(lPreFailedMenu);
		// Fill runs before the steps below because they read the filled fields, e.g. Singleton's
		// uiManager and the tutorial's buttons.
		foreach (Component lC in roots.Values) Fill(lC);
		BuildMap();
		BuildPrefabs();
		Wire();
		foreach (GameObject lGo in lCreated)
			lGo.SetActive(activeRoots.Contains(lGo.name) || lGo == lCamera);
	}

	static GameObject NewRoot(string _name)
	{
		GameObject lGo = new GameObject(_name);
		lGo.SetActive(false);
		return lGo;
	}

	static GameObject NewChild(Object _parent, string _name)
	{
		GameObject lGo = new GameObject(_name);
		// Takes a GameObject or a Component; the child is active itself but follows its parent's
		// state.
		lGo.transform.SetParent((_parent as GameObject ?? ((Component)_parent).gameObject).transform);
		return lGo;
	}

	/// <summary>
	/// Throws for a type that Build did not add.
	/// </summary>
	static T Get<T>() where T : Component { return (T)roots[typeof(T)]; }

	// Each inspector field of an engine object type gets what a scene would put there: the scene's
	// object of that type, else a child named after the field; sprites and clips are blank
	static void Fill(Component _c)
	{
		// Climbs the class chain while it stays in the game's assembly, so engine base classes are
		// skipped.
		for (Type lT = _c.GetType(); lT.Assembly == game; lT = lT.BaseType)
			foreach (FieldInfo lF in lT.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				object lOld = lF.GetValue(_c);
				// Values already set are kept: an engine object by Unity's bool test, anything
				// else by being non-null, so value-type fields are never touched.
				if (lOld is Object ? (Object)lOld : lOld != null) continue;
				object lValue = lF.FieldType.IsArray ? MakeArray(_c, lF) : Make(_c, lF.FieldType, lF.Name);
				// Null results, e.g. for strings or plain classes, leave the field unset.
				if (lValue != null) lF.SetValue(_c, lValue);
			}
	}

	static object Make(Component _owner, Type _type, string _name)
	{
		if (_type == typeof(Sprite) || _type == typeof(AudioClip))
		{
			Object lAsset = (Object)Activator.CreateInstance(_type);
			lAsset.name = _name;
			return lAsset;
		}
		// GameObject fields named prefab... stay null: the prefabs are set by BuildPrefabs.
		if (_type == typeof(GameObject)) return _name.StartsWith("prefab") ? null : NewChild(_owner, _name);
		// Other non-component types, including engine assets besides sprites and clips, are left
		// null.
		if (!typeof(Component).IsAssignableFrom(_type)) return null;
		if (roots.TryGetValue(_type, out Component lRoot)) return lRoot;
		GameObject lGo = NewChild(_owner, _name);
		// A transform field gets its new child's own transform.
		if (_type == typeof(Transform) || _type == typeof(RectTransform)) return lGo.transform;
		Component lC = lGo.AddComponent(_type);
		if (lC is Button) NewChild(lGo, "Text").AddComponent<Text>();
		// Game components are filled in turn, so a nested window gets its own children.
		if (_type.Assembly == game) Fill(lC);
		return lC;
	}

	static object MakeArray(Component _owner, FieldInfo _field)
	{
		Type lElement = _field.FieldType.GetElementType();
		// Always two elements, named after the field and index, e.g. "stars0" and "stars1".
		Array lArray = Array.CreateInstance(lElement, 2);
		for (int i = 0; i < 2; i++) lArray.SetValue(Make(_owner, lElement, _field.Name + i), i);
		return lArray;
	}

	// The map of the match-3 levels: a button for each of the first levels, with its stars
	static void BuildMap()
	{
		GameObject lMap = NewRoot("Map");
		for (int i = 1; i <= 3; i++)
		{
			GameObject lLevel = NewChild(lMap, "Level" + i);
			Level lComponent = lLevel.AddComponent<Level>();
			// Numbers run 1 to 3.
			lComponent.number = i;
			Fill(lComponent);
			// The first level has no level before it: its button is open in the map
			lComponent.lockimage.SetActive(i > 1);
			lComponent.label.text = i > 1 ? string.Empty : "1";
			// Three stars per level, all hidden.
			for (int s = 1; s <= 3; s++) NewChild(lLevel, "Star" + s).SetActive(false);
			// The number sits at Level/Button/Number.
			GameObject lNumber = NewChild(NewChild(lLevel, "Button"), "Number");
			lNumber.AddComponent<Text>();
			lNumber.AddComponent<MapLevelNumber>();
		}
		// The map is turned on here, before Wire and before the other roots.
		lMap.SetActive(true);
	}

	// The prefabs that the game instantiates, under an inactive root so that they stay out of play
	static void BuildPrefabs()
	{
		GameObject lPrefabs = NewRoot("Prefabs");
		// Needs the UIManager that Fill gave Singleton.
		UIManager lUI = Get<Singleton>().uiManager;

		WindowTileIniterMatch3LvlList lList = NewChild(lPrefabs, "Match3LvlList").AddComponent<WindowTileIniterMatch3LvlList>();
		Fill(lList);
		Color[] lLoopColors = { new Color(0.2f, 0.6f, 1f, 1f), new Color(0.3f, 0.8f, 0.3f, 1f), new Color(1f, 0.6f, 0.2f, 1f), new Color(0.8f, 0.3f, 0.8f, 1f), new Color(1f, 0.85f, 0.2f, 1f) };
		for (int i = 0; i < 5; i++)
		{
			// Fields colorLoop0 to colorLoop4 and lvlTile_1 to lvlTile_5 are reached by name, so a
			// renamed field fails here.
			typeof(WindowTileIniterMatch3LvlList).GetField("colorLoop" + i).SetValue(lList, lLoopColors[i]);
			WindowTileIniterMatch3LvlTile lTile = (WindowTileIniterMatch3LvlTile)typeof(WindowTileIniterMatch3LvlList).GetField("lvlTile_" + (i + 1)).GetValue(lList);
			// A persistent listener, like one set in the inspector, so the click goes to StartLvl
			// on the tile it belongs to.
			lTile.tileButton.onClick.AddPersistentListener(lTile, "StartLvl");
			// The tile's score, target and ingredient icons start hidden.
			foreach (GameObject lIcon in new[] { lTile.scoreIconGO, lTile.singleTargetGO, lTile.ingr1Image.gameObject, lTile.ingr2Image.gameObject })
				lIcon.SetActive(false);
		}
		lList.colorDisabled = new Color(0.5f, 0.5f, 0.5f, 1f);
		lUI.prefabMatch3LvlList = lList.gameObject;

		GameObject lArrow = NewChild(lPrefabs, "ArrowLeft");
		lArrow.AddComponent<Image>();
		lArrow.AddComponent<UIArrowController>();
		lUI.prefabArrowLeftUI = lArrow;

		lUI.prefabWindowTileNewLvlInfo = TilePrefab<WindowTileIniterNewLvlInfo>(lPrefabs, "TileNewLvlInfo");
		// The recruit tile uses the same component type as the new level tile.
		lUI.prefabWindowTileRecruitMan = TilePrefab<WindowTileIniterNewLvlInfo>(lPrefabs, "TileRecruitMan");
		lUI.prefabWindowTileOrderInfoItem = TilePrefab<WindowTileIniterOrderInfoItem>(lPrefabs, "TileOrderInfoItem");
		lUI.prefabWindowTileOrderInfoItem.AddComponent<Outline>();
	}

	// A tile that opens its item's engineer message, buy buttons shown, when clicked
	static GameObject TilePrefab<T>(GameObject _parent, string _name) where T : WindowTileIniter
	{
		GameObject lGo = NewChild(_parent, _name);
		T lTile = lGo.AddComponent<T>();
		Fill(lTile);
		// The true is passed to ShowMainEngineerMessage as its argument.
		lGo.AddComponent<Button>().onClick.AddPersistentListener(lTile, "ShowMainEngineerMessage", true);
		return lGo;
	}

	static void OnClick(Button _button, Object _target, string _method) { _button.onClick.AddPersistentListener(_target, _method); }

	static Button NewButton(Object _parent, string _name)
	{
		// Made like a Button field in Make: a Text child under the button object.
		GameObject lGo = NewChild(_parent, _name);
		NewChild(lGo, "Text").AddComponent<Text>();
		return lGo.AddComponent<Button>();
	}

	// The persistent listeners and the references that the scene sets by hand
	static void Wire()
	{
		Match3Manager lM3 = Get<Match3Manager>();
		// References the scene sets by hand, given by path, since Fill only names children after
		// fields.
		lM3.match3CanvasesGO = Find("Match3CanvasGlobal");
		lM3.match3MenuPlay = Find("Match3CanvasGlobal/MenuPlay");
		LevelManager lLevel = Get<LevelManager>();
		lLevel.menuComplete = Get<Match3MenuCompleteController>().gameObject;
		lLevel.menuPreFailed = Get<PreFailed>().gameObject;
		lLevel.menuFailed = Get<MenuFailedController>().gameObject;
		// The MenuFailedController added to the pre-failed object during Build.
		MenuFailedController lPreFailed = lLevel.menuPreFailed.GetComponent<MenuFailedController>();
		// The goals' marks and texts start hidden, as in the menus' prefabs; the plain failed menu has no advert
		MenuFailedController lFailed = Get<MenuFailedController>();
		foreach (MenuFailedController lMenu in new[] { lPreFailed, lFailed })
			foreach (FieldInfo lF in typeof(MenuFailedController).GetFields().Where(f => f.Name.Contains("Check") || f.Name.EndsWith("Text") && !f.Name.StartsWith("advert")))
				(lF.GetValue(lMenu) as GameObject ?? ((Component)lF.GetValue(lMenu)).gameObject).SetActive(false);
		foreach (Component lC in new Component[] { lFailed.animationManagerPrefailed, lFailed.advertDescriptionText, lFailed.rewardAdvertImage, lFailed.rewardAdvertBackgroundImage })
			lC.gameObject.SetActive(false);
		// The advert images become buttons so a click can show the advert.
		OnClick(lPreFailed.rewardAdvertImage.gameObject.AddComponent<Button>(), lPreFailed, "ShowAdvertPrefail");
		Match3MenuCompleteController lComplete = Get<Match3MenuCompleteController>();
		OnClick(lComplete.rewardAdvertImage.gameObject.AddComponent<Button>(), lComplete, "ShowAdvert");
		Tutorial lTutorial = Get<Tutorial>();
		OnClick(lTutorial.nextButton, lTutorial, "Next");
		OnClick(lTutorial.backButton, lTutorial, "Back");

		Match3LvlListWindowController lLvlList = Get<Match3LvlListWindowController>();
		OnClick(NewButton(lLvlList, "helpButton"), lLvlList, "ShowHelp");
		// The UIManager's level list button opens the level list window.
		OnClick(Get<Singleton>().uiManager.match3LvlListButton, lLvlList, "Show");
		foreach (WindowContentScrollVLowController lScroll in new[] { Get<GoToWorkshopWindowController>().scrollVlow, Get<ImproveFactoryServicesWindow>().scrollVlow })
			lScroll.scrollView.AddComponent<ScrollRect>();

		InfoActionDialogController lDialog = Get<InfoActionDialogController>();
		OnClick(lDialog.okButton, lDialog, "CloseWindow");
		OnClick(lDialog.yesButton, lDialog, "YesOnClick");
		// Both OK and No close the dialog.
		OnClick(lDialog.noButton, lDialog, "CloseWindow");
		// The research panel's bar and time left are shown with its background; the bar, the done
		// text and the big gold button start hidden, as in the panel's prefab
		MainEngineerMessageWindowController lMessage = Get<MainEngineerMessageWindowController>();
		MEMessageResearchController lResearch = lMessage.researchContent;
		// Reparenting puts the bar and its text under the background, so hiding the background
		// hides them too.
		lResearch.progressFull.transform.SetParent(lResearch.progressBackGround.transform);
		lResearch.progressText.transform.SetParent(lResearch.progressBackGround.transform);
		foreach (Component lC in new Component[] { lResearch.progressBackGround, lResearch.doneTxt, lResearch.buyGoldButtonBig })
			lC.gameObject.SetActive(false);
		OnClick(lMessage.closeButton, lMessage, "CloseWindow");
		foreach (WindowController lWindow in new WindowController[] { lLvlList, Get<StockWindowController>() })
			OnClick(NewButton(lWindow, "closeButton"), lWindow, "CloseWindow");
		OnClick(Get<FraudMessageWindow>().closeButton, Get<FraudMessageWindow>(), "CloseWindow");
		GiftAdvertWindowController lGift = Get<GiftAdvertWindowController>();
		OnClick(lGift.closeButton, lGift, "CloseWindow");
		OnClick(NewButton(lGift, "getButton"), lGift, "GetGift");
		FraudSceneLocker lLocker = Get<FraudSceneLocker>();
		OnClick(NewButton(lLocker, "exitButton"), lLocker, "ExitApplicationOnClick");
		OnClick(NewButton(lLocker, "supportButton"), lLocker, "SupportOnClick");
		OnClick(NewButton(Get<PrivacyPolicy>(), "policyButton"), Get<PrivacyPolicy>(), "PolicyButton");

		StockWindowController lStock = Get<StockWindowController>();
		// The window's own buy button is removed and replaced by the IAP button's Button, so
		// buying goes through the store button.
		Object.Destroy(lStock.buyButton.gameObject);
		lStock.buyButton = lStock.iapButton.GetComponent<Button>();
		// Purchase results from the store button go to the window's handlers, names as they stand.
		lStock.iapButton.onPurchaseComplete.AddPersistentListener(lStock, "DonateCopmlete");
		lStock.iapButton.onPurchaseFailed.AddPersistentListener(lStock, "DonateFailed");

		WindowTileIniterOrderListAll lOrderTile = Get<WindowTileIniterOrderListAll>();
		OnClick(lOrderTile.orderToStopListButton, lOrderTile, "OrderToStopListOnClick");
		OnClick(lOrderTile.orderToWhiteListButton, lOrderTile, "OrderToWhiteListOnClick");
		WindowTileIniterNewLvlInfo lNewLvlInfo = Get<WindowTileIniterNewLvlInfo>();
		lNewLvlInfo.gameObject.AddComponent<Button>().onClick.AddPersistentListener(lNewLvlInfo, "ShowMainEngineerMessage", true);

		// Components that the game looks up on these objects.
		Get<NicerOutline>().gameObject.AddComponent<Text>();
		Get<ButtonCustom>().gameObject.AddComponent<Image>();
		NewChild(Get<ButtonCustom>(), "Icon").AddComponent<Image>();
		Get<ParticleSorting>().gameObject.AddComponent<ParticleSystem>();
		LangTextLabel lLabel = Get<LangTextLabel>();
		lLabel.isLabel = true;
		// The label is given as a key, not as text.
		lLabel.langLabel = "LBLY0307";
	}
}
