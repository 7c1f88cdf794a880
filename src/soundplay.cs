using UnityEngine;

/// <summary>
/// Plays the button click sound on its own AudioSource. buttonsoundplay follows the sound
/// setting (Main_menu and SettingMenu set it).
/// </summary>
public class soundplay : MonoBehaviour
{
	public static soundplay instance;
	public bool buttonsoundplay = true;
	public AudioClip button_click;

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
			GetComponent<AudioSource>().PlayOneShot(button_click);
		}
	}
}
