/*
 * Describes one match-3 level (goal mode, limit type and value, and up to two collect counts and
 * targets) parsed from a text asset under Resources/Levels. ReadLvl loads the asset named after
 * the level number and hands its text to Construct. Construct scans the lines by prefix and fills
 * the properties. Parsing is lenient: unknown lines are ignored, and a malformed value logs an
 * error and returns the object filled up to that point.
 */
using System;
using UnityEngine;


public class Match3LvlInfo
{
    public const string MODE_STR = "MODE";
    public const string LIMIT_STR = "LIMIT";
    public const string COLLECT_COUNT_STR = "COLLECT COUNT";
    public const string COLLECT_ITEMS_STR = "COLLECT ITEMS";
    public const string SPACE_STR = " ";
    public const string LINE_DELIMITER = "\n";
    public const string BLOCKS_DELIMITER = "/";
    public const string LVL_RESOURCE_PATH = "Levels/";
    public const int MAX_BLOCKS_LEN = 2;
    public const int FIRST_LVL_NUM = 1;
    /// <summary>
    /// Highest level number; CheckIsLoopDone needs exactly this many starred levels for a loop to
    /// count as finished.
    /// </summary>
    public const int LAST_LVL_NUM = 100;

    /// <summary>
    /// Индекс уровня
    /// </summary>
    public int LvlNum { get; set; }
    public Match3Target Target { get; set; }
    public Match3LimitType LimitType { get; set; }
    public int Limit { get; set; }
    public int CollectCount1 { get; set; }
    public int CollectCount2 { get; set; }
    public Ingredients IngrTarget1 { get; set; }
    public Ingredients IngrTarget2 { get; set; }
    public CollectItems CollectItem1 { get; set; }
    public CollectItems CollectItem2 { get; set; }


    /// <summary>
    /// Конструктор из текста описания уровня
    /// </summary>
    /// <param name="_mapText">Текст описания уровня</param>
    /// <param name="_lvlNum">Индекс уровня</param>
    /// <returns></returns>
    public static Match3LvlInfo Construct(string _mapText, int _lvlNum)
    {
        // LvlNum is set before parsing, so even a failed parse returns an object tagged with the
        // requested level.
        Match3LvlInfo result = new Match3LvlInfo();
        result.LvlNum = _lvlNum;

        try
        {
            // Splitting on newline with empty entries removed skips blank lines; a trailing
            // carriage return from CRLF text is stripped later by Trim.
            string[] word = _mapText.Split(new string[] { LINE_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);

            bool isModeReaded = false;
            bool isLimitReaded = false;
            bool isCollectCountReaded = false;
            bool isCollectItemsReaded = false;

            foreach (string item in word)
            {
                if (item.StartsWith(MODE_STR))
                {
                    string resWord = item.Replace(MODE_STR, string.Empty).Trim();
                    result.Target = (Match3Target)int.Parse(resWord);
                    isModeReaded = true;
                }
                else if (item.StartsWith(LIMIT_STR))
                {
                    // A LIMIT line holds type and value separated by a slash: "LIMIT 1/25" gives
                    // LimitType 1 and Limit 25; fewer than two blocks throws and ends parsing.
                    string resWord = item.Replace(LIMIT_STR, string.Empty).Trim();
                    string[] param = resWord.Split(new string[] { BLOCKS_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                    result.LimitType = (Match3LimitType)int.Parse(param[0]);
                    result.Limit = int.Parse(param[1]);
                    isLimitReaded = true;
                }
                else if (item.StartsWith(COLLECT_COUNT_STR + SPACE_STR))
                {
                    string resWord = item.Replace(COLLECT_COUNT_STR, string.Empty).Trim();
                    string[] param = resWord.Split(new string[] { BLOCKS_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < param.Length; i++)
                    {
                        if (i == 0) result.CollectCount1 = int.Parse(param[i]);
                        else if (i == 1) result.CollectCount2 = int.Parse(param[i]);
                        else break;
                    }
                    isCollectCountReaded = true;
                }
                else if (item.StartsWith(COLLECT_ITEMS_STR + SPACE_STR))
                {
                    string resWord = item.Replace(COLLECT_ITEMS_STR, string.Empty).Trim();
                    string[] param = resWord.Split(new string[] { BLOCKS_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < param.Length; i++)
                    {
                        // Item codes are read according to Target, so the MODE line must come
                        // before COLLECT ITEMS; if Target is neither INGREDIENT nor COLLECT here,
                        // the codes are skipped though the line still counts as read.
                        if (result.Target == Match3Target.INGREDIENT)
                        {
                            if (i == 0) result.IngrTarget1 = (Ingredients)int.Parse(param[i]);
                            else if (i == 1) result.IngrTarget2 = (Ingredients)int.Parse(param[i]);
                            else break;
                        }
                        else if (result.Target == Match3Target.COLLECT)
                        {
                            if (i == 0) result.CollectItem1 = (CollectItems)int.Parse(param[i]);
                            else if (i == 1) result.CollectItem2 = (CollectItems)int.Parse(param[i]);
                            else break;
                        }
                    }
                    isCollectItemsReaded = true;
                }

                // Scanning stops once all four keys have been seen, so a repeated key later in the
                // text is not read.
                if (isModeReaded && isLimitReaded && isCollectCountReaded && isCollectItemsReaded) break;
            }
        }
        catch (System.Exception ex)
        {
            // A parse error or null text ends parsing; properties not yet set keep their defaults.
            Debug.LogError(string.Format("Match3LevelInfo.Construct() {0}", ex.Message));
        }
        return result;
    }

    /// <summary>
    /// Чтение уровня с указанным номером
    /// </summary>
    /// <param name="_num"></param>
    /// <returns></returns>
    public static Match3LvlInfo ReadLvl(int _num)
    {
        TextAsset lvlTa = null;
        try
        {
            // Loads Resources/Levels/<number>, for example Levels/7 for level 7; a missing asset
            // or one of another type gives null.
            lvlTa = Resources.Load(Match3LvlInfo.LVL_RESOURCE_PATH + _num) as TextAsset;
            if (lvlTa == null) lvlTa = Resources.Load(Match3LvlInfo.LVL_RESOURCE_PATH + _num) as TextAsset;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(string.Format("Match3LevelInfo.ReadLvl() Resources.Load(LVL_RESOURCE_PATH {0}", ex.Message));
        }

        Match3LvlInfo levelInfo = null;

        // Returns null, not an empty level, when the asset is missing or its text is empty.
        if (lvlTa && !string.IsNullOrEmpty(lvlTa.text))
        {
            levelInfo = Match3LvlInfo.Construct(lvlTa.text, _num);
        }

        return levelInfo;
    }
}
