using System.Collections;
using UnityEngine;
using LannoLin.Controllers;

/// <summary>
/// Celebration audio on its own AudioSource: the fun-time music after each spelled word and the
/// task-complete voice at the end of it. Gameplay starts the two coroutines on this object by
/// name, so it must be active.
/// </summary>
public class GamePlay_Sound : MonoBehaviour
{
	public static GamePlay_Sound instance;
	// The object whose AudioSource loops the water ambience (Main_menu.Controller).
	public GameObject Controller;
	public AudioClip funtime_music;
	public AudioClip task_complete;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// The water ambience is turned down under the music; EndFuntimeSounds, or closing gameplay,
	/// turns it back up.
	/// </summary>
	IEnumerator StartFunTimeSounds()
	{
		if (AudioManager.isMusicEnabled)
		{
			Controller.GetComponent<AudioSource>().volume = 0.3f;
			AudioSource source = GetComponent<AudioSource>();
			source.clip = funtime_music;
			source.loop = true;
			source.Play();
		}
		yield return new WaitForSeconds(0.5f);
		Gameplay_lionSound.instance.StartCoroutine(Gameplay_lionSound.instance.GreatJobSound());
	}

	public void EndFuntimeSounds()
	{
		GetComponent<AudioSource>().Stop();
		Controller.GetComponent<AudioSource>().volume = 1f;
	}

	/// <summary>
	/// The completed-word music, then the task-complete voice. Next stops this coroutine by name,
	/// and the parade stops the voice with StopTaskCompleteSound.
	/// </summary>
	IEnumerator PlayTaskCompleteSound()
	{
		yield return new WaitForSeconds(0.5f);
		Gameplay_lionSound.instance.letterCorrectMusic();
		yield return new WaitForSeconds(1.5f);
		if (AudioManager.isSoundEnabled)
		{
			AudioSource source = GetComponent<AudioSource>();
			source.clip = task_complete;
			source.loop = false;
			source.Play();
		}
	}

	public void StopTaskCompleteSound()
	{
		StopCoroutine("PlayTaskCompleteSound");
		GetComponent<AudioSource>().Stop();
	}
}
