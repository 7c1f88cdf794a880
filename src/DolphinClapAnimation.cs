using System.Collections;
using UnityEngine;

/// <summary>
/// The front dolphin (Background/WaterParent/FishSpine/Dolphin_Clap_Jump) that claps after a
/// Learning word and dances in the celebrations. Its callers activate the object, start its
/// Spine animation and run these coroutines on their own object.
/// </summary>
public class DolphinClapAnimation : MonoBehaviour
{
	public static DolphinClapAnimation instance;
	// The glitter shown while the dolphin dances, until endDolphinClapParticleForGoodJob.
	Transform danceParticle;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// With "Dolphin_Front_Jump_Clapping": a splash and the clap.
	/// </summary>
	public IEnumerator startDolphinClapParticle(float delay)
	{
		yield return new WaitForSeconds(delay);
		Transform splash = ParticleSpawner.ParticlePool.Spawn("frog_wave");
		splash.position = transform.position;
		splash.localScale = new Vector3(1f, 1f, 1f);
		Gameplay_lionSound.instance.DolphinClap();
		yield return new WaitForSeconds(2.0f);
		ParticleSpawner.ParticlePool.Despawn(splash);
	}

	/// <summary>
	/// With "Dolphin_Front_Dance_1": glitter around the dolphin, its happy voice, then a clap.
	/// </summary>
	public IEnumerator startDolphinClapParticleForGoodJob(float delay)
	{
		yield return new WaitForSeconds(delay);
		ClearDanceParticle();
		danceParticle = ParticleSpawner.ParticlePool.Spawn("frog_glitters");
		danceParticle.position = transform.position;
		danceParticle.localScale = new Vector3(1f, 1f, 1f);
		Gameplay_lionSound.instance.DolphinHappyVoice();
		yield return new WaitForSeconds(1.0f);
		Gameplay_lionSound.instance.DolphinClap();
	}

	/// <summary>
	/// Called on every Next press, so it does nothing when no dance is running.
	/// </summary>
	public IEnumerator endDolphinClapParticleForGoodJob(float delay)
	{
		yield return new WaitForSeconds(delay);
		ClearDanceParticle();
	}

	/// <summary>
	/// Closing gameplay deactivates this object; the glitter goes with it.
	/// </summary>
	void OnDisable()
	{
		ClearDanceParticle();
	}

	void ClearDanceParticle()
	{
		if (danceParticle != null)
		{
			ParticleSpawner.ParticlePool.Despawn(danceParticle);
			danceParticle = null;
		}
	}
}
