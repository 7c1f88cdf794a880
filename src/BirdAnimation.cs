/*
 * Drives a Spine bird through entry, idle, exit and close sequences on the gameplay screen. The
 * entry coroutines show the mesh, move the bird under the gameplay boxes' container and tween it
 * in from an offset of the position recorded in Start. They then start the Entry animation, and
 * from there the Complete callback chains each finished animation to the next. The exit coroutine
 * plays the fly-out poses, tweens the bird off screen and moves it under LionSpine; the callback
 * hides the bird once the second fly pose ends. Start must run before any coroutine, since it
 * fetches the skeleton and records the base position.
 */
using UnityEngine;
using System;
using System.Collections;
using Spine.Unity;
using Spine;
using LannoLin;
using LannoLin.Controllers;

/// <summary>
/// The Spine bird animation with entry, idle, fly and exit animations.
/// </summary>
public class BirdAnimation : MonoBehaviour {

	/// <summary>
	/// Static handle set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static BirdAnimation instance;
	public SkeletonAnimation skeletonAnimation;
	public AudioClip bird_in_sound;
	public AudioClip bird_out_sound;
	public AudioClip bird_win_sound;
	/// <summary>
	/// Counts completed Idle animations since the last entry; the look-around animation is inserted
	/// each time this count reaches a multiple of 3.
	/// </summary>
	int EB_Count;
	/// <summary>
	/// Local position captured in Start and used as the reference for the entry and exit tween
	/// offsets.
	/// </summary>
	Vector3 pos;

    // to avoid conflict when playing quickly to next screen
    // to avoid bird free state
    public bool isSkipBirdAnim = false;

	void Awake () 
	{
		if (instance == null) 
		{
			instance = this;
		}
		else
		{
			return;
		}
	}

	IEnumerator Start () 
	{
		skeletonAnimation = transform.GetComponent<SkeletonAnimation>();
		// This pairs with the unsubscribe in OnDestroy; without it, no animation after Entry would
		// be chained.
		skeletonAnimation.state.Complete += BirdAnimationCompleteCallbacks;
		pos = transform.localPosition;
		yield return new WaitForSeconds (10f);
	}

	
	public IEnumerator BirdEntryAnim()
	{
        // Cleared first, so only a set made during the following one-second wait cancels this
        // entry; BirdEntryAnimFillBlank has no such check.
        isSkipBirdAnim = false;
		yield return new WaitForSeconds(1f);

        if (!isSkipBirdAnim) {
			
			if (AudioManager.isSoundEnabled) {
				GetComponent<AudioSource> ().clip = bird_in_sound;
				GetComponent<AudioSource> ().Play ();
				// Both the bird's own AudioSource and its first child's source play; both are
				// stopped again when Entry or the second fly pose completes.
				transform.GetChild (0).GetComponent<AudioSource> ().Play ();
			}

			// Resetting the count makes the first look-around follow the third Idle_EB of this
			// visit.
			EB_Count = 0;
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			this.transform.SetParent (Gameplay.instance.box [0].transform.parent.parent);
			transform.localScale = new Vector3 (50f, 50f, 50f);
			transform.localPosition = new Vector2 (Gameplay.instance.box [2].transform.position.x + 207.6f, Gameplay.instance.box [2].transform.position.y - 179.6f);
			// MoveFrom starts the bird at pos shifted 200 right and 430 up and eases it over 1.65
			// s to the position set just above, so that target must be assigned first.
			iTween.MoveFrom (gameObject, iTween.Hash ("delay", 0, "islocal", true, "x", pos.x + 200f, "y", pos.y + 430f, "time", 1.65f, "easeType", iTween.EaseType.easeOutSine));
			// Clearing tracks drops any leftover exit or idle animation, so the Entry completion
			// is what starts the idle cycle.
			skeletonAnimation.state.ClearTracks ();
			skeletonAnimation.state.SetAnimation (0, "Entry", false);
			yield return new WaitForSeconds (1.2f);
			// Feathers switch on 1.2 s after Entry starts, before the 1.65 s move-in tween has
			// finished.
			transform.FindChild ("wings/bird_feathers").gameObject.SetActive (true);
		}
	}


	public IEnumerator BirdEntryAnimFillBlank()
	{
        isSkipBirdAnim = false;
		yield return new WaitForSeconds(1f);
		if (AudioManager.isSoundEnabled) 
		{
			GetComponent<AudioSource> ().clip = bird_in_sound;
			GetComponent<AudioSource> ().Play ();
			transform.GetChild(0).GetComponent<AudioSource> ().Play ();
		}
		EB_Count = 0;
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
		
		float scaleFactor=Singleton<ResolutionDetector>.Instance.AspectRatio/1.6f;
		this.transform.SetParent (Gameplay.instance.box [0].transform.parent.parent);
		transform.localScale = new Vector3 (50f, 50f, 50f);
		transform.localPosition = new Vector2 (Gameplay.instance.box [2].transform.position.x + 207.6f, Gameplay.instance.box[2].transform.position.y  - 179.6f);
		iTween.MoveFrom(gameObject,iTween.Hash("delay",0, "islocal",true, "x", pos.x + 200f, "y", pos.y + 430f,"time",1.65f, "easeType", iTween.EaseType.easeOutSine));
		skeletonAnimation.state.ClearTracks ();
		skeletonAnimation.state.SetAnimation (0, "Entry",false);
		yield return new WaitForSeconds(1.2f);
		transform.FindChild ("wings/bird_feathers").gameObject.SetActive (true);

	}

