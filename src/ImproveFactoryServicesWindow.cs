/// <summary>
/// Lists factory improvement services for one direction in a vertical scroll view. Show stores the
/// direction and opens the window. ShowWindow passes the tile offset, builds or updates the list,
/// caches the ScrollRect and opens it, logging any exception. The first show builds the list from
/// StateList for that direction; later shows only change the list's direction. Unlike the scroll
/// position, it is not restored here.
/// </summary>
public class ImproveFactoryServicesWindow : WindowController
{
	// Прокрутка по вертикали
	public float tileOffsetY;
	public WindowContentScrollVLowController scrollVlow;		// Контроллер прокрутки
	protected bool scrollListIsInited;							// Списко инициализирован?
	protected UnityEngine.UI.ScrollRect scrollRect;
	protected bool scrollIsInited;
	protected ImproveFactoryServiceDescription.FactoryDirection direction;

	protected WindowTileListScrollImproveFactory scrollList;	// Список для отрисовки через платформу


	public static ImproveFactoryServicesWindow Instance
	{
		get
		{
			if (!instance)
			{
				instance = UnityEngine.Resources.FindObjectsOfTypeAll<ImproveFactoryServicesWindow>()[0];
			}
			return instance;
		}
	}

	// Показать
	public void Show(ImproveFactoryServiceDescription.FactoryDirection _direction)
	{
		// The direction is set before ShowWindow because InitScrollList reads it.
		direction = _direction;
		this.ShowWindow(0);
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

			ActivateTab();
			if (!scrollRect)
			{
				scrollRect = scrollVlow.scrollView.GetComponent<UnityEngine.UI.ScrollRect>();
			}

			base.ShowWindow(_activeTabNum);
		}
		catch { UnityEngine.Debug.LogError("ImproveFactoryServicesWindow.ShowWindow() error"); }
	}


	public void InitScrollList()
	{
		try
		{
			if (!scrollListIsInited)
			{
				scrollList = new WindowTileListScrollImproveFactory();
				// The direction is given to the list before InitFromList fills it with the states
				// for that direction.
				scrollList.direction = direction;
				windowTabContentScrollV.scrollItemList = scrollList;
				windowTabContentScrollV.scrollItemList.InitFromList(WindowTileListScrollImproveFactory.StateList(direction));
				windowTabContentScrollV.needReinit = true;
				scrollListIsInited = true;
			}
			else
			{
				// The new direction reloads the list's items, and the scroll view draws them.
				scrollList.direction = direction;
			}
            
			// Runs on every show, so the scroll controller receives the current content.
			scrollVlow.Init(this, windowTabContentScrollV);
		}
		catch { UnityEngine.Debug.LogError("ImproveFactoryServicesWindow.InitScrollList() error"); }
	}

	// Действия выполняемые после полной остановки прокрутки
	public void OnScrollingStatusScroll()
	{
	}



	private static ImproveFactoryServicesWindow instance;

    private WindowTabContentScrollV windowTabContentScrollV = new WindowTabContentScrollV();
}
