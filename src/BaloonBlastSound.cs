/*
 * Each time the object is enabled, plays the clip after the particle death sub-emitter's start
 * delay, then restarts itself to repeat.
 */
using UnityEngine;
using System.Collections;

public class BaloonBlastSound : MonoBehaviour 
{
	public AudioClip clip;

	void OnEnable()
	{
		StartCoroutine ("BaloonSound");
	}

	IEnumerator BaloonSound () 
	{
		yield return new WaitForSeconds (transform.GetComponent<ParticleSystem> ().subEmitters.death1.startDelay);
		transform.GetComponent<AudioSource> ().PlayOneShot (clip);
		StartCoroutine ("BaloonSound");

	}

	}
