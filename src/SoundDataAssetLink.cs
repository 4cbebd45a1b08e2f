using UnityEngine;

/// <summary>
/// The game's sound clips, on the object named "SoundDataAssetLink".
/// </summary>
public class SoundDataAssetLink : MonoBehaviour
{
    public AudioClip[] _soundDataAsset;
}
