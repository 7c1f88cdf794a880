/*
 * Static holder of the sound and music on/off flags, stored in PlayerPrefs as 1 or 0 and announced
 * through events. initAudioStatus loads the stored values and treats missing keys as enabled.
 * Every set, including loads and toggles, writes the value back and raises the matching event with
 * the new value.
 */
using UnityEngine;
using System;
namespace LannoLin.Controllers
{
	public static class AudioManager 
	{
		/// <summary>
		/// Both flags read true until initAudioStatus runs.
		/// </summary>
		static bool SoundStatus = true;
		static bool MusicStatus = true;

		public static event Action<bool> OnSoundStatusChangedEvent;
		public static event Action<bool> OnMusicStatusChangedEvent;

		public static bool isSoundEnabled
		{
			get{ return SoundStatus; }
		}
		public static bool isMusicEnabled
		{
			get{ return MusicStatus; }
		}

		public static void initAudioStatus()
		{
			SetSoundStatus (PlayerPrefs.GetInt ("isSoundEnabled", 1) == 1);
			SetMusicStatus (PlayerPrefs.GetInt ("isMusicEnabled", 1)  == 1);
		}

		public static void ToggleSoundStatus()
		{
			if (isSoundEnabled)
				SetSoundStatus (false);
			else
				SetSoundStatus (true);
		}

		public static void ToggleMusicStatus()
		{
			if (isMusicEnabled)
				SetMusicStatus(false);
			else
				SetMusicStatus(true);
		}

		public static void SetMusicStatus(bool Status)
		{
			MusicStatus = Status;
			PlayerPrefs.SetInt ("isMusicEnabled", Status?1 :0);
			// An event with no subscribers is null, and invoking it would throw.
			if (OnMusicStatusChangedEvent != null)
				OnMusicStatusChangedEvent (isMusicEnabled);
		}
		public static void SetSoundStatus(bool Status)
		{
			SoundStatus = Status;
			PlayerPrefs.SetInt ("isSoundEnabled", Status?1 :0);
			if (OnSoundStatusChangedEvent != null)
				OnSoundStatusChangedEvent (isSoundEnabled);
		}
	}
}
