using System.Collections;
using UnityEngine;

/// <summary>
/// The big jumping dolphin (Background/WaterParent/FishSpine/DolphinJump). Its callers activate
/// the object and start the "Dolphin_Jump" animation, then run startDolphinParticle on their own
/// object, so the coroutine stops with the caller.
/// </summary>
public class DolphinBigAnimation : MonoBehaviour
{
	public static DolphinBigAnimation instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// A splash where the dolphin leaves the water, cleared once the jump (about 2 s) is over.
	/// </summary>
	public IEnumerator startDolphinParticle(float delay)
	{
		yield return new WaitForSeconds(delay);
		Transform splash = ParticleSpawner.ParticlePool.Spawn("frog_wave");
		splash.position = transform.position;
		splash.localScale = new Vector3(1f, 1f, 1f);
		Gameplay_lionSound.instance.DolphinSpalshJump();
		yield return new WaitForSeconds(2.0f);
		ParticleSpawner.ParticlePool.Despawn(splash);
	}
}
