using UnityEngine;

public class UiGauge : MonoBehaviour
{
    public float _maxValue;
    public float _currentValue;
    public float _changeSpeed;
    /// <summary>
    /// Displayed value that moves toward _currentValue each frame and sets the sprite's fill
    /// fraction.
    /// </summary>
    private float _changeValue;
    private bool _isChangDecrease;
    private bool _isChangIncrease;
    private UISprite _gaugeMain;

    void Start()
    {
        this._gaugeMain = GetComponent<UISprite>();
        this._changeValue = this._currentValue;
        this._changeSpeed = this._maxValue / 3f;
        this._gaugeMain.fillAmount = 1f;
    }

    public void Reset()
    {
        // Fetches the sprite itself, so Reset does not depend on Start having run first.
        this._gaugeMain = GetComponent<UISprite>();
        this._currentValue = this._maxValue;
        this._changeValue = this._maxValue;
        this._gaugeMain.fillAmount = 1f;
    }

    void Update()
    {
        this._gaugeMain.fillAmount = (this._changeValue / this._maxValue);
        if (this._changeValue > this._currentValue)
        {
            this._isChangDecrease = true;
            // Speed grows with the gap, so large changes close fast and slow near the target; a
            // gap of 4 gives 10 + 4 × 5 = 30 units per second.
            this._changeSpeed = 10f + (this._changeValue - this._currentValue) * 5f;
        }
        if (this._isChangDecrease)
        {
            this._changeValue -= (Time.deltaTime * this._changeSpeed);
            // A frame's step can pass the target; the increase branch below then moves back toward
            // it.
            if (this._changeValue <= this._currentValue) this._isChangDecrease = false;
        }
        if (this._changeValue < this._currentValue)
        {
            this._isChangIncrease = true;
            this._changeSpeed = 10f + (this._currentValue - this._changeValue) * 5f;
        }
        if (this._isChangIncrease)
        {
            this._changeValue += (Time.deltaTime * this._changeSpeed);
            if (this._changeValue >= this._currentValue) this._isChangIncrease = false;
        }
    }
}
