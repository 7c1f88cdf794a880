/*
 * Resuming destroys this pause object, clears the shared pause flag and sets time scale back to 1,
 * so time-scaled gameplay runs again.
 */
using UnityEngine;
using System.Collections;

public class GamePause: MonoBehaviour
{
	public void OnResumeClick()
	{
		Debug.LogError ("resume button pressed");
		
		Destroy (gameObject);
		ResolutionDetector.instance.GamePauseEnable=false;
		Time.timeScale=1;
	}
	
	IEnumerator WaitForRealTime(float delay) 
	{
		while (true)
		{
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			
		}

	}	
}
