using UnityEngine;

/// <summary>
/// An endless dungeon button of one stage page, filled in by StageInfoMgr.
/// </summary>
public class BN_InfiniteDungeonInfo : MonoBehaviour
{
    public int _stageNum;
    public int _stageClear;
    public int _minWordNum;
    public int _maxWordNum;
    public int _stageScore;

    // StageInfoMgr sends Start again after filling the fields, so the label shows them at once.
    void Start()
    {
        GetComponent<UILabel>().text = "Record " + _stageClear + "  Score " + _stageScore;
    }
}
