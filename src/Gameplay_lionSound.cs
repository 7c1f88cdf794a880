/*
 * Plays the gameplay scene's sound effects and background loops through one shared instance.
 * Effects use PlayOneShot on this object's AudioSource and are gated by IsSoundTrue. The looping
 * background tracks use the gameplay object's AudioSource and are gated by IsBackGround_Sound.
 * Both flags are copied from AudioManager, once at Start for effects and again one second later.
 * Coroutine methods must be run through StartCoroutine and add a fixed delay before their clip.
 * Two counters rotate praise clips: lettercount is set from outside and cleared here after its
 * sixth clip, and the static count is advanced here.
 */
using System.Collections;
using UnityEngine;
using LannoLin.Controllers;

public class Gameplay_lionSound : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake. Later copies leave it pointing to that first object.
	/// </summary>
	public static Gameplay_lionSound instance;
	public AudioClip lion_clap,lion_jump,lion_sayingNo,lion_fanOn,lion_fanup,letter_1,reverse_puzzle,taskComplete,complete_letter_audience,complete_letter_music,lion_jump_dolphin,dolphin_comeSound,
	dolphin_comeWaterSound,Firework_6,gudjob_appear,sticker_star,sticker_drop,
	lion_helicopter,lion_surfBoard,dophin_lionWaterWave,dolphin_eyeBlink,dolphin_clap,dolphin_happyvoice,giftBox_open,Giftdrum_roll_end,GiftKIds_Cheers,taskComplete_postive1,
	taskComplete_postive2,taskComplete_postive3,Wow_sound,pick_Sticker,gudjob_appear_Sound,Letter_drop_fantastic,Letter_drop_marvellous,Letter_drop_outsatnding,
	Letter_drop_perfect,Letter_drop_superb,Letter_drop_wonderfull,surfboard_waterSound,Leavesclose_right,Leavesclose_left,dolphin_SplashJump,lion_whistle,MainmenuLogo_sound,
	SamllFish_Sound,greatjob_sound,GudJob,CollectSticker;
	/// <summary>
	/// Static, so the three-step rotation in LetterCompleteSound is shared by all instances.
	/// </summary>
	public static int count;
	public int lettercount;
	public bool IsSoundTrue = true;
	public bool IsBackGround_Sound = true;
	AudioSource gamplay_bckgrnd;
	int delay;
	public GameObject gameplay;

	void Awake()
	{
		if(instance==null)
		{
			instance = this;
		}else
		{
			return;
		}
	}

	void Start()
	{
		// Reads the effects flag at once, so clips in the first second follow the setting. The
		// music flag stays true until VariableUpdate runs.
		IsSoundTrue = AudioManager.isSoundEnabled;
		StartCoroutine("VariableUpdate");
	}

	public void SmallFishSound()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(SamllFish_Sound);
	}

	/// <summary>
	/// Runs once. After one second it copies both AudioManager flags into the local switches.
	/// </summary>
	IEnumerator VariableUpdate (){
		
		yield return new WaitForSeconds (1);
		
		if(AudioManager.isSoundEnabled){
			IsSoundTrue = true;
		}else{
			IsSoundTrue = false;
		}
		
		if(AudioManager.isMusicEnabled){
			IsBackGround_Sound = true;
		}else{
			IsBackGround_Sound = false;
		}
	}

	public IEnumerator DolphinMoveOncomplteSound()
	{
		if(IsSoundTrue)
		{
			yield return new WaitForSeconds(0.7f);
			GetComponent<AudioSource>().PlayOneShot(dolphin_comeWaterSound);
		}
	}

	public void MainmenuLogoSound()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(MainmenuLogo_sound);
	}

	/// <summary>
	/// Stop acts on the whole shared effects source, not only on the logo clip.
	/// </summary>
	public void MainmenuLogoSoundStop()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// Unlike the other effects, this replaces the source's clip and loops it. The firework keeps
	/// playing until Stop is called on this source, for example by MainmenuLogoSoundStop or
	/// ClapSoundFalse.
	/// </summary>
	public void FireWork()
	{
		if(IsSoundTrue)
		{   
			AudioSource audioSource = GetComponent<AudioSource>();
			audioSource.loop = true;
			audioSource.clip = Firework_6;
			audioSource.Play();
		}
	}

	public void LionFanDown()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(lion_fanup);
	}

	public void LeavesCloseRight()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(Leavesclose_right);
	}
	public void LeavesCloseLeft()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(Leavesclose_left);
	}

	public void SurfBoardWaterSound()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(surfboard_waterSound);
	}
	/// <summary>
	/// Picks a praise word for lettercount values 1 to 6. Odd counts wait 1.4 s and even ones 0.8
	/// s. After the sixth word lettercount resets to 0, and any other value plays nothing.
	/// </summary>
	public IEnumerator LetterDragPOsitiveWord()
	{
		if(IsSoundTrue)
		{
			if(lettercount == 1)
			{
				yield return new WaitForSeconds(1.4f);
				GetComponent<AudioSource>().PlayOneShot(Letter_drop_fantastic);
			}else if(lettercount == 2)
			{
				yield return new WaitForSeconds(0.8f);
				GetComponent<AudioSource>().PlayOneShot(Letter_drop_marvellous);
			}
			else if(lettercount == 3)
			{
				yield return new WaitForSeconds(1.4f);
				GetComponent<AudioSource>().PlayOneShot(Letter_drop_outsatnding);
			}
			else if(lettercount == 4)
			{
				yield return new WaitForSeconds(0.8f);
				GetComponent<AudioSource>().PlayOneShot(Letter_drop_perfect);
			}
			else if(lettercount == 5)
			{
				yield return new WaitForSeconds(1.4f);
				GetComponent<AudioSource>().PlayOneShot(Letter_drop_superb);
			}
			else if(lettercount == 6)
			{
				yield return new WaitForSeconds(0.8f);
				GetComponent<AudioSource>().PlayOneShot(Letter_drop_wonderfull);
				lettercount = 0;
			}				
		}
	}

	public void StickerDrop()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(sticker_drop);
	}

	public void DolphinClap()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(dolphin_clap);
	}

	public void DolphinHappyVoice()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(dolphin_happyvoice);
	}

	public void GiftDrumRollEnd()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(Giftdrum_roll_end);
	}

	public IEnumerator GiftKidsCheer()
	{
		if(IsSoundTrue)
		{
			yield return new WaitForSeconds(0.8f);
			GetComponent<AudioSource>().PlayOneShot(GiftKIds_Cheers);
		}
	}

	public IEnumerator WoWSound()
	{
		if(IsSoundTrue)
		{
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(Wow_sound);
		}
	}

	public IEnumerator GIftBoxOpen()
	{
		if(IsSoundTrue)
		{
			yield return new WaitForSeconds(1);
			GetComponent<AudioSource>().PlayOneShot(giftBox_open);
		}
	}

	public void LastBrickMusic()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(taskComplete);
	}

	public void letterCorrectAudience()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(complete_letter_audience);
	}

	public void letterCorrectMusic()
	{
		if(IsSoundTrue)
		{
			// Played on the gameplay object's source, which also carries the background loops, yet
			// gated by the effects flag.
			gameplay.GetComponent<AudioSource>().PlayOneShot(complete_letter_music);
		}
	}

	public void DolphinMove()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(dophin_lionWaterWave);
	}

	public void DolphinSpalshJump()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(dolphin_SplashJump);
	}

	public void DolphinEyeBlink()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(dolphin_eyeBlink);
	}

	public void LionSurfBoard()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(lion_surfBoard);
	}

	public void LionJumpOnDolphin()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(lion_jump_dolphin);
	}

	public void LetterCompleteSound()
	{
		if(IsSoundTrue)
		{
			// Increments before choosing, so successive calls play clips 1, 2 and 3, and the third
			// resets to 0. While sound is off, the counter does not advance.
			count ++;
			if(count == 1)
				GetComponent<AudioSource>().PlayOneShot(taskComplete_postive1);
			else if(count == 2)
				GetComponent<AudioSource>().PlayOneShot(taskComplete_postive2);
			else if(count == 3)
			{
				GetComponent<AudioSource>().PlayOneShot(taskComplete_postive3);
				count = 0;
			}
		}
	}

	public void DolphinCome()
	{
		if(IsSoundTrue)
		{
			GetComponent<AudioSource>().PlayOneShot(dolphin_comeSound);
			GetComponent<AudioSource>().PlayOneShot(dolphin_comeWaterSound);
		}
	}

	/// <summary>
	/// Replaces whatever loop the gameplay source was playing. StickerBackGround swaps in its own
	/// track the same way.
	/// </summary>
	public void GudJobBackGround()
	{
		if(IsBackGround_Sound)
		{
			AudioSource audioSource = gameplay.GetComponent<AudioSource>();
			audioSource.clip = GudJob;
			audioSource.loop = true;
			audioSource.Play();
		}
	}

	public IEnumerator GudJobAppear()
	{
		if(IsSoundTrue)
		{
			yield return new WaitForSeconds(1.2f);
			// The flag is read after the 1.2 s wait, so its value at that moment picks the
			// great-job or good-job voice. gudjob_appear plays in both cases.
			if(Gameplay.instance.IsGreaatJobOn == true)
				GetComponent<AudioSource>().PlayOneShot(greatjob_sound);
			else
				GetComponent<AudioSource>().PlayOneShot(gudjob_appear_Sound);
			GetComponent<AudioSource>().PlayOneShot(gudjob_appear);
		}
	}

	public IEnumerator GreatJobSound()
	{
		// The short wait defers the clip to a later frame. The sound flag is checked after the
		// wait, while the other coroutines check it before waiting.
		yield return new WaitForSeconds(0.01f);
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(greatjob_sound);
	}

	public void PickSticker()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(pick_Sticker);
	}

	public void StickerBackGround()
	{
		if(IsBackGround_Sound)
		{
			AudioSource audioSource = gameplay.GetComponent<AudioSource>();
			audioSource.clip = CollectSticker;
			audioSource.loop = true;
			audioSource.Play();
		}
	}

	public void StickerStar()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(sticker_star);
	}

	public void LionClap()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(lion_clap);
	}

	/// <summary>
	/// Stops the whole effects source, including any looping firework, not just a clap.
	/// </summary>
	public void ClapSoundFalse()
	{
		if(IsSoundTrue)
		{
			GetComponent<AudioSource>().Stop();
		}
	}

	public void PuZZleBrickFirstLetter()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(letter_1);
	}

	public void LionJump()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(lion_jump);
	}

	public void LionSayingNo()
	{
		if(IsSoundTrue)
		{
			GetComponent<AudioSource>().PlayOneShot(lion_sayingNo);
			GetComponent<AudioSource>().PlayOneShot(reverse_puzzle);
		}
	}
	
	public void LionWhistle()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(lion_whistle);
	}
	public void ReverePuzzle()
	{
		if(IsSoundTrue)
			GetComponent<AudioSource>().PlayOneShot(reverse_puzzle);
	}

	/// <summary>
	/// All three one-shots start together and overlap on the same source.
	/// </summary>
	public void LionFanOn()
	{
		if(IsSoundTrue)
		{
			GetComponent<AudioSource>().PlayOneShot(lion_fanup);
			GetComponent<AudioSource>().PlayOneShot(lion_fanOn);
			GetComponent<AudioSource>().PlayOneShot(lion_helicopter);
		}
	}
}
