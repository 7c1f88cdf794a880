/*
 * Polls the screen every 0.2 seconds after a 0.1 second delay, starting in Start and again on
 * resume. The width/height ratio picks the branch, but the tall factor comes from
 * ResolutionDetector.AspectRatio.
 */
using UnityEngine;

public class ScreenScale_Pause : MonoBehaviour
{
    public Vector3 wideScreenScale = Vector3.one;

    // Use this for initialization
    void Start()
    {
        // The IsInvoking check keeps repeated starts from stacking duplicate polls.
        if (!IsInvoking("CheckResolution"))
            InvokeRepeating("CheckResolution", 0.1f, 0.2f);
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (!IsInvoking("CheckResolution"))
                InvokeRepeating("CheckResolution", 0.1f, 0.2f);
        }
    }

    void CheckResolution()
    {
        // For example, 1280x1024 gives 1.25, which takes the first branch, while 1920x1080 gives
        // about 1.78, which takes wideScreenScale.
        float ratio = (float)Screen.width / (float)Screen.height;
        if (ratio <= 1.5f)
        {
            float scaleFactor = Singleton<ResolutionDetector>.Instance.AspectRatio / 1.6f;
            transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
        }
        else
        {
            transform.localScale = wideScreenScale;
        }
    }
}
