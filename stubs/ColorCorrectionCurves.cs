// Stands in for the Standard Assets image effect; only its enabled flag is used, as nothing is drawn here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
    }
}
