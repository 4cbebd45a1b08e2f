using UnityEngine;

/// <summary>
/// The lobby's player data and message labels. Rubies are saved in PlayerPrefs like the stage
/// ratings.
/// </summary>
public class IntroMgr : MonoBehaviour
{
    public static IntroMgr _introMgr;

    public int _myRuby;

    public UILabel _labelInfoMessage, _labelWarningMessage;

    void Awake()
    {
        _introMgr = this;
        _myRuby = PlayerPrefs.GetInt("MyRuby");
    }

    public void SpendRuby(int _ruby)
    {
        _myRuby -= _ruby;
        PlayerPrefs.SetInt("MyRuby", _myRuby);
    }

    void ShowInfoMessage(string _message)
    {
        _labelInfoMessage.text = _message;
    }

    void ShowWarningMessage(string _message)
    {
        _labelWarningMessage.text = _message;
    }
}
