/*
 * Part of Gameplay that handles timed scene effects and the return from an app pause. Each
 * coroutine waits 0.6 seconds before acting. Two of them switch the jump fish animation and the
 * fish and dolphin renderers off or on as a group. The third spawns a leaf particle and sends the
 * confetti back to the pool. On resume, OnApplicationPause restarts the letter or sticker tween,
 * chosen by the sign of object_check.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class Gameplay : MonoBehaviour
{
	private IEnumerator FishAnimationOff()
	{
		yield return new WaitForSeconds(0.6f);

		transform.FindChild("Background/WaterParent/FishSpine/Fish_Stat_Jump").GetComponent<FishAnimation>().enabled = false;
		transform.FindChild("Background/WaterParent/FishSpine/Fish_Stat_Jump").GetComponent<MeshRenderer>().enabled = false;
		transform.FindChild("Background/WaterParent/FishSpine/Dolphin_Stat_Jump").GetComponent<MeshRenderer>().enabled = false;
	}

	private IEnumerator ParticleOn()
	{
		yield return new WaitForSeconds(0.6f);

		Transform WindLeaf = ParticleSpawner.ParticlePool.Spawn("wind_leaf_1");
		WindLeaf.localScale = new Vector3(1f, 1f, 1f);
		WindLeaf.localPosition = new Vector3(-483f, 246f, -50f);
		ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/confetti"));
	}

	private IEnumerator FishAnimationOn()
	{
		yield return new WaitForSeconds(0.6f);

		transform.FindChild("Background/WaterParent/FishSpine/Fish_Stat_Jump").GetComponent<FishAnimation>().enabled = true;
		transform.FindChild("Background/WaterParent/FishSpine/Fish_Stat_Jump").GetComponent<MeshRenderer>().enabled = true;
		transform.FindChild("Background/WaterParent/FishSpine/Dolphin_Stat_Jump").GetComponent<MeshRenderer>().enabled = true;
	}

	/// <summary>
	/// Only the resume case (pauseStatus false) does any work. A non-negative object_check restarts
	/// the letter tween, if that slot still holds a letter, and a negative one restarts the sticker
	/// move.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
		}
		else
		{
			if (object_check >= 0)
			{
				if (temporary_letter[object_check] != null)
				{
					letteritween();
				}
			}
			else
			{
				if (StickerClone != null && StickerClone.name == "Sticker_1(Clone)")
				{
					// With object_check at -1, GetChild(0) picks the first sticker slot. The clone
					// moves there at local y 81.5 over 0.3 s, and then DestroyTempLetter on this
					// object receives the clone.
					iTween.MoveTo(StickerClone, iTween.Hash("x", StickerCollection.transform.FindChild("StickerList").GetChild(object_check + 1).localPosition.x, "y", 81.5f, "time", 0.3f, "islocal", true, "oncomplete", "DestroyTempLetter", "oncompletetarget", gameObject, "oncompleteparams", StickerClone));
				}
			}
		}
	}

	public void BoardParticleOff(Transform BoardParticle)
	{
		// Moves the particle back under the canvas's ParticleSpawner object before returning it to
		// the pool.
		BoardParticle.SetParent(canvas.transform.FindChild("ParticleSpawner"));
		ParticleSpawner.ParticlePool.Despawn(BoardParticle);
	}
}
