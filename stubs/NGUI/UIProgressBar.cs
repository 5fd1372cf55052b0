// Stand-in for NGUI's UIProgressBar and UISlider: a value from 0 to 1 and an alpha.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public float alpha = 1f;

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar
{
}
