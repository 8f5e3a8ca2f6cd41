/*
 * Draws one match-3 level button from a level info. InitWiew clears the per-tile state, reads star
 * counts from the shared Match3DataManager dictionary to decide whether the level is unlocked,
 * then sets sprite, button, number text, stars and target icon. It paints the background from the
 * owning list's colors and finally shows or hides a tutorial arrow on the first level. The owning
 * list must be assigned before InitWiew, because the color lookups dereference it. StartLvl
 * launches the game for the stored level number.
 */
using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------------------------
public class WindowTileIniterMatch3LvlTile : MonoBehaviour {

    public Sprite tileSpriteEnabled;
    public Sprite tileSpriteDisabled;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public Text lvlNumText;
    public Image ingr1Image;
    public Image ingr2Image;
    public GameObject scoreIconGO;
    public GameObject singleTargetGO;
    public Image backGroundImage;
    public Button tileButton;


    /// <summary>
    /// Assigned by the owning list's Init; the color methods below read their palette through it.
    /// </summary>
    protected WindowTileIniterMatch3LvlList windowTileIniterMatch3LvlList;
    public WindowTileIniterMatch3LvlList WindowTileIniterMatch3LvlList
    {
        get
        {
            return windowTileIniterMatch3LvlList;
        }
        set
        {
            windowTileIniterMatch3LvlList = value;
        }
    }

    public Match3LvlInfo Match3LvlInfo { get; set; }

    protected int starsCnt = 0; // Кол-во закрашенных звёзд на текущем уровне
    protected int starsCntPreLvl = 0; // Кол-во закрашенных звёзд на предыдущем уровне
    protected bool lvlIsEnabled = false; // true в случае допуска к прохождению уровня
    protected UIArrowController arrowController;

    //--------------------------------------------------------------------
    protected void ResetVariables()
    {
        starsCnt = 0;
        starsCntPreLvl = 0;
        lvlIsEnabled = false;
    }

    /// <summary>
    /// Steps run in a fixed order: stars decide lvlIsEnabled, and every later step reads that flag.
    /// </summary>
    public void InitWiew(Match3LvlInfo _match3LvlInfo)
    {
        this.Match3LvlInfo = _match3LvlInfo;
        // InitStarsCnt assigns only when the dictionary has a key, so without this reset a reused
        // tile would keep counts from its previous level.
        ResetVariables();
        InitStarsCnt();
        InitViewElements();
        // Покраска кнопки в её цвет
        Color tileColor = WindowTileIniterMatch3LvlList.colorDisabled;
        // Locked tiles keep colorDisabled; unlocked tiles take the color for the current loop.
        if (lvlIsEnabled) {
            tileColor = TileColorByLoop();
        }
        if (backGroundImage.color != tileColor) {
            backGroundImage.color = tileColor;
        }
        // Runs last and swallows its own exceptions, so the visible state above is already set
        // whatever happens here.
        InitEduView();
    }

    protected void InitViewLvlText()
    {
        // The number text is shown only for unlocked levels, and the string is written only when
        // shown.
        lvlNumText.gameObject.SetActive(lvlIsEnabled);
        if (lvlNumText.gameObject.activeSelf)
        {
            lvlNumText.text = Singleton.Int2Str (Match3LvlInfo.LvlNum);
        }
    }

    /// <summary>
    /// Устанавливает кол-во звёзд в переменные starsCntPre и starsCnt.
    /// Переменная starsCnt (текущий уровень) влияет на вид звёзд на текущем уровне.
    /// А переменная starsCntPre (предыдущий уровень) отвечает за видимость текущей кнопки.
    /// </summary>
    protected void InitStarsCnt()
    {
        //текущий уровень
        if (Match3DataManager.Instance.lvlStarsDict.ContainsKey(Match3LvlInfo.LvlNum))
        {
            // A level with no dictionary entry keeps starsCnt 0 from the reset.
            starsCnt = Match3DataManager.Instance.lvlStarsDict[Match3LvlInfo.LvlNum];
        }
        //предыдущий уровень
        if (Match3LvlInfo.LvlNum == Match3LvlInfo.FIRST_LVL_NUM)
        {
            // The first level acts as if its predecessor had one star, so it is always unlocked.
            starsCntPreLvl = 1;
        }
        else
        {
            // For example, level 7 looks up the entry for level 6.
            int lvlNum = Match3LvlInfo.LvlNum - 1;
            if (Match3DataManager.Instance.lvlStarsDict.ContainsKey(lvlNum))
            {
                starsCntPreLvl = Match3DataManager.Instance.lvlStarsDict[lvlNum];
            }
        }

        // A level opens if the previous one has stars or it has stars itself; e.g. level 5 with no
        // entry for 4 but 2 stars for 5 is enabled, and with neither entry it is locked.
        lvlIsEnabled = starsCntPreLvl > 0 || starsCnt > 0;
    }

