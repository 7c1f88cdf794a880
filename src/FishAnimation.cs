using UnityEngine;
using Spine.Unity;

/// <summary>
/// The small fish (Background/WaterParent/FishSpine/Fish_Stat_Jump) jumps every few seconds.
/// The timer runs in Update, so disabling the component (during the parade) stops the jumps.
/// </summary>
public class FishAnimation : MonoBehaviour
{
	const float JumpInterval = 8f;
	SkeletonAnimation skeletonAnimation;
	float nextJump;

	void OnEnable()
	{
		nextJump = Time.time + JumpInterval;
	}

	void Start()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	void Update()
	{
		if (Time.time >= nextJump)
		{
			nextJump = Time.time + JumpInterval;
			skeletonAnimation.state.ClearTracks();
			skeletonAnimation.state.SetAnimation(0, "Fish_Jump", false);
			Gameplay_lionSound.instance.SmallFishSound();
		}
	}
}
