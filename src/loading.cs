/*
 * Start runs as a coroutine that asynchronously loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return SceneManager.LoadSceneAsync(1);
	}
}
