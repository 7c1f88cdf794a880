using UnityEngine;
using System.Collections;
using Spine.Unity;

/// <summary>
/// On the root of the FrogSpine prefab, which Gameplay.CallFrogAnim places at (-225, -320) under
/// Gameplay on every other spelled word, after the three lily pads have come up. The frog hops
/// onto the pads one by one, and each landing makes Gameplay show that letter; then it jumps
/// into the water, Gameplay splashes there and finishes the level, and the frog is removed.
/// </summary>
public class FrogAnimation : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;

	// Landing x on each pad, the same local x at which Gameplay shows that pad's letter.
	float[] PadPosition = new float[] { -50f, 50f, 200f };
	// Where the frog dives into the water after the last pad.
	const float WaterPosition = 350f;
	const float JumpTime = 0.6f;

	IEnumerator Start()
	{
		skeletonAnimation = transform.GetComponent<SkeletonAnimation>();
		skeletonAnimation.state.Complete += FrogAnimationCompleteCallbacks;
		skeletonAnimation.state.ClearTracks();
		skeletonAnimation.state.SetAnimation(0, "Idle", true);
		yield return new WaitForSeconds(0.5f);

		for (int pad = 0; pad < PadPosition.Length; pad++)
		{
			Jump(PadPosition[pad]);
			yield return new WaitForSeconds(JumpTime);
			Gameplay.instance.StartCoroutine(Gameplay.instance.CreateWordOnFrogAnim(pad));
			// The last letter also plays the whole word (1 s later) and the letter-box dance (2 s),
			// so the frog waits for that before leaving.
			if (pad < PadPosition.Length - 1)
			{
				yield return new WaitForSeconds(1.0f);
			}
			else
			{
				yield return new WaitForSeconds(3.0f);
			}
		}

		Jump(WaterPosition);
		yield return new WaitForSeconds(JumpTime);
		Gameplay.instance.StartCoroutine(Gameplay.instance.FrogAnimCompletes(transform.localPosition.x));
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		skeletonAnimation.state.Complete -= FrogAnimationCompleteCallbacks;
	}

	/// <summary>
	/// Hops along the pads' row; the jump arc is in the Spine animation.
	/// </summary>
	void Jump(float x)
	{
		skeletonAnimation.state.ClearTracks();
		skeletonAnimation.state.SetAnimation(0, "Jump", false);
		iTween.MoveTo(gameObject, iTween.Hash("x", x, "time", JumpTime, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// After a hop the frog sits idle until the next one.
	/// </summary>
	void FrogAnimationCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (state.ToString().Equals("Jump"))
		{
			skeletonAnimation.state.ClearTracks();
			skeletonAnimation.state.SetAnimation(0, "Idle", true);
		}
	}
}
