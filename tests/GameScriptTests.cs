/*
 * Checks the game scripts by building a scene with Scenes, running frames of a tenth of a second
 * and reading back fields, labels, found objects and PlayerPrefs. Each test starts from an emptied
 * scene and save. Engine and PlayerPrefs are static and shared, so the tests must run one at a
 * time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameScriptTests
{
    public GameScriptTests()
    {
        // Drops the previous test's objects and coroutines, then its save, so each test starts as
        // a first launch would.
        Application.LoadLevel("Test");
        PlayerPrefs.DeleteAll();
    }

    static void Frames(int count)
    {
        for (int f = 0; f < count; f++) Engine.Frame(0.1f);
    }

    static void FramesUntil(System.Func<bool> done)
    {
        // Stops after 50 frames, five seconds of game time. A condition that never comes true then
        // fails the next assertion instead of hanging the run.
        for (int f = 0; f < 50 && !done(); f++) Engine.Frame(0.1f);
    }

    [Fact]
    public void StageSelectBuildsButtonsWordRangesAndClearRates()
    {
        for (int s = 0; s < 13; s++) PlayerPrefs.SetInt("Stage_" + s, 3);
        PlayerPrefs.SetInt("Stage_30", 1);
        UILabel[] rateLabels = Scenes.BuildLobby();
        StageInfoMgr mgr = StageInfoMgr._stageInfoMgr;
        mgr.CreatStageBn();

        GameObject[] pages = { mgr._panelSelectStagePageA, mgr._panelSelectStagePageB, mgr._panelSelectStagePageC, mgr._panelSelectStagePageD };
        Assert.Equal(new[] { 26, 26, 26, 28 }, pages.Select(p => p.transform.childCount));
        // Find matches only active objects, so finding the clones shows they were activated even
        // though their templates are inactive.
        GameObject first = GameObject.Find("Bn_Stage_26");
        Assert.Same(pages[1].transform, first.transform.parent);
        Assert.Equal(new Vector3(-210, -10, 0), first.transform.localPosition);
        Assert.Equal(new Vector3(-210, -170, 0), GameObject.Find("Bn_Stage_30").transform.localPosition);
        BN_StageInfo info = GameObject.Find("Bn_Stage_30").GetComponent<BN_StageInfo>();
        // The expected word ranges here and below all fit five word numbers per stage, starting at
        // five times the stage number: 30 gives 150–154, 26 gives 130–134 and 105 gives 525–529.
        Assert.Equal(new[] { 30, 1, 150, 154 }, new[] { info._stageNum, info._stageClear, info._minWordNum, info._maxWordNum });
        Assert.NotNull(GameObject.Find("Bn_Stage_105"));

        WordDataLoad words = WordDataLoad._wordDataLoad;
        Assert.Equal(new[] { 130, 134, 525, 529 }, new[] { words._stageMinWordNum[26], words._stageMaxWordNum[26], words._stageMinWordNum[105], words._stageMaxWordNum[105] });
        Assert.True(words._allStageMinMaxWordInputEnd);

        Assert.Equal(new[] { "50%", "1%", "0%", "0%" }, rateLabels.Select(l => l.text));
        Assert.Equal(new[] { true, true, false, false }, rateLabels.Select(l => l.gameObject.activeSelf));
    }

    [Fact]
    public void EndlessDungeonRecordResetsOnceThePageIsCleared()
    {
        PlayerPrefs.SetInt("Stage_25", 2);
        PlayerPrefs.SetInt("Stage_100000", 7);
        PlayerPrefs.SetInt("Stage_100000_Score", 300);
        PlayerPrefs.SetInt("Stage_100001", 5);
        Scenes.BuildLobby();
        StageInfoMgr mgr = StageInfoMgr._stageInfoMgr;
        mgr.CreatStageBn();

        Assert.Equal(0, PlayerPrefs.GetInt("Stage_100000"));
        Assert.Equal("Record 0  Score 300", mgr._infiniteDunBn[0].GetComponent<UILabel>().text);
        BN_InfiniteDungeonInfo pageB = mgr._infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>();
        // 130–259 is the word span of stages 26 to 51, page B's 26 stages, by the same
        // five-per-stage count.
        Assert.Equal(new[] { 100001, 5, 130, 259 }, new[] { pageB._stageNum, pageB._stageClear, pageB._minWordNum, pageB._maxWordNum });
    }

    [Fact]
    public void UnlockSpendsRubiesAndStaysUnlocked()
    {
        PlayerPrefs.SetInt("MyRuby", 60);
        UILabel[] rateLabels = Scenes.BuildLobby();
        StageInfoMgr._stageInfoMgr.CreatStageBn();

        // SendMessage reaches UnLockStage even if it is private. The argument picks the group,
        // whose state is saved under StageGroupLock_ plus that number.
        StageInfoMgr._stageInfoMgr.SendMessage("UnLockStage", 0);
        // 60 rubies less the unlock's cost leave 10, both in memory and in the save. The second
        // unlock, tried with 10, is refused and changes neither.
        Assert.Equal(10, IntroMgr._introMgr._myRuby);
        Assert.Equal(10, PlayerPrefs.GetInt("MyRuby"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageGroupLock_0"));
        Assert.True(rateLabels[1].gameObject.activeSelf);
        Assert.Equal("New Dungeon is unlocked.", IntroMgr._introMgr._labelInfoMessage.text);

        StageInfoMgr._stageInfoMgr.SendMessage("UnLockStage", 1);
        Assert.Equal("You don't have enough rubies.", IntroMgr._introMgr._labelWarningMessage.text);
        Assert.Equal(10, PlayerPrefs.GetInt("MyRuby"));
        Assert.Equal(0, PlayerPrefs.GetInt("StageGroupLock_1"));
        Assert.False(rateLabels[2].gameObject.activeSelf);

        // The next launch builds the lobby afresh from the same save.
        Application.LoadLevel("Lobby");
        rateLabels = Scenes.BuildLobby();
        StageInfoMgr._stageInfoMgr.CreatStageBn();
        Assert.Equal(new[] { true, true, false, false }, rateLabels.Select(l => l.gameObject.activeSelf));
    }

    [Fact]
    public void StoryWaitsForEachPressThenLoadsTheLobby()
    {
        StoryMgr story = Scenes.BuildStory();
        Frames(1);
        AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
        Assert.Same(GameObject.Find("SoundDataAssetLink").GetComponent<SoundDataAssetLink>()._soundDataAsset[1], bgm.clip);
        Assert.True(bgm.loop && bgm.isPlaying);
        Assert.Equal(0.25f, bgm.volume);

        // In game time, the dialogue group is up 1.1 s after the first frame. By 2.3 s the first
        // line and its button show, and 3 s more without a press leave the line in place.
        Frames(10);
        Assert.True(story._messageGroup.activeSelf);
        Frames(12);
        Assert.Equal("I'm a great hero!", story._labelDialogText.text);
        Assert.True(story._dialogNextBn.activeSelf);
        Frames(30);
        Assert.Equal("I'm a great hero!", story._labelDialogText.text);

        story.SendMessage("NextMessage");
        Frames(3);
        Assert.Equal("Somehow people in France got to know me and invited me.", story._labelDialogText.text);
        Assert.False(story._dialogNextBn.activeSelf);
        // Pressed during the line's wait: it advances as soon as the button shows.
        story.SendMessage("NextMessage");
        Frames(14);
        Assert.StartsWith("As I looked up", story._labelDialogText.text);

        for (int line = 2; line < 10; line++)
        {
            FramesUntil(() => story._dialogNextBn.activeSelf);
            Assert.Equal(story._dialogText[line], story._labelDialogText.text);
            story.SendMessage("NextMessage");
            Frames(1);
        }
        // The loop ends when the level changes; LoadLevel has by then cleared the story's objects
        // and coroutines.
        FramesUntil(() => Application.loadedLevelName == "Lobby");
        Assert.Equal("Lobby", Application.loadedLevelName);
    }

    [Fact]
    public void GaugeFollowsItsValueAndResets()
    {
        GameObject gaugeObject = new GameObject("Gauge");
        UISprite sprite = gaugeObject.AddComponent<UISprite>();
        UiGauge gauge = gaugeObject.AddComponent<UiGauge>();
        gauge._maxValue = 100;
        gauge._currentValue = 100;
        Frames(2);
        Assert.Equal(1f, sprite.fillAmount);

        gauge._currentValue = 40;
        Frames(2);
        // Two frames after the drop to 40, the fill is expected partway down but not yet at 0.4,
        // so the sprite eases toward the value over frames.
        Assert.InRange(sprite.fillAmount, 0.41f, 0.99f);
        Frames(10);
        Assert.InRange(sprite.fillAmount, 0.39f, 0.41f);
        gauge._currentValue = 80;
        Frames(12);
        Assert.InRange(sprite.fillAmount, 0.79f, 0.81f);

        // Reset is expected to set the fill back to 1 at once and to keep it there through later
        // frames.
        gauge.Reset();
        Assert.Equal(1f, sprite.fillAmount);
        Frames(2);
        Assert.Equal(1f, sprite.fillAmount);
    }
}
