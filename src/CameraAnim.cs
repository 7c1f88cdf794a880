/*
 * Drives the main menu's opening. Start shows the logo, starts the lion greeting and enables
 * Main_menu at once. startAnimation plays a longer intro instead: it zooms the camera, slides the
 * boat in with iTween, and then enables the same pieces on a timer. stopAnimation jumps to the end
 * state of that intro by undoing the camera and boat setup and triggering the logo's skip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LannoLin.Controllers;
public class CameraAnim : MonoBehaviour

{

    public Canvas myCanvas;
    Transform boat;
    public AudioClip ship_Sound;


    bool IsStopAnim;
    void Start()
    {
        Application.targetFrameRate = 60;
        Constants.SetMarketPlace ();
        // FindChild takes a slash-separated path under the canvas, and boat is read again by
        // startAnimation and stopAnimation.
        boat = myCanvas.transform.FindChild("MainScreen/Boat");
        myCanvas.transform.FindChild("MainScreen/MainLogo/logo animation").gameObject.SetActive(true);
        // The coroutine is started by name on the lion's component, so it runs on that object and
        // relies on its instance having been set in Awake.
        MainMenuLionAnimation.instance.StartCoroutine("LionImGladUHere");
        IsStopAnim = true;
        myCanvas.transform.FindChild("BackGround").GetComponent<Main_menu>().enabled = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator startAnimation()
    {
        transform.localPosition = new Vector2(5.9f, -0.35f);
        // The boat starts 700 units to the right, and the tween below brings x to 0, the same
        // value stopAnimation sets when skipping.
        boat.localPosition = new Vector2(700, boat.localPosition.y);
        myCanvas.renderMode = RenderMode.WorldSpace;
        transform.GetComponent<Camera>().orthographicSize =1.2f;
        GetComponent<Animator>().enabled = true;
        // onstart calls BoatSound on this camera's object, and the three-second wait below lines
        // the logo up with the end of the three-second linear tween.
        iTween.MoveTo(boat.gameObject, iTween.Hash("onstart", "BoatSound", "onstarttarget", gameObject, "delay", 0f, "time", 3f, "x", 0f, "easetype", iTween.EaseType.linear, "oncomplete", "onBoatCompleted"));
        yield return new WaitForSeconds(3f);
        myCanvas.transform.FindChild("MainScreen/MainLogo/logo animation").gameObject.SetActive(true);
        Gameplay_lionSound.instance.MainmenuLogoSound();

        myCanvas.transform.FindChild("MainScreen").GetComponent<MainScreenParticleSpawner>().enabled = true;

        yield return new WaitForSeconds(3);
        // The animator is removed so it stops overriding the camera position and size that
        // stopAnimation resets.
        Destroy(GetComponent<Animator>());
        MainMenuLionAnimation.instance.StartCoroutine("LionImGladUHere");
        IsStopAnim = true;
        yield return new WaitForSeconds(1);
        myCanvas.transform.FindChild("BackGround").GetComponent<Main_menu>().enabled = true;

    }
    IEnumerator test()
    {
        myCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        yield return new WaitForSeconds(2);
        myCanvas.renderMode = RenderMode.WorldSpace;
        yield return new WaitForSeconds(2);
        // Because it restarts itself, the canvas flips between the two render modes every two
        // seconds with no end.
        StartCoroutine("test");
    }
    void BoatSound()
    {
        if (AudioManager.isMusicEnabled)
        {
            // A new AudioSource is added on each call rather than reusing one.
            gameObject.AddComponent<AudioSource>().PlayOneShot(ship_Sound);
        }
    }
    void stopAnimation()
    {
        // Returns the camera to the origin at z = -10 and size 5, undoing the close-up set by
        // startAnimation.
        transform.localPosition = new Vector3(0,0,-10);
        boat.localPosition = new Vector2(0, boat.localPosition.y);
        transform.GetComponent<Camera>().orthographicSize = 5;
        Destroy(GetComponent<Animator>());
        // Removing the iTween component halts the boat tween partway, which is why the boat is
        // placed at x = 0 above.
        Destroy(boat.GetComponent<iTween>());
        myCanvas.transform.FindChild("MainScreen/MainLogo/logo animation").gameObject.SetActive(true);
        // The logo sound is stopped only when its singleton exists.
        if (Gameplay_lionSound.instance != null)
        {
            Gameplay_lionSound.instance.MainmenuLogoSoundStop();
        }
        myCanvas.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().SetTrigger("skip");
        myCanvas.transform.FindChild("MainScreen").GetComponent<MainScreenParticleSpawner>().enabled = true;

        myCanvas.transform.FindChild("BackGround").GetComponent<Main_menu>().enabled = true;

    }
    void onBoatCompleted()
    {

    }
}
