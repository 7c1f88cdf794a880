using UnityEngine;
using LannoLin.Controllers;

/// <summary>
/// Main screen sounds: the boat arriving once the intro has finished (Main_menu.startMovie).
/// </summary>
public class MainScreenAnim : MonoBehaviour
{
	public static MainScreenAnim instance;
	public AudioClip ship_Sound;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Follows the music setting, as CameraAnim's boat sound does.
	/// </summary>
	public void BoatSound()
	{
		if (AudioManager.isMusicEnabled)
		{
			GetComponent<AudioSource>().PlayOneShot(ship_Sound);
		}
	}
}
