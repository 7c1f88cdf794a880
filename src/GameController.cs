/*
 * Keeps one controller that starts the background music and holds a static flag gating player
 * input. DisableInputForDelay clears _canInput, and a coroutine sets it again once the delay has
 * passed in real time. Each new call cancels the pending coroutine first, so the latest delay
 * wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    public static bool _canInput = true;
    public static GameController instance = null;
    public bool CallLotusAnim;

    public GameObject SoundBG;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A later copy destroys itself, and instance keeps pointing at the first one.
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        Invoke("PlayBGSound", 0.05f);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void PlayBGSound()
    {
        // Music plays when "isMusic" is 0 or missing, and any other stored value stops it.
        if (PlayerPrefs.GetInt("isMusic", 0) == 0)
        {
            SoundBG.GetComponent<AudioSource>().Play();
        }
        else
        {
            SoundBG.GetComponent<AudioSource>().Stop();
        }
    }
    public void DisableInputForDelay(float delay)
    {
        // Stopping by name only reaches coroutines started by name, which is how the next line
        // starts it.
        StopCoroutine("EnableInputAfterDelay");
        _canInput = false;
        StartCoroutine("EnableInputAfterDelay", delay);
    }
    IEnumerator EnableInputAfterDelay(float delay)
    {
        // realtimeSinceStartup ignores Time.timeScale, so the wait also ends while the game is
        // paused. For example, a delay of 0.5 started at 10.0 frees input on the first frame at or
        // after 10.5.
        float pauseTime = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseTime)
        {
            yield return 0;
        }
        _canInput = true;
    }
    // A pending re-enable ends with this object, so input is given back here.
    void OnDestroy()
    {
        _canInput = true;
    }
}
