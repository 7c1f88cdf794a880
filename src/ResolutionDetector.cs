using System;
using UnityEngine;

/// <summary>
/// Measures the screen for the ScreenScale scripts, tells them when it changes, and pauses the
/// game when the application is paused. It is the object Singleton&lt;ResolutionDetector&gt;.Instance
/// finds in the scene, so both accessors return the same detector.
/// </summary>
public class ResolutionDetector : MonoBehaviour
{
	public static ResolutionDetector instance;
	public static event Action<Vector2> OnResolutionChangedEvent;

	// The overlay prefab (root carries GamePause) and the canvas it opens under.
	public GameObject PauseScreen;
	public Transform PauseParent;

	[HideInInspector]
	public float AspectRatio;
	[HideInInspector]
	public ScreenType screenType;
	[HideInInspector]
	public bool GamePauseEnable;

	int width;
	int height;

	/// <summary>
	/// The values are ready in Awake, because ScreenScale reads them in its own OnEnable.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		CheckResolution();
	}

	void Update()
	{
		if (Screen.width != width || Screen.height != height)
		{
			CheckResolution();
			if (OnResolutionChangedEvent != null)
			{
				OnResolutionChangedEvent(new Vector2(Screen.width, Screen.height));
			}
		}
	}

	void CheckResolution()
	{
		width = Screen.width;
		height = Screen.height;
		AspectRatio = (float)width / (float)height;
		if (AspectRatio <= 1.5f)
		{
			screenType = ScreenType.Tall;
		}
		else if (AspectRatio >= 1.7f)
		{
			screenType = ScreenType.Wide;
		}
		else
		{
			screenType = ScreenType.Normal;
		}
	}

	/// <summary>
	/// Freezes the game and opens the pause overlay; GamePause.OnResumeClick clears the flag,
	/// restores the time scale and destroys the overlay. A second pause while paused opens nothing.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus && !GamePauseEnable)
		{
			GamePauseEnable = true;
			Time.timeScale = 0;
			GameObject pause = (GameObject)Instantiate(PauseScreen);
			pause.transform.SetParent(PauseParent, false);
		}
	}
}
