using System.Collections;
using UnityEngine;

/// <summary>
/// Lives on the MainScreen object. While enabled and active it keeps the main screen's ambient
/// particles spawned, and it shows the alert badge until the grown-up has opened the kids-game
/// link (PlayerPrefs "AlertImg" is 1 from then on, as in SettingMenu).
/// </summary>
public class MainScreenParticleSpawner : MonoBehaviour
{
	public static MainScreenParticleSpawner instance;
	public GameObject AlertImg;
	Transform particle;

	/// <summary>
	/// Set in Awake, because SettingMenu reaches the instance while this component may be
	/// disabled.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void OnEnable()
	{
		if (PlayerPrefs.GetInt("AlertImg", 0) == 1)
		{
			AlertImg.SetActive(false);
		}
		StartCoroutine("SpawnParticle");
	}

	IEnumerator SpawnParticle()
	{
		// The pool is only set in ParticleSpawner.Start, so this waits as Gameplay's particles do.
		yield return new WaitForSeconds(0.1f);
		if (particle == null)
		{
			particle = ParticleSpawner.ParticlePool.Spawn("mainscreen_particles");
			particle.localScale = new Vector3(1f, 1f, 1f);
			particle.localPosition = new Vector3(0f, 0f, -50f);
		}
	}

	/// <summary>
	/// Runs when gameplay hides the main screen, so the particles do not show over it.
	/// </summary>
	void OnDisable()
	{
		if (particle != null)
		{
			ParticleSpawner.ParticlePool.Despawn(particle);
			particle = null;
		}
	}

	public void AlertDisable()
	{
		AlertImg.SetActive(false);
	}
}
