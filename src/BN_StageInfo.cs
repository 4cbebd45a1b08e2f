using UnityEngine;

/// <summary>
/// A stage button's data, filled in by StageInfoMgr when it builds the stage pages.
/// </summary>
public class BN_StageInfo : MonoBehaviour
{
    public int _stageNum;
    public int _stageClear;
    public int _minWordNum;
    public int _maxWordNum;
}
