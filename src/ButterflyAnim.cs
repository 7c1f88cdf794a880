using System.Collections;
using UnityEngine;

/// <summary>
/// On the root of the butterfly_parent prefab, which Gameplay instantiates for every word. When
/// the word is done, setVal lets the butterflies fly up off the screen and removes them.
/// </summary>
public class ButterflyAnim : MonoBehaviour
{
	IEnumerator setVal()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + Screen.height, "time", 1.5f, "easetype", iTween.EaseType.easeInSine));
		yield return new WaitForSeconds(1.5f);
		Destroy(gameObject);
	}
}
