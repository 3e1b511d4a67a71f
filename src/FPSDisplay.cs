/*
 * Shows a smoothed frame rate in a UI Text, refreshed every 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{

    public Text fpsDisplay;

    float timeLeft;

    float deltaTime;
    float updateInterval = 0.1f;

    void Start()
    {
        timeLeft = updateInterval;
    }

    void Update()
    {
        // Moves the average 10% toward each unscaled frame time. The refresh timer uses scaled
        // time, so a timeScale of 0 freezes the display.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;

        // FPS
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;

        // display
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0.0)
        {
            fpsDisplay.text = "FPS: " + fps;
            timeLeft = updateInterval;
        }
    }

}