    //--------------------------------------------------------------------
    protected void InitViewElements()
    {
        backGroundImage.sprite = lvlIsEnabled ? tileSpriteEnabled : tileSpriteDisabled;
        // Disabling the Button component keeps a locked tile from being clicked.
        tileButton.enabled = lvlIsEnabled;
        InitViewLvlText();
        InitViewStars();
        if (lvlIsEnabled)
        {
            switch (Match3LvlInfo.Target)
            {
                case Match3Target.SCORE:
                    scoreIconGO.SetActive(true);
                    break;
                case Match3Target.BLOCKS:
                    singleTargetGO.SetActive(true);
                    break;
                case Match3Target.COLLECT:
                    // If only one collect item is set, its sprite is shown alone in ingr1Image,
                    // moved to the score icon's position; with CollectItem1 NONE and CollectItem2
                    // set, CollectItem2's sprite is used. If both are NONE, GetItemSprite receives
                    // CollectItem2 (NONE).
                    if (Match3LvlInfo.CollectItem1==ItemType.NONE || Match3LvlInfo.CollectItem2==ItemType.NONE) {
                        Sprite collectSprite = Match3LvlInfo.CollectItem1 == ItemType.NONE
                            ? LevelManager.THIS.GetItemSprite(Match3LvlInfo.CollectItem2)
                            : LevelManager.THIS.GetItemSprite(Match3LvlInfo.CollectItem1);
                        ingr1Image.gameObject.transform.localPosition = scoreIconGO.transform.localPosition;
                        ingr1Image.gameObject.SetActive(true);
                        ingr1Image.sprite = collectSprite;
                    } else {
                        // Both collect items set: each gets its own image.
                        ingr1Image.gameObject.SetActive(true);
                        ingr1Image.sprite = LevelManager.THIS.GetItemSprite(Match3LvlInfo.CollectItem1);
                        ingr2Image.gameObject.SetActive(true);
                        ingr2Image.sprite = LevelManager.THIS.GetItemSprite(Match3LvlInfo.CollectItem2);
                    }
                    break;
                case Match3Target.INGREDIENT:
                    // Same single/pair layout as the collect case, using the ingredient targets.
                    if (Match3LvlInfo.IngrTarget1 == ItemType.NONE || Match3LvlInfo.IngrTarget2 == ItemType.NONE) {
                        Sprite ingrSprite = Match3LvlInfo.IngrTarget1 == ItemType.NONE
                            ? LevelManager.THIS.GetItemSprite(Match3LvlInfo.IngrTarget2)
                            : LevelManager.THIS.GetItemSprite(Match3LvlInfo.IngrTarget1);
                        ingr1Image.gameObject.transform.localPosition = scoreIconGO.transform.localPosition;
                        ingr1Image.gameObject.SetActive(true);
                        ingr1Image.sprite = ingrSprite;
                    } else {
                        ingr1Image.gameObject.SetActive(true);
                        ingr1Image.sprite = LevelManager.THIS.GetItemSprite(Match3LvlInfo.IngrTarget1);
                        ingr2Image.gameObject.SetActive(true);
                        ingr2Image.sprite = LevelManager.THIS.GetItemSprite(Match3LvlInfo.IngrTarget2);
                    }
                    break;
            }
        }
        else
        {
            // Hides the number text, both item images and both target icons of a locked tile.
            DisableAllElements();
        }
    }

    //--------------------------------------------------------------------
    protected void DisableAllElements()
    {
        lvlNumText.gameObject.SetActive(false);
        ingr1Image.gameObject.SetActive(false);
        ingr2Image.gameObject.SetActive(false);
        scoreIconGO.SetActive(false);
        singleTargetGO.SetActive(false);
    }


