using UnityEngine;

/// <summary>
/// Plays the sound of choosing a mode (a boat wagon on the main screen) on its own AudioSource.
/// buttonsoundplay follows the sound setting (Main_menu and SettingMenu set it).
/// </summary>
public class ModeSoundPlay : MonoBehaviour
{
	public static ModeSoundPlay instance;
	public bool buttonsoundplay = true;
	public AudioClip mode_select;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void onClickSound()
	{
		if (buttonsoundplay)
		{
			GetComponent<AudioSource>().PlayOneShot(mode_select);
		}
	}
}
