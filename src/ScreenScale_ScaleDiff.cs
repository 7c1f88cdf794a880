/*
 * Works like ScreenScale, but can mirror the object by negating x and/or y. Tall screens keep z at
 * 1, and other screens use wideScreenScale.z as is.
 */
using UnityEngine;

public class ScreenScale_ScaleDiff : MonoBehaviour
{
    public Vector3 wideScreenScale = Vector3.one;
    public bool setXNegative = false;
    public bool setYNegative = false;

    void OnEnable()
	{
		UpdateResolution ();

		ResolutionDetector.OnResolutionChangedEvent += ResolutionDetector_OnResolutionChangedEvent;
	}

	void ResolutionDetector_OnResolutionChangedEvent (Vector2 resolution)
	{
		UpdateResolution ();
	}

	void OnDisable()
	{
		ResolutionDetector.OnResolutionChangedEvent -=   ResolutionDetector_OnResolutionChangedEvent;
	}

	void UpdateResolution()
	{
		switch (Singleton<ResolutionDetector>.Instance.screenType) {
			case ScreenType.Tall:
				float scaleFactor = Singleton<ResolutionDetector>.Instance.AspectRatio/1.6f;
				// For example, an AspectRatio of 0.8 with setXNegative gives (-0.5, 0.5, 1).
				transform.localScale = new Vector3(setXNegative ? -scaleFactor : scaleFactor, setYNegative ? -scaleFactor : scaleFactor, 1);
				break;
			case ScreenType.Wide:
			case ScreenType.Normal:
				// Only x and y are mirrored, so z always keeps the sign of wideScreenScale.z.
				transform.localScale = new Vector3(setXNegative ? -wideScreenScale.x : wideScreenScale.x,setYNegative ? -wideScreenScale.y : wideScreenScale.y,wideScreenScale.z);
				break;
		}
	}
}