    //--------------------------------------------------------------------
    /// <summary>
    /// Отвечает за расположение закрашенных звёзд на текущем уровне
    /// </summary>
    protected void InitViewStars()
    {
        // Stars fill left to right: starsCnt 2 shows star1 and star2 and hides star3; 0 hides all
        // three.
        star1.SetActive(starsCnt > 0);
        star2.SetActive(starsCnt > 1);
        star3.SetActive(starsCnt > 2);
    }

    //--------------------------------------------------------------------
    public void StartLvl()
    {
        // Passes only the stored level number on; Match3LvlInfo must be set by InitWiew first.
        Match3Manager.Instance.RunMatch3Game(Match3LvlInfo.LvlNum);
    }

    /// <summary>
    /// Loop counter 0–4 picks colorLoop0–colorLoop4; any other value, such as 5 or −1, gives
    /// colorDisabled.
    /// </summary>
    protected Color TileColorByLoop()
    {
        Color retColor = WindowTileIniterMatch3LvlList.colorDisabled;
        switch (Match3DataManager.Instance.loopCounter) {
            case 0:
                retColor = WindowTileIniterMatch3LvlList.colorLoop0;
                break;
            case 1:
                retColor = WindowTileIniterMatch3LvlList.colorLoop1;
                break;
            case 2:
                retColor = WindowTileIniterMatch3LvlList.colorLoop2;
                break;
            case 3:
                retColor = WindowTileIniterMatch3LvlList.colorLoop3;
                break;
            case 4:
                retColor = WindowTileIniterMatch3LvlList.colorLoop4;
                break;
        }
        return retColor;
    }

    /// <summary>
    /// Same mapping as TileColorByLoop but over the outline colors; out-of-range counters also
    /// return colorDisabled, not an outline color.
    /// </summary>
    protected Color OutlineTextColorByLoop()
    {
        Color retColor = WindowTileIniterMatch3LvlList.colorDisabled;
        switch (Match3DataManager.Instance.loopCounter) {
            case 0:
                retColor = WindowTileIniterMatch3LvlList.colorTextOutlineLoop0;
                break;
            case 1:
                retColor = WindowTileIniterMatch3LvlList.colorTextOutlineLoop1;
                break;
            case 2:
                retColor = WindowTileIniterMatch3LvlList.colorTextOutlineLoop2;
                break;
            case 3:
                retColor = WindowTileIniterMatch3LvlList.colorTextOutlineLoop3;
                break;
            case 4:
                retColor = WindowTileIniterMatch3LvlList.colorTextOutlineLoop4;
                break;
        }
        return retColor;
    }

    //--------------------------------------------------------------------
    /// <summary>
    /// Стрелочка для 1-го уровня обучения
    /// </summary>
    protected void InitEduView() {
        // Any exception from the target checks or arrow creation is caught and ignored, leaving
        // the tile without a changed arrow.
        try {
            if (this.Match3LvlInfo!=null && this.Match3LvlInfo.LvlNum == Match3LvlInfo.FIRST_LVL_NUM) {
                // arrowController is kept once the arrow is shown, and hidden when the target is done.
                if (arrowController) {
                    // Once the TimeToPlayMatch3 target is done the arrow is deactivated; the
                    // reference is kept, so later calls only repeat this check.
                    if (PlayersTargetState.TargetIsDone (PlayersTargetState.TargetType.TimeToPlayMatch3)) {
                        arrowController.gameObject.SetActive (false);
                    }
                } else {
                    // An arrow is shown only when the game data manager exists, the match-3
                    // tutorial is not yet done and the TimeToPlayMatch3 target is active.
                    if (Singleton.Instance.IsGameDataManagerNotNull () &&
                        !Singleton.Instance.gameDataManager.isMatch3EduDone &&
                        PlayersTargetState.TargetIsActive (PlayersTargetState.TargetType.TimeToPlayMatch3)) {
                        // Reuses a UIArrowController already on this object before creating one
                        // from the left-arrow prefab.
                        UIArrowController arrow = gameObject.GetComponent<UIArrowController> ();
                        if (!arrow) {
                            arrow = UIArrowController.CreateArrow (gameObject, Singleton.Instance.uiManager.prefabArrowLeftUI);
                        }
                        arrow.gameObject.SetActive (true);
                        arrowController = arrow;
                    }
                }
            }
        } catch {
        }
    }

}
