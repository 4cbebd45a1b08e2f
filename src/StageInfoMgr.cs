/*
 * Builds the stage-select screen from PlayerPrefs: four pages of stage buttons, four
 * infinite-dungeon buttons and four clear-rate labels. CreatStageBn runs the steps in a fixed
 * order. First the page builders chain A to B to C to D, numbering stages with the shared counter
 * _i and adding each stage's saved rating into a per-page total. Then the infinite-dungeon buttons
 * are filled, StageClearRate turns the totals into percent labels, and CheckUnLockStageGroup reads
 * those label texts to decide which groups to show. Each stage registers its five-word range with
 * WordDataLoad, and UnLockStage spends rubies to reveal a group.
 */
using UnityEngine;

public class StageInfoMgr : MonoBehaviour
{
    /// <summary>
    /// Static handle to the single instance, set in Awake.
    /// </summary>
    public static StageInfoMgr _stageInfoMgr;

    public GameObject _panelSelectStagePageA, _panelSelectStagePageB, _panelSelectStagePageC, _panelSelectStagePageD;

    public GameObject _bnstageInfoA, _bnstageInfoB, _bnstageInfoC, _bnstageInfoD;

    /// <summary>
    /// ArrayBnInfinitePage fills indices 0 to 3, one per page, so this needs at least four entries,
    /// each carrying BN_InfiniteDungeonInfo.
    /// </summary>
    public GameObject[] _infiniteDunBn;

    /// <summary>
    /// Indices 0 to 3 match pages A to D. They are found by object name in Awake, so those four
    /// objects must exist and be active at that point.
    /// </summary>
    UILabel[] _labelStageClearRate;

    /// <summary>
    /// Sum of saved ratings per page, built up by the page builders and read by StageClearRate.
    /// Only positive values are added and nothing resets them.
    /// </summary>
    float _stageclearCountA = 0, _stageclearCountB = 0, _stageclearCountC = 0, _stageclearCountD = 0;

    /// <summary>
    /// Running stage number shared by all four page builders. It keeps counting across pages, so A
    /// gets 0–25, B 26–51, C 52–77 and D 78–105.
    /// </summary>
    int _i = 0;

    /// <summary>
    /// Each pair is a half-open word-index range [start, end) for one page, and every five words
    /// make one stage: A holds 130 / 5 = 26 stages and D holds 140 / 5 = 28. The same pairs set the
    /// infinite-dungeon word ranges and the clear-rate divisors.
    /// </summary>
    int[] _infiniteDunWordNumA = { 0, 130 };
    int[] _infiniteDunWordNumB = { 130, 260 };
    int[] _infiniteDunWordNumC = { 260, 390 };
    int[] _infiniteDunWordNumD = { 390, 530 };

    void Awake()
    {
        //초기화
        _stageInfoMgr = this;

        _labelStageClearRate = new UILabel[4];
        _labelStageClearRate[0] = GameObject.Find("LabelStageClearRateA").GetComponent<UILabel>();
        _labelStageClearRate[1] = GameObject.Find("LabelStageClearRateB").GetComponent<UILabel>();
        _labelStageClearRate[2] = GameObject.Find("LabelStageClearRateC").GetComponent<UILabel>();
        _labelStageClearRate[3] = GameObject.Find("LabelStageClearRateD").GetComponent<UILabel>();

        // Groups B to D start hidden; CheckUnLockStageGroup and UnLockStage are the only places
        // here that show them again.
        _labelStageClearRate[1].transform.gameObject.SetActive(false);      //비기경험치동굴
        _labelStageClearRate[2].transform.gameObject.SetActive(false);      //옛기사가문
        _labelStageClearRate[3].transform.gameObject.SetActive(false);      //퍼쉬비앙시국회
    }

    void Start()
    {
        
    }

    
    /// <summary>
    /// Order matters here. The page builders must run before StageClearRate so the clear totals
    /// exist, and StageClearRate must set the label texts before CheckUnLockStageGroup compares
    /// them with "0%".
    /// </summary>
    public void CreatStageBn()
    {
        // Builds all four pages, because each page builder calls the next one at its end.
        ArrayBnStagePageA();

        ArrayBnInfinitePage();

        //스테이지 클리어 진행율
        StageClearRate();

        CheckUnLockStageGroup();
    }

