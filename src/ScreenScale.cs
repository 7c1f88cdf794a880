/*
 * Rescales the object by the screen type from ResolutionDetector, on enable and on every
 * resolution change while enabled. Tall screens get a uniform AspectRatio/1.6, and wide or normal
 * screens get wideScreenScale.
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour {

	public Vector3 wideScreenScale = Vector3.one;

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
		// Unsubscribing here stops the static event from calling a disabled or destroyed
		// component.
		ResolutionDetector.OnResolutionChangedEvent -=   ResolutionDetector_OnResolutionChangedEvent;
	}

	void UpdateResolution()
	{
		switch (Singleton<ResolutionDetector>.Instance.screenType) {
			case ScreenType.Tall:
				// For example, an AspectRatio of 0.8 gives 0.5 on all three axes.
				float scaleFactor = Singleton<ResolutionDetector>.Instance.AspectRatio/1.6f;
				transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
				break;
			case ScreenType.Wide:
			case ScreenType.Normal:
				transform.localScale = wideScreenScale;
				break;
		}
	}
}
