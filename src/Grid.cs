/*
 * Runs a tap-to-clear tile board. Awake builds a prefab lookup and an empty Grid_X by Grid_Y
 * array, and gameStarInit fills that array from the level's integer layout. A tile tap reaches
 * DownCode, which either clears the connected same-color group found by a breadth-first search or
 * hands the tap to the armed tool. After a removal, adjustMatrix drops tiles and shifts columns,
 * and GameEnd then either flashes the largest group as a hint or, when no two neighbors match,
 * removes the leftovers one by one and moves to the next level. The flags isCleanEnd and
 * isCleanOverEnd block taps and tools while a clear coroutine runs, and tool counts live in
 * PlayerPrefs, mirrored to text labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//代表网格大小属性  
public class Grid : MonoBehaviour
{
    /// <summary>
    /// Board size in columns and rows, set in the inspector. Awake reads them once to size
    /// gridCodes, so changing them later does not resize the array.
    /// </summary>
    public int Grid_X;
    public int Grid_Y;
    /// <summary>
    /// Seconds used both as the slide duration for tile moves and as the pause after a clear before
    /// the board is compacted.
    /// </summary>
    public float fillTime = 0.1f;

    /// <summary>
    /// Ratio of the real screen size to the 720x1280 design size, computed in Awake; a 1080x1920
    /// screen gives 1.5 for both.
    /// </summary>
    private float scaleW;
    private float scaleH;
    private float designScreenW = 720;
    private float designScreenH = 1280;
    //实例化的锤子对象
    public GameObject chuiziPrefab;
    /// <summary>
    /// Instantiated at the hammer marker's position each time creatchui runs; its particle system
    /// is stopped straight after.
    /// </summary>
    public GameObject starpre;
    /// <summary>
    /// Recolor picker object, placed beside the chosen tile by creatchangeColor and hidden by
    /// changeColorDismiss.
    /// </summary>
    public GameObject changeColor;
    //GameLevel对象
    private GameLevel gameLevel;
    //锤子
    private int ChuiziNum;
    //换色
    private int HuanseNum;
    //换位
    private int HuanweiNum;
    //炸弹
    private int ZhadanNum;
    /// <summary>
    /// Labels that mirror the four tool counts; getDaojuNum and setDaojuNum write them.
    /// </summary>
    public Text ChuizhiTv;
    public Text HuanseTv;
    public Text HuanweiTv;
    public Text ZhadanTv;
    public GameObject GameBg;
    /// <summary>
    /// Together with daojuX and changecolorX at 0, these give the default target cell (0,9), used
    /// when a tool has no valid tile. Row 0 is drawn at the top by NumToVector, so with Grid_Y of
    /// 10 this cell is in the bottom-left corner.
    /// </summary>
    private int daojuY = 9;
    private int changecolorY = 9;

    /// <summary>
    /// Inspector pair of a CodeType and the prefab spawned for it. Awake copies the NomalCodes
    /// array into piecePrefabDict and keeps only the first entry for each type.
    /// </summary>
    [System.Serializable]
    public struct Codes
    {
        public CodeType type;
        public GameObject codePrefab;
    }
    /// <summary>
    /// Tiles of type EMPTY or ROW are never used as a flood-fill start, and EMPTY neighbors are
    /// never joined to a group; the fill itself spawns only NORMAL tiles.
    /// </summary>
    public enum CodeType
    {
        EMPTY = 0,//空 
        NORMAL = 1,//正常显示 
        ROW = 2//行
    }

    public Codes[] NomalCodes;
    /// <summary>
    /// initLevelGrid reads the NORMAL entry, so NomalCodes must contain one or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<CodeType, GameObject> piecePrefabDict;

    //存放当前gameObjiect的数组二维数组
    private CodePrefab[,] gridCodes;

    //初始化方块的数组 为了方便使用行列表示
    private int[,] initGrid;

    /// <summary>
    /// While true, DownCode ignores taps and the bomb tool will not start.
    /// </summary>
    public bool IsGameStop
    {
        get
        {
            return isGameStop;
        }

        set
        {
            isGameStop = value;
        }
    }

    //点击的開始方块
    private CodePrefab StartCode;

    //被选中的方块队列
    private Queue<CodePrefab> selectedList;

    //剩余的星星方块
    private ArrayList leaveStarList;
    /// <summary>
    /// Largest same-color group found by checkSplshCode; starSplsh flashes it and stopSplsh stops
    /// it.
    /// </summary>
    private ArrayList splshStarList;
    //是否被销毁 默认false
    private bool isBeingDelete;
    //是否清除结束 默认true
    private bool isCleanEnd;
    /// <summary>
    /// False while DeleteLeaveStar removes the leftover tiles at level end. It blocks taps, tools,
    /// the delayed hint and re-entry into GameEnd.
    /// </summary>
    private bool isCleanOverEnd;
    //游戏是否結束 默认false
    private bool isGameStop = false;
    //闪光是否结束  默认false
    private bool isSplsh;
    // 星星闪烁
    private Coroutine startSplshFun;
    /// <summary>
    /// Armed tool: 0 means a tap clears a group, 1 is the hammer and 2 is the recolor picker.
    /// DownCode's cases 3 and 4 do nothing.
    /// </summary>
    private int daojutype;
    /// <summary>
    /// Cell the hammer marker points at; a second tap on this same cell makes the strike.
    /// </summary>
    private int daojuX;
    /// <summary>
    /// Cell whose tile the recolor picker will change.
    /// </summary>
    private int changecolorX;
    /// <summary>
    /// Toggle states read by useHammerProps and useChangeOneCodeColor, so a second press on a tool
    /// button hides it.
    /// </summary>
    private bool isshowchuizi;
    private bool isshowchangeColor;
    /// <summary>
    /// Both clear flags start true, so taps work before any clear has run; isBeingDelete starts
    /// false so adjustMatrix is active.
    /// </summary>
    void Awake()
    {
        piecePrefabDict = new Dictionary<CodeType, GameObject>();
        // The array is created only here; gameStarInit nulls its entries but never reallocates it.
        gridCodes = new CodePrefab[Grid_X, Grid_Y];
        for (int i = 0; i < NomalCodes.Length; i++)
        {
            if (!piecePrefabDict.ContainsKey(NomalCodes[i].type))
            {
                piecePrefabDict.Add(NomalCodes[i].type, NomalCodes[i].codePrefab);
            }
        }
        //初始化游戏级别信息
        gameLevel = this.GetComponent<GameLevel>();
        scaleW = Screen.width / designScreenW;
        scaleH = Screen.height / designScreenH;
        selectedList = new Queue<CodePrefab>();
        isBeingDelete = false;
        isCleanEnd = true;
        isCleanOverEnd = true;
        leaveStarList = new ArrayList();
        splshStarList = new ArrayList();
    }

    //设置星星
    public Vector2 NumToVector2(int x, int y)
    {
        // Maps a cell to a world point centered near 5; for example (0,0) gives (-4.35, -5).
        // Unlike NumToVector, y is not flipped.
        float newX = x - 5f + 0.65f;
        float newY = y - 5f;
        Vector2 temp = new Vector2(newX, newY);
        return temp;
    }
    /// <summary>
    /// Tool counts are loaded from PlayerPrefs before any tool button can act on them, and then
    /// DialogControler is asked to show its dialog.
    /// </summary>
    void Start()
    {
        getDaojuNum();
        this.GetComponent<DialogControler>().showYDGetCash();

    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // GetComponent<Grid>() returns this same component. The board is saved before scene 0
            // is loaded.
            this.GetComponent<Grid>().saveCodeView();
            SceneManager.LoadScene(0);

        }
    }

    /// <summary>
    /// Saving here keeps the board when the scene changes or the app quits; saveCodeView reads
    /// gridCodes, which Awake allocated.
    /// </summary>
    private void OnDestroy()
    {
        //程序销毁 或者游戏退出    
        saveCodeView();
    }
    //星星生成
    public void GameStart()
    {
        // Only the score is prepared here; the tiles are spawned by gameStarInit.
        gameLevel.initCurrentLevelScore();
    }

    //重新开始游戏
    public void GameReset()
    {
        // Level state is reset before the score is set up again, so the score starts from the
        // reset level.
        gameLevel.gameReset();
        gameLevel.initCurrentLevelScore();
    }

    //关卡初始化
    public void gameStarInit()
    {

        //当前游戏 物体全部清除
        int childCount = transform.childCount;
        // childCount is captured before the loop. Destroy takes effect at the end of the frame, so
        // GetChild(i) still finds every child while the loop runs.
        for (int i = 0; i < childCount; i++)
        {
            //暂时使用Destroy 所有对象都会被销毁
            Destroy(transform.GetChild(i).gameObject);
        }
        //清除gridCodes元素
        for (int x = 0; x < Grid_X; x++)
        {
            for (int y = 0; y < Grid_Y; y++)
            {
                // Dropping the references keeps later searches from reaching tiles that are about
                // to be destroyed.
                gridCodes[x, y] = null;
            }
        }

        //获取被实例化的26*10矩阵
        initGrid = gameLevel.initLieve();
        //第一次游戏调用
        showChuanguan(1);
        // The fill runs as a coroutine, and a tap that comes before it finishes finds null cells.
        StartCoroutine(fillAll());
    }
    /// <summary>
    /// Tells the object named "untiyToAndroid" the current level number; the flag is true only for
    /// type 1.
    /// </summary>
    public void showChuanguan(int type)
    {

        if (type == 1)
        {
            GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().getCompleteRedList(true, gameLevel.levelNum);
        }
        else
        {
            GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().getCompleteRedList(false, gameLevel.levelNum);
        }
    }

    //<summary>
    //获得对应行的Position信息
    //</summary>
    public Vector2 NumToVector(int x, int y)
    {
        // Centers the board on the origin and flips y so row 0 sits at the top. For a 10x10 board,
        // (0,0) gives (-4.5, 3.25), (0,9) gives (-4.5, -5.75), and the spawn point (x,-1) lies one
        // row above row 0, at y 4.25.
        float newX = x - ((float)Grid_X / 2) + 0.5f;
        float newY = Grid_Y - 1 - y - ((float)Grid_Y / 2) - 0.75f;
        Vector2 temp = new Vector2(newX, newY);
        return temp;
    }

    //<summary>
    //通过CodePrefab记性内部属性 获取Position信息
    //</summary>
    public Vector2 getCodeVector(GameObject code)
    {
        // Offsets an object's world position by 0.6 on both axes.
        float x = code.transform.position.x + 0.6f;
        float y = code.transform.position.y + 0.6f;
        Vector2 tempVector = new Vector2(x, y);
        return tempVector;
    }

    /// <summary>
    /// Repeats initLevelGrid every fillTime until it reports true, then starts the hint search. As
    /// written initLevelGrid returns true on its first call, so the body runs once and no wait
    /// happens.
    /// </summary>
    public IEnumerator fillAll()
    {
        while (!initLevelGrid())
        {
            yield return new WaitForSeconds(fillTime);
        }
        Debug.Log("填充完成");
        //方块闪烁
        checkSplshCode();
    }

    //初始化方块填充1
    private bool initLevelGrid()
    {
        //是否生成方块都存在
        bool IsAllExsitBlocks = true;
        // Scans from the bottom row (highest y) upward. Every non-empty layout cell gets a NORMAL
        // tile that is spawned above the top row and slides into its cell over fillTime.
        for (int y = (Grid_Y - 1); y >= 0; y--)
        {
            for (int x = 0; x < Grid_X; x++)
            {
                // Layout value 0 is empty and 16 is a star tile; any other value is turned into a
                // sprite type by getColorIntToType.
                if (initGrid[x, y] != (int)CodeType.EMPTY)
                {
                    int temp = initGrid[x, y];
                    GameObject code = Instantiate(piecePrefabDict[CodeType.NORMAL], NumToVector(x, -1), Quaternion.identity);
                    // Parenting under this transform lets gameStarInit's child loop remove the
                    // tile when the next level starts.
                    code.transform.parent = this.transform;
                    CodePrefab codePre = code.GetComponent<CodePrefab>();
                    // initPos stores the grid coordinates that later searches read back through
                    // getX and getY; they must match the index written into gridCodes below.
                    codePre.initPos(x, y, this, CodeType.NORMAL);
                    //判断当前 是颜色方块 还是星星 如果是星星 则特殊处理
                    if (temp == 16)
                    {
                        //如果是星星具备 判断炸弹星星 锤子星星等
                        codePre.getColorComponent.setRangeSpriteStar();
                    }
                    else
                    {
                        codePre.getColorComponent.setSprite(codePre.getColorComponent.getColorIntToType(temp));
                    }
                    //设置动画
                    codePre.getMoveComponent.MoveToPos(x, y, fillTime);
                    gridCodes[x, y] = codePre;

                }
            }
        }
        return IsAllExsitBlocks;
    }

    /// <summary>
    /// 方块点击方法
    /// </summary>
    /// <param name="sCode">方块GameObject</param>
    public void DownCode(CodePrefab sCode)
    {
        //添加点击音效
        (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playCodeClickAudio();
        // The click sound plays even when the tap is then ignored, which happens while the game is
        // stopped or any clear coroutine is running.
        if (!IsGameStop && isCleanOverEnd && isCleanEnd)
        {
            // Stops the flashing on the previously chosen tile (the recolor target) before a new
            // tile becomes StartCode.
            if (StartCode != null)
            {
                StartCode.StopSplshCode();
            }
            StartCode = sCode;
            Debug.Log("sCode.getX" + sCode.getX + "sCode.getY" + sCode.getY);
            Debug.Log("Color:" + sCode.getColorComponent.getColor);
            //停止卡片闪烁
            stopSplsh();
            Debug.Log("daojutype" + daojutype);
            // The armed tool decides what the tap does; with no tool armed the connected group is
            // cleared.
            switch (daojutype)
            {
                case 3:
                    break;
                case 4:
                    break;
                // Hammer: a tap on a different tile moves the marker there, and a tap on the
                // marked tile removes it. With the marker at (3,4), tapping (3,4) strikes, while
                // tapping (5,2) only moves the marker.
                case 1:
                    if (daojuX == sCode.getX && daojuY == sCode.getY)
                    {
                        (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playHummerAudio();
                        // The single removed tile is scored as the first tile of a group.
                        gameLevel.addScore(sCode, true);
                        sCode.ClearCode();
                        // The cell is nulled before adjustMatrix so the compaction sees the hole.
                        gridCodes[sCode.getX, sCode.getY] = null;
                        adjustMatrix();
                        // One hammer is charged only when a strike lands; type 2 in setDaojuNum is
                        // the hammer.
                        setDaojuNum(2, false);
                        isshowchuizi = false;
                        // The marker goes back to the default cell (0,9), and the tool is
                        // disarmed.
                        daojuX = 0;
                        daojuY = 9;
                        chuiziPrefab.SetActive(false);
                        daojutype = 0;
                        // After compaction, GameEnd decides between a new hint and the end of the
                        // level.
                        GameEnd();
                    }
                    else
                    {
                        daojuX = sCode.getX;
                        daojuY = sCode.getY;
                        creatchui();
                    }
                    break;
                // Recolor: the tap moves the picker to this tile and makes it the flashing target;
                // the color is applied later by updateCodeColor.
                case 2:
                    Debug.Log("当前位置不一样" + changecolorX + changecolorX);
                    changecolorX = sCode.getX;
                    changecolorY = sCode.getY;
                    sCode.PlaySplshCode();
                    creatchangeColor();
                    break;
                default:
                    // Runs as a coroutine so the removal can pause for fillTime before the tiles
                    // above fall.
                    this.StartCoroutine(cleanCode());
                    break;
            }
        }
        else
        {
            Debug.Log("不可点击");
        }

    }

    //点击颜色更改方块

    public void updateCodeColor(CodeColor.ColorGroup c)
    {
        // Does nothing if no tile has been chosen.
        if (StartCode != null)
        {
            // One recolor is charged only when the chosen color differs; picking the tile's own
            // color sets the same sprite again at no cost.
            if (StartCode.getColorComponent.getColorGroup != c)
            {
                Debug.Log("颜色不相同");
                setDaojuNum(1, false);

            }
            else
            {
                Debug.Log("颜色相同");
            }
            // Keeps the tile's kind (coin, pack or star) and swaps only its color; a tile whose
            // kind is none of these three keeps its sprite.
            switch (c)
            {
                case CodeColor.ColorGroup.RED:
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.COIN)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.RED_COIN);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.PACK)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.RED_PACK);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.STAR)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.RED_STAR);
                    }
                    break;
                case CodeColor.ColorGroup.BLUE:
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.COIN)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.BLUE_COIN);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.PACK)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.BLUE_PACK);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.STAR)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.BLUE_STAR);
                    }
                    break;
                case CodeColor.ColorGroup.GREEM:
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.COIN)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.GREEN_COIN);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.PACK)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.GREEN_PACK);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.STAR)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.GREEN_STAR);
                    }
                    break;
                case CodeColor.ColorGroup.YELLOW:
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.COIN)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.YELLOW_COIN);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.PACK)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.YELLOW_PACK);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.STAR)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.YELLOW_STAR);
                    }
                    break;
                case CodeColor.ColorGroup.PURPLE:
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.COIN)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.PURPLE_COIN);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.PACK)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.PURPLE_PACK);
                    }
                    if (StartCode.getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.STAR)
                    {
                        StartCode.getColorComponent.setSprite(CodeColor.ColorType.PURPLE_STAR);
                    }
                    break;


            }
            // Hides the picker, disarms the tool and runs GameEnd, so hints are recomputed with
            // the new color.
            changeColorDismiss();
        }

    }
    #region 钱包方块处理逻辑

    /// <summary>
    /// Collects the group around StartCode. A group of one is not cleared, only unselected. Tapping
    /// a red tile with two red neighbors removes 3 tiles, and the first is scored with true.
    /// </summary>
    private IEnumerator cleanCode()
    {
        // Blocks further taps and the bomb until the coroutine reaches its end.
        isCleanEnd = false;
        if (StartCode != null)
        {
            GetSelectedList(StartCode);

            int count = selectedList.Count;

            if (count > 1)
            {

                // While true, adjustMatrix does nothing, so tiles are not moved while the removal
                // loop runs.
                isBeingDelete = true;
                for (int i = 0; i < count; i++)
                {
                    // Tiles dequeue in breadth-first order from the tapped tile, so index 0 is the
                    // tapped tile.
                    CodePrefab codePre = selectedList.Dequeue();
                    //调用gameLevel 增加分数方法 并进入动画效果
                    if (i == 0)
                    {
                        gameLevel.addScore(codePre, true);
                    }
                    else
                    {
                        gameLevel.addScore(codePre, false);
                    }

                    //设置方块smoth为0
                    codePre.ClearCode();
                    //赋值为空
                    gridCodes[codePre.getX, codePre.getY] = null;
                }
                //显示清除奖励
                gameLevel.showCleanEndView(count);
                // The pause lets the clear animations play before the tiles above drop into the
                // holes.
                yield return new WaitForSeconds(fillTime);

            }
            else
            {
                // Unmarks the lone tile so that a later search can pick it again.
                for (int i = 0; i < count; i++)
                {
                    CodePrefab tempCode = selectedList.Dequeue();
                    //取消选中
                    tempCode.IsSelect = false;
                }
                selectedList.Clear();
            }

            // The delete flag must be cleared first, or adjustMatrix would skip the compaction.
            isBeingDelete = false;
            adjustMatrix();
            GameEnd();
            isCleanEnd = true;
        }
    }

    #endregion

    //通过StartCode 获取被选中的方块
    private void GetSelectedList(CodePrefab code)
    {
        // Breadth-first search over the four orthogonal neighbors with the same color group.
        // IsSelect works as the visited mark, so a tile enqueued twice is added only on its first
        // dequeue. A 2x2 red block yields 4 tiles.
        selectedList.Clear();
        Queue<CodePrefab> tempList = new Queue<CodePrefab>();
        tempList.Enqueue(code);
        // The start tile is enqueued before the type check, but the early return leaves
        // selectedList empty, so cleanCode sees a count of 0.
        if (code.getCodeType == CodeType.EMPTY || code.getCodeType == CodeType.ROW)
        {
            return;
        }
        while (tempList.Count > 0)
        {
            CodePrefab codePrefab = tempList.Dequeue();
            CodePrefab neighborCode = null;

            int x = codePrefab.getX;
            int y = codePrefab.getY;
            // Row y-1 is the row above, since row 0 is at the top.
            if (y - 1 >= 0)//上边
            {
                neighborCode = gridCodes[x, y - 1];
                // Unity's implicit bool check also counts a destroyed object as missing.
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSelect && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x, y - 1]);
                }
            }
            if (y < (Grid_Y - 1))
            {
                neighborCode = gridCodes[x, y + 1];
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSelect && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x, y + 1]);
                }
            }
            if (x > 0)
            {
                neighborCode = gridCodes[x - 1, y];
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSelect && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x - 1, y]);
                }
            }
            if (x < (Grid_X - 1))
            {
                neighborCode = gridCodes[x + 1, y];
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSelect && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x + 1, y]);
                }
            }
            // A tile is marked on dequeue, not on enqueue, which is why duplicates can sit in
            // tempList.
            if (!codePrefab.IsSelect)
            {
                codePrefab.IsSelect = true;
                selectedList.Enqueue(codePrefab);
            }
        }
    }

    #region 方块位置调整

    /// <summary>
    /// Vertical pass: for each column, right to left, find an empty cell, count the run of empty
    /// cells from there downward (codeNum), and move every tile above down by codeNum. With tiles
    /// at rows 0-3, rows 4-5 empty and rows 6-9 filled, codeNum is 2 and rows 3,2,1,0 move to
    /// 5,4,3,2.
    /// </summary>
    private void adjustMatrix()
    {
        if (!isBeingDelete)
        {
            //方块降序判断

            int xReis, yReis, tempY, codeNum;
            CodePrefab tempCode;
            for (xReis = Grid_X - 1; xReis >= 0; xReis--)
            {
                for (yReis = 0; yReis <= Grid_Y - 1; yReis++)
                {
                    if (gridCodes[xReis, yReis] == null)
                    {
                        tempY = yReis;
                        codeNum = 0;
                        while (gridCodes[xReis, tempY] == null)
                        {
                            codeNum += 1;
                            tempY += 1;
                            if (tempY > (Grid_Y - 1))
                            {
                                break;
                            }
                        }
                        // Walking j down from the hole moves the lowest tile first, so each
                        // destination cell has already been emptied when a tile lands in it.
                        for (int j = yReis; j >= 0; j--)
                        {
                            if (gridCodes[xReis, j] != null)
                            {
                                gridCodes[xReis, j + codeNum] = tempCode = gridCodes[xReis, j];
                                // Both the stored coordinates and the on-screen position are
                                // updated; the old cell is nulled after.
                                tempCode.initPos(xReis, j + codeNum, this, CodeType.NORMAL);
                                tempCode.getMoveComponent.MoveToPos(xReis, j + codeNum, fillTime);
                                gridCodes[xReis, j] = null;
                            }
                        }

                    }
                }
            }
            //方块横线调整
            for (int i = 0; i < Grid_X; i++)
            {
                // Horizontal pass: after the drop, a column with an empty bottom cell is taken as
                // empty. The run of empty columns is counted and the columns to its right shift
                // left by that many; an empty column 2 next to a filled column 3 gives temp 1, and
                // column 3 moves to 2.
                if (gridCodes[i, Grid_Y - 1] == null)
                {
                    int temp = 0;//方块数
                    int j = i;
                    while (gridCodes[j, Grid_Y - 1] == null)
                    {
                        temp += 1;
                        j += 1;
                        if (j > (Grid_Y - 1))
                        {
                            break;
                        }
                    }
                    for (int x = i + temp; x < Grid_Y; x++)
                    {
                        for (int y = 0; y < Grid_Y; y++)
                        {
                            if (gridCodes[x, y] != null)
                            {
                                gridCodes[x - temp, y] = tempCode = gridCodes[x, y];
                                tempCode.initPos(x - temp, y, this, CodeType.NORMAL);
                                tempCode.getMoveComponent.MoveToPos(x - temp, y, fillTime);
                                gridCodes[x, y] = null;
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region 游戏刷新相关

    /// <summary>
    /// Runs after every board change; isEnd both tests the board and fills leaveStarList for
    /// DeleteLeaveStar.
    /// </summary>
    private void GameEnd()
    {
        // While the leftover tiles are being removed, a second check would refill leaveStarList
        // under DeleteLeaveStar and end the level twice.
        if (!isCleanOverEnd) return;
        //检查周围是否存在相同方块 
        if (isEnd())
        {
            Debug.Log("没有可清理的方块 逐个清理");
            StartCoroutine(DeleteLeaveStar());
        }
        else
        {
            Debug.Log("存在可以消除的元素 闪烁提示");
            checkSplshCode();
        }
    }

    /// <summary>
    /// Returns false at the first tile that has an orthogonal neighbor of the same color group.
    /// Otherwise it returns true, and leaveStarList then holds every tile, column by column from
    /// the bottom row up; the list is only complete when the result is true.
    /// </summary>
    private bool isEnd()
    {
        leaveStarList.Clear();
        for (int x = 0; x < Grid_X; x++)
        {
            for (int y = (Grid_Y - 1); y >= 0; y--)
            {
                if (gridCodes[x, y] != null)
                {
                    CodePrefab tempCode = gridCodes[x, y];
                    if (x - 1 >= 0)
                    {
                        if (gridCodes[x - 1, y] != null && gridCodes[x - 1, y].getColorComponent.getColorGroup == tempCode.getColorComponent.getColorGroup)
                        {
                            return false;
                        }
                    }
                    if (x + 1 < Grid_Y)
                    {
                        if (gridCodes[x + 1, y] != null && gridCodes[x + 1, y].getColorComponent.getColorGroup == tempCode.getColorComponent.getColorGroup)
                        {
                            return false;
                        }
                    }
                    if (y - 1 >= 0)
                    {
                        if (gridCodes[x, y - 1] != null && gridCodes[x, y - 1].getColorComponent.getColorGroup == tempCode.getColorComponent.getColorGroup)
                        {
                            return false;
                        }
                    }
                    if ((y + 1) < Grid_X)
                    {
                        if (gridCodes[x, y + 1] != null && gridCodes[x, y + 1].getColorComponent.getColorGroup == tempCode.getColorComponent.getColorGroup)
                        {
                            return false;
                        }
                    }
                    leaveStarList.Add(gridCodes[x, y]);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Removes the leftover tiles one every 0.1 s and scores each one. An empty board takes the
    /// all-cleared scoring path instead. Then the next level is requested.
    /// </summary>
    private IEnumerator DeleteLeaveStar()
    {
        isCleanOverEnd = false;
        int count = leaveStarList.Count;
        if (count > 0)
        {

            //分数计算
            for (int i = 0; i < count; i++)
            {
                CodePrefab code = (CodePrefab)leaveStarList[i];
                // The cell is nulled but no compaction follows, since the level is ending.
                code.nextClear();
                if (i == 0)
                {
                    gameLevel.lastCodeScore(code, true, false);
                }
                else
                {
                    gameLevel.lastCodeScore(code, false, false);
                }
                gridCodes[code.getX, code.getY] = null;
                // With 5 leftover tiles this loop takes about 0.5 s.
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            //全部被清理掉
            gameLevel.lastCodeScore(null, false, true);
        }
        // The flag is reset before nextLevel, so the checks of the next level are not blocked.
        isCleanOverEnd = true;
        //显示下一关
        gameLevel.nextLevel();
    }


    #endregion

    #region 星星处理逻辑

    /// <summary>
    /// Searches a group from every tile and keeps a group only when it is strictly larger than the
    /// kept one, so on a tie the first group found (scanning x, then y) wins. A red group of 4 and
    /// a blue group of 6 gives blue.
    /// </summary>
    void checkSplshCode()
    {
        //舍弃原先做法 建立新的逻辑  找到最多的进行闪烁
        //性能不太好 问题不大
        splshStarList.Clear();
        for (int x = 0; x < Grid_X; x++)
        {
            for (int y = 0; y < Grid_Y; y++)
            {
                if (gridCodes[x, y] != null)
                {
                    ArrayList tempSplshList = getSplshList(gridCodes[x, y]);
                    bool isChangeSplshList = false;
                    // A larger group replaces the stored one; smaller groups are only walked to
                    // reset their flags.
                    if (tempSplshList.Count > splshStarList.Count)
                    {
                        splshStarList.Clear();
                        isChangeSplshList = true;
                    }
                    for (int j = 0; j < tempSplshList.Count; j++)
                    {
                        CodePrefab tempCodePre = tempSplshList[j] as CodePrefab;
                        // IsSplsh serves as the visited mark inside getSplshList, so it is cleared
                        // after each search; the next start tile can then walk the same tiles
                        // again.
                        tempCodePre.IsSplsh = false;
                        if (isChangeSplshList)
                        {
                            splshStarList.Add(tempCodePre);
                        }
                    }
                }
            }
        }
        // A hint still waiting from an earlier check is stopped, so only the latest one flashes.
        if (startSplshFun != null) StopCoroutine(startSplshFun);
        startSplshFun = StartCoroutine(starSplsh());
    }

    /// <summary>
    /// Same breadth-first search as GetSelectedList, but it marks IsSplsh instead of IsSelect, so a
    /// hint search leaves the tap selection untouched.
    /// </summary>
    private ArrayList getSplshList(CodePrefab code)
    {
        ArrayList list = new ArrayList();
        Queue<CodePrefab> tempList = new Queue<CodePrefab>();
        tempList.Enqueue(code);
        if (code.getCodeType == CodeType.EMPTY || code.getCodeType == CodeType.ROW)
        {
            return list;
        }
        while (tempList.Count > 0)
        {
            CodePrefab codePrefab = tempList.Dequeue();
            CodePrefab neighborCode = null;
            int x = codePrefab.getX;
            int y = codePrefab.getY;
            if (y - 1 >= 0)//上边
            {
                neighborCode = gridCodes[x, y - 1];
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSplsh && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x, y - 1]);
                }
            }
            if (y < (Grid_Y - 1))
            {
                neighborCode = gridCodes[x, y + 1];
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSplsh && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x, y + 1]);
                }
            }
            if (x > 0)
            {
                neighborCode = gridCodes[x - 1, y];
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSplsh && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x - 1, y]);
                }
            }
            if (x < (Grid_X - 1))
            {
                neighborCode = gridCodes[x + 1, y];
                if (neighborCode && neighborCode.getCodeType != CodeType.EMPTY && !neighborCode.IsSplsh && (neighborCode.getColorComponent.getColorGroup == codePrefab.getColorComponent.getColorGroup))
                {
                    tempList.Enqueue(gridCodes[x + 1, y]);
                }
            }
            if (!codePrefab.IsSplsh)
            {
                codePrefab.IsSplsh = true;
                list.Add(codePrefab);
            }
        }
        return list;
    }

    /// <summary>
    /// Cancels the pending hint and stops the flashing of the stored group. Groups of one are never
    /// flashed, so only groups larger than one need stopping.
    /// </summary>
    void stopSplsh()
    {
        StopCoroutine(startSplshFun);
        if (splshStarList != null && splshStarList.Count > 1)
        {
            for (int i = 0; i < splshStarList.Count; i++)
            {
                CodePrefab code = splshStarList[i] as CodePrefab;
                if (code != null)
                {
                    code.StopSplshCode();
                }
            }
            splshStarList.Clear();
        }
    }

    /// <summary>
    /// Waits 2 s, then flashes the group only if no leftover clear is running and the group has
    /// more than one tile. A tap within those 2 s calls stopSplsh and cancels it.
    /// </summary>
    private IEnumerator starSplsh()
    {

        yield return new WaitForSeconds(2f);
        if (isCleanOverEnd)
        {
            if (splshStarList.Count > 1)
            {
                for (int i = 0; i < splshStarList.Count; i++)
                {
                    CodePrefab code = splshStarList[i] as CodePrefab;
                    if (code != null)
                    {
                        code.PlaySplshCode();
                    }
                }
            }
        }


    }

    #endregion

    //保存游戏方块
    public void saveCodeView()
    {
        // Collects every tile on the board. Level state is saved first only when the board is not
        // empty, and EntryToJson's second argument reports whether it is empty.
        List<CodePrefab> saveCodeList = new List<CodePrefab>();
        for (int x = 0; x < Grid_X; x++)
        {
            for (int y = 0; y < Grid_Y; y++)
            {
                if (gridCodes[x, y] != null)
                {
                    saveCodeList.Add(gridCodes[x, y]);
                }
            }
        }
        if (saveCodeList.Count > 0)
        {
            //生成文件前保存当前Level的状态
            this.GetComponent<GameLevel>().saveLevelDate();
            this.GetComponent<jsonTest>().EntryToJson(saveCodeList, false);
        }
        else
        {
            this.GetComponent<jsonTest>().EntryToJson(saveCodeList, true);
        }



    }

    //道具

    //锤子
    public void useHammerProps()
    {
        // Toggles the hammer. The picker is hidden first, and changeColorDismiss also runs
        // GameEnd. With no hammers left, dialog type 2 is shown instead.
        GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().eventAction("Game_Props2_Click");
        (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (ChuiziNum > 0)
        {
            changeColorDismiss();
            if (isshowchuizi)
            {
                isshowchuizi = false;
                chuiziPrefab.SetActive(false);
                daojutype = 0;
            }
            else
            {
                creatchui();
            }
        }
        else
        {
            this.GetComponent<DialogControler>().showDaojutishi(2);
        }
    }

    public void creatchui()
    {
        // If the marked tile is gone, the marker falls back to the default cell (0,9).
        if (gridCodes[daojuX, daojuY] == null)
        {
            daojuX = 0;
            daojuY = 9;
        }
        chuiziPrefab.SetActive(false);
        isshowchuizi = true;
        Vector3 v3 = chuiziPosition(daojuX, daojuY);
        // A new particle object is created every time the marker is shown.
        GameObject go = Instantiate(starpre, v3, Quaternion.identity);
        ParticleSystem part = go.GetComponent<ParticleSystem>();
        part.Stop();
        chuiziPrefab.transform.position = v3;
        chuiziPrefab.SetActive(true);
        daojutype = 1;

    }


    /// <summary>
    /// Like NumToVector but shifted 0.8 right and 0.4 down. On a 10x10 board, cell (0,9) gives
    /// (-4.2, -5.4).
    /// </summary>
    public Vector2 chuiziPosition(int x, int y)
    {
        float newX = x - ((float)Grid_X / 2) + 0.8f;
        float newY = Grid_Y - 1 - y - ((float)Grid_Y / 2) - 0.4f;
        Vector2 temp = new Vector2(newX, newY);
        return temp;
    }




    //换色
    public void useChangeOneCodeColor()
    {
        // Toggles the picker. Hiding it stops the flashing on the target and runs GameEnd to
        // restart the hints. With no recolors left, dialog type 1 is shown.
        GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().eventAction("Game_Props1_Click");
        (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (HuanseNum > 0)
        {
            //锤子效果消失
            chuiziDismiss();
            if (isshowchangeColor)
            {
                isshowchangeColor = false;
                changeColor.SetActive(false);
                daojutype = 0;
                if (StartCode != null)
                {
                    StartCode.StopSplshCode();
                    GameEnd();
                }

            }
            else
            {
                creatchangeColor();

            }
        }
        else
        {
            this.GetComponent<DialogControler>().showDaojutishi(1);
        }

    }


    /// <summary>
    /// Keeps the picker inside the board's sides. With Grid_X of 10, columns 0-2 all give x -2.5,
    /// columns 7-9 all give 2.5, and column 4 gives -0.5. The y is half a row above the tile: row 9
    /// on a 10-row board gives -4.5.
    /// </summary>
    public Vector2 changecolorPosition(int x, int y)
    {
        float newX;
        if (x == 0 || x == 1 || x == 2)
        {
            x = 0;
            newX = x - ((float)Grid_X / 2) + 2.5f;
        }
        else if (x == 7 || x == 8 || x == 9)
        {
            x = 9;
            newX = x - ((float)Grid_X / 2) - 1.5f;
        }
        else
        {
            newX = x - ((float)Grid_X / 2) + 0.5f;
        }

        float newY = Grid_Y - 1 - y - ((float)Grid_Y / 2) + 0.5f;
        Vector2 temp = new Vector2(newX, newY);
        return temp;
    }

    /// <summary>
    /// The picker is shown even when the target cell is empty; in that case StartCode is left
    /// unchanged.
    /// </summary>
    public void creatchangeColor()
    {
        changeColor.SetActive(false);
        isshowchangeColor = true;
        Vector3 v3 = changecolorPosition(changecolorX, changecolorY);
        Debug.Log(changecolorX + "y" + changecolorY);
        changeColor.transform.position = v3;
        changeColor.SetActive(true);
        daojutype = 2;
        if (gridCodes[changecolorX, changecolorY] != null)
        {
            StartCode = gridCodes[changecolorX, changecolorY];
            //停止卡片闪烁
            stopSplsh();
            StartCode.PlaySplshCode();
        }
    }


    /// <summary>
    /// Hides the hammer but keeps the marker cell, so reopening it returns to the last cell if a
    /// tile is still there.
    /// </summary>
    public void chuiziDismiss()
    {
        isshowchuizi = false;
        chuiziPrefab.SetActive(false);
        daojutype = 0;
    }

    /// <summary>
    /// Resets the target to (0,9) and calls GameEnd, so every caller also triggers a hint refresh
    /// or a level-end check.
    /// </summary>
    public void changeColorDismiss()
    {
        Debug.Log("道具方块点击");
        isshowchangeColor = false;
        changeColor.SetActive(false);
        changecolorX = 0;
        changecolorY = 9;
        daojutype = 0;
        if (StartCode != null)
        {
            StartCode.StopSplshCode();
        }
        GameEnd();
    }

    //炸弹
    public void useCleanSameColor()
    {
        // Logs the press, plays the button sound, and with no bombs left shows dialog type 4.
        GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().eventAction("Game_Props4_Click");
        (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (ZhadanNum > 0)
        {
            // Hides both tools; through changeColorDismiss this also runs GameEnd before the bomb
            // starts.
            setDaojuDissMiss();
            // The bomb is not started while another clear or the leftover clear is running, since
            // both would write to gridCodes.
            if (!isGameStop && isCleanEnd && isCleanOverEnd)
            {
                StartCoroutine(propsCleanSameColor());
            }

        }
        else
        {
            this.GetComponent<DialogControler>().showDaojutishi(4);
        }

    }

    /// <summary>
    /// Removes every tile of the most common color, whether connected or not. One bomb is charged
    /// only if something was removed. With 12 blue and 15 red tiles, the 15 red go.
    /// </summary>
    private IEnumerator propsCleanSameColor()
    {
        isCleanEnd = false;
        ArrayList targetList = selectMaxSameColorList();
        if (targetList.Count > 0)
        {
            //停止卡片闪烁
            stopSplsh();
            isBeingDelete = true;
            for (int i = 0; i < targetList.Count; i++)
            {
                CodePrefab codePre = targetList[i] as CodePrefab;
                //调用gameLevel 增加分数方法 并进入动画效果
                if (i == 0)
                {
                    gameLevel.addScore(codePre, true);
                }
                else
                {
                    gameLevel.addScore(codePre, false);
                }

                //设置方块smoth为0
                codePre.ClearCode();
                //赋值为空
                gridCodes[codePre.getX, codePre.getY] = null;
            }
            yield return new WaitForSeconds(fillTime);
            // The count is charged after the pause, once the removal has played.
            setDaojuNum(4, false);
        }
        isBeingDelete = false;
        adjustMatrix();
        GameEnd();
        isCleanEnd = true;
    }

    //获取当前相同颜色最大值
    private ArrayList selectMaxSameColorList()
    {
        // Sorts tiles into one list per color group, then compares them in the order blue, green,
        // purple, red, yellow with a strict test, so a tie goes to the earlier color: 8 blue and 8
        // red gives blue. An empty board gives an empty list.
        ArrayList resultList = new ArrayList();

        ArrayList blueGroupList = new ArrayList();
        ArrayList greenGroupList = new ArrayList();
        ArrayList purpleGroupList = new ArrayList();
        ArrayList redGroupList = new ArrayList();
        ArrayList yellowGroupList = new ArrayList();

        for (int x = 0; x < Grid_X; x++)
        {

            for (int y = 0; y < Grid_Y; y++)
            {
                if (gridCodes[x, y] != null)
                {
                    CodePrefab tempCode = gridCodes[x, y];
                    CodeColor.ColorGroup tempColorGroup = tempCode.getColorComponent.getColorGroup;
                    switch (tempColorGroup)
                    {
                        case CodeColor.ColorGroup.BLUE:
                            blueGroupList.Add(tempCode);
                            break;
                        case CodeColor.ColorGroup.GREEM:
                            greenGroupList.Add(tempCode);
                            break;
                        case CodeColor.ColorGroup.PURPLE:
                            purpleGroupList.Add(tempCode);
                            break;
                        case CodeColor.ColorGroup.RED:
                            redGroupList.Add(tempCode);
                            break;
                        case CodeColor.ColorGroup.YELLOW:
                            yellowGroupList.Add(tempCode);
                            break;
                    }

                }
            }
        }

        if (resultList.Count < blueGroupList.Count)
        {
            resultList.Clear();
            for (int i = 0; i < blueGroupList.Count; i++)
            {
                resultList.Add(blueGroupList[i]);
            }
        }

        if (resultList.Count < greenGroupList.Count)
        {
            resultList.Clear();
            for (int i = 0; i < greenGroupList.Count; i++)
            {
                resultList.Add(greenGroupList[i]);
            }
        }

        if (resultList.Count < purpleGroupList.Count)
        {
            resultList.Clear();
            for (int i = 0; i < purpleGroupList.Count; i++)
            {
                resultList.Add(purpleGroupList[i]);
            }
        }


        if (resultList.Count < redGroupList.Count)
        {
            resultList.Clear();
            for (int i = 0; i < redGroupList.Count; i++)
            {
                resultList.Add(redGroupList[i]);
            }
        }


        if (resultList.Count < yellowGroupList.Count)
        {
            resultList.Clear();
            for (int i = 0; i < yellowGroupList.Count; i++)
            {
                resultList.Add(yellowGroupList[i]);
            }
        }
        return resultList;
    }

    //重新摆放
    public void useChangeAllCodeColor()
    {
        // Shuffle tool: with none left, dialog type 3 is shown.
        Debug.Log("使用了剩余方块重新摆放的道具");
        GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().eventAction("Game_Props3_Click");
        (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (HuanweiNum > 0)
        {
            (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playResetCodeAudio();
            // Both tools are hidden before the shuffle starts.
            setDaojuDissMiss();
            StartCoroutine(resetAllCodeColor());
        }
        else
        {
            this.GetComponent<DialogControler>().showDaojutishi(3);
        }

    }

    /// <summary>
    /// Shuffles the colors among the existing tiles: no tile moves, and each color keeps its count.
    /// Values are drawn at random without replacement into newList, and newList[i] is then given to
    /// the i-th tile.
    /// </summary>
    private IEnumerator resetAllCodeColor()
    {
        stopSplsh();
        (GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<GlobalUIMusic>().playResetCodeAudio();

        ArrayList codeList = new ArrayList();
        ArrayList tempColorList = new ArrayList();
        ArrayList newList = new ArrayList();
        for (int x = 0; x < Grid_X; x++)
        {
            for (int y = 0; y < Grid_Y; y++)
            {
                if (gridCodes[x, y] != null)
                {
                    CodePrefab tempCode = gridCodes[x, y];
                    tempColorList.Add(tempCode.getColorComponent.getColorInt(tempCode.getColorComponent.getColor));
                    codeList.Add(tempCode);
                }
            }
        }
        //进行数值清除 创造自己的随机类型数组
        if (tempColorList.Count > 0)
        {
            while (tempColorList.Count > 0)
            {
                // Unity's integer Random.Range excludes its maximum, so index always lies inside
                // the list.
                int index = Random.Range(0, tempColorList.Count);
                newList.Add(tempColorList[index]);
                // Remove deletes the first element equal to the drawn value, not always the drawn
                // index; equal values are interchangeable, so the result is the same.
                tempColorList.Remove(tempColorList[index]);
            }
            for (int i = 0; i < newList.Count; i++)
            {
                CodePrefab code = codeList[i] as CodePrefab;
                // Every tile starts its change animation; after 0.5 s the sprites are swapped,
                // then the coroutine waits another 0.5 s.
                code.StartChangeCodeColor();
            }
            //星星进行闪烁
            yield return new WaitForSeconds(0.5f);
            Debug.Log("第一次0.5s缩小");
            for (int i = 0; i < newList.Count; i++)
            {
                CodePrefab code = codeList[i] as CodePrefab;
                code.StopChangeCodeColor();
                code.getColorComponent.setSprite(code.getColorComponent.getColorIntToType((int)newList[i]));
            }
            yield return new WaitForSeconds(0.5f);
            Debug.Log("第二次0.5s放大");
        }
        // The shuffle is charged even when the board was empty.
        setDaojuNum(3, false);
        GameEnd();
    }

    //t=0 获取数值
    public void getDaojuNum()
    {


        // Each count defaults to 1 when its key has never been saved.
        ChuiziNum = PlayerPrefs.GetInt("ChuiZhi", 1);
        HuanseNum = PlayerPrefs.GetInt("HuanSe", 1);
        HuanweiNum = PlayerPrefs.GetInt("HuanWei", 1);
        ZhadanNum = PlayerPrefs.GetInt("ZhaDan", 1);

        ChuizhiTv.text = "" + ChuiziNum;
        HuanseTv.text = "" + HuanseNum;
        HuanweiTv.text = "" + HuanweiNum;
        ZhadanTv.text = "" + ZhadanNum;
    }
    //t=1 换色 t=2 锤子 t=3 换位 t=4 炸弹
    public void setDaojuNum(int type, bool isAdd)
    {
        // These type codes differ from daojutype: 1 recolor, 2 hammer, 3 shuffle, 4 bomb. Each
        // change is written to PlayerPrefs and its label at once.
        switch (type)
        {
            case 1:
                if (isAdd)
                {
                    HuanseNum++;
                }
                else
                {
                    HuanseNum--;
                }
                PlayerPrefs.SetInt("HuanSe", HuanseNum);
                HuanseTv.text = "" + HuanseNum;
                break;
            case 2:
                if (isAdd)
                {
                    ChuiziNum++;
                }
                else
                {
                    ChuiziNum--;
                }
                PlayerPrefs.SetInt("ChuiZhi", ChuiziNum);
                ChuizhiTv.text = "" + ChuiziNum;
                break;
            case 3:
                if (isAdd)
                {
                    HuanweiNum++;
                }
                else
                {
                    HuanweiNum--;
                }
                PlayerPrefs.SetInt("HuanWei", HuanweiNum);
                HuanweiTv.text = "" + HuanweiNum;
                break;
            case 4:
                if (isAdd)
                {
                    ZhadanNum++;
                }
                else
                {
                    ZhadanNum--;
                }
                PlayerPrefs.SetInt("ZhaDan", ZhadanNum);
                ZhadanTv.text = "" + ZhadanNum;
                break;
            default:
                break;
        }

    }

    //道具消失
    public void setDaojuDissMiss()
    {
        // Hides both tools. changeColorDismiss runs GameEnd, and the hammer is then turned off
        // directly.
        changeColorDismiss();
        isshowchuizi = false;
        chuiziPrefab.SetActive(false);
        daojutype = 0;
    }
}