    //스테이지페이지1
    void ArrayBnStagePageA()
    {
        // x steps by 140 from -210, giving -210, -70, 70 and 210. The next step gives 350, which
        // is over 240, so x wraps to -210 and y drops 160. That puts four buttons in a row, so 26
        // buttons fill six rows plus two on a seventh.
        float _yBnCount = -10;         //스테이지 버튼 y축 좌표 증감치
        float _xBnCount = -210;     //스테이지 버튼 x축 좌표 증감치

        // i is the first word index of the stage; with step 5 it runs 0, 5, ..., 125, making 26
        // buttons.
        for (int i = _infiniteDunWordNumA[0]; i < _infiniteDunWordNumA[1]; i += 5)
        {
            GameObject _bnStageInfo = (GameObject)Instantiate(_bnstageInfoA);
            _bnStageInfo.transform.parent = _panelSelectStagePageA.transform;
            _bnStageInfo.transform.localScale = new Vector3(1, 1, 1);
            _bnStageInfo.transform.localPosition = new Vector3(_xBnCount, _yBnCount, 0);

            // The stage number comes from _i, while i is only the word index.
            _bnStageInfo.GetComponent<BN_StageInfo>()._stageNum = _i;

            // GetInt returns 0 for a stage never saved, so unplayed stages add nothing to the page
            // total.
            int _stageNumClear = PlayerPrefs.GetInt(("Stage_" + _i));
            _bnStageInfo.GetComponent<BN_StageInfo>()._stageClear = _stageNumClear;

            if (_stageNumClear > 0)
            {
                _stageclearCountA += _stageNumClear;
            }

            // A stage covers five words inclusive: for i = 10 the range is 10 to 14.
            _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum = i;
            _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum = i + 4;
            // Registers the range with WordDataLoad under the same stage number that names the
            // button.
            WordDataLoad._wordDataLoad.InputWordMinInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum);
            WordDataLoad._wordDataLoad.InputWordMaxInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum);

            _bnStageInfo.name = "Bn_Stage_" + _i;
            _bnStageInfo.SetActive(true);

            // Advanced once per button after all its uses above, so the next button, and the next
            // page, continue the numbering.
            _i++;

            _xBnCount += 140;

