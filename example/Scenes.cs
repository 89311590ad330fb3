/*
 * Builds the lobby and game scenes from code and registers their builders with the engine under
 * the indices SceneManager.LoadScene takes. Small helpers create objects with a name, parent,
 * active state and tag, add Text labels, inactive dialogs and named placeholder sprites, and fill
 * clip fields by reflection. Each builder wires the scripts' public fields to the objects it
 * creates, so every script finds its labels, dialogs and prefabs. Object names matter: Program
 * looks objects up by name, and PhoneApp sends its answers to the object named untiyToAndroid.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the engine would load them from scene files: scene 0
/// the lobby, scene 1 the game. Missing art is a blank placeholder sprite or clip.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every dialog object carries this tag, and Program.Show lists the active objects that have
    /// it.
    /// </summary>
    public const string DialogTag = "dialog";

    public static void Register()
    {
        Engine.RegisterScene(0, BuildLobby);
        Engine.RegisterScene(1, BuildGame);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // With active false, the object and its children stay out of activeInHierarchy until
        // something calls SetActive(true).
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// Dialogs start inactive, so they appear only after a script activates them.
    /// </summary>
    static GameObject Dialog(string name, GameObject parent) => Obj(name, parent, false, DialogTag);

    /// <summary>
    /// The sprite carries only a name, which Show prints for the sign-in cells.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>Fills each clip field of the script with a blank clip named after the field.</summary>
    static void Clips(Component script, float length)
    {
        // Only public fields are seen, so clip fields that are not public stay unset. Each clip
        // takes the field's name, which Program compares with Animator states such as
        // clearAnimation and splshAnimation.
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
            // One length serves every animation clip of the script: 0.3 seconds for the tile, 1
            // second for the level and music scripts.
            if (f.FieldType == typeof(AnimationClip)) f.SetValue(script, new AnimationClip { name = f.Name, length = length });
        }
    }

    static GameObject MainCamera()
    {
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        // A z of -10 puts the camera in front of the scene objects at z 0.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        // The AudioSource goes on before GlobalUIMusic, which requires one and fetches it in
        // Awake.
        cam.AddComponent<AudioSource>();
        Clips(cam.AddComponent<GlobalUIMusic>(), 1f);
        return cam;
    }

    static void BuildLobby()
    {
        // The lobby adds no CanvasScaler, so Show prints no match value in this scene.
        MainCamera();
        GameObject canvas = Obj("Canvas");
        // The name untiyToAndroid matches the object PhoneApp sends callbacks to, so in the lobby
        // its answers reach StartUnityToAndroid.
        StartUnityToAndroid lobby = Obj("untiyToAndroid").AddComponent<StartUnityToAndroid>();
        lobby.coinNumTv = Label("coinNumTv", canvas);
        lobby.redPackNumTv = Label("redPackNumTv", canvas);
        lobby.apartCashTv = Label("apartCashTv", canvas);
        lobby.historyMaxScore = Label("historyMaxScore", canvas);

        lobby.redpackUi = Dialog("redpackUi", canvas);
        // This child is active and tagged as a dialog, so it is listed whenever redpackUi opens,
        // unlike openPeopredUi, which starts inactive.
        lobby.newPeopleredUi = Obj("newPeopleredUi", lobby.redpackUi, tag: DialogTag);
        lobby.openPeopredUi = Dialog("openPeopredUi", lobby.redpackUi);
        lobby.newPersonCashNum1 = Label("newPersonCashNum1", lobby.redpackUi);
        lobby.newPersonCashNum2 = Label("newPersonCashNum2", lobby.redpackUi);

        lobby.qiandaoUi = Dialog("qiandaoUi", canvas);
        lobby.signInTv = Label("signInTv", lobby.qiandaoUi);
        lobby.tv_currencyNumOne = Label("tv_currencyNumOne", lobby.qiandaoUi);
        lobby.tv_currencyNumTwo = Label("tv_currencyNumTwo", lobby.qiandaoUi);
        lobby.tv_currencyNumThree = Label("tv_currencyNumThree", lobby.qiandaoUi);
        lobby.tv_currencyNumFour = Label("tv_currencyNumFour", lobby.qiandaoUi);
        lobby.tv_currencyNumFive = Label("tv_currencyNumFive", lobby.qiandaoUi);
        lobby.tv_currencyNumSix = Label("tv_currencyNumSix", lobby.qiandaoUi);
        // All seven cells share this array. Its order follows qiandao1.setSignInView, where type 1
        // picks index 0 (unsigned), type 2 signed and type 3 today.
        Sprite[] signSprites = { Blank("unsigned"), Blank("signed"), Blank("today") };
        // The seven cells are named day1 to day7 and kept in that order in qiandaoGrid.
        lobby.qiandaoGrid = Enumerable.Range(1, 7).Select(day =>
        {
            GameObject cell = Obj("day" + day, lobby.qiandaoUi);
            cell.AddComponent<Image>();
            cell.AddComponent<qiandao1>().signSprites = signSprites;
            return cell;
        }).ToArray();
    }

    static void BuildGame()
    {
        // Only the game scene's camera gets AdaptationCamera2D.
        MainCamera().AddComponent<AdaptationCamera2D>();
        Obj("sound", tag: "sound").AddComponent<musicManger>();
        GameObject canvas = Obj("Canvas");
        // This CanvasScaler is the one whose matchWidthOrHeight Show prints.
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<AdaptationCanvas>();
        GameObject star = Obj("star");
        star.transform.position = new Vector3(4, 3, 0);
        // The Rigidbody2D moves the star, which starts at (4, 3, 0), by its velocity each frame.
        star.AddComponent<Rigidbody2D>();
        star.AddComponent<star>();

        // Prefabs: the burst, the coin, the flying score and the tile.
        GameObject burst = Obj("burst");
        burst.AddComponent<ParticleSystem>();
        GameObject coin = Obj("coin");
        coin.AddComponent<SpriteRenderer>();
        GameObject fly = Obj("scoreFly");
        // The flying score gets three digit children with their own renderers, in hundreds, tens
        // and ones order.
        foreach (string digit in new[] { "hunScore", "tenScore", "oneScore" }) Obj(digit, fly).AddComponent<SpriteRenderer>();
        // There is one sprite per ScoreColorType value, so every score colour has an entry.
        fly.AddComponent<scoreFlyColor>().Sprites = Enum.GetValues<scoreFlyColor.ScoreColorType>()
            .Select(t => new scoreFlyColor.ColorSprite { colorType = t, colorsprite = Blank(t.ToString()) }).ToArray();
        fly.AddComponent<scoreFly>();
        GameObject tile = Obj("code");
        tile.AddComponent<SpriteRenderer>();
        tile.AddComponent<Animator>();
        CodePrefab code = tile.AddComponent<CodePrefab>();
        Clips(code, 0.3f);
        code.starEffectPrefab = burst;
        code.coins = coin;
        code.scoreFlys = fly;
        tile.AddComponent<CodeMove>();
        // Every ColorType gets a sprite, because setSprite looks types up in a dictionary and
        // throws KeyNotFoundException for a missing one.
        tile.AddComponent<CodeColor>().ColorSprites = Enum.GetValues<CodeColor.ColorType>()
            .Select(t => new CodeColor.ColorSprite { color = t, sprite = Blank(t.ToString()) }).ToArray();
        // The four objects are registered as prefabs only after all their components and fields
        // are set.
        foreach (GameObject prefab in new[] { burst, coin, fly, tile }) Engine.MakePrefab(prefab);

        GameObject gridObject = Obj("Grid");
        Grid grid = gridObject.AddComponent<Grid>();
        // A 10 by 10 board keeps every column index to one digit, matching the header Program
        // prints.
        grid.Grid_X = grid.Grid_Y = 10;
        // There is a single normal tile kind, built from the tile prefab.
        grid.NomalCodes = new[] { new Grid.Codes { type = Grid.CodeType.NORMAL, codePrefab = tile } };
        // The hammer starts inactive, and Program.Cell marks H only while it is active.
        grid.chuiziPrefab = Obj("chuizi", active: false);
        grid.starpre = burst;
        grid.changeColor = Dialog("changeColor", canvas);
        grid.ChuizhiTv = Label("ChuizhiTv", canvas);
        grid.HuanseTv = Label("HuanseTv", canvas);
        grid.HuanweiTv = Label("HuanweiTv", canvas);
        grid.ZhadanTv = Label("ZhadanTv", canvas);
        grid.GameBg = Obj("GameBg", canvas);

        GameLevel level = gridObject.AddComponent<GameLevel>();
        // GameLevel shares the Grid object, and its clips last 1 second.
        Clips(level, 1f);
        level.currentScoreTv = Label("currentScoreTv", canvas);
        level.currentScoreTv.gameObject.AddComponent<Animator>();
        level.currentLevelTv = Label("currentLevelTv", canvas);
        level.targetScoreTv = Label("targetScoreTv", canvas);
        level.progss = Obj("progss", canvas);
        level.progressIndexImg = Obj("progressIndexImg", level.progss).AddComponent<Image>();
        level.dialog_nextLevelBg = Obj("dialog_nextLevelBg", canvas).AddComponent<Image>();
        level.dialog_nextLevelBg.gameObject.AddComponent<Animator>();
        level.dialog_nextLevel = Label("dialog_nextLevel", level.dialog_nextLevelBg.gameObject);
        level.dialog_nextTargetScore = Label("dialog_nextTargetScore", level.dialog_nextLevelBg.gameObject);
        level.clearTrips = Dialog("clearTrips", canvas);
        level.good = Dialog("good", level.clearTrips);
        level.better = Dialog("better", level.clearTrips);
        level.best = Dialog("best", level.clearTrips);
        level.passleveltrip = Dialog("passleveltrip", canvas);
        // jsonTest is added here and again on the untiyToAndroid object below.
        gridObject.AddComponent<jsonTest>();

        DialogControler dialogs = gridObject.AddComponent<DialogControler>();
        dialogs.ydGetCashUi = Dialog("ydGetCashUi", canvas);
        dialogs.clearUpRedPackUi = Dialog("clearUpRedPackUi", canvas);
        dialogs.clearUpRedPackOpenUi = Dialog("clearUpRedPackOpenUi", dialogs.clearUpRedPackUi);
        dialogs.clearUpRewardTv = Label("clearUpRewardTv", dialogs.clearUpRedPackOpenUi);
        dialogs.clearUpCurrentCoinTv = Label("clearUpCurrentCoinTv", dialogs.clearUpRedPackOpenUi);
        dialogs.failUi = Dialog("failUi", canvas);
        dialogs.guguanUi = Dialog("guguanUi", canvas);
        dialogs.guguanOpenUi = Dialog("guguanOpenUi", dialogs.guguanUi);
        dialogs.guguanRewardTv = Label("guguanRewardTv", dialogs.guguanOpenUi);
        dialogs.passLevelUi = Dialog("passLevelUi", canvas);
        dialogs.passLevelGetUi = Dialog("passLevelGetUi", dialogs.passLevelUi);
        dialogs.passLevelCurrentTv = Label("passLevelCurrentTv", dialogs.passLevelUi);
        dialogs.passLevelNextTv = Label("passLevelNextTv", dialogs.passLevelUi);
        dialogs.passLevelLevelTv = Label("passLevelLevelTv", dialogs.passLevelUi);
        dialogs.daojuTishiUi = Dialog("daojuTishiUi", canvas);
        // Four tip dialogs sit under daojuTishiUi, kept in this order in daojuTishiTypes.
        dialogs.daojuTishiTypes = new[] { "tipHuanse", "tipChuizi", "tipHuanwei", "tipZhadan" }
            .Select(name => Dialog(name, dialogs.daojuTishiUi)).ToArray();

        // The game scene has its own untiyToAndroid, holding UnitytoAndroid instead of the lobby's
        // script, so PhoneApp's callbacks reach whichever scene is loaded.
        GameObject bridge = Obj("untiyToAndroid");
        UnitytoAndroid game = bridge.AddComponent<UnitytoAndroid>();
        bridge.AddComponent<jsonTest>();
        game.coinNumTv = Label("coinNumTv", canvas);
        game.redPackNumTv = Label("redPackNumTv", canvas);
        game.apartCashTv = Label("apartCashTv", canvas);
        game.apartCashTv2 = Label("apartCashTv2", canvas);
    }
}
