using UnityEngine;

/// <summary>
/// The loading screen. It stays disabled until StoryMgr enables it, then loads the next scene.
/// </summary>
public class PreLoading : MonoBehaviour
{
    public string _nextSceneName;

    void Start()
    {
        Application.LoadLevel(_nextSceneName);
    }
}