            if (_xBnCount > 240f)
            {
                _xBnCount = -210;
                _yBnCount -= 160;
            }
        }

        // Page B in turn chains to C, and C to D.
        ArrayBnStagePageB();
    }

    //스테이지페이지2
    void ArrayBnStagePageB()
    {
        float _yBnCount = -10;         //스테이지 버튼 y축 좌표 증감치
        float _xBnCount = -210;     //스테이지 버튼 x축 좌표 증감치

        // Same loop as page A over word starts 130 to 255, giving stages 26 to 51 and adding into
        // _stageclearCountB.
        for (int i = _infiniteDunWordNumB[0]; i < _infiniteDunWordNumB[1]; i += 5)
        {
            GameObject _bnStageInfo = (GameObject)Instantiate(_bnstageInfoB);
            _bnStageInfo.transform.parent = _panelSelectStagePageB.transform;
            _bnStageInfo.transform.localScale = new Vector3(1, 1, 1);
            _bnStageInfo.transform.localPosition = new Vector3(_xBnCount, _yBnCount, 0);

            _bnStageInfo.GetComponent<BN_StageInfo>()._stageNum = _i;

            int _stageNumClear = PlayerPrefs.GetInt(("Stage_" + _i));
            _bnStageInfo.GetComponent<BN_StageInfo>()._stageClear = _stageNumClear;

            if (_stageNumClear > 0)
            {
                _stageclearCountB += _stageNumClear;
            }

            _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum = i;
            _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum = i + 4;
            WordDataLoad._wordDataLoad.InputWordMinInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum);
            WordDataLoad._wordDataLoad.InputWordMaxInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum);

            _bnStageInfo.name = "Bn_Stage_" + _i;
            _bnStageInfo.SetActive(true);

            _i++;

            _xBnCount += 140;

            if (_xBnCount > 240f)
            {
                _xBnCount = -210;
                _yBnCount -= 160;
            }
        }

        ArrayBnStagePageC();
    }

    //스테이지페이지3
    void ArrayBnStagePageC()
    {
        float _yBnCount = -10;         //스테이지 버튼 y축 좌표 증감치
        float _xBnCount = -210;     //스테이지 버튼 x축 좌표 증감치

        // Word starts 260 to 385, giving stages 52 to 77.
        for (int i = _infiniteDunWordNumC[0]; i < _infiniteDunWordNumC[1]; i += 5)
        {
            GameObject _bnStageInfo = (GameObject)Instantiate(_bnstageInfoC);
            _bnStageInfo.transform.parent = _panelSelectStagePageC.transform;
            _bnStageInfo.transform.localScale = new Vector3(1, 1, 1);
            _bnStageInfo.transform.localPosition = new Vector3(_xBnCount, _yBnCount, 0);

            _bnStageInfo.GetComponent<BN_StageInfo>()._stageNum = _i;

            int _stageNumClear = PlayerPrefs.GetInt(("Stage_" + _i));
            _bnStageInfo.GetComponent<BN_StageInfo>()._stageClear = _stageNumClear;

            if (_stageNumClear > 0)
            {
                _stageclearCountC += _stageNumClear;
            }

            _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum = i;
            _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum = i + 4;
            WordDataLoad._wordDataLoad.InputWordMinInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum);
            WordDataLoad._wordDataLoad.InputWordMaxInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum);

            _bnStageInfo.name = "Bn_Stage_" + _i;
            _bnStageInfo.SetActive(true);

            _i++;

            _xBnCount += 140;

            if (_xBnCount > 240f)
            {
                _xBnCount = -210;
                _yBnCount -= 160;
            }
        }

        ArrayBnStagePageD();
    }

    //스테이지페이지4
    void ArrayBnStagePageD()
    {
        float _yBnCount = -10;         //스테이지 버튼 y축 좌표 증감치
        float _xBnCount = -210;     //스테이지 버튼 x축 좌표 증감치

        // Page D spans 140 words, so it makes 28 buttons (stages 78 to 105), which is exactly
        // seven full rows of four.
        for (int i = _infiniteDunWordNumD[0]; i < _infiniteDunWordNumD[1]; i += 5)
        {
            GameObject _bnStageInfo = (GameObject)Instantiate(_bnstageInfoD);
            _bnStageInfo.transform.parent = _panelSelectStagePageD.transform;
            _bnStageInfo.transform.localScale = new Vector3(1, 1, 1);
            _bnStageInfo.transform.localPosition = new Vector3(_xBnCount, _yBnCount, 0);

            _bnStageInfo.GetComponent<BN_StageInfo>()._stageNum = _i;

            int _stageNumClear = PlayerPrefs.GetInt(("Stage_" + _i));
            _bnStageInfo.GetComponent<BN_StageInfo>()._stageClear = _stageNumClear;

            if (_stageNumClear > 0)
            {
                _stageclearCountD += _stageNumClear;
            }

            _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum = i;
            _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum = i + 4;
            WordDataLoad._wordDataLoad.InputWordMinInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._minWordNum);
            WordDataLoad._wordDataLoad.InputWordMaxInStage(_i, _bnStageInfo.GetComponent<BN_StageInfo>()._maxWordNum);

            _bnStageInfo.name = "Bn_Stage_" + _i;
            _bnStageInfo.SetActive(true);

            _i++;

            _xBnCount += 140;

            if (_xBnCount > 240f)
            {
                _xBnCount = -210;
                _yBnCount -= 160;
            }
        }

        // Set only after the last page has registered its ranges, so it marks that every stage's
        // word range has been passed to WordDataLoad.
        WordDataLoad._wordDataLoad._allStageMinMaxWordInputEnd = true;
    }

    //무한던전버튼생성
    void ArrayBnInfinitePage()
    {
        //완료단어장 스테이지가 클리어 되었을경우 무한던전 기록 리셋
        int[] _stageNumGroupEnd = { 25, 51, 77, 105 };
        // _stageNumGroupEnd holds the last stage number of each page (25, 51, 77, 105). If that
        // stage has any saved rating, the key "Stage_10000" + i, that is "Stage_100000" to
        // "Stage_100003", is set to 0. These are the clear keys the infinite-dungeon buttons read
        // below, so this reset must come first. The "_Score" keys are left unchanged.
        for (int i = 0; i < _stageNumGroupEnd.Length; i++)
        {
            if (PlayerPrefs.GetInt(("Stage_" + _stageNumGroupEnd[i])) > 0)
            {
                PlayerPrefs.SetInt("Stage_10000" + i, 0);
            }
        }

        //버튼데이터입력
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100000;
        // Button k gets stage number 100000 + k, its saved clear value and score, and the whole
        // word range of page k. The max is end - 1 so the range is inclusive: page A gives 0 to
        // 129.
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt(("Stage_100000"));
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumA[0];
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumA[1] - 1;
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt(("Stage_100000" + "_Score"));
        // Re-runs the button's Start after its fields are filled.
        _infiniteDunBn[0].SendMessage("Start");

        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100001;
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt(("Stage_100001"));
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumB[0];
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumB[1] - 1;
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt(("Stage_100001" + "_Score"));
        _infiniteDunBn[1].SendMessage("Start");

        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100002;
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt(("Stage_100002"));
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumC[0];
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumC[1] - 1;
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt(("Stage_100002" + "_Score"));
        _infiniteDunBn[2].SendMessage("Start");

        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100003;
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt(("Stage_100003"));
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumD[0];
        // Page D's infinite dungeon covers words 390 to 529.
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumD[1] - 1;
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt(("Stage_100003" + "_Score"));
        _infiniteDunBn[3].SendMessage("Start");
    }

    //스테이지클리어율
    void StageClearRate()
    {
        // The integer division happens before the float conversion, but every range here is a
        // multiple of 5, so the counts are exact: 26, 26, 26 and 28.
        float _stageCountA = ((_infiniteDunWordNumA[1] - _infiniteDunWordNumA[0]) / 5);
        float _stageCountB = ((_infiniteDunWordNumB[1] - _infiniteDunWordNumB[0]) / 5);
        float _stageCountC = ((_infiniteDunWordNumC[1] - _infiniteDunWordNumC[0]) / 5);
        float _stageCountD = ((_infiniteDunWordNumD[1] - _infiniteDunWordNumD[0]) / 5);

        // Each stage counts as up to 3 in the divisor, so page A's maximum is 78. A saved total of
        // 39 gives 39 / 78 * 100 = 50, shown as "50%". Because the counts are floats, this is not
        // integer division.
        float _clearRateA = (_stageclearCountA / (_stageCountA * 3) * 100);
        float _clearRateB = (_stageclearCountB / (_stageCountB * 3) * 100);
        float _clearRateC = (_stageclearCountC / (_stageCountC * 3) * 100);
        float _clearRateD = (_stageclearCountD / (_stageCountD * 3) * 100);

        // A total of 0 yields exactly "0%", which is the text CheckUnLockStageGroup tests for.
        _labelStageClearRate[0].text = _clearRateA.ToString("f0") + "%";
        _labelStageClearRate[1].text = _clearRateB.ToString("f0") + "%";
        _labelStageClearRate[2].text = _clearRateC.ToString("f0") + "%";
        _labelStageClearRate[3].text = _clearRateD.ToString("f0") + "%";
    }

    //스테이지 잠겨있는지 확인
    void CheckUnLockStageGroup()
    {
        // i runs 0 to 2 and matches the "StageGroupLock_" index written by UnLockStage. Labels are
        // only shown here, never hidden.
        for (int i = 0; i < 3; i++)
        {
            // Any rating above zero shows at least "1%", since 1 / 78 is 1.28% and 1 / 84 is
            // 1.19%. So a group shows once one of its stages has a rating, or once UnLockStage
            // saved it as bought.
            if (_labelStageClearRate[i + 1].text != "0%" || PlayerPrefs.GetInt("StageGroupLock_" + i) == 1)       //1더하는이유 첫번째 스테이지페이지에대한 체크 제외
            {
                _labelStageClearRate[i + 1].gameObject.SetActive(true);
            }
        }
    }

    //스테이지 잠금풀기 버튼
    void UnLockStage(int _stage)
    {
        // The ruby balance is read from IntroMgr's instance, which must exist when this runs.
        int _ruby = IntroMgr._introMgr._myRuby;
        int _rubySpending = 50;

        // _stage must be 0 to 2: it picks the lock key and label _stage + 1, and 3 or more runs
        // past the four-label array.
        if (_ruby >= _rubySpending)
        {
            IntroMgr._introMgr.SpendRuby((_rubySpending));
            // Saving the flag lets CheckUnLockStageGroup show this group on later builds even
            // while its rate reads "0%".
            PlayerPrefs.SetInt(("StageGroupLock_" + _stage), 1);
            _labelStageClearRate[_stage + 1].gameObject.SetActive(true);

            string _message = ("New Dungeon is unlocked.");
            IntroMgr._introMgr.SendMessage("ShowInfoMessage", _message);
        }
        else if (_ruby < _rubySpending)
        {
            // Reached when the balance is under 50; nothing is spent or saved.
            string _message = ("You don't have enough rubies.");
            IntroMgr._introMgr.SendMessage("ShowWarningMessage", _message);
        }
    }
}
