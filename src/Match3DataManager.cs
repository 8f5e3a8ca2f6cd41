/*
 * Keeps the player's match-3 progress (stars and scores per level, boost counts and the loop
 * counter) in one lazily loaded shared instance. That instance is stored as a BinaryFormatter
 * blob, Base64-encoded, under a single PlayerPrefs key. Most mutating static methods edit the
 * shared instance through Instance and then call Save, so each change is written at once. Readers
 * return a default when a level or boost has no entry. When every level holds the maximum stars,
 * IncLoop bumps loopCounter and clears the stars, and GetLoopFactor turns that counter into a
 * fractional limit factor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;


[Serializable]
public class Match3DataManager
{
    /// <summary>
    /// The single PlayerPrefs key holding the whole serialized state; Save, Load and ClearSavedData
    /// all use it.
    /// </summary>
    public const string PPREFS_NAME_KEY = "Match3DataPrefsName";
    /// <summary>
    /// A level counts as finished for the loop only at this many stars; CheckIsLoopDone compares
    /// each level against it.
    /// </summary>
    public const int MAX_STARS_CNT = 3;
    /// <summary>
    /// Upper bound for loopCounter: IncLoop stops incrementing once it reaches 4, so the counter
    /// ranges from 0 to 4.
    /// </summary>
    public const int MAX_LOOP_CNT = 4;

    /// <summary>Текущее значение лупа уровней</summary>
    public int loopCounter = 0;
    /// <summary>словарь кол-ва звезд у пройденных уровней</summary>
    public Dictionary<int, int> lvlStarsDict = new Dictionary<int, int>();
    /// <summary>Словарь бустов</summary>
    public Dictionary<int, string> boostDict = new Dictionary<int, string>();
    /// <summary>Словарь очков набранных на уровнях</summary>
    public Dictionary<int, int> scoreDict = new Dictionary<int, int>();
    /// <summary>Экземпляр класса. Чтобы одинаково обращаться из любых мест.</summary>
    [NonSerialized] static Match3DataManager instance;
    /// <summary>
    /// Loads from PlayerPrefs on first access; later reads return the same object until
    /// InitFromCloud or ClearSavedData replaces it.
    /// </summary>
    public static Match3DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Match3DataManager.Load();
            }

            return instance;
        }
    }

    /// <summary>
    /// Serializes the field directly rather than Instance, so it never triggers a load; it returns
    /// an empty string if nothing is loaded yet or serialization throws, since the error is only
    /// logged.
    /// </summary>
    public static string ToBase64String()
    {
        string str = string.Empty;

        try
        {
            if (instance != null)
            {
                BinaryFormatter formatter = AbstractDataSaveManager.ConstructBinaryFormatter();
                MemoryStream mStream = new System.IO.MemoryStream();
                formatter.Serialize(mStream, Match3DataManager.instance);
                str = Convert.ToBase64String(mStream.ToArray());
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(string.Format("Match3DataManager.ToString() | {0}", ex.Message));
        }

        return str;
    }

    /// <summary>
    /// Сохранение класса в PlayerPrefs
    /// </summary>
    public static void Save()
    {
        string str = Match3DataManager.ToBase64String();

        // An empty result means nothing was serialized, so the previously saved value is kept
        // rather than overwritten.
        if (!string.IsNullOrEmpty(str))
        {
            PlayerPrefs.SetString(PPREFS_NAME_KEY, str);
        }
    }


    /// <summary>
    /// Загрузка класса из PlayerPrefs
    /// </summary>
    /// <returns></returns>
    protected static Match3DataManager Load()
    {
        // Starts as an empty instance so a missing key, bad Base64 or failed deserialization all
        // yield fresh progress instead of an exception.
        Match3DataManager result = new Match3DataManager();

        try
        {
            string str = PlayerPrefs.GetString(PPREFS_NAME_KEY);

            if (!string.IsNullOrEmpty(str))
            {
                BinaryFormatter formatter = AbstractDataSaveManager.ConstructBinaryFormatter();
                MemoryStream mStream = new System.IO.MemoryStream(Convert.FromBase64String(str));
                result = (Match3DataManager)formatter.Deserialize(mStream);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(string.Format("Match3DataManager.Load() | {0}", ex.Message));
        }
        return result;
    }

    /// <summary>
    /// Перезагрузка класса из PlayerPrefs
    /// </summary>
    public static void InitFromCloud()
    {
        // Discards the in-memory instance and rereads whatever PlayerPrefs now holds, so in-memory
        // changes not yet saved are lost.
        instance = Match3DataManager.Load();
    }


    /// <summary>
    /// Очистка данных и сохранение очищенного класса в PlayerPrefs
    /// </summary>
    public static void ClearSavedData()
    {
        // An empty string makes the next Load return a fresh instance; the new empty object itself
        // is not serialized here.
        PlayerPrefs.SetString(PPREFS_NAME_KEY, string.Empty);
        instance = new Match3DataManager();
    }


    /// <summary>
    /// проверка завершен ли луп всех пройденных уровней
    /// </summary>
    /// <returns></returns>
    public static bool CheckIsLoopDone()
    {
        bool result = false;

        if (Instance != null)
        {
            try
            {
                // True only when exactly LAST_LVL_NUM (100) levels have entries and every key from
                // the smallest to the largest has at least MAX_STARS_CNT stars. Keys 1..100 all at
                // 3 give true, and one level at 2 gives false. A gap in the key range makes the
                // indexer throw, which the catch turns into false.
                if ((Instance.lvlStarsDict != null)
                && (Instance.lvlStarsDict.Count == Match3LvlInfo.LAST_LVL_NUM))
                {
                    result = true;
                    var maxKey = Enumerable.Max(Instance.lvlStarsDict.Keys);
                    var minKey = Enumerable.Min(Instance.lvlStarsDict.Keys);
                    for (var key = minKey; key <= maxKey; key++)
                    {
                        if (Instance.lvlStarsDict[key] < Match3DataManager.MAX_STARS_CNT)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                result = false;
            }
        }

        return result;
    }


    /// <summary>
    /// Разблокировка следующего лупа уровней
    /// </summary>
    public static void IncLoop()
    {
        // Advances only when the current loop is complete and the counter is below MAX_LOOP_CNT;
        // otherwise nothing changes and nothing is saved.
        if ((Instance != null)
        && (CheckIsLoopDone())
        && (Instance.loopCounter < Match3DataManager.MAX_LOOP_CNT))
        {
            Instance.loopCounter++;
            // Stars are cleared so the new loop starts again from level one; scores and boosts are
            // kept.
            Instance.lvlStarsDict = new Dictionary<int, int>();
            Match3DataManager.Save();
        }
    }


    /// <summary>
    /// Запись кол-ва звезд пройденного уровня
    /// </summary>
    /// <param name="_lvlNum"></param>
    /// <param name="_value"></param>
    public static void SetLvlStarts(int _lvlNum, int _value)
    {
        if (Instance != null)
        {
            // Overwrites any earlier value, so a lower star count replaces a higher one.
            Instance.lvlStarsDict[_lvlNum] = _value;
            Match3DataManager.Save();
        }
    }


    /// <summary>
    /// Чтение кол-ва звезд пройденного уровня
    /// </summary>
    /// <param name="_lvlNum"></param>
    /// <param name="_defaultValue"></param>
    /// <returns></returns>
    public static int GetLvlStars(int _lvlNum, int _defaultValue = 0)
    {
        int result = _defaultValue;

        if ((Instance != null)
        && (Instance.lvlStarsDict.ContainsKey(_lvlNum)))
        {
            result = Instance.lvlStarsDict[_lvlNum];
        }

        return result;
    }


    /// <summary>
    /// Удаление кол-ва звезд пройденного уровня
    /// </summary>
    /// <param name="_lvlNum"></param>
    public static void DeleteLvlStars(int _lvlNum)
    {
        if ((Instance != null)
        && (Instance.lvlStarsDict.ContainsKey(_lvlNum)))
        {
            Instance.lvlStarsDict.Remove(_lvlNum);
            Match3DataManager.Save();
        }
    }


    /// <summary>
    /// Покупка бустеров
    /// </summary>
    /// <param name="_value"></param>
    public static void BuyBoost(BoostType _boostType, int _value)
    {
        if (Instance != null)
        {
            // Sets rather than adds: the stored count becomes _value, kept as the string
            // PlayerState.Encrypt returns.
            Instance.boostDict[(int)_boostType] = PlayerState.Encrypt(_value);
            Match3DataManager.Save();
        }
    }


    /// <summary>
    /// Подсчет кол-ва бустеров
    /// </summary>
    /// <param name="_boostType"></param>
    /// <returns></returns>
    public static int CountBoost(BoostType _boostType)
    {
        // A boost type with no entry counts as zero; stored strings are read back through
        // PlayerState.Decrypt.
        int result = 0;

        if ((Instance != null)
        && (Instance.boostDict.ContainsKey((int)_boostType)))
        {
            result = (int)PlayerState.Decrypt(Instance.boostDict[(int)_boostType]);
        }

        return result;
    }


    /// <summary>
    /// Уменьшение кол-ва бустеров
    /// </summary>
    /// <param name="_boostType"></param>
    public static void SpendBoost(BoostType _boostType)
    {
        if ((Instance != null)
        && (Instance.boostDict.ContainsKey((int)_boostType)))
        {
            // Decrements by one only when the type already has an entry; a type never bought is
            // left untouched.
            int boostCnt = (int)PlayerState.Decrypt(Instance.boostDict[(int)_boostType]);
            boostCnt--;
            Instance.boostDict[(int)_boostType] = PlayerState.Encrypt(boostCnt);
            Match3DataManager.Save();
        }
    }


    /// <summary>
    /// Запись кол-ва очков пройденного уровня
    /// </summary>
    /// <param name="_lvlNum"></param>
    /// <param name="_value"></param>
    public static void SetLvlScore(int _lvlNum, int _value)
    {
        if (Instance != null)
        {
            // As with stars, a new score overwrites the previous one regardless of which is
            // higher.
            Instance.scoreDict[_lvlNum] = _value;
            Match3DataManager.Save();
        }
    }


    /// <summary>
    /// Чтение кол-ва очков пройденного уровня
    /// </summary>
    /// <param name="_lvlNum"></param>
    /// <param name="_defaultValue"></param>
    /// <returns></returns>
    public static int GetLvlScore(int _lvlNum, int _defaultValue = 0)
    {
        int result = _defaultValue;

        if ((Instance != null)
        && (Instance.scoreDict.ContainsKey(_lvlNum)))
        {
            result = Instance.scoreDict[_lvlNum];
        }

        return result;
    }


    /// <summary>
    /// The next playable level is one past the number of starred levels: three entries give 4 and
    /// none give 1; a null dictionary leaves 0 via the catch.
    /// </summary>
    public int GetLastOpendLvlNum()
    {
        int result = 0;

        try
        {
            result = this.lvlStarsDict.Count + 1;
        }
        catch
        {
        }

        return result;
    }


    /// <summary>
    /// Прибавка в % лимитов за каждый луп
    /// </summary>
    /// <returns></returns>
    public static float GetLoopFactor()
    {
        // Returns StockManager's factor times loopCounter as a fraction: factor 5 with loopCounter
        // 2 gives 5 * 2 / 100 = 0.1. Loop 0, or any exception from the managers, yields 0.
        float result = 0;

        try
        {
            if ((Match3DataManager.Instance != null) && (Match3DataManager.Instance.loopCounter > 0))
            {
                result = StockManager.Instance.Match3LoopLimitFactor * Match3DataManager.Instance.loopCounter / 100f;
            }
        }
        catch
        {
        }

        return result;
    }


    /// <summary>
    /// Возвращаем лимит меньший переданного
    /// </summary>
    /// <returns></returns>
    public static int GetLessLimitLoopFactor(int _limit)
    {
        float factor = Match3DataManager.GetLoopFactor();
        // Scales the limit by the loop factor and truncates: limit 20 at factor 0.1 gives 2, while
        // limit 5 gives 0.5, truncated to 0.
        int result = (int)(_limit * factor);

        // A positive factor always yields at least 1, so limit 5 at factor 0.1 returns 1 instead
        // of 0.
        if (factor > 0 && result <= 0)
        {
            result = 1;
        }

        // A negative factor or limit would produce a negative result, clamped here to 0.
        if (result < 0)
        {
            result = 0;
        }

        return result;
    }
}
