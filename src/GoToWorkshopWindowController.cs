/// <summary>
/// Lists workshops in a vertical scroll view and scrolls to the player's current workshop.
/// ShowWindow passes the tile offset to the scroll controller and builds the list. It then caches
/// the ScrollRect and opens the window, logging any exception instead of throwing. The item list is
/// built from the workshop list only once, but the scroll controller is re-initialised and
/// positioned on every show.
/// </summary>
public class GoToWorkshopWindowController : WindowController
{
	// Прокрутка по вертикали
	public float tileOffsetY;
	public WindowContentScrollVLowController scrollVlow;		// Контроллер прокрутки
	protected bool scrollListIsInited;							// Списко инициализирован?
	protected UnityEngine.UI.ScrollRect scrollRect;
	protected bool scrollIsInited;


	public static GoToWorkshopWindowController Instance
	{
		get
		{
			if (!instance)
			{
				instance = UnityEngine.Resources.FindObjectsOfTypeAll<GoToWorkshopWindowController>()[0];
			}
			return instance;
		}
	}

	// Показать
	public void ShowGoToWorkshopWindow()
	{
		ShowWindow(0);
	}

	// Активация вкладки
	protected void ActivateTab()
	{
		InitScrollList();
	}


	// Показываем окно (переносим скролинг в центр списка)
	protected override void ShowWindow(int _activeTabNum = 0)
	{
		try
		{
			// Прими значения
			scrollVlow.tileOffetY = tileOffsetY;

			// The list is built before base.ShowWindow, so it is ready when the window opens.
			ActivateTab();
			if (!scrollRect)
			{
				scrollRect = scrollVlow.scrollView.GetComponent<UnityEngine.UI.ScrollRect>();
			}

			base.ShowWindow(_activeTabNum);
		}
		catch { UnityEngine.Debug.LogError("GoToWorkshopWindowController.ShowWindow() error"); }
	}


	public void InitScrollList()
	{
		try
		{
			if (!scrollListIsInited)
			{
				// The list is built only on the first show; needReinit asks the content holder to
				// rebuild from it.
				windowTabContentScrollV.scrollItemList = new WindowTileListScrollWorkshopList();
				windowTabContentScrollV.scrollItemList.InitFromList(Singleton.Instance.gameDataManager.workshopList);
				windowTabContentScrollV.needReinit = true;
				scrollListIsInited = true;
			}

			scrollVlow.Init(this, windowTabContentScrollV);

			// Each show scrolls to the current workshop's index.
			scrollVlow.SetScrollPosition(GetCurrentScrollPosition());
		}
		catch { UnityEngine.Debug.LogError("GoToWorkshopWindowController.InitScrollList() error"); }
	}

	public int GetCurrentScrollPosition()
	{
		// IndexOf returns -1 when the current workshop state is not in the list.
		return Singleton.Instance.gameDataManager.workshopList.IndexOf(Singleton.Instance.workshopState);
	}

	// Действия выполняемые после полной остановки прокрутки
	public void OnScrollingStatusScroll()
	{
		// Runs its body only once, because scrollIsInited is set here and never cleared. It stops
		// any leftover inertia and scrolls again to the current workshop.
		if (!scrollIsInited)
		{
			if (scrollRect)
			{
				try
				{
					scrollRect.StopMovement();

					scrollIsInited = true;

					scrollVlow.SetScrollPosition(GetCurrentScrollPosition());
				}
				catch { UnityEngine.Debug.LogError("GoToWorkshopWindowController.OnScrollingStatusScroll() error"); }
			}
		}
	}



	private static GoToWorkshopWindowController instance;

	private WindowTabContentScrollV windowTabContentScrollV = new WindowTabContentScrollV();
}
