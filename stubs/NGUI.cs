// A plain stand-in for the NGUI add-on, which cannot run here: only the widget fields the game sets.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public float fillAmount;
}
