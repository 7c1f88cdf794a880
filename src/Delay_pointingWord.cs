using UnityEngine;
using LannoLin.Controllers;

/// <summary>
/// A second idle timer beside Gameplay's hint timer. While a word is on screen and not yet
/// spelled, each 10 s without a touch points the child back to the word: the picture plays its
/// tap animation and the word is said again, as a tap on the picture does. Gameplay resets uptime
/// on every touch and new word. It sits under the Gameplay object, so it only runs in gameplay.
/// </summary>
public class Delay_pointingWord : MonoBehaviour
{
	public static Delay_pointingWord Instance;
	[HideInInspector]
	public float uptime;
	[HideInInspector]
	public bool IsWordCompleted = true;
	const float PointingDelay = 10f;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	void Update()
	{
		if (!IsWordCompleted && Time.time - uptime >= PointingDelay)
		{
			uptime = Time.time;
			Gameplay.instance.img_temp.transform.GetComponent<Animator>().SetTrigger("ImageTap");
			if (AudioManager.isSoundEnabled)
			{
				Gameplay.instance.GetComponent<AudioSource>().PlayOneShot(Gameplay.instance.LetterSound);
			}
		}
	}
}
