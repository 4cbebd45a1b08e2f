// The start: plays Unity's part for a first launch from an empty save. It builds each scene's
// objects (Scenes), runs frames, presses buttons as NGUI's would and prints what the screen shows.
using System;
using UnityEngine;

StoryMgr story = Scenes.BuildStory();
Engine.Frame(0.1f);
AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
Console.WriteLine("BGM plays: " + bgm.isPlaying + ", loop " + bgm.loop + ", volume " + bgm.volume);
string shown = null;
while (Application.loadedLevelName != "Lobby")
{
    Engine.Frame(0.1f);
    if (story._labelDialogText.text != shown) Console.WriteLine("Story: " + (shown = story._labelDialogText.text));
    if (story._dialogNextBn.activeSelf) story.SendMessage("NextMessage");
}
Console.WriteLine("PreLoading loaded " + Application.loadedLevelName);

UILabel[] rateLabels = Scenes.BuildLobby();
StageInfoMgr mgr = StageInfoMgr._stageInfoMgr;
// The stage panel's opening builds its buttons.
mgr.CreatStageBn();
GameObject[] pages = { mgr._panelSelectStagePageA, mgr._panelSelectStagePageB, mgr._panelSelectStagePageC, mgr._panelSelectStagePageD };
for (int k = 0; k < 4; k++)
{
    Console.WriteLine("Page " + "ABCD"[k] + ": " + pages[k].transform.childCount + " buttons, clear rate " + rateLabels[k].text
        + (rateLabels[k].gameObject.activeSelf ? ", shown" : ", hidden") + "; endless dungeon: " + mgr._infiniteDunBn[k].GetComponent<UILabel>().text);
}
mgr.SendMessage("UnLockStage", 0);
Console.WriteLine("Unlock group B: " + IntroMgr._introMgr._labelWarningMessage.text);

GameObject gaugeObject = new GameObject("Gauge");
UISprite sprite = gaugeObject.AddComponent<UISprite>();
UiGauge gauge = gaugeObject.AddComponent<UiGauge>();
gauge._maxValue = 100;
gauge._currentValue = 100;
for (int f = 0; f < 3; f++) Engine.Frame(0.1f);
gauge._currentValue = 40;
do
{
    Engine.Frame(0.1f);
    Console.WriteLine("Gauge fillAmount " + sprite.fillAmount.ToString("f3"));
}
while (Math.Abs(sprite.fillAmount - 0.4f) > 0.01f);
gauge.Reset();
Console.WriteLine("Gauge after Reset: " + sprite.fillAmount);
