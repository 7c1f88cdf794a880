/*
 * Runs the Reload and Next buttons on the gameplay screen and the reward sequences that Next can
 * lead to. Both press handlers set their own flag and then check the other's flag, so whichever
 * button is pressed first starts its coroutine and the other does nothing until
 * ButtonAnimationController clears both flags. reload replays the current word letter by letter.
 * nextupdate clears away leftover gift, sticker and good-job visuals, then uses the scores to
 * choose one path: celebration, GoodJob, the sticker screen or giftBox, or NextScreenAnim.
 * Coroutines are started and stopped by their name strings, so renaming any of these methods
 * breaks those calls without a compile error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;
using UnityEngine.UI;
using Spine.Unity;
using LannoLin.Controllers;
using DG.Tweening;
using UnityEngine.EventSystems;

public partial class Gameplay: MonoBehaviour
{
	/// <summary>
	/// ReloadClicked is set before NextClicked is checked, so a reload pressed while Next is
	/// running does nothing. Both buttons are disabled at once so that neither can be pressed again
	/// until ButtonAnimationController re-enables them.
	/// </summary>
	public void IsReloadButtonPressed(){
		ReloadClicked = true;
		if(!NextClicked){
			Btn_Next.transform.GetComponent<Button>().enabled = false;
			ReloadButton.transform.GetComponent<Button>().enabled = false;
			soundplay.instance.onClickSound();
			ReloadButton.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Click");
			StartCoroutine("reload");
		}
	}
	/// <summary>
	/// Puts the Next and then the Reload animator back to Idle, with the delays adding up to 1.1 s.
	/// Only after that does it re-enable both buttons and clear both flags, which allows either
	/// press handler to act again.
	/// </summary>
	IEnumerator ButtonAnimationController(){
		yield return new WaitForSeconds(0.3f);
		Btn_Next.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Idle");
		yield return new WaitForSeconds(0.5f);
		ReloadButton.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Idle");
		yield return new WaitForSeconds(0.3f);
		ReloadButton.transform.GetComponent<Button>().enabled = true;
		Btn_Next.transform.GetComponent<Button>().enabled = true;
		NextClicked = false;
		ReloadClicked = false;
	}
	/// <summary>
	/// Moves both buttons down to y -470, then plays each letter of img_temp_string 0.9 s apart.
	/// For example, a three-letter word takes 2.7 s. After the closing letter sound and the Reload
	/// and Replay triggers, the buttons come back to y -300 (Next) and y -190 (Reload).
	/// </summary>
	IEnumerator reload()
	{
		yield return new WaitForSeconds(0.35f);
		img_temp.transform.GetComponent<Animator>().SetTrigger("Reload");
		Btn_Next.transform.DOLocalMoveY(-470, 0.5f);
		ReloadButton.transform.DOLocalMoveY(-470, 0.5f);
		LetterBox.transform.GetComponent<Animator>().SetTrigger("LetterCompleteReturn_1");
		// box is read with the same index as the string, so box must have at least as many entries
		// as img_temp_string has characters.
		for (int i = 0; i < img_temp_string.Length; i++)
		{
			if (AudioManager.isSoundEnabled)
			{
				// The letter is lowercased so that "A" and "a" find the same WordSounds key. A
				// letter with no key plays no sound, but its box still animates.
				string letter = img_temp_string [i].ToString().ToLower();
				if(WordSounds.ContainsKey(letter)){
					currentAudio.PlayOneShot (WordSounds [letter]);
				}
			}
			box[i].transform.FindChild("word_voice_effect").gameObject.SetActive(true);
			// Only the final letter gets LetterReplayLast. Every other letter gets LetterReplay.
			if (i == img_temp_string.Length - 1) {
				box[i].transform.GetComponent<Animator> ().SetTrigger ("LetterReplayLast");
			} else {
				box[i].transform.GetComponent<Animator> ().SetTrigger ("LetterReplay");
			}
			yield return new WaitForSeconds (0.9f);
		}
		// LetterSound plays once, after the whole word has been spelled out.
		if (AudioManager.isSoundEnabled)
		{
			currentAudio.PlayOneShot (LetterSound);
		}
		yield return new WaitForSeconds(0.5f);
		LetterBox.transform.GetComponent<Animator>().SetTrigger("Reload");
		yield return new WaitForSeconds(0.6f);
		img_temp.transform.GetComponent<Animator>().SetTrigger("Replay");
		yield return new WaitForSeconds(0.5f);
		Btn_Next.transform.DOLocalMoveY(-300, 0.8f);
		ReloadButton.transform.DOLocalMoveY(-190, 0.8f);
		StartCoroutine ("ButtonAnimationController");
	}
	/// <summary>
	/// Hides GoodJob one second later, which gives the reverse animation set in nextupdate time to
	/// play.
	/// </summary>
	IEnumerator Goodjobfalse()
	{
		yield return new WaitForSeconds(1);
		transform.FindChild("GoodJobParent/GoodJob").gameObject.SetActive(false);
	}
	/// <summary>
	/// Works like the reload handler, but it also disables the whole EventSystem, so all UI input
	/// is blocked and not just these two buttons.
	/// </summary>
	public void IsNextButtonPressed(){
		NextClicked = true;
		if(!ReloadClicked){
			ReloadButton.transform.GetComponent<Button>().enabled = false;
			Btn_Next.transform.GetComponent<Button>().enabled = false;
			eventsystem.transform.GetComponent<EventSystem>().enabled = false;
			destroy_letter = false;
			// The looping background source is stopped only when background sound is turned off in
			// the main menu.
			if (!Main_menu.MainmenuInstance.BackGroundSound)
			{
				gameObject.GetComponent<AudioSource>().Stop();
			}
			if (!IsCelebrationCompleted)
			{
				soundplay.instance.onClickSound();
			}
			Btn_Next.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Click");
			// This stops only a PlayTaskCompleteSound coroutine that was started by name on
			// GamePlay_Sound.
			GamePlay_Sound.instance.StopCoroutine ("PlayTaskCompleteSound");
			StartCoroutine("nextupdate");
			StartCoroutine(DolphinClapAnimation.instance.endDolphinClapParticleForGoodJob(0f));
			LionAnimationGameplay.instance.IdleAnimation();
		}
	}
	/// <summary>
	/// First clears whatever reward is still on screen, then picks the next step from the scores in
	/// a fixed order.
	/// </summary>
	IEnumerator nextupdate()
	{
		yield return new WaitForSeconds(0.35f);
		Btn_Next.transform.DOLocalMoveY(-470, 0.5f);
		ReloadButton.transform.DOLocalMoveY(-470, 0.5f);
		Gameplay_lionSound.instance.transform.GetComponent<AudioSource>().Stop();
		HelpOffOnNext=true;
		LetterBox.transform.GetComponent<Animator>().SetTrigger("Default");
		LionAnimationGameplay.instance.stopDolphinJumpAnimation();
		// A GiftBox child means a gift reward from the last cycle is still showing. The gift and
		// the toy object are destroyed together, and their particles go back to the pool.
		if (transform.FindChild("Background/WaterParent/GiftBox") != null)
		{
			giftopen = false;
			Destroy(transform.FindChild("Background/WaterParent/GiftBox").gameObject);
			Destroy(transform.FindChild("Background/WaterParent/toy").gameObject);
			ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/gift_back_rays"));
			ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/confetti"));
			// balloon-test is returned to the pool only when it is active. balloon is always
			// returned.
			if (canvas.transform.FindChild("ParticleSpawner/balloon-test").gameObject.activeSelf)
			{
				ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/balloon-test"));
			}
			ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/balloon"));
		}
		if (img_temp != null && img_temp.transform.FindChild("toy_back_rays"))
		{
			img_temp.transform.FindChild("toy_back_rays").gameObject.SetActive(false);
		}
		transform.FindChild("Btn_Close").gameObject.SetActive(false);
		if(transform.FindChild("StickerScreen"))
			Destroy(StickerCollection.gameObject);
		LetterBox.transform.parent.gameObject.SetActive(true);
		// Removes the first nine children of StickerList, so the list must have at least nine
		// children or GetChild throws.
		if (StickerCollection.activeSelf)
		{
			GameObject stickerlist = StickerCollection.transform.FindChild("StickerList").gameObject;
			for (int i = 0; i < 9; i++)
			{
				Destroy(stickerlist.transform.GetChild(i).gameObject);
			}
			StickerCollection.transform.FindChild("StickerBoard").DOLocalMoveX(850,1);
			StickerCollection.SetActive(false);
		}
		if (transform.FindChild("GoodJobParent/GoodJob").gameObject.activeSelf)
		{
			// GoodJob flips IsGreaatJobOn after it plays. So true here means Good_Job was just
			// shown, and its own reverse animation is played to match.
			if (IsGreaatJobOn)
			{
				transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().loop = false;
				transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().AnimationName = "Good_Job_Animation_Reverse";
			}
			else
			{
				transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().loop = false;
				transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().AnimationName = "Great_Job_Animation_Reverse";
			}
			// GoodJob put the fireworks and confetti under this object and under GoodJob. They are
			// moved back under ParticleSpawner first so that the Despawn lookup paths find them.
			transform.FindChild("blast_color_fireworks").SetParent(transform.parent.FindChild("ParticleSpawner"));
			ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/blast_color_fireworks"));
			transform.FindChild("GoodJobParent/GoodJob/confetti").SetParent(transform.parent.FindChild("ParticleSpawner"));
			ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/confetti"));
			StartCoroutine("Goodjobfalse");
		}

		if (CelebrationScore == 0 && transform.FindChild("Background/toy_thread") != null)
		{
			StartCoroutine("CelebrationComplete");
		}
		// The branches are checked in priority order. With CelebrationScore 5 the celebration runs
		// no matter what the other scores are. With GoodLuckScore 1 and currentscore 2, only
		// GoodJob runs.
		if (CelebrationScore == 5)
		{
			StartCoroutine("celebration");
			BarFilling.instance.HideBar();
		}
		else if (GoodLuckScore == 1 && !IsGoodJobDone)
		{
			LetterBox.transform.parent.DOLocalMoveY(600, 0.5f);
			StartCoroutine("GoodJob");
			BarFilling.instance.HideBar();
		}
		else if (currentscore == 2)
		{
			BarFilling.instance.HideBar();
			// Two steps are reached through currentscore 2. The first goes to the sticker screen,
			// and when isStickerScreen is true the next one opens the gift box.
			if(!isStickerScreen){
				StartCoroutine("StickerCollectionFunction");	
			}else{
				StartCoroutine("giftBox");
				destroy_letter=false;
			}
		}
		else
		{
			StickerCollection.SetActive(false);
			// This uses the *Pressed flags to choose the panel. NextScreenAnim uses the *Active
			// flags for the same choice.
			if (TracingPressed) {
				Tracing.SetActive(true);
			} else if (LearningPressed) {
				Learning.SetActive(true);
			} else if (FillTheBlankPressed) {
				FillTheBlank.SetActive(true);
			}
				

			// Moves each mode's letter background back to x 1185 at scale 1, undoing the x 950
			// shift that GoodJob applies.
			transform.FindChild("Tracing/LetterBackGround").localPosition= new Vector3(1185, 75, 0);
			transform.FindChild("Tracing/LetterBackGround/LetterBox").localScale= Vector3.one;

			transform.FindChild("Learning/LetterBackGround").localPosition= new Vector3(1185, 75, 0);
			transform.FindChild("Learning/LetterBackGround/LetterBox").localScale= Vector3.one;

			transform.FindChild("FillTheBlank/LetterBackGround").localPosition= new Vector3(1185, 75, 0);
			transform.FindChild("FillTheBlank/LetterBackGround/LetterBox").localScale= Vector3.one;

			StartCoroutine("NextScreenAnim");
		}
	}
	/// <summary>
	/// Resets isStickerScreen, GoodLuckScore and IsGoodJobDone so that the next reward cycle starts
	/// from zero. Then it builds the gift scene.
	/// </summary>
	IEnumerator giftBox()
	{
		ScoreUpdate();
		isStickerScreen = false;
		GoodLuckScore = 0;
		IsGoodJobDone = false;
		Delay_pointingWord.Instance.IsWordCompleted = true;
		Btn_Next.transform.localPosition = new Vector3(Btn_Next.transform.localPosition.x , -470, Btn_Next.transform.localPosition.z);
		ReloadButton.transform.localPosition = new Vector3(ReloadButton.transform.localPosition.x, -470, ReloadButton.transform.localPosition.z);
		if(AudioManager.isMusicEnabled)
		{
			gameObject.transform.GetComponent<AudioSource>().clip=CollectSticker_sound;
			gameObject.transform.GetComponent<AudioSource>().Play();
		}
		// Waits 1.2 s when LionTransactionAnimation returns 0 and 0.5 s otherwise, so the scene
		// change lines up with the lion.
		int lionTCount = LionAnimationGameplay.instance.LionTransactionAnimation();
		if (lionTCount == 0)
		{
			yield return new WaitForSeconds(1.2f);
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}
		GiftBox = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/Prefabs/GiftBox"));
		// nextupdate finds and destroys the gift by this exact name under Background/WaterParent.
		GiftBox.name = "GiftBox";
		GiftBox.transform.SetParent(transform.FindChild("Background/WaterParent"));
		GiftBox.transform.localPosition = new Vector3(1163, -170, -1);
		GiftBox.transform.localScale = new Vector3(1,1,1);
		eventsystem.transform.GetComponent<EventSystem> ().enabled = false;
		transform.FindChild("Background/MountainParent").gameObject.GetComponent<Animator>().SetTrigger("start");
		transform.FindChild("Background/Hills").gameObject.GetComponent<Animator>().SetTrigger("start");
		transform.FindChild("Background/WaterParent").gameObject.GetComponent<Animator>().SetTrigger("start");
		transform.FindChild("Background/FlowerParent").gameObject.GetComponent<Animator>().SetTrigger("start");
		transform.FindChild("Background/BottomGrassParent").gameObject.GetComponent<Animator>().SetTrigger("start");
		StartCoroutine("LionShadowFadeInOut",false);
		LetterBox.transform.parent.gameObject.SetActive(false);
		yield return new WaitForSeconds(2.7f);
		// On the very first gift (GiftScore 0), HintFirst plays once. Otherwise GiftInstruction is
		// called at once and then every 10 s.
		if (GiftScore == 0)
		{
			HintFirstTime = true;
			handhelp= Instantiate(HandClickHelp);
			handhelp.transform.FindChild("shape").gameObject.SetActive(false);
			handhelp.name = "handhelp";
			handhelp.transform.SetParent(transform);
			handhelp.transform.FindChild("butterfly").gameObject.SetActive(false);
			handhelp.transform.GetComponent<Animator>().SetTrigger("HintFirst");
		}
		else
		{
			HintFirstTime = false;
			handhelp= Instantiate(HandClickHelp);
			handhelp.transform.FindChild("shape").gameObject.SetActive(false);
			handhelp.name = "handhelp";
			handhelp.transform.SetParent(transform);
			handhelp.transform.FindChild("butterfly").gameObject.SetActive(false);
			InvokeRepeating("GiftInstruction", 0, 10);
		}
	}
	/// <summary>
	/// Checks handhelp for null because the repeating call can outlive the hand object.
	/// </summary>
	void GiftInstruction(){
		if(handhelp != null){
			handhelp.SetActive(true);
			handhelp.transform.GetComponent<Animator>().SetTrigger("HintToTapGift");
		}
	}
	/// <summary>
	/// Increments GiftScore and saves it to SettingMenu.xml before the toy is shown. That is what
	/// moves later gifts off the first-time hint path.
	/// </summary>
	IEnumerator ToysFromGift()
	{
		GiftScore += 1;
		xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("GiftScore").Attribute("value").Value = GiftScore.ToString();
		XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
		Gameplay_lionSound.instance.GIftBoxOpen ();
		// Random.Range with ints excludes the upper bound, so t_name is 1 to 24. For example, 7
		// loads the sprite "toys/7".
		int t_name = UnityEngine.Random.Range(1, 25);
		GameObject toy = UnityEngine.Object.Instantiate((UnityEngine.Resources.Load("Prefab/ToyPrefab") as GameObject));
		Gameplay_lionSound.instance.StartCoroutine("GIftBoxOpen");
		toy.transform.SetParent(transform.FindChild("Background/WaterParent"));
		toy.GetComponent<Image>().sprite = Resources.Load<Sprite>("toys/" + t_name.ToString());
		toy.name = "toy";
		toy.GetComponent<Animator>().SetTrigger("ToyOpen");
		Gameplay_lionSound.instance.StartCoroutine("GiftKidsCheer");
		yield return new WaitForSeconds(1.2f);
		Transform giftrays = ParticleSpawner.ParticlePool.Spawn("gift_back_rays");
		giftrays.localPosition = new Vector3(55, 80, -1);
		giftrays.localScale = new Vector3(1, 1, 1);
		giftrays.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 3;
		Gameplay_lionSound.instance.StartCoroutine("WoWSound");
		yield return new WaitForSeconds(0.5f);
		LionAnimationGameplay.instance.GiftBoxAnimation();
		// Records the toy's id as a new GiftCollection entry under Resources/Gift and saves
		// StickerCollection.xml.
		XElement gift = new XElement("GiftCollection");
		gift.Add(new XAttribute("id", t_name));
		xdocument_handling.instance.Xdoc_StickerCollection.Element("Resources").Element("Gift").Add(gift);
		XMLParser.SaveXML(xdocument_handling.instance.Xdoc_StickerCollection, "StickerCollection.xml", true);
		// Resetting currentscore to 0 means two more steps must be completed before the next
		// sticker or gift.
		currentscore = 0;
		Main_menu.MainmenuInstance.IsStickerCollected = false;
		StartCoroutine("NextFun");
	}
	/// <summary>
	/// Moves the letter backgrounds to x 950, plays the intro animation once, switches to its loop
	/// after 1.33 s, holds for 4 s, then continues. Flipping IsGreaatJobOn at the end makes the
	/// banner alternate: with false it shows Good_Job, and next time Great_Job.
	/// </summary>
	IEnumerator GoodJob()
	{
		ScoreUpdate ();
		IsGoodJobDone = true;
		yield return new WaitForSeconds(0.6f);
		transform.FindChild("Tracing/LetterBackGround").localPosition= new Vector3(950, 75, 0);
		transform.FindChild("Learning/LetterBackGround").localPosition= new Vector3(950, 75, 0);
		transform.FindChild("FillTheBlank/LetterBackGround").localPosition= new Vector3(950, 75, 0);
		GoodLuckScore = 0;
		Gameplay_lionSound.instance.StartCoroutine("GudJobAppear");
		Gameplay_lionSound.instance.GudJobBackGround();
		transform.FindChild("GoodJobParent/GoodJob").gameObject.SetActive(true);
		transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().loop = false;

		if (!IsGreaatJobOn)
		{
			// Clearing the tracks first makes the intro start from its opening frame, even if a
			// loop is still on track 0.
			transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().state.ClearTracks();
			transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Good_Job_Animation", false);
		}
        else
		{
			transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().state.ClearTracks();
			transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Great_Job_Animation", false);
		}
		// The fireworks are given GoodJob's sibling index, which puts them directly ahead of
		// GoodJob among this object's children. The flattened Y scale of 0.02 squashes the effect
		// vertically.
		Transform Fireworks = ParticleSpawner.ParticlePool.Spawn("blast_color_fireworks");
		Fireworks.SetParent(transform);
		int index = transform.FindChild("GoodJobParent/GoodJob").GetSiblingIndex();
		Fireworks.SetSiblingIndex(index);
		Fireworks.localScale = new Vector3(1, 0.02f, 1);
		Fireworks.localPosition = new Vector3(2, -360, -10);
		Gameplay_lionSound.instance.StartCoroutine("FireWork");
		Transform Confetti = ParticleSpawner.ParticlePool.Spawn("confetti");
		Confetti.SetParent(transform.FindChild("GoodJobParent/GoodJob"));
		Confetti.localScale = new Vector3(0.03f,0.1f,0.1f);
		Confetti.localPosition = new Vector3(-2,14.5f,-0.1f);
		yield return new WaitForSeconds(1.33f);
		LionAnimationGameplay.instance.GoodJobAnimation();
		transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().loop = true;
		if (!IsGreaatJobOn)
		{
			transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().AnimationName = "Good_Job_Animation_Loop";
		}
        else
		{
			transform.FindChild("GoodJobParent/GoodJob").GetComponent<SkeletonAnimation>().AnimationName = "Great_Job_Animation_Loop";
		}
		yield return new WaitForSeconds(4f);
		IsGreaatJobOn = !IsGreaatJobOn;

		StartCoroutine("NextFun");
	}
	/// <summary>
	/// When the celebration is not finished, this plays the background clip if background sound is
	/// on, waits for the lion, and starts the scrolling background. Otherwise it just waits 0.5 s.
	/// Either way it then reactivates one mode panel and calls NextFunction.
	/// </summary>
	IEnumerator NextScreenAnim()
	{
		if (!IsCelebrationCompleted)
		{
			if (Main_menu.MainmenuInstance.BackGroundSound)
			{
				GetComponent<AudioSource>().clip = GameBackgroundsound;
				GetComponent<AudioSource>().Play();
			}
			int lionTCount = LionAnimationGameplay.instance.LionTransactionAnimation();
			if (lionTCount == 0)
			{
				yield return new WaitForSeconds(1.2f);
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
			transform.FindChild("Background/MountainParent").gameObject.GetComponent<Animator>().SetTrigger("start");
			transform.FindChild("Background/Hills").gameObject.GetComponent<Animator>().SetTrigger("start");
			transform.FindChild("Background/WaterParent").gameObject.GetComponent<Animator>().SetTrigger("start");
			transform.FindChild("Background/FlowerParent").gameObject.GetComponent<Animator>().SetTrigger("start");
			transform.FindChild("Background/BottomGrassParent").gameObject.GetComponent<Animator>().SetTrigger("start");
			StartCoroutine("LionShadowFadeInOut", false);
			yield return new WaitForSeconds(0.8f);
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}

		if (TracingActive) {
			Tracing.SetActive (true);
		} else if (LearningActive) {
			Learning.SetActive (true);
		} else if (FilltheBlankActive) {
			FillTheBlank.SetActive (true);
		}
		NextFunction();
	}
}
