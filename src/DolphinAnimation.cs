using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// The small dolphin (Background/WaterParent/FishSpine/Dolphin_Stat_Jump). It jumps once after
/// the lion's dolphin ride, and its instance also serves Gameplay's list shuffle, so the object
/// must be active when the scene loads.
/// </summary>
public class DolphinAnimation : MonoBehaviour
{
	public static DolphinAnimation instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates); callers read list[0] straight after.
	/// </summary>
	public void ShuffleGenericList<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	public void startDolphinJump()
	{
		SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeletonAnimation.state.ClearTracks();
		skeletonAnimation.state.SetAnimation(0, "Dolphin_Small_Jump", false);
		Gameplay_lionSound.instance.DolphinSpalshJump();
	}
}
