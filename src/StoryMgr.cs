/*
 * Plays the intro story: Start fills the dialog lines, starts the DialogStart coroutine and begins
 * looping background music. The coroutine shows one line at a time and waits for NextMessage to
 * set the shared _next flag before moving on. After the last line is dismissed it enables the
 * PreLoading component.
 */
using UnityEngine;
using System.Collections;

public class StoryMgr : MonoBehaviour {

	//대화횟수
    public int _dialogCount;

    //로딩스크린
    public GameObject _preLoading;

    //대화창 및 버튼
    public GameObject _messageGroup;
    public GameObject _dialogNextBn;
    public UILabel _labelDialogText;

    //대화준비
    public string[] _dialogText;

    //효과음변수
    private SoundDataAssetLink _soundDataAssetLink;

    private bool _next;

	// Use this for initialization
	void Start () 
    {
        //대화초기화
        _next = false;

        //대화준비
        InputStoryText();

        //대화시작
        StartCoroutine(DialogStart());

        //배경음
        _soundDataAssetLink = GameObject.Find("SoundDataAssetLink").GetComponent<SoundDataAssetLink>();
        BgmCall();
	}

    //대화
    IEnumerator DialogStart()
    {
        // The coroutine yields before touching any UI, so Start finishes the music setup first.
        yield return new WaitForSeconds(1.0f);

        _messageGroup.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < _dialogText.Length; i++)
        {
            _labelDialogText.text = _dialogText[i];
            // Sent to the label's object so a component there with ResetToBeginning restarts for
            // the new line.
            _labelDialogText.gameObject.SendMessage("ResetToBeginning");

            yield return new WaitForSeconds(1.0f);

            _dialogNextBn.SetActive(true);

            // Polls once per frame until NextMessage sets _next. A call that arrives during the
            // one-second wait is kept, so this loop then ends at once.
            do
            {
                yield return null;
            }
            while (_next == false);

            _dialogNextBn.SetActive(false);
            // Cleared after each line so one NextMessage advances only one line.
            _next = false;

            yield return new WaitForSeconds(0.2f);
        }
        
        // Reached only after the last line is dismissed.
        _preLoading.GetComponent<PreLoading>().enabled = true;
    }

    //다음대화스와이프시
    void NextMessage()
    {
        Debug.Log("Next!!");
        _next = true;
    }

    //대화멘트
    void InputStoryText()
    {
        // Fills indices 0 to 9, so _dialogText needs at least ten slots. DialogStart loops over
        // the whole array, so any later slots keep their Inspector text.
        _dialogText[0] = "I'm a great hero!";
        _dialogText[1] = "Somehow people in France got to know me and invited me.";
        _dialogText[2] = "As I looked up,\nFrance is a beautiful country located in Europe.";
        _dialogText[3] = "Futhermore, there is an interesting news that the French princess is so pretty.";
        _dialogText[4] = "Let's go!";
        _dialogText[5] = "Oh..my..I don't have enough money to go to France, which is far from where I am.";
        _dialogText[6] = "Besides, I even don't know how to speak in French.";
        _dialogText[7] = "Even so, I'm not a quitter!";
        _dialogText[8] = "I'll turn it into a chance to learn French and earn enough money to go to France by catching orc.";
        _dialogText[9] = "Please, wait! My princess! I'll go to meet you after earning money as quickly as possible.";
    }

    private void BgmCall()
    {
        GameObject _bgmTemp = new GameObject("BGM");
        _bgmTemp.AddComponent<AudioSource>();
        _bgmTemp.GetComponent<AudioSource>().loop = true;
        _bgmTemp.GetComponent<AudioSource>().clip = _soundDataAssetLink._soundDataAsset[1];
        _bgmTemp.GetComponent<AudioSource>().volume = 0.25f;
        // The AudioSource was added before its clip was set. Turning the object off and on again
        // lets play-on-awake start the assigned clip.
        _bgmTemp.SetActive(false);
        _bgmTemp.SetActive(true);
    }
}
