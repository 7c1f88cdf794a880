/*
 * The code here shuts down the active letter activity and runs the reward scenes that follow a
 * word. CloseUpdate stops named coroutines, destroys letter tiles, pictures and hint hands, resets
 * scores and flags, and returns to the main screen. StickerCollectionFunction fills a row of nine
 * sticker choices and, on first entry, rebuilds saved stickers from XML. The celebration and
 * CelebrationComplete methods build and later remove a timed parade, with the leaves animation
 * covering each change. The particle coroutines spawn pooled effects, stop emission, wait for the
 * last particles, then move each effect under ParticleSpawner before despawning it; OnEnable and
 * OnDisable do the same for the ambient effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;
using System.Xml.Linq;
using DG.Tweening;

public partial class Gameplay : MonoBehaviour {

	/// <summary>
	/// Tears the activity down in steps. The Learning trail is reset first. After 0.9 s the gift
	/// button is updated, tiles and pictures are destroyed, and positions and scores are reset.
	/// Last, this object is deactivated and control returns to the main menu.
	/// </summary>
	IEnumerator CloseUpdate() {
		// Stopping by string only affects coroutines started with the string overload of
		// StartCoroutine on this same component.
		StopCoroutine("spell_complete_anim");
		StopCoroutine("image_animator_start");
		StopCoroutine("CallLevelCompleteAnimation");
		Gameplay_lionSound.instance.LeavesCloseLeft();
		
		// The trail children are switched off and the reference is cleared. gameplayparticlestart
		// looks the trail up again the next time this object is enabled.
		if(Learning.activeSelf){
			trail.transform.GetComponent<Animator>().SetTrigger("Default");
			for (int i = 0; i < trail.transform.childCount; i++) {
				trail.transform.GetChild(i).gameObject.SetActive(false);
			}
			trail = null;
		}
		yield return new WaitForSeconds(0.4f);
		yield return new WaitForSeconds(0.5f);
		// The gift collection button stays visible when either the gift score or the sticker score
		// is above zero, and is hidden only when both are zero or less.
		if (GiftScore > 0) {
			transform.parent.FindChild("MainScreen/Btn_GiftCollection").gameObject.SetActive(true);
		} else if(StickerScores>0) {
			transform.parent.FindChild("MainScreen/Btn_GiftCollection").gameObject.SetActive(true);
		}else{
			transform.parent.FindChild("MainScreen/Btn_GiftCollection").gameObject.SetActive(false);
		}
		// The hint hand created in StickerCollectionFunction is named "handhelp" and parented
		// here, so this lookup finds it.
		if(transform.FindChild("handhelp")!=null){
			Destroy(handhelp);
		}

		if(transform.FindChild("handhelpclose")){
			StopCoroutine("HandHelpForClose");
			Destroy(handhelpclose);
		}

		// One of Tracing, Learning or FillTheBlank must be active, because letterpanel is used
		// without a null check below.
		GameObject letterpanel = null;
		if (Tracing.activeSelf) {
			letterpanel = Tracing.transform.FindChild ("LettersPanel/Panel").gameObject;
			if(Tracing.transform.FindChild("handhelp")){
				Destroy(handhelp);
			}
		} else if (Learning.activeSelf) {
			letterpanel = Learning.transform.FindChild ("LettersPanel/Panel").gameObject;
			GameObject dolphin = instance.transform.FindChild ("Background/WaterParent/FishSpine/DolphinJump").gameObject;
			// The dolphin trail particle is ended only while the dolphin's renderer is on, meaning
			// it is currently shown.
			if (dolphin.GetComponent<MeshRenderer> ().enabled) {
				LionAnimationGameplay.instance.StartCoroutine ("EndDolphinTrailParticle");
			}
			if(Learning.transform.FindChild("handhelp")){
				Destroy(handhelp);
			}
		} else if (FillTheBlank.activeSelf) {
			letterpanel = FillTheBlank.transform.FindChild ("LettersPanel/Panel").gameObject;
			if (FillTheBlank.transform.FindChild ("handhelp")) {
				Destroy (handhelp);
			}
		}
		// Destroy is deferred to the end of the frame, so childCount does not change during this
		// loop and every index stays valid.
		for(int j = 0; j < letterpanel.transform.childCount; j++) {
			Destroy(letterpanel.transform.GetChild(j).gameObject);
		}
		LetterBox.transform.GetComponent<Animator>().SetTrigger("LetterCompleteReturn_1");

		Main_menu.MainmenuInstance.TracingButtonPressed = false;
		Main_menu.MainmenuInstance.LearningButtonPressed = false;
		Main_menu.MainmenuInstance.FillTheBlankesPressed = false;
		transform.parent.GetComponent<AudioSource>().volume = 0.5f;

		if (img_temp != null) {
			if (img_temp.transform.FindChild ("toy_back_rays")) {
				img_temp.transform.FindChild ("toy_back_rays").gameObject.SetActive (false);
			}
			Destroy (img_temp.gameObject);
			img_temp = null;
		}
		// This loop uses img_temp_string for the length of box, so it has to run before
		// img_temp_string is set to null further down.
		for (int i = 0; i < img_temp_string.Length; i++) {
			if (box [i] != null) {
				Destroy (box [i].gameObject);
				box [i] = null;
			}
		}

		letterpanel.transform.parent.GetComponent <Image> ().color = new Color (1, 1, 1, 1);
		transform.FindChild("Btn_Close/Arrow").gameObject.SetActive(false);
		transform.FindChild("Btn_Close/BG_Dark").gameObject.SetActive(false);
		// Both buttons are set back to y -470, the same value StickerCollectionFunction and
		// celebration use.
		Btn_Next.transform.localPosition = new Vector3 (Btn_Next.transform.localPosition.x, -470, Btn_Next.transform.localPosition.z);
		ReloadButton.transform.localPosition = new Vector3 (ReloadButton.transform.localPosition.x, -470, ReloadButton.transform.localPosition.z);
		Gameplay_lionSound.instance.LeavesCloseRight();
		// StickerCollectionFunction tweens the board to x 50 and the list to y -350. Putting them
		// back at 850 and -800 makes the next tween start again from the same place.
		StickerCollection.transform.FindChild ("StickerBoard").localPosition = new Vector3 (850, StickerCollection.transform.FindChild ("StickerBoard").localPosition.y, 0);
		StickerCollection.transform.FindChild ("StickerList").localPosition = new Vector3 (StickerCollection.transform.FindChild ("StickerList").localPosition.x, -800, 0);


		GoodLuckScore = 0;
		currentscore = 0;

		IsGoodJobDone = false;

		img_temp_string = null;
		// Setting this flag again lets OnSliderValueChanged accept the next full slide of the
		// close slider.
		IsClosePressed = true;
		canvas.transform.FindChild ("MainScreen").gameObject.SetActive (true);
		canvas.transform.FindChild ("BackGround").gameObject.SetActive (true);
		// Deactivating the object runs OnDisable and stops this coroutine from resuming. The
		// remaining lines still run because no yield follows.
		gameObject.SetActive (false);
		Main_menu.MainmenuInstance.GameplayClose();
		if(Gameplay_lionSound.instance.IsBackGround_Sound){
			transform.parent.gameObject.GetComponent<AudioSource> ().enabled = true;
			GamePlay_Sound.instance.Controller.GetComponent <AudioSource> ().volume = 1f;	
		}
	}
	/// <summary>
	/// A close happens only when the slider reaches exactly 1, IsClosePressed is true and the
	/// pointer is not held down. Clearing IsClosePressed blocks a second close until CloseUpdate
	/// sets it again. Any change made while MouseDown is true sets the slider back to 0.
	/// </summary>
	public void OnSliderValueChanged(){
		if (transform.FindChild("handhelpclose")) {
			StopCoroutine("HandHelpForClose");
			Destroy (handhelpclose);
		}
		if (CloseLight.GetComponent<Slider>().value == 1 && IsClosePressed && !MouseDown){
			IsClosePressed = false;
			IsCloseButtonPressed();
			CloseLight.GetComponent<Slider>().value = 0;
			CloseButton.SetActive(false);
		}else if(MouseDown){
			CloseLight.GetComponent<Slider>().value = 0;
		}
	}

	/// <summary>
	/// Opens the sticker screen. Scores and flags are reset, nine sticker tiles are added, and the
	/// activity panel is hidden after 0.5 s. The board and list then slide in, the pick-sticker
	/// sound plays, and input is turned back on.
	/// </summary>
	IEnumerator StickerCollectionFunction() {
		ScoreUpdate ();
		IsStickerPicked = false;
		Delay_pointingWord.Instance.IsWordCompleted = true;
		Btn_Next.transform.localPosition = new Vector3 (Btn_Next.transform.localPosition.x, -470, Btn_Next.transform.localPosition.z);
		ReloadButton.transform.localPosition = new Vector3 (ReloadButton.transform.localPosition.x, -470, ReloadButton.transform.localPosition.z);
		currentscore = 0;
		GoodLuckScore = 0;

		IsGoodJobDone = false;
		GameObject stickerlist = StickerCollection.transform.FindChild ("StickerList").gameObject;
		LionAnimationGameplay.instance.EnterNewSceneAnimation ();
		// On the first sticker the counter restarts, so the tiles are named and drawn as stickers
		// 1 through 9.
		if (StickerScores == 0) {
			StickerPanelCount = 0;
			for (int i = 0; i < 9; i++) {
				StickerPanelCount++;
				GameObject sticker = Instantiate (Img_Sticker);
				sticker.transform.SetParent (stickerlist.transform);
				sticker.transform.localScale = new Vector3 (1, 1, 1);
				sticker.transform.FindChild ("Image/Image").GetComponent <Image> ().sprite = Resources.Load<Sprite> ("Stickers/" + StickerPanelCount.ToString ());
				sticker.name = StickerPanelCount.ToString ();
				// Only the last tile hides its right line; every other tile hides its left line.
				if (i == 8) {
					sticker.transform.FindChild ("LineRight").gameObject.SetActive (false);
				} else {
					sticker.transform.FindChild ("LineLeft").gameObject.SetActive (false);
				}
			}
			// Moves the child at index 5 to the front of the list.
			stickerlist.transform.GetChild (5).SetSiblingIndex(0);

		}else{
			// Numbering continues from the stored counter and wraps after sticker 26. For example,
			// starting at 22 produces 23, 24, 25, 26, then resets to 0 and gives 1 to 5, leaving
			// the counter at 5.
			for (int i = 0; i < 9; i++) {
				StickerPanelCount++;
				GameObject sticker = Instantiate (Img_Sticker);
				sticker.transform.SetParent (stickerlist.transform);
				sticker.transform.localScale = new Vector3 (1, 1, 1);
				sticker.transform.FindChild ("Image/Image").GetComponent <Image> ().sprite = Resources.Load<Sprite> ("Stickers/" + StickerPanelCount);
				sticker.name = StickerPanelCount.ToString ();
				if(StickerPanelCount == 26){
					StickerPanelCount = 0;
				}
				if (i == 8) {
					sticker.transform.FindChild ("LineRight").gameObject.SetActive (false);
				} else {
					sticker.transform.FindChild ("LineLeft").gameObject.SetActive (false);
				}
			}
		}
		Gameplay_lionSound.instance.StickerBackGround();
		HelpOffOnNext = true;
		isStickerScreen = true;
		StickerCollection.SetActive (true);
		LetterBox.transform.GetComponent<Animator>().SetTrigger("LetterCompleteReturn_1");
		yield return new WaitForSeconds (0.5f);
		if (Tracing.activeSelf) {
			Tracing.SetActive (false);
		} else if (Learning.activeSelf) {
			Learning.SetActive (false);
		} else if (FillTheBlank.activeSelf) {
			FillTheBlank.SetActive (false);
		}
		// Saved stickers are rebuilt only while gamejuststart is true, and that flag is cleared
		// below. Each CollectedStickers element supplies an id for the sprite and xpos, ypos and
		// zpos for the local position on the StickerPanel.
		if (gamejuststart) {
			if (xdocument_handling.instance.Xdoc_StickerCollection.Root.Element ("Sticker").Element ("CollectedStickers") != null) {
				foreach (XElement savedSticker in xdocument_handling.instance.Xdoc_StickerCollection.Root.Element ("Sticker").Elements ("CollectedStickers")) {
					StickerClone = Instantiate (StickerImage);
					StickerClone.transform.SetParent (StickerCollection.transform.FindChild ("StickerBoard").FindChild ("StickerPanel"), false);

					int id = int.Parse (savedSticker.Attribute ("id").Value);
					StickerClone.transform.GetChild (0).GetComponent <Image> ().sprite = Resources.Load <Sprite>("Stickers/" + id);

					float xpos = float.Parse (savedSticker.Attribute ("xpos").Value);
					float ypos = float.Parse (savedSticker.Attribute ("ypos").Value);
					float zpos = float.Parse (savedSticker.Attribute ("zpos").Value);
					StickerClone.transform.localPosition = new Vector3 (xpos, ypos, zpos);
				}
			}
		}
		// These DOTween moves take 1 s. CloseUpdate later puts both transforms back at their start
		// positions.
		StickerCollection.transform.FindChild ("StickerBoard").DOLocalMoveX (50, 1.0f);
		StickerCollection.transform.FindChild ("StickerList").DOLocalMoveY (-350, 1.0f);

		gamejuststart = false;
		yield return new WaitForSeconds (0.7f);
		Gameplay_lionSound.instance.PickSticker();
		yield return new WaitForSeconds (0.4f);
		// The drag hint appears only before any sticker has been scored. Its name lets CloseUpdate
		// find and destroy it.
		if (StickerScores == 0) {
			handhelp = Instantiate (HandClickHelp);
			handhelp.name = "handhelp";
			handhelp.transform.SetParent (transform);
			handhelp.transform.GetComponent<Animator> ().SetTrigger ("HintToDragSticker");
		}
		// Input is turned back on only at the end of the sequence, about 1.6 s after the panels
		// slide in.
		eventsystem.transform.GetComponent<UnityEngine.EventSystems.EventSystem> ().enabled = true;
		destroy_letter = true;
	}

	/// <summary>
	/// Fades the lion shadow out and back in. When briefly is true, it fades out over 0.5 s and
	/// returns after 0.8 s. Otherwise it fades out over 0.1 s and returns after 2 s. Each fade-in
	/// takes 0.3 s.
	/// </summary>
	public IEnumerator LionShadowFadeInOut(bool briefly){
		if (briefly) {
			// iTween passes each interpolated value to onupdate as an object. That value is
			// written as the alpha of the white shadow Image.
			iTween.ValueTo(LionShadow, iTween.Hash("from",1f,"to",0,"time",0.5f,"easetype","linear","onupdate",(System.Action<object>)((object newVal) => {
				LionShadow.GetComponent<Image>().color = new Color(1f, 1f,1f,(float)newVal);
			})));
		} else {
			iTween.ValueTo(LionShadow, iTween.Hash("from",1f,"to",0,"time",0.1f,"easetype","linear","onupdate",(System.Action<object>)((object newVal) => {
				LionShadow.GetComponent<Image>().color = new Color(1f, 1f,1f,(float)newVal);
			})));
		}
		if (briefly) {
			yield return new WaitForSeconds (0.8f);
			iTween.ValueTo(LionShadow, iTween.Hash("from",0,"to",1f,"time",0.3f,"easetype","linear","onupdate",(System.Action<object>)((object newVal) => {
				LionShadow.GetComponent<Image>().color = new Color(1f, 1f,1f,(float)newVal);
			})));
		} else {
			yield return new WaitForSeconds (2f);
			iTween.ValueTo(LionShadow, iTween.Hash("from",0,"to",1f,"time",0.3f,"easetype","linear","onupdate",(System.Action<object>)((object newVal) => {
				LionShadow.GetComponent<Image>().color = new Color(1f, 1f,1f,(float)newVal);
			})));
		}
	}
	/// <summary>
	/// Timeline: jump sound, then after 0.8 s a wave effect under LionSpine at (140, -165). A
	/// second jump sound plays 1.3 s later, emission stops 0.5 s after that, and the effect is
	/// despawned 2.2 s later, 4.8 s in total.
	/// </summary>
	public IEnumerator LionSurfboardParticle(){
		Gameplay_lionSound.instance.LionJumpOnDolphin();
		yield return new WaitForSeconds (0.8f);
		Transform surfparticle = ParticleSpawner.ParticlePool.Spawn ("sketboard_wave");
		surfparticle.SetParent(transform.FindChild("LionSpine"));
		surfparticle.localPosition = new Vector3 (140, -165, -1);
		surfparticle.localScale = new Vector3 (1, 1, 1);
        yield return new WaitForSeconds(1.3f);
        Gameplay_lionSound.instance.LionJumpOnDolphin();
        yield return new WaitForSeconds(0.5f);
		stopEmit (surfparticle);
		// The wait after stopEmit lets particles already emitted finish their lifetime before the
		// despawn.
		yield return new WaitForSeconds (2.2f);
		// The effect is moved back under ParticleSpawner before returning to the pool, the same
		// order OnDisable uses.
		surfparticle.SetParent (transform.parent.FindChild ("ParticleSpawner"));
		ParticleSpawner.ParticlePool.Despawn (surfparticle);
	}
	/// <summary>
	/// Same pattern as LionSurfboardParticle without sounds. The wave appears at x 220 after 0.2 s,
	/// emits for 3.8 s and is despawned 2.2 s later, 6.2 s in total.
	/// </summary>
	public IEnumerator LionDolphinParticle(){
		yield return new WaitForSeconds (0.2f);
		Transform surfparticle = ParticleSpawner.ParticlePool.Spawn ("sketboard_wave");
		surfparticle.SetParent(transform.FindChild("LionSpine"));
		surfparticle.localPosition = new Vector3 (220, -165, -1);
		surfparticle.localScale = new Vector3 (1, 1, 1);
		yield return new WaitForSeconds (3.8f);
		stopEmit (surfparticle);
		yield return new WaitForSeconds (2.2f);
		surfparticle.SetParent (transform.parent.FindChild ("ParticleSpawner"));
		ParticleSpawner.ParticlePool.Despawn (surfparticle);
	}
	/// <summary>
	/// Only the root and its direct children are stopped, because enumerating a Transform yields
	/// immediate children only. Each of those is expected to carry a ParticleSystem, since the
	/// result is used without a null check.
	/// </summary>
	void stopEmit(Transform particle){
		ParticleSystem par = particle.GetComponent <ParticleSystem>();
		par.Stop ();
		foreach (Transform child in particle) {
			par = child.GetComponent <ParticleSystem>();
			par.Stop ();
		}
	}
	/// <summary>
	/// Runs each time the object is activated, so the ambient effects are spawned again after every
	/// close and reopen.
	/// </summary>
	void OnEnable(){
		StartCoroutine ("gameplayparticlestart");
	}
	IEnumerator gameplayparticlestart(){
		// Gets back the trail reference that CloseUpdate clears.
		trail = transform.FindChild("Background/WaterParent/FishSpine/trail/dolphin_trail").gameObject;
		yield return new WaitForSeconds (0.1f);
		// The wind effects are not kept in fields. OnDisable finds them by name under
		// ParticleSpawner instead.
		Transform WindLine = ParticleSpawner.ParticlePool.Spawn ("wind_line");
		WindLine.localScale = new Vector3 (1, 1, 1);
		WindLine.localPosition = new Vector3 (-410, 203, -20);
		Transform WindLeaf = ParticleSpawner.ParticlePool.Spawn ("wind_leaf_1");
		WindLeaf.localScale = new Vector3 (1, 1, 1);
		WindLeaf.localPosition = new Vector3 (-483, 246, -50);

		// Each water shine is parented to WaterParent so it follows the water. Both are kept in
		// fields so OnDisable can move them back and despawn them.
		watershine_1 = ParticleSpawner.ParticlePool.Spawn ("water_shine_1");
		watershine_1.localScale = new Vector3 (1, 1, 1);
		watershine_1.localPosition = new Vector3 (-252, -175, -40);
		watershine_1.SetParent(transform.FindChild("Background/WaterParent"));
		watershine_2 = ParticleSpawner.ParticlePool.Spawn ("water_shine_1");
		watershine_2.localScale = new Vector3 (1, 1, 1);
		watershine_2.localPosition = new Vector3 (860, -175, -40);
		watershine_2.SetParent(transform.FindChild("Background/WaterParent"));
	}
	void OnDisable(){
		StopCoroutine("IdleLearningImageAlphaChange");
		ParticleSpawner.ParticlePool.Despawn (transform.parent.FindChild ("ParticleSpawner/wind_line"));
		ParticleSpawner.ParticlePool.Despawn (transform.parent.FindChild ("ParticleSpawner/wind_leaf_1"));
		ParticleSpawner.ParticlePool.Despawn (transform.parent.FindChild ("ParticleSpawner/water_shine_1"));
		watershine_1.SetParent(transform.parent.FindChild("ParticleSpawner"));
		ParticleSpawner.ParticlePool.Despawn (watershine_1);
		watershine_2.SetParent(transform.parent.FindChild("ParticleSpawner"));
		ParticleSpawner.ParticlePool.Despawn (watershine_2);
		// Forces a managed collection and asks Unity to unload assets no longer referenced, after
		// the pooled effects have been returned.
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Starts two timers: the GiftBox is reparented after 1.1 s and input is turned back on after
	/// 1.5 s.
	/// </summary>
	public void setMyParentCall(){
		StartCoroutine ("eventsystemenable");
		Invoke("setMyParent",1.1f);
	}
	void setMyParent(){
		GameObject bgparent = transform.FindChild("Background/WaterParent").gameObject;
		// GiftBox must be a direct child of Background, a sibling of WaterParent, when this runs.
		// It is moved inside WaterParent.
		bgparent.transform.parent.FindChild ("GiftBox").SetParent (bgparent.transform);
	}
	IEnumerator eventsystemenable() {
		yield return new WaitForSeconds(1.5f);
		eventsystem.transform.GetComponent<UnityEngine.EventSystems.EventSystem> ().enabled = true;
		destroy_letter = true;
	}
	/// <summary>
	/// Timeline: scores reset and leaves close at once, the task sound stops at 0.7 s and the
	/// parade prefab is built. Leaves open at 1.0 s and music plays at 1.1 s. Bugles arrive at 1.8
	/// s, garlands fall at 2.3 s, ropes swing at 3.3 s, and Next is triggered at 20.6 s.
	/// </summary>
	IEnumerator celebration() {
		ScoreUpdate ();
		CelebrationScore = 0;
		currentscore = 0;
		GoodLuckScore = 0;
		isStickerScreen = false;
		GoodLuckScore = 0;
		IsGoodJobDone = false;
		Delay_pointingWord.Instance.IsWordCompleted = true;
		LetterBox.transform.parent.gameObject.SetActive (false);
		BarFilling.instance.StartCoroutine ("ResetBar");
		LeavesAnimationStart ();
		StartCoroutine ("ParticleOff");
		StartCoroutine ("FishAnimationOff");
		yield return new WaitForSeconds(0.2f);
		Gameplay_lionSound.instance.LeavesCloseRight();
		yield return new WaitForSeconds (0.5f);
		GamePlay_Sound.instance.StopTaskCompleteSound ();

		// The name "toy_thread" is what CelebrationComplete uses to find and destroy the parade.
		// Zero position and size delta place the rect exactly on its anchors.
		GameObject toy_thread = Instantiate(Resources.Load ("Particles/UIParticles/Prefabs/toy_thread")) as GameObject;
		toy_thread.name = "toy_thread";
		toy_thread.transform.SetParent (transform.FindChild ("Background"));
		toy_thread.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);
		toy_thread.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, 0);
		toy_thread.transform.localScale = Vector3.one;
		transform.FindChild ("Background/FlowerParent/Flower_Leaves_1").gameObject.SetActive (false);
		transform.FindChild ("LionSpine/Lion").gameObject.SetActive (false);
		// The mask is lowered from y 140 to 75 for the parade; CelebrationComplete puts it back at
		// 140.
		transform.FindChild ("LionSpine/mask").localPosition = new Vector2 (370f, 75f);

		yield return new WaitForSeconds (0.3f);
		Gameplay_lionSound.instance.LeavesCloseLeft();
		yield return new WaitForSeconds (0.1f);
		// Parade music plays only when background sound is enabled in the main menu.
		if (Main_menu.MainmenuInstance.BackGroundSound) {

			GetComponent <AudioSource> ().PlayOneShot (ParadeBackground);
		}

		yield return new WaitForSeconds (0.7f);
        toy_thread.transform.FindChild("TrumpetLeft/bugle_flute/bugle").GetComponent<Animator> ().SetTrigger ("BugleCome");
		toy_thread.transform.FindChild("TrumpetRight/bugle_flute/bugle").GetComponent<Animator> ().SetTrigger ("BugleCome");

		yield return new WaitForSeconds (0.5f);
		toy_thread.transform.FindChild("TrumpetLeft/bugle_music").gameObject.SetActive(true);
		toy_thread.transform.FindChild("TrumpetRight/bugle_music").gameObject.SetActive(true);

		toy_thread.transform.FindChild ("RightToran/RightToran").GetComponent <Animator> ().SetTrigger ("ToranFallRight");
		toy_thread.transform.FindChild ("LeftToran/LeftToran").GetComponent <Animator> ().SetTrigger ("ToranFallLeft");
		yield return new WaitForSeconds (1.0f);
		toy_thread.transform.FindChild ("RightToran/RightToran/rope").GetComponent <Animator> ().SetTrigger ("Toran");
		toy_thread.transform.FindChild ("LeftToran/LeftToran/rope").GetComponent <Animator> ().SetTrigger ("Toran");
		yield return new WaitForSeconds (17.3f);
        // IsCelebrationCompleted is set before IsNextButtonPressed and cleared 2 s later by
        // celebrationfalse, so it is true for only that window.
        IsParadeTrue = true;
		IsCelebrationCompleted = true;
		Btn_Next.transform.localPosition = new Vector3 (Btn_Next.transform.localPosition.x, -470, Btn_Next.transform.localPosition.z);
		ReloadButton.transform.localPosition = new Vector3 (ReloadButton.transform.localPosition.x, -470, ReloadButton.transform.localPosition.z);
		IsNextButtonPressed ();
        StartCoroutine("celebrationfalse");
	}
    IEnumerator celebrationfalse()
    {
		yield return new WaitForSeconds(2);
        IsCelebrationCompleted = false;
    }
	/// <summary>
	/// Reverses celebration behind the leaves. Particles and fish come back, and after 1.0 s the
	/// game music resumes. The parade is destroyed and the flower, lion and mask position are
	/// restored. This requires celebration to have created toy_thread.
	/// </summary>
	IEnumerator CelebrationComplete() {
		animatormove = false;
		yield return new WaitForSeconds (0.3f);
		LeavesAnimationStart ();
		StartCoroutine ("ParticleOn");
		StartCoroutine ("FishAnimationOn");
		yield return new WaitForSeconds(0.2f);
		Gameplay_lionSound.instance.LeavesCloseRight();
		yield return new WaitForSeconds (0.5f);
		if (Main_menu.MainmenuInstance.BackGroundSound) {
			GetComponent <AudioSource> ().clip = GameBackgroundsound;
			GetComponent <AudioSource> ().Play ();
		}

		Destroy (transform.FindChild ("Background/toy_thread").gameObject);
		transform.FindChild ("Background/FlowerParent/Flower_Leaves_1").gameObject.SetActive (true);
		transform.FindChild ("LionSpine/Lion").gameObject.SetActive (true);
		transform.FindChild ("LionSpine/mask").localPosition = new Vector2 (370f, 140f);
		LionAnimationGameplay.instance.IdleAnimation ();
		yield return new WaitForSeconds (0.3f);
		Gameplay_lionSound.instance.LeavesCloseLeft();

	}

	/// <summary>
	/// Uses the id of the first Spelling element as the newest entry. From it, eight ids counting
	/// down are loaded into the first eight parade toys. For example, id 10 fills children 0 to 7
	/// with words 10 down to 3. Each id must exist, since the FirstOrDefault result is used
	/// directly.
	/// </summary>
	void ToyImagesChange(GameObject toy_thread) {
		int count = 0;
		XElement inside = xdocument_handling.instance.ImageCollected.Root.Element ("Report").Element ("Spelling");
		int number = int.Parse (inside.Attribute ("id").Value);
		// Below 7 there are not eight entries to show, so the toys keep their prefab images.
		if (number >= 7) {
			for (int i = number; i > number - 8; i--) {
				XElement words = xdocument_handling.instance.ImageCollected.Root.Element ("Report").Elements ("Spelling").Where (entry => entry.Attribute ("id").Value == i.ToString ()).FirstOrDefault ();
				string wordname = words.Attribute ("spelling").Value;
				toy_thread.transform.GetChild (count).FindChild ("thread_toy/toy").GetComponent <Image> ().sprite = Resources.Load <Sprite> ("images/" + wordname.ToLower ());
				toy_thread.transform.GetChild (count).FindChild ("thread_toy/toy").GetComponent <Image> ().SetNativeSize ();
				// Rope heights are set for certain words only: 230 for key, mop, tap, jet, web and
				// leg, 185 for net and 215 for pin. All other words keep the prefab rope size.
				if (wordname.ToLower() == "key" || wordname.ToLower() == "mop" || wordname.ToLower() == "tap" || wordname.ToLower() == "jet" || wordname.ToLower() == "web" ||
					wordname.ToLower() == "leg") {
					toy_thread.transform.GetChild (count).FindChild ("thread_toy/rop").GetComponent <RectTransform> ().sizeDelta = new Vector2 (5, 230);
				} else if (wordname.ToLower () == "net") {
					toy_thread.transform.GetChild (count).FindChild ("thread_toy/rop").GetComponent <RectTransform> ().sizeDelta = new Vector2 (5, 185);
				} else if (wordname.ToLower () == "pin") {
					toy_thread.transform.GetChild (count).FindChild ("thread_toy/rop").GetComponent <RectTransform> ().sizeDelta = new Vector2 (5, 215);
				}
				count++;
			}
		}
	}

	/// <summary>
	/// Turns on the leaves container and fires the trigger for all six leaf panels. Both the start
	/// and end of the celebration call this to cover their scene changes.
	/// </summary>
	void LeavesAnimationStart() {
		Transform leave = transform.parent.FindChild ("Leaves-1");
		leave.GetChild (0).gameObject.SetActive (true);
		leave.transform.FindChild ("LeavesMain/LeftPanelUp").GetComponent<Animator> ().SetTrigger("LeftLeavesUp");
		leave.transform.FindChild ("LeavesMain/LeftPanelDown").GetComponent<Animator> ().SetTrigger("LeftLeavesDown");
		leave.transform.FindChild ("LeavesMain/LeftPanelCenter").GetComponent<Animator> ().SetTrigger ("LeftLeavesCenter");
		leave.transform.FindChild ("LeavesMain/RightPanelUp").GetComponent<Animator> ().SetTrigger ("RightLeavesUp");
		leave.transform.FindChild ("LeavesMain/RightPanelDown").GetComponent<Animator> ().SetTrigger ("RightLeavesDown");
		leave.transform.FindChild ("LeavesMain/RightPanelCenter").GetComponent<Animator> ().SetTrigger ("RightLeavesCenter");
	}

	/// <summary>
	/// After 0.6 s the wind leaf effect is returned to the pool, and confetti is spawned near the
	/// top at (-2, 311).
	/// </summary>
	IEnumerator ParticleOff(){
		yield return new WaitForSeconds (0.6f);
		ParticleSpawner.ParticlePool.Despawn (transform.parent.FindChild ("ParticleSpawner/wind_leaf_1"));
		Transform ConfettiParticle = ParticleSpawner.ParticlePool.Spawn ("confetti");
		ConfettiParticle.localPosition = new Vector3 (-2, 311, -1);
		ConfettiParticle.localScale = new Vector3 (1, 1, 1);
	}

}