		public IEnumerator BirdExitAnim()
	{

		yield return new WaitForSeconds (0f);
		// The exit sound plays only while the bird is visible, so an exit after a close or a
		// skipped entry stays silent.
		if (AudioManager.isSoundEnabled && gameObject.GetComponent<MeshRenderer> ().enabled) 
		{
			GetComponent<AudioSource> ().clip = bird_out_sound;
			GetComponent<AudioSource> ().Play ();
			transform.GetChild (0).GetComponent<AudioSource> ().Play ();
		}
		skeletonAnimation.state.ClearTracks ();
		skeletonAnimation.state.SetAnimation (0, "Fly_Pose_For_Out_1", false);

		// Both tweens wait 0.667 s and then, over 2 s, move the bird 1500 left and 300 down of pos
		// while scaling it to 110; the 2.7 s wait covers those 2.667 s before the reparenting.
		iTween.MoveTo (gameObject, iTween.Hash ("delay", .667f, "islocal", true, "x", pos.x - 1500f, "y", pos.y - 300f, "time", 2.0f, "easeType", iTween.EaseType.easeInSine));
		iTween.ScaleTo (gameObject, iTween.Hash ("delay", .667f, "islocal", true, "x", 110, "y", 110, "time", 2.0f, "easetype", iTween.EaseType.easeInSine));
		yield return new WaitForSeconds( 2.7f);

		transform.SetParent (Gameplay.instance.transform.FindChild("LionSpine").transform);
	}




	public IEnumerator BirdExitAnimOnClose()
	{
		yield return new WaitForSeconds (.5f);
		// Hides the bird directly without the fly-out poses, so no Complete callback is needed to
		// make it invisible.
		transform.GetComponent<MeshRenderer> ().enabled = false;
		transform.FindChild ("wings/bird_feathers").gameObject.SetActive (false);
		transform.SetParent (Gameplay.instance.transform.FindChild("LionSpine").transform);
	}


	void OnDisable()
	{
	}

	void OnDestroy()
	{
		// Detaches the handler added in Start so the skeleton's state keeps no reference to this
		// destroyed component.
		skeletonAnimation.state.Complete -= BirdAnimationCompleteCallbacks;
	}

	/// <summary>
	/// Picks the next animation by matching the state's string form against animation names. Trace:
	/// Entry, Idle, Idle_EB (count 1), Idle, Idle_EB (2), Idle, Idle_EB (3),
	/// Looking_Up_Down_Moment, Idle, and so on.
	/// </summary>
	void BirdAnimationCompleteCallbacks(Spine.AnimationState state,  int trackIndex, int loopCount)
	{
		if (state.ToString().Equals("Entry")) 
		{

			skeletonAnimation.state.ClearTracks ();
			skeletonAnimation.state.SetAnimation (0, "Idle", false);
			GetComponent<AudioSource> ().Stop ();
			transform.GetChild (0).GetComponent<AudioSource> ().Stop ();
		}
		else if (state.ToString().Equals("Idle")) 
		{
				skeletonAnimation.state.ClearTracks ();
				EB_Count++;
				skeletonAnimation.state.SetAnimation (0, "Idle_EB", false);
		}
		else if (state.ToString().Equals("Idle_EB")) 
		{
			skeletonAnimation.state.ClearTracks ();
			// A count of 3 or 6 plays the look-around; counts such as 1, 2 or 4 go back to Idle.
			if (EB_Count % 3 == 0)
				skeletonAnimation.state.SetAnimation (0, "Looking_Up_Down_Moment", false);
			else
				skeletonAnimation.state.SetAnimation (0, "Idle", false);
		}

		else if (state.ToString().Equals("Fly_Pose_For_Out_1")) 
		{
			skeletonAnimation.state.ClearTracks ();
			skeletonAnimation.state.SetAnimation (0, "Fly_Pose_For_Out_2", false);
		}
		else if (state.ToString().Equals("Fly_Pose_For_Out_2")) 
		{
			// The exit sequence ends here: sounds stop and the bird becomes invisible, with no
			// further animation set.
			GetComponent<AudioSource> ().Stop ();
			transform.GetChild (0).GetComponent<AudioSource> ().Stop ();
			transform.FindChild ("wings/bird_feathers").gameObject.SetActive (false);
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
		}
		else if (state.ToString().Equals("Looking_Up_Down_Moment")) 
		{
			skeletonAnimation.state.ClearTracks ();
			skeletonAnimation.state.SetAnimation (0, "Idle", false);
		}
			

	}

}
