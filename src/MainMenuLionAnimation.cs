/*
 * Runs the menu lion's Spine animation loop. A greeting coroutine plays the hi animation with an
 * optional voice line. A Complete handler picks the next non-looping animation each time one ends,
 * alternating two idle poses and replaying the greeting after a count of completions. A static
 * instance lets other components start the greeting by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MainMenuLionAnimation : MonoBehaviour
{
	public static MainMenuLionAnimation instance;
	
	int count;
	Spine.Unity.SkeletonAnimation LionSkeletonAnimation;

	public AudioClip LionSay_hi;
	public AudioClip LionSay_ImGladUhere;
	void Awake()
	{
		// The first instance wins, and later copies leave the static field unchanged.
		if (instance == null) {
			instance = this;
		}
	
	}

	void Start(){
		LionSkeletonAnimation = transform.GetComponent<Spine.Unity.SkeletonAnimation>();
		// Subscribed here and removed in OnDestroy so the handler does not outlive this component.
		LionSkeletonAnimation.state.Complete += LionAnimationsCompleteCallbacks;
	
	}

	void OnDestroy()
	{
       
		LionSkeletonAnimation.state.Complete -= LionAnimationsCompleteCallbacks;
	
	}

	IEnumerator LionImGladUHere(){

		// The voice plays only when this sound setting is on and the settings menu is closed,
		// while the animation itself depends on Gameplay_lionSound's flag.
		bool sound = xdocument_handling.instance.GetSoundValue ();
		if (Gameplay_lionSound.instance.IsSoundTrue) {
			yield return new WaitForSeconds (1f);
			LionSkeletonAnimation.state.SetAnimation (0,"Saying_Hi_From_Left_To_Front", false);
			if (sound && Main_menu.MainmenuInstance.SettingMenuOpen == false) {
				transform.gameObject.GetComponent<AudioSource> ().PlayOneShot (LionSay_ImGladUhere);
			}
			// Resets the counter so the idle cycle starts fresh after the greeting.
			count = 0;
			yield return new WaitForSeconds (1.9f);
		}
	}
    
	void OnEnable()
	{
	}
	
	void LionAnimationsCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
	{
     
	bool sound = xdocument_handling.instance.GetSoundValue ();
		// Starting from 0, six completions raise count to 6 and the seventh replays the greeting.
		// For example, hi ends (1), five idle poses end (2–6), then the next end plays hi.
		if (count == 6)///Saying Hi  animation will come after 6 times playinga monobuy animation it will plya 
		{
            count = 0;
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Saying_Hi_From_Left_To_Front", false);
            if (sound && Main_menu.MainmenuInstance.SettingMenuOpen == false)
            {
                transform.gameObject.GetComponent<AudioSource>().PlayOneShot(LionSay_hi);
            }
        }

        else
        {
            count++;
            // Compares the state's string form with an animation name. Each branch clears the
            // track and sets the next clip without looping, so its end fires this handler again
            // and keeps the chain going.
            if (state.ToString().Equals("Standing_Left_Pose_Idle_EB"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Standing_Left_Pose_Idle", false);
            }
            else if (state.ToString().Equals("Standing_Left_Pose_Idle"))
            {
                
                LionSkeletonAnimation.state.ClearTracks();

                LionSkeletonAnimation.state.SetAnimation(0, "Standing_Left_Pose_Idle_EB", false);

            }
            else if (state.ToString().Equals("Saying_Hi_From_Left_To_Front"))
            {

                // After the greeting ends, the lion returns to the plain idle pose.
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Standing_Left_Pose_Idle", false);
            }

		}
	
	}


}
