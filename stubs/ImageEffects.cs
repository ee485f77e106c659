// Stand-in for Unity's standard image effects, which the renderer draws: plain components whose
// enabled flag is all that the scripts use.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class NoiseAndGrain : MonoBehaviour { }

    public class ColorCorrectionCurves : MonoBehaviour { }
}
