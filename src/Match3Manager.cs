using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static BaseUtils;

/// <summary>
/// Класс для взаимодействия с мини-игрой Match3
/// </summary>
public class Match3Manager : MonoBehaviour
{
    /// <summary>
    /// Максимальное время в миллисекундах,
    /// используемое для равномерного распрелеления нагрузки при чтении информации по уровням мини-игры
    /// </summary>
    public const double MAX_DELAY = 100;

    /// <summary>
    /// Игровой объект, содержащий всю игровую логику мини-игры
    /// </summary>
    public GameObject match3LevelGO;

    /// <summary>
    /// Игровой объект, содержащий канвасы для пользовательского интерфейса
    /// </summary>
    public GameObject match3CanvasesGO;

    /// <summary>
    /// Игровой объект, содержащий пользовательский интерфейс пре-экрана мини-игры
    /// </summary>
    public GameObject match3MenuPlay;

    /// <summary>
    /// Флаг говорящий о том, происходит ли процесс загрузки информации по уровням мини-игры
    /// </summary>
    protected bool loadingLvlInfoInProcess = false;
    
    /// <summary>
    /// Флаг говорящий о том, была ли загружена информация по уровням мини-игры для быстрого доступа
    /// </summary>
    protected bool lvlInfoIsLoaded = false;

    /// <summary>
    /// Флаг следящий за тем запускалась ли мини-игра Match3
    /// </summary>
    protected bool match3IsRunned = false;

    /// <summary>
    /// These flags are static, so they outlive the manager and are shared by every instance.
    /// ResetBoosterBought is the only place that clears them.
    /// </summary>
    public static bool isExtraMovesBoosterAdvertBought = false;
    public static bool isBoombBoosterAdvertBought = false;
    public static bool isRandomColorBoosterAdvertBought = false;
    public static bool isHandBoosterAdvertBought = false;
    public static bool isColorfullBombBoosterAdvertBought = false;
    public static bool isStripesBoosterAdvertBought = false;
    public static bool isPackegBoosterAdvertBought = false;
    
    /// <summary>
    /// Свойство Match3IsRunned
    /// </summary>
    public bool Match3IsRunned
    {
        get { return match3IsRunned; }
        set { match3IsRunned = value; }
    }

    static private Match3Manager instance;
    /// <summary>
    /// Свойство, возвращающее экземпляр класса
    /// </summary>
    static public Match3Manager Instance
    {
        get
        {
            try
            {
                // Unity's overloaded bool also treats a destroyed instance as missing.
                // FindObjectsOfTypeAll also finds inactive objects, and the first match is kept.
                // Any exception is swallowed, so callers may receive null.
                if (!instance) //берём из памяти
                {
                    //FindObjectsOfType не находит неактивные объекты!!
                    Match3Manager[] objects = Resources.FindObjectsOfTypeAll<Match3Manager>();
                    if (objects.Length > 0)
                    {
                        instance = objects[0];
                    }
                    else
                    {
                        Debug.LogError("Match3Manager не найден");
                    }
                }
            }
            catch
            {
            }
            return instance;
        }
    }

    /// <summary>
    /// Словарь, содержащий информацию о всех уровнях мини-игры
    /// </summary>
    public Dictionary<int, Match3LvlInfo> lvlInfoDict = new Dictionary<int, Match3LvlInfo>();

    /// <summary>
    /// Метод, который вызывается при создании экземпляра данного класса
    /// </summary>
    protected void Start()
    {
        StartCoroutine(LoadLvlInfo());
    }

    /// <summary>
    /// Запуск мини-игры Match3 на конкретном уровне
    /// </summary>
    /// <param name="_level">Уровень, на котором будет запуск мини-игры Match3</param>
    public void RunMatch3Game(int _level)
    {
        // The canvases are activated before LevelManager sets up the level. The level number is
        // stored both in Singleton and in InitScript, because each side reads its own copy.
        match3CanvasesGO.SetActive(true);
        Singleton.match3OpenLevel = _level;
        LevelManager.THIS.MenuPlayEvent();
        LevelManager.THIS.LoadLevel();
        LevelManager.THIS.InitBlocks();
        InitScript.openLevel = _level;
        match3MenuPlay.SetActive(true);
    }

    /// <summary>
    /// Оформление выхода из мини-игры Match3 и переходы на основной сюжет
    /// С последующими препроцессингами перед основным сюжетом
    /// </summary>
    public void StopMatch3Game()
    {
        // The mini-game may have changed the time scale. The main story expects normal speed.
        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
        }

