/*
 * Drives the lobby screens and their helper managers through scripted clicks and frame runs, then
 * checks the scene objects, save values and mixer settings they change. Each fact begins with
 * GameRun.Lobby or GameRun.Fresh, then uses GameRun.Click for a press on a widget found by its
 * path under the canvas, and GameRun.Run to let time pass so fades and screen changes finish.
 * GameSave.Instance is the shared state: facts write it to set a screen up and read it back to see
 * what a click saved. The Field helper reads or writes non-public fields by reflection where a
 * manager keeps its parts private.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Path prefix for every widget under the main canvas; each lookup below appends the screen and
    /// child names to it.
    /// </summary>
    const string C = "Main/Canvas/";

    /// <summary>
    /// Looks up a public or non-public instance field on the runtime type. A non-null value is
    /// written first, so the call returns the new value; passing no value only reads. A name that
    /// matches no field leaves f null and the call throws.
    /// </summary>
    static object Field(object o, string name, object value = null)
    {
        FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (value != null) f.SetValue(o, value);
        return f.GetValue(o);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is false both for a hidden child and
    /// for one that does not exist; the On/Off pair checks below rely on that.
    /// </summary>
    static bool Active(string path) => GameObject.Find(path) != null;

    [Fact]
    public void StartScreenShowsLevelGoldAndItsButtonsWork()
    {
        GameRun.Lobby();
        // The save values are written after the lobby is open and no time is run before the
        // asserts, so the start screen shows changes to GameSave without a frame passing.
        GameSave.Instance.Exp = 160;
        GameSave.Instance.GoldCount = 250;
        Assert.Equal("Level3", GameObject.Find(C + "UI_GameStart/Up/Level").GetComponent<Image>().sprite.name);
        Assert.Equal("160 /300", GameRun.Text(C + "UI_GameStart/Up/Exp"));
        // The bar fill is the experience divided by the cap shown in the text: 160 / 300 is about
        // 0.533, compared to three decimal places.
        Assert.Equal(160f / 300f, GameObject.Find(C + "UI_GameStart/Up/Exp/Bar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("250", GameRun.Text(C + "UI_GameStart/Up/Gold"));

        string sound = C + "UI_GameStart/Down/SettingPanel/Sound";
        // Each click flips GameMusic and swaps which of the On and Off children is active, so two
        // clicks return to the starting state.
        GameRun.Click(sound);
        Assert.False(GameSave.Instance.GameMusic);
        Assert.True(Active(sound + "/Off") && !Active(sound + "/On"));
        GameRun.Click(sound);
        Assert.True(GameSave.Instance.GameMusic);
        Assert.True(Active(sound + "/On") && !Active(sound + "/Off"));

        CanvasGroup group = GameObject.Find(C + "UI_GameStart/Down/SettingPanel").GetComponent<CanvasGroup>();
        // The Setting button fades the settings panel in and out; 1.5 seconds is enough for the
        // alpha to pass 0.95 after the first click and to fall under 0.05 after the second.
        GameRun.Click(C + "UI_GameStart/Down/Setting");
        GameRun.Run(1.5f);
        Assert.True(group.alpha > 0.95f);
        GameRun.Click(C + "UI_GameStart/Down/Setting");
        GameRun.Run(1.5f);
        Assert.True(group.alpha < 0.05f);

        InputField name = GameObject.Find(C + "UI_GameStart/Up/Name").GetComponent<InputField>();
        Assert.Equal(GameSave.Instance.SaveName, name.text);
        // Entering "Bob" and then an empty string leaves SaveName at "Bob", so an empty entry does
        // not overwrite the saved name. Both field events are raised by hand after the text is
        // set.
        foreach (string typed in new[] { "Bob", "" })
        {
            name.text = typed;
            name.onValueChanged.Invoke(typed);
            name.onEndEdit.Invoke(typed);
        }
        Assert.Equal("Bob", GameSave.Instance.SaveName);
    }

    [Fact]
    public void SkinScreenPaysUnlocksChangesSkinShowsAchievementAndGoesBack()
    {
        GameRun.Lobby();
        GameRun.Click(C + "UI_GameStart/Down/Model");
        GameRun.Run(1);
        // One second lets the screen change finish; opening the skin screen also hides the player
        // ball.
        Assert.True(UIManager.Instance.IsOpend("UI_ChangeModel"));
        Assert.False(GameMain.Instance.Player.gameObject.activeSelf);
        string skin2 = C + "UI_ChangeModel/Skin2";
        SkinInfo item2 = GameObject.Find(skin2).GetComponent<SkinInfo>();

        // With the gold the lobby starts with, the purchase only shows a tip and leaves the skin
        // locked; the tip's button is pressed and time run so it is closed before the next
        // attempt.
        GameRun.Click(skin2 + "/Gold");
        GameRun.Run(0.2f);
        Assert.Equal("金币不足", GameRun.Text(C + "UI_Tips/Root/Frame/Content"));
        Assert.False(item2.isUnlock);
        GameRun.Click(C + "UI_Tips/Root/Frame/Btn");
        GameRun.Run(0.5f);

        // Gold set to exactly 100 falls to 0 on unlock, so Skin2 costs 100; once the skin is owned
        // its Gold button is hidden.
        GameSave.Instance.GoldCount = 100;
        GameRun.Click(skin2 + "/Gold");
        GameRun.Run(0.2f);
        Assert.Equal("解锁成功", GameRun.Text(C + "UI_Tips/Root/Frame/Content"));
        Assert.Equal(0, GameSave.Instance.GoldCount);
        Assert.True(item2.isUnlock);
        Assert.False(Active(skin2 + "/Gold"));

        GameRun.Click(skin2 + "/Skin");
        // Selecting the unlocked skin changes the shared material of the preview ball under
        // TempScene to the one named after the skin number.
        Assert.Equal("2", GameObject.Find("TempScene/Ball").GetComponent<MeshRenderer>().sharedMaterial.name);

        SkinInfo item3 = GameObject.Find(C + "UI_ChangeModel/Skin3").GetComponent<SkinInfo>();
        item3.isAchieve = true;
        item3.nowPoint = 3;
        item3.unlockPoint = 10;
        // Turning the object off and on makes Unity run OnDisable and OnEnable, so the item
        // redraws from the progress fields just written. UI_Achieve then shows
        // nowPoint/unlockPoint as text and as fill: 3 / 10 = 0.3.
        item3.gameObject.SetActive(false);
        item3.gameObject.SetActive(true);
        GameRun.Click(C + "UI_ChangeModel/Skin3/Achieve");
        Assert.True(UIManager.Instance.IsOpend("UI_Achieve"));
        Assert.Equal("3/10", GameRun.Text(C + "UI_Achieve/Progress/Text"));
        Assert.Equal(0.3f, GameObject.Find(C + "UI_Achieve/Progress").GetComponent<Image>().fillAmount, 3);
        GameRun.Click(C + "UI_Achieve/Close");

        // Back closes the skin screen, returns to the start screen and shows the player ball
        // again.
        GameRun.Click(C + "UI_ChangeModel/Back");
        Assert.False(UIManager.Instance.IsOpend("UI_ChangeModel"));
        Assert.True(UIManager.Instance.IsOpend("UI_GameStart"));
        Assert.True(GameMain.Instance.Player.gameObject.activeSelf);
    }

    [Fact]
    public void GameModeChoiceDrivesTheNextRoundsHudAndEndScreen()
    {
        GameRun.Lobby();
        GameRun.Click(C + "UI_GameStart/Down/GameModel");
        GameRun.Run(1);
        Assert.True(UIManager.Instance.IsOpend("UI_GameModel"));
        // Choosing Solo saves the mode and closes the chooser at once, with no time run.
        GameRun.Click(C + "UI_GameModel/Solo");
        Assert.Equal(PlayModel.Solo, GameSave.Instance.GameModel);
        Assert.False(UIManager.Instance.IsOpend("UI_GameModel"));
        Assert.True(UIManager.Instance.IsOpend("UI_GameStart"));
        Assert.True(GameMain.Instance.Player.gameObject.activeSelf);

        GameRun.Click(C + "UI_GameStart/Down/Start");
        GameRun.Run(3);
        Assert.True(GameMain.Instance.IsGameing);
        // The round HUD follows the saved mode: Solo shows the result counter and keeps the rank
        // list inactive.
        Assert.True(Active(C + "UI_GamePlay/SoloResult"));
        Assert.False(Active(C + "UI_GamePlay/RankList"));
        // A clock of 0.1 s runs out within the half second that follows; the end screen picks its
        // Solo panel from the same saved mode.
        UI_GamePlay.instance.timeCount = 0.1f;
        GameRun.Run(0.5f);
        Assert.True(UIManager.Instance.IsOpend("UI_GameEnd"));
        Assert.True(Active(C + "UI_GameEnd/Solo"));
        Assert.False(Active(C + "UI_GameEnd/Rank"));

        GameRun.Lobby();
        GameRun.Click(C + "UI_GameStart/Down/GameModel");
        GameRun.Run(1);
        // A second visit to the chooser checks that the other choice writes Classic.
        GameRun.Click(C + "UI_GameModel/Classic");
        Assert.Equal(PlayModel.Classic, GameSave.Instance.GameModel);
    }

    [Fact]
    public void SettingsPairsFollowTheSaveAndSoundManagerSetsTheMixer()
    {
        GameRun.Lobby();
        // SoundManager keeps its AudioMixer in a non-public field, read here by reflection so its
        // exposed parameters can be checked.
        AudioMixer mixer = (AudioMixer)Field(SoundManager.Instance, "mixer");
        float v;
        // Writing GameMusic alone, with no UI and no frame run, sets MusicVolume to -80 dB, the
        // mixer's silent level.
        GameSave.Instance.GameMusic = false;
        Assert.True(mixer.GetFloat("MusicVolume", out v) && v == -80);
        // Passing true opens the screen; one frame lets it set up its buttons.
        UIManager.Instance.GetUI("UI_Setting", true);
        GameRun.Run(GameRun.Frame);
        // Each pair shows the button for the action it would perform: with voice on, VoiceOff is
        // visible, and with music off, MusicOn is visible.
        Assert.True(Active(C + "UI_Setting/VoiceOff") && !Active(C + "UI_Setting/VoiceOn"));
        Assert.True(Active(C + "UI_Setting/MusicOn") && !Active(C + "UI_Setting/MusicOff"));

        // Pressing the visible button flips the save flag, swaps the pair and sets the matching
        // mixer parameter: -80 when off, 0 when on.
        GameRun.Click(C + "UI_Setting/VoiceOff");
        Assert.False(GameSave.Instance.GameVoice);
        Assert.True(Active(C + "UI_Setting/VoiceOn") && !Active(C + "UI_Setting/VoiceOff"));
        Assert.True(mixer.GetFloat("SFXVolume", out v) && v == -80);
        GameRun.Click(C + "UI_Setting/MusicOn");
        Assert.True(GameSave.Instance.GameMusic);
        Assert.True(Active(C + "UI_Setting/MusicOff") && !Active(C + "UI_Setting/MusicOn"));
        Assert.True(mixer.GetFloat("MusicVolume", out v) && v == 0);
        // Closing and reopening shows the pairs are set from the save on each opening, not only
        // the first.
        GameRun.Click(C + "UI_Setting/Exit");
        UIManager.Instance.GetUI("UI_Setting", true);
        Assert.True(Active(C + "UI_Setting/VoiceOn") && !Active(C + "UI_Setting/VoiceOff"));
        Assert.True(Active(C + "UI_Setting/MusicOff") && !Active(C + "UI_Setting/MusicOn"));
        GameRun.Click(C + "UI_Setting/VoiceOn");
        Assert.True(GameSave.Instance.GameVoice);
        Assert.True(mixer.GetFloat("SFXVolume", out v) && v == 0);
        GameRun.Click(C + "UI_Setting/MusicOff");
        Assert.False(GameSave.Instance.GameMusic);

        // Mute drives MasterVolume the same way, -80 when muted and 0 when not, apart from the
        // music and effect parameters.
        SoundManager.Instance.Mute(true);
        Assert.True(mixer.GetFloat("MasterVolume", out v) && v == -80);
        SoundManager.Instance.Mute(false);
        Assert.True(mixer.GetFloat("MasterVolume", out v) && v == 0);

        AudioSource bgm = (AudioSource)Field(SoundManager.Instance, "BgMusic");
        string last = bgm.clip.name;
        // Turning IsPlay off stops the background source within 0.2 s but leaves its clip in
        // place.
        SoundManager.Instance.IsPlay = false;
        GameRun.Run(0.2f);
        Assert.False(bgm.isPlaying);
        Assert.Equal(last, bgm.clip.name);
    }

    [Fact]
    public void TipsQueueShowOneAtATimeAndHideWhenDone()
    {
        GameRun.Lobby();
        UI_Tips tips = (UI_Tips)UIManager.Instance.GetUI("UI_Tips", true);
        // Two texts are queued before any time passes; only the first is shown.
        tips.ShowText("a");
        tips.ShowText("b");
        GameRun.Run(1);
        Assert.Equal("a", GameRun.Text(C + "UI_Tips/Root/Frame/Content"));
        // The button brings up the next queued text and keeps the screen open; pressed on the last
        // text, it closes the screen.
        GameRun.Click(C + "UI_Tips/Root/Frame/Btn");
        GameRun.Run(1);
        Assert.True(UIManager.Instance.IsOpend("UI_Tips"));
        Assert.Equal("b", GameRun.Text(C + "UI_Tips/Root/Frame/Content"));
        GameRun.Click(C + "UI_Tips/Root/Frame/Btn");
        GameRun.Run(1);
        Assert.False(UIManager.Instance.IsOpend("UI_Tips"));
    }

    [Fact]
    public void WinScreenPausesShowsLevelsAndContinueResumesAndRunsTheEvent()
    {
        GameRun.Lobby();
        // The screen reads GameMain.level, so level 3 shows Lv3 as the current level and Lv4, one
        // more, as the next.
        GameMain.Instance.level = 3;
        bool ran = false;
        UI_Win win = (UI_Win)UIManager.Instance.GetUI("UI_Win", true);
        win.Init(() => ran = true);
        // Init sets timeScale to 0 at once; half a second of running does not call the callback,
        // which waits for the Continue button.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Lv3", GameRun.Text(C + "UI_Win/First"));
        Assert.Equal("Lv4", GameRun.Text(C + "UI_Win/Last"));
        GameRun.Run(0.5f);
        Assert.False(ran);
        // Continue runs the callback, sets timeScale back to 1 and closes the screen.
        GameRun.Click(C + "UI_Win/ContinueBtn");
        Assert.True(ran);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(UIManager.Instance.IsOpend("UI_Win"));

        win = (UI_Win)UIManager.Instance.GetUI("UI_Win", true);
        // Init accepts a null callback; Restart closes the screen, and a round is under way three
        // seconds later.
        win.Init(null);
        GameRun.Click(C + "UI_Win/RestartBtn");
        Assert.False(UIManager.Instance.IsOpend("UI_Win"));
        GameRun.Run(3);
        Assert.True(GameMain.Instance.IsGameing);
        win = (UI_Win)UIManager.Instance.GetUI("UI_Win", true);
        win.Init(null);
        // Return ends the round, goes back to the start screen and leaves timeScale at 1.
        GameRun.Click(C + "UI_Win/ReturnBtn");
        Assert.False(UIManager.Instance.IsOpend("UI_Win"));
        Assert.False(GameMain.Instance.IsGameing);
        Assert.True(UIManager.Instance.IsOpend("UI_GameStart"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LoadingLightsSwitchOnInTurnThenOffInTurn()
    {
        GameRun.Lobby();
        UI_Loading loading = (UI_Loading)UIManager.Instance.GetUI("UI_Loading", true);
        // All lights start off so the sequence is traced from a known state; each pass runs
        // exactly one timeLimit interval.
        foreach (GameObject light in loading.light) light.SetActive(false);
        string seen = "";
        for (int i = 0; i < 7; i++)
        {
            GameRun.Run(loading.timeLimit);
            seen += string.Concat(loading.light.Select(l => l.activeSelf ? "1" : "0")) + " ";
        }
        // Each entry lists the three lights in order: they switch on one per interval from first
        // to last, then off in the same order, and the seventh interval starts the cycle again
        // with the first light on.
        Assert.Equal("100 110 111 011 001 000 100 ", seen);
    }

    [Fact]
    public void PreviewTakesModelsAndChassisFromModelSkinManager()
    {
        GameRun.Lobby();
        // The preview is assembled by hand: a model object with a mesh filter and renderer, a
        // separate chassis renderer, and the non-public fields pointed at them by reflection. The
        // calls below go through UISceneManager.Instance, so they rely on this new component being
        // that instance.
        GameObject go = new GameObject("UIScene");
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        GameObject chassis = new GameObject("Chassis");
        chassis.AddComponent<MeshRenderer>();
        UISceneManager preview = go.AddComponent<UISceneManager>();
        Field(preview, "modelMf", go.GetComponent<MeshFilter>());
        Field(preview, "modelMr", go.GetComponent<MeshRenderer>());
        Field(preview, "chassisMr", chassis.GetComponent<MeshRenderer>());
        Material floor = Resources.Load<Material>("Skin/4");
        // Index 0 holds an empty entry and index 1 a loaded material, so ChangeChassis(1) must put
        // exactly that material on the chassis renderer.
        ModelSkinManager.Instance.chassisConfig = new[] { new ModelSkinManager.ChassisConfig(), new ModelSkinManager.ChassisConfig { chassis = floor } };

        UISceneManager.Instance.ChangeModel(1);
        UISceneManager.Instance.ChangeChassis(1);
        // Model index 1 sets both the mesh and the material to assets named Sheep.
        Assert.Equal("Sheep", go.GetComponent<MeshFilter>().sharedMesh.name);
        Assert.Equal("Sheep", go.GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.Same(floor, chassis.GetComponent<MeshRenderer>().sharedMaterial);
    }

    [Fact]
    public void SkinManagerReadsBodyAndRoofSchemesFromTheBallTable()
    {
        GameRun.Fresh();
        // Each lookup returns a ball id's colour pairs, compared in order as tuples: id 2 gives
        // keys 0 and 1 with values 2 and 3, and id 6 gives values 8 and 1.
        Assert.Equal(new[] { (0, 2), (1, 3) }, SkinManager.Instance.GetBodyColorIdForId(2).Select(p => (p.Key, p.Value)));
        Assert.Equal(new[] { (0, 8), (1, 1) }, SkinManager.Instance.GetRoofColorIdForId(6).Select(p => (p.Key, p.Value)));
    }

    [Fact]
    public void DebugConsoleRunsHelpAndRejectsUnknownWords()
    {
        GameRun.Lobby();
        InputField field = GameObject.Find("Main/DebugConsole").GetComponent<InputField>();
        // Console output is captured so the console's log lines can be compared; the finally block
        // puts the old writer back even if a handler throws, so later output is not lost.
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // Each word is entered as a finished edit: help echoes the command and lists the known
            // commands, while the unknown word adds one assert line.
            foreach (string typed in new[] { "help", "fly" })
            {
                field.text = typed;
                field.onValueChanged.Invoke(typed);
                field.onEndEdit.Invoke(typed);
            }
        }
        finally
        {
            Console.SetOut(old);
        }
        // Splitting on the platform newline with empty entries removed drops the break after the
        // last line.
        Assert.Equal(new[] { "[Command] help", "[Log] showCollid: 显示碰撞", "[Asserts] ***Unknown Command***" },
            log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void ZYToolsAnswersAsInTheEditorAndRoutesSdkMessages()
    {
        GameRun.Fresh();
        ZYTools zy = new GameObject("ZYSDK").AddComponent<ZYTools>();
        // The count of recorded Java calls is taken first, so the check after Init shows that Init
        // adds none.
        int calls = AndroidJavaClass.recordedCalls.Count;
        // Here these calls answer at once with defaults: an empty parameter, no rating, and the
        // status callback run synchronously with false.
        Assert.Equal("", zy.GetParamOf("key"));
        Assert.False(zy.IsCanRate());
        bool? review = null;
        zy.CheckSecondReviewStatus(r => review = r);
        Assert.False(review);
        zy.Init("k", "c", "a");
        Assert.Equal(calls, AndroidJavaClass.recordedCalls.Count);

        string got = "";
        zy.kOnGetParamBack = m => got += "back:" + m + " ";
        zy.kOnGetParamError = m => got += "error:" + m + " ";
        zy.kOnGetAdGift = m => got += "gift:" + m + " ";
        zy.kOnRateBlock = () => got += "rate ";
        zy.kOnRateTipOkBlock = () => got += "ok ";
        zy.kOnRateTipCancelBlock = () => got += "cancel ";
        zy.kOnBigPicOpen = () => got += "open ";
        zy.kOnBigPicClose = () => got += "close ";
        // SendMessage is synchronous, so each message reaches its handler before the next is sent;
        // the built-up string shows that each handler calls its own callback once, in order,
        // passing the payload through.
        zy.gameObject.SendMessage("GetParamBack", "p");
        zy.gameObject.SendMessage("GetParamError", "e");
        zy.gameObject.SendMessage("GetAdGift", "g");
        foreach (string m in new[] { "RateBlock", "RateTipOkBlock", "RateTipCancelBlock", "BigPicOpen", "BigPicClose" })
            zy.gameObject.SendMessage(m);
        Assert.Equal("back:p error:e gift:g rate ok cancel open close ", got);
    }
}
