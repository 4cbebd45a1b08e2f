/*
 * Stands in for scene loading. Each builder creates the scene's objects, fills the fields a script
 * reads, and only then activates that script's object, so Awake and OnEnable see the filled
 * fields. BuildStory leaves the first frame to its caller, while BuildLobby runs one frame itself.
 */
using UnityEngine;

/// <summary>
/// Builds the objects each scene would hold and sets their inspector fields, as Unity does when it
/// loads a scene: a component's fields are set before its object becomes active and it wakes.
/// </summary>
public static class Scenes
{
    public static StoryMgr BuildStory()
    {
        GameObject messageGroup = new GameObject("MessageGroup");
        messageGroup.SetActive(false);
        GameObject nextButton = new GameObject("BnDialogNext");
        nextButton.SetActive(false);
        PreLoading preLoading = new GameObject("LoadingScreen").AddComponent<PreLoading>();
        // Disabled, the loading screen is skipped by Engine.Frame's Start pass, so its Start,
        // which loads _nextSceneName, runs only on the first frame after enabled becomes true.
        preLoading.enabled = false;
        preLoading._nextSceneName = "Lobby";
        new GameObject("SoundDataAssetLink").AddComponent<SoundDataAssetLink>()._soundDataAsset = new[] { new AudioClip(), new AudioClip() };

        GameObject storyObject = new GameObject("StoryMgr");
        // Inactive while its fields are filled: AddComponent on an inactive object wakes nothing,
        // so StoryMgr's Awake waits for the SetActive(true) below.
        storyObject.SetActive(false);
        StoryMgr story = storyObject.AddComponent<StoryMgr>();
        story._dialogText = new string[10];
        story._messageGroup = messageGroup;
        story._dialogNextBn = nextButton;
        story._labelDialogText = new GameObject("LabelDialogText").AddComponent<UILabel>();
        story._preLoading = preLoading.gameObject;
        storyObject.SetActive(true);
        return story;
    }

    /// <summary>
    /// Returns the clear rate labels of pages A–D; the StageInfoMgr, its pages, buttons and
    /// IntroMgr are reached through StageInfoMgr._stageInfoMgr and IntroMgr._introMgr.
    /// </summary>
    public static UILabel[] BuildLobby()
    {
        UILabel[] rateLabels = new UILabel[4];
        GameObject[] pages = new GameObject[4], templates = new GameObject[4], dungeons = new GameObject[4];
        for (int k = 0; k < 4; k++)
        {
            rateLabels[k] = new GameObject("LabelStageClearRate" + "ABCD"[k]).AddComponent<UILabel>();
            pages[k] = new GameObject("PanelSelectStagePage" + "ABCD"[k]);
            templates[k] = new GameObject("BnStageInfo" + "ABCD"[k]);
            // Deactivated before BN_StageInfo is added, so the template never wakes, gets no Start
            // or Update, and is not matched by GameObject.Find.
            templates[k].SetActive(false);
            templates[k].AddComponent<BN_StageInfo>();
            dungeons[k] = new GameObject("BnInfiniteDungeon" + "ABCD"[k]);
            dungeons[k].AddComponent<BN_InfiniteDungeonInfo>();
            dungeons[k].AddComponent<UILabel>();
        }
        // These go on active objects, so their Awake runs inside AddComponent. That sets both
        // statics before StageInfoMgr wakes, and IntroMgr reads MyRuby from the save at this
        // moment.
        new GameObject("WordDataLoad").AddComponent<WordDataLoad>();
        IntroMgr intro = new GameObject("IntroMgr").AddComponent<IntroMgr>();
        intro._labelInfoMessage = new GameObject("LabelInfoMessage").AddComponent<UILabel>();
        intro._labelWarningMessage = new GameObject("LabelWarningMessage").AddComponent<UILabel>();

        GameObject mgrObject = new GameObject("StageInfoMgr");
        mgrObject.SetActive(false);
        StageInfoMgr mgr = mgrObject.AddComponent<StageInfoMgr>();
        mgr._panelSelectStagePageA = pages[0];
        mgr._panelSelectStagePageB = pages[1];
        mgr._panelSelectStagePageC = pages[2];
        mgr._panelSelectStagePageD = pages[3];
        mgr._bnstageInfoA = templates[0];
        mgr._bnstageInfoB = templates[1];
        mgr._bnstageInfoC = templates[2];
        mgr._bnstageInfoD = templates[3];
        mgr._infiniteDunBn = dungeons;
        mgrObject.SetActive(true);
        // Gives the lobby's enabled components their Start before the caller goes on to
        // CreatStageBn.
        Engine.Frame(0.1f);
        return rateLabels;
    }
}