        // The camera controller may be absent. When it is present, its defaults are restored and
        // its updates are switched back on.
        if (Singleton.Instance.camController)
        {
            Singleton.Instance.camController.SetDefaultValuesMainGameCam();
            Singleton.Instance.camController.processUpdate = true;
        }
        Singleton.Instance.uiManager.SetEnabledMainSceneUI(true);
        Singleton.Instance.gameManager.GoToWorkshop(Singleton.Instance.workshopState.WorkshopId, false, true);
        Timer.Instance.StartTimer();
        Singleton.Instance.camIsMoveble = true;
        Match3LvlListWindowController.Instance.Show();
        // The running flag is cleared only after the main scene's UI, workshop, timer and camera
        // have been restored.
        match3IsRunned = false;
    }

    /// <summary>
    /// Оформления выхода из основного сюжета
    /// и переход в мини-игру Match3
    /// </summary>
    public void StopMainGame()
    {
        //идет загрузка префаба, перед игрой в Match3, гасим все активности на старом уровне
        ResetBoosterBought();
        // The main game's timer and UI are stopped, and its dynamic objects are cleared, before
        // unused prefabs are unloaded.
        Timer.Instance.StopTimer();
        Singleton.Instance.uiManager.SetEnabledMainSceneUI(false);
        Singleton.Instance.gameManager.ClearDynamicGOList();
        BundleAssetManager.UnloadUnusedPrefabs(true);
    }

    /// <summary>
    /// Загрузка информации по одному конкретному уровню мини-игры
    /// </summary>
    /// <param name="_lvlNum">Уровень мини-игры, для которого необходио загрузить информацию</param>
    public void LoadLvlInfo(int _lvlNum)
    {
        try
        {
            // The indexer overwrites any existing entry for the level. If ReadLvl throws, the
            // error is only logged and no entry is added.
            lvlInfoDict[_lvlNum] = Match3LvlInfo.ReadLvl(_lvlNum);
        }
        catch (Exception ex)
        {
            Debug.LogError(String.Format("Match3Manager.LoadLvlInfo() {0}", ex.Message));
        }
    }

    /// <summary>
    /// Корутина, загружщик информацию по уровням мини-игры
    /// </summary>
    /// <returns>
    /// Следующий цикл, в котором продолжится выполнение корутины
    /// </returns>
    public IEnumerator LoadLvlInfo()
    {
        // This prevents a second coroutine from starting while one is running, and prevents
        // reloading after a full pass. Levels outside the preloaded range are still fetched one at
        // a time through GetLvlInfo.
        if (!loadingLvlInfoInProcess && !lvlInfoIsLoaded)
        {
            loadingLvlInfoInProcess = true;
            DateTime startTime = DateTime.Now;
            bool resetStartTime = false;
            int maxOpendLvlNum = 1;
            try
            {
                // The upper bound is the larger of the highest level with stars and 100, so at
                // least 100 levels are always read. An empty stars dictionary gives 100. If the
                // read throws, the bound stays at 1 and only level 1 is preloaded.
                maxOpendLvlNum = Mathf.Max((Match3DataManager.Instance.lvlStarsDict.Count > 0) ? Match3DataManager.Instance.lvlStarsDict.Keys.Max() : 0, Match3LvlInfo.LAST_LVL_NUM);
            }
            catch (Exception ex)
            {
                Debug.LogError(String.Format("Match3Manager.LoadLvlInfo() {0}", ex.Message));
            }
            for (int i = Match3LvlInfo.FIRST_LVL_NUM; i <= maxOpendLvlNum; i++)
            {
                LoadLvlInfo(i);
                // Once more than MAX_DELAY milliseconds have passed since the last reset, the
                // coroutine yields a frame. This spreads the level reads over several frames
                // instead of stalling one.
                if ((DateTime.Now - startTime).TotalMilliseconds > MAX_DELAY)
                {
                    resetStartTime = true;
                    yield return null;
                }
                if (resetStartTime)
                {
                    startTime = DateTime.Now;
                    resetStartTime = false;
                }
            }
            loadingLvlInfoInProcess = false;
            lvlInfoIsLoaded = true;
        }
    }

    /// <summary>
    /// Получение информации по заданному уровню мини-игры
    /// </summary>
    /// <param name="_lvlNum">Заданный уровень</param>
    /// <returns>
    /// Информация по заданному уровню в случае успеха,
    /// <code>null</code> в случае ошибки
    /// </returns>
    public Match3LvlInfo GetLvlInfo(int _lvlNum)
    {
        // Levels are loaded lazily on first request. A failed read leaves no entry, so the caller
        // gets null and must check for it.
        if (!lvlInfoDict.ContainsKey(_lvlNum))
        {
            LoadLvlInfo(_lvlNum);
        }
        Match3LvlInfo val = null;
        if (lvlInfoDict.ContainsKey(_lvlNum))
        {
            val = lvlInfoDict[_lvlNum];
        }
        return val;
    }

    public static void ResetBoosterBought()
    {
        isExtraMovesBoosterAdvertBought = false;
        isBoombBoosterAdvertBought = false;
        isRandomColorBoosterAdvertBought = false;
        isHandBoosterAdvertBought = false;
        isColorfullBombBoosterAdvertBought = false;
        isStripesBoosterAdvertBought = false;
        isPackegBoosterAdvertBought = false;
    }
}
