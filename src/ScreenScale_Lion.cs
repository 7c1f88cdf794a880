/*
 * Scales like ScreenScale, but takes its wide scale from the object's own starting scale. For
 * AspectRatio below 1, x and y are multiplied by AspectRatio/1.5 and z is fixed at 25.
 */
using UnityEngine;

public class ScreenScale_Lion : MonoBehaviour
{

	 Vector3 wideScreenScale = Vector3.one;

	void Awake()
	{
		// Awake runs before OnEnable, so the first update already uses the authored scale.
		wideScreenScale = transform.localScale;
	}

	void OnEnable()
	{
		UpdateResolution();
		
		ResolutionDetector.OnResolutionChangedEvent += ResolutionDetector_OnResolutionChangedEvent;
	}
	
	void ResolutionDetector_OnResolutionChangedEvent(Vector2 resolution)
	{
		UpdateResolution();
	}
	
	void OnDisable()
	{
		ResolutionDetector.OnResolutionChangedEvent -= ResolutionDetector_OnResolutionChangedEvent;
	}
	
	void UpdateResolution()
	{
		if (Singleton<ResolutionDetector>.Instance.AspectRatio < 1f)
		{
			float scaleFactor = Singleton<ResolutionDetector>.Instance.AspectRatio / 1.5f;
			// For example, a ratio of 0.75 with a starting scale of (2,2,1) gives (1,1,25).
			transform.localScale = new Vector3(scaleFactor * wideScreenScale.x, scaleFactor * wideScreenScale.y, 25f);
		}
		else
		{
			transform.localScale = wideScreenScale;
		}
	}
}
