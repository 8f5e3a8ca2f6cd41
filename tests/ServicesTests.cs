/*
 * Checks the game's service singletons in the scene that Play.NewGame builds. It covers Firebase
 * start-up and dynamic links, asset bundle caching and unloading, the main-thread action queue,
 * two scrolling windows, small UI components, survival across a scene load, the spline and the
 * policy link. Tests read state directly from the singletons and from the test doubles of
 * Firebase, Application and SceneManager. They advance time with Play.Frames, because queued
 * actions, vertex rebuilds and scene loads take effect on a frame.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Firebase.Analytics;
using Firebase.DynamicLinks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void FirebaseStartsWithTheDeviceIdAndKeepsTheFirstDynamicLink()
	{
		Play.NewGame();
		FirebaseController lFirebase = FirebaseController.Instance;
		// The start's continuation runs on a thread-pool thread
		for (int i = 0; i < 500 && !lFirebase.FirebaseInitialized; i++) Thread.Sleep(10);
		// The wait allows at most 500 tries of 10 ms, about five seconds, before this assert
		// fails.
		Assert.True(lFirebase.FirebaseInitialized);
		Assert.True(FirebaseAnalytics.collectionEnabled);
		// Analytics is enabled with the device id as user id, and no user property is set until a
		// link arrives.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, FirebaseAnalytics.userId);
		Assert.Empty(FirebaseAnalytics.userProperties);

		DynamicLinks.Receive("https://factory.page.link/?utm_source=ads");
		DynamicLinks.Receive("https://factory.page.link/?utm_source=other");
		// Only the first link received is kept, both in PlayerPrefs and as the traffic source user
		// property.
		Assert.Equal("https://factory.page.link/?utm_source=ads", PlayerPrefs.GetString(GameDataManager.PREFS_KEY_TRAFFIC_SOURCE));
		Assert.Equal("https://factory.page.link/?utm_source=ads", FirebaseAnalytics.userProperties[FirebaseController.PROPERTY_TRAFFIC_SOURCE]);
	}

	[Fact]
	public void PrefabBundlesAreCachedAndUnloadedUnlessTheWorkshopUsesThem()
	{
		Play.NewGame();
		BundleAssetManager lBundles = BundleAssetManager.Instance;
		Singleton lGame = Singleton.Instance;
		// A CT16k20 machine in the workshop and a recruited engineer make those two prefabs count
		// as in use.
		lGame.workshopState.machinesInsideList.Add(new MachineState(new MachineDescription(MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT16k20)));
		ManDescription lEngineer = new ManDescription(ManState.ManType.Engineer, 1);
		lGame.hrManager.RecruitMan(lEngineer, false, false);

		GameObject lMachine = lBundles.GetPrefab("ct16k20");
		Assert.Equal("ct16k20", lMachine.name);
		// Repeated requests return the same cached object.
		Assert.Same(lMachine, lBundles.GetPrefab("ct16k20"));
		GameObject lWorker = lEngineer.Prefab;
		Assert.Equal("engineer1", lWorker.name);
		// The workshop prefab is loaded, but nothing in the game uses it.
		GameObject lUnused = lBundles.GetPrefab("workshop");

		// A missing bundle: an event each time, nothing cached
		Assert.Null(lBundles.GetPrefab("lm50"));
		Assert.Null(lBundles.GetPrefab("lm50"));
		Assert.Equal(new[] { "bundle_error prefab_id=lm50", "bundle_error prefab_id=lm50" }, FirebaseAnalytics.events);

		// Without force, unloading keeps the machine and worker prefabs and their cache entry and
		// destroys only the unused prefab. Passing true unloads the used ones too.
		BundleAssetManager.UnloadUnusedPrefabs();
		Assert.True(lMachine && lWorker);
		Assert.False(lUnused);
		Assert.Same(lMachine, lBundles.GetPrefab("ct16k20"));
		BundleAssetManager.UnloadUnusedPrefabs(true);
		Assert.False(lMachine || lWorker);
	}

	[Fact]
	public void WorkshopSpriteSwitchesBetweenTheStandardAndPremiumBundles()
	{
		Play.NewGame();
		BundleAssetManager lBundles = BundleAssetManager.Instance;
		// Each type's sprite is cached, and unloading keeps only the sprite of the type requested
		// last.
		Sprite lStandard = lBundles.GetWorkshopSprite(WorkshopAnimator.WorkshopType.workshop);
		Assert.Same(lStandard, lBundles.GetWorkshopSprite(WorkshopAnimator.WorkshopType.workshop));
		Sprite lPremium = lBundles.GetWorkshopSprite(WorkshopAnimator.WorkshopType.workshoppremium);
		Assert.Equal("workshoppremium", lPremium.name);
		lBundles.UnloadUnusedWorkshopSprite();
		Assert.False(lStandard);
		Assert.True(lPremium);

		Sprite lAgain = lBundles.GetWorkshopSprite(WorkshopAnimator.WorkshopType.workshop);
		Assert.Equal("workshop", lAgain.name);
		lBundles.UnloadUnusedWorkshopSprite();
		Assert.False(lPremium);
		Assert.True(lAgain);
	}

	[Fact]
	public void ActionsFromAnotherThreadRunOnTheNextFrameDespiteAThrowingOne()
	{
		Play.NewGame();
		ThreadManager lThreads = ThreadManager.Instance;
		var lRan = new List<string>();
		// The actions are queued from a pool thread, and Wait makes sure all three are queued
		// before the checks.
		Task.Run(() =>
		{
			lThreads.AddAction(() => lRan.Add("first"));
			lThreads.AddAction(() => throw new InvalidOperationException("broken"));
			lThreads.AddAction(() => lRan.Add("last"));
		}).Wait();
		// Nothing runs before a frame. The first frame runs first and last in order, logs the
		// throwing action as an error and empties the queue, so a second frame runs nothing.
		Assert.Empty(lRan);
		Play.Frames(1);
		Assert.Equal(new[] { "first", "last" }, lRan);
		Assert.Contains("[Error] ThreadManager.Update() | broken", Debug.messages);
		Play.Frames(1);
		Assert.Equal(2, lRan.Count);

		// An action that queues another: each runs once
		lThreads.AddAction(() => { lRan.Add("outer"); lThreads.AddAction(() => lRan.Add("inner")); });
		// Two frames are given so the action queued while the queue runs also gets its turn.
		Play.Frames(1);
		Play.Frames(1);
		Assert.Equal(new[] { "first", "last", "outer", "inner" }, lRan);

		// Queued from another thread while the frames run: none is lost
		int lCount = 0;
		// The producer yields every 100 adds, so frames run between adds. One frame after it
		// finishes drains the rest, and the count must reach exactly 100000.
		Task lWorker = Task.Run(() => { for (int i = 0; i < 100000; i++) { lThreads.AddAction(() => lCount++); if (i % 100 == 0) Thread.Yield(); } });
		while (!lWorker.IsCompleted) Play.Frames(1);
		Play.Frames(1);
		Assert.Equal(100000, lCount);
	}

	[Fact]
	public void WorkshopWindowScrollsToTheCurrentWorkshopAndRecentresOnce()
	{
		Play.NewGame();
		// Going to Workshop2 makes it current; of three tiles, the middle one sits at normalized
		// position 0.5.
		Singleton.Instance.gameManager.GoToWorkshop("Workshop2", false, false);
		GoToWorkshopWindowController.Instance.ShowGoToWorkshopWindow();
		Assert.True(Play.Shown("GoToWorkshopWindowController"));
		Transform lTiles = HostScene.Find("GoToWorkshopWindowController/scrollVlow/scrollView").transform;
		Assert.Equal(new[] { "Workshop1", "Workshop2", "Workshop3" }, new[] { lTiles.GetChild(0).name, lTiles.GetChild(1).name, lTiles.GetChild(2).name });
		ScrollRect lScroll = lTiles.GetComponent<ScrollRect>();
		Assert.Equal(0.5f, lScroll.verticalNormalizedPosition);

		lScroll.verticalNormalizedPosition = 0.9f;
		lScroll.velocity = new Vector2(0f, 3f);
		// A scroll with velocity snaps back to the current workshop and stops. The second call
		// leaves 0.9, so the recentring happens only once.
		GoToWorkshopWindowController.Instance.OnScrollingStatusScroll();
		Assert.Equal(0.5f, lScroll.verticalNormalizedPosition);
		Assert.Equal(0f, lScroll.velocity.y);
		lScroll.verticalNormalizedPosition = 0.9f;
		GoToWorkshopWindowController.Instance.OnScrollingStatusScroll();
		Assert.Equal(0.9f, lScroll.verticalNormalizedPosition);
	}

	[Fact]
	public void FactoryServicesWindowListsTheServicesOfItsDirection()
	{
		Play.NewGame();
		// The Fame direction lists a single tile, Advertising.
		ImproveFactoryServicesWindow.Instance.Show(ImproveFactoryServiceDescription.FactoryDirection.Fame);
		Transform lTiles = HostScene.Find("ImproveFactoryServicesWindow/scrollVlow/scrollView").transform;
		Assert.True(Play.Shown("ImproveFactoryServicesWindow"));
		Assert.Equal(1, lTiles.childCount);
		Assert.Equal("FactoryServiceIcons/Advertising", Play.Get<Image>("ImproveFactoryServicesWindow/scrollVlow/scrollView/Advertising/productIcon").sprite.name);

		// Shown again for another direction, it lists that direction's services, and a tile opens its message
		ImproveFactoryServicesWindow.Instance.CloseWindow();
		// The tile list is rebuilt rather than added to, so it again holds one child.
		ImproveFactoryServicesWindow.Instance.Show(ImproveFactoryServiceDescription.FactoryDirection.Technology);
		Assert.Equal(1, lTiles.childCount);
		Assert.Equal("Automation", lTiles.GetChild(0).name);
		lTiles.GetChild(0).GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Automation", Play.Get<Text>("MainEngineerMessageWindowController/headerText").text);
	}

	[Fact]
	public void NicerOutlineDrawsEightShadowsScaledForBestFit()
	{
		Play.NewGame();
		NicerOutline lOutline = Play.Get<NicerOutline>("NicerOutline");
		Text lText = lOutline.GetComponent<Text>();
		// The mesh holds nine copies of 6 vertices each, 54 in all: eight shadows at offsets of
		// one, then the text itself at zero. The shadows have alpha 128.
		lText.SetVerticesDirty();
		Assert.Equal(54, lText.vertices.Count);
		Vector3[] lOffsets = { new Vector3(1f, -1f), new Vector3(1f, 1f), new Vector3(-1f, -1f), new Vector3(-1f, 1f), new Vector3(1f, 0f), new Vector3(-1f, 0f), new Vector3(0f, -1f), new Vector3(0f, 1f), new Vector3(0f, 0f) };
		for (int i = 0; i < 9; i++) Assert.Equal(lOffsets[i], lText.vertices[i * 6].position);
		Assert.Equal(128, lText.vertices[0].color.a);

		// Best fit used 20 of at most 41: the offsets are halved
		lText.resizeTextForBestFit = true;
		lText.fontSize = 20;
		lText.resizeTextMaxSize = 41;
		// With useGraphicAlpha on, the text's alpha of 0.5 halves the shadow alpha to 64; turning
		// it off restores 128.
		lText.color = new Color(1f, 1f, 1f, 0.5f);
		lOutline.effectDistance = new Vector2(4f, -4f);
		Assert.Equal(new Vector3(2f, -2f), lText.vertices[0].position);
		Assert.Equal(64, lText.vertices[0].color.a);
		lOutline.useGraphicAlpha = false;
		Assert.Equal(128, lText.vertices[0].color.a);
	}

	[Fact]
	public void ButtonImageTabAndParticleComponents()
	{
		Play.NewGame();
		ButtonCustom lButton = Play.Get<ButtonCustom>("ButtonCustom");
		lButton.interactable = false;
		// The icon follows the button's color states, but with transition None it stays white when
		// disabled.
		Assert.Equal(lButton.colors.disabledColor, Play.Get<Image>("ButtonCustom/Icon").color);
		lButton.interactable = true;
		Assert.Equal(Color.white, Play.Get<Image>("ButtonCustom/Icon").color);
		lButton.transition = Selectable.Transition.None;
		lButton.interactable = false;
		Assert.Equal(Color.white, Play.Get<Image>("ButtonCustom/Icon").color);

		RectTransform lRect = Play.Get<RectTransform>("ImageDefaultSize");
		lRect.sizeDelta = new Vector2(200f, 100f);
		Play.Get<ImageDefaultSize>("ImageDefaultSize").SaveSize();
		lRect.sizeDelta = new Vector2(50f, 50f);
		Play.Get<ImageDefaultSize>("ImageDefaultSize").SaveSize();
		// The second SaveSize does not replace the first, so RestoreSize brings back 200 by 100.
		Play.Get<ImageDefaultSize>("ImageDefaultSize").RestoreSize();
		Assert.Equal(new Vector2(200f, 100f), lRect.sizeDelta);

		GraphTabButtonController lTab = Play.Get<GraphTabButtonController>("GraphTabButtonController");
		lTab.pressedPos = new Vector2(0f, 20f);
		lTab.defaultPos = new Vector2(0f, 5f);
		// Pressing moves the tab to pressedPos, and clearing IsPressed moves it back to
		// defaultPos.
		lTab.SetPressedTrue();
		Assert.Equal(lTab.pressedPos, lTab.goRectTransform.anchoredPosition);
		lTab.IsPressed = false;
		Assert.Equal(lTab.defaultPos, lTab.goRectTransform.anchoredPosition);

		// The particle renderer is given sorting order 3.
		Assert.Equal(3, Play.Get<Renderer>("ParticleSorting").sortingOrder);
	}

	[Fact]
	public void OneMusicUnderTheCameraAndTheTargetHolderOutlivesASceneLoad()
	{
		Play.NewGame();
		MusicBase lMusic = MusicBase.Instance;
		// The music sits under the main camera. A second MusicBase destroys itself and leaves the
		// instance unchanged.
		Assert.Same(Camera.main.transform, lMusic.transform.parent);
		GameObject lSecond = new GameObject("MusicBase2");
		lSecond.AddComponent<MusicBase>();
		Assert.False(lSecond);
		Assert.Same(lMusic, MusicBase.Instance);

		TargetHolder lHolder = Play.Get<TargetHolder>("TargetHolder");
		// buildScene is cleared in finally, so later scene loads do not rebuild the host scene.
		// After the load, the holder survives and one new MusicBase sits under the new camera.
		SceneManager.buildScene = _scene => HostScene.Build();
		try
		{
			SceneManager.LoadScene("game");
			Play.Frames(1);
		}
		finally { SceneManager.buildScene = null; }
		Assert.True(lHolder);
		Assert.False(lMusic);
		Assert.Single(Resources.FindObjectsOfTypeAll<MusicBase>());
		Assert.Same(Camera.main.transform, MusicBase.Instance.transform.parent);
	}

	[Fact]
	public void SplinePassesThroughItsInnerPoints()
	{
		SplineCurve lSpline = new SplineCurve();
		// The curve runs between the two inner points; here t 0.5 gives their midpoint, 1.5 by
		// 0.5.
		lSpline.ApplyPoints(new Vector2(0f, 0f), new Vector2(1f, 1f), new Vector2(2f, 0f), new Vector2(3f, 1f));
		Assert.Equal(new Vector2(1f, 1f), lSpline.GetPoint(0f));
		Assert.Equal(new Vector2(2f, 0f), lSpline.GetPoint(1f));
		Assert.Equal(new Vector2(1.5f, 0.5f), lSpline.GetPoint(0.5f));
	}

	[Fact]
	public void PolicyButtonOpensThePrivacyPolicy()
	{
		Play.NewGame();
		// The policy button opens exactly one page.
		Play.Get<Button>("PrivacyPolicy/policyButton").onClick.Invoke();
		Assert.Equal(new[] { "https://example.com/privacy" }, Application.openedURLs);
	}

	[Fact]
	public void WindowsThatAreNotInTheSceneThrow()
	{
		Play.NewGame();
		// With the windows destroyed, their Instance getters throw IndexOutOfRangeException
		// instead of returning null.
		UnityEngine.Object.Destroy(HostScene.Find("GoToWorkshopWindowController"));
		UnityEngine.Object.Destroy(HostScene.Find("ImproveFactoryServicesWindow"));
		Assert.Throws<IndexOutOfRangeException>(() => GoToWorkshopWindowController.Instance);
		Assert.Throws<IndexOutOfRangeException>(() => ImproveFactoryServicesWindow.Instance);
	}
}
