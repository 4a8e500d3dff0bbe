/*
 * Makes a label blink by toggling its alpha between 0 and 1 each time timeToBlink seconds pass.
 */
using UnityEngine;

public class UIInputBlink : MonoBehaviour
{
    public float timeToBlink;
    public UILabel uiLabel;
    private bool blink;
    private float currentTime;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;

        // With timeToBlink at 0.5, the label is visible for half a second, then hidden for half a
        // second. Resetting to 0 drops any overshoot.
        if (currentTime > timeToBlink)
        {
            var newColor = uiLabel.color;
            if (blink) newColor.a = 0;
            else newColor.a = 1;
            blink = !blink;
            currentTime = 0;
            uiLabel.color = newColor;
        }
    }
}
