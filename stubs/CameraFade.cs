// Stand-in for CameraFade, a screen overlay that the renderer draws: it keeps the latest fade's values.
using UnityEngine;

public static class CameraFade
{
    public static Color color;
    public static bool isFadeIn;
    public static float duration, delay;

    public static void StartAlphaFade(Color newColor, bool newIsFadeIn, float newDuration, float newDelay)
    {
        color = newColor;
        isFadeIn = newIsFadeIn;
        duration = newDuration;
        delay = newDelay;
    }
}
