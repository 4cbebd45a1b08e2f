using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps each stage's first and last word number, registered by StageInfoMgr, for the stage's
/// play to read.
/// </summary>
public class WordDataLoad : MonoBehaviour
{
    public static WordDataLoad _wordDataLoad;

    public Dictionary<int, int> _stageMinWordNum = new Dictionary<int, int>();
    public Dictionary<int, int> _stageMaxWordNum = new Dictionary<int, int>();

    public bool _allStageMinMaxWordInputEnd;

    void Awake()
    {
        _wordDataLoad = this;
    }

    public void InputWordMinInStage(int _stage, int _wordNum)
    {
        _stageMinWordNum[_stage] = _wordNum;
    }

    public void InputWordMaxInStage(int _stage, int _wordNum)
    {
        _stageMaxWordNum[_stage] = _wordNum;
    }
}
