/*
 * Plays lotus sound effects through one AudioSource, each only while
 * LannoLin.Controllers.AudioManager.isSoundEnabled is true, and can destroy the lotus's parent
 * object.
 */
using UnityEngine;

public class Lotus_sounds : MonoBehaviour {
	
	public  AudioClip lotus_coming1;
	public AudioClip lotus_coming2;
	public AudioClip lotus_coming3;
	
	public AudioClip lotus_blast;
	public AudioClip lotus_open;

    public AudioClip AudienceSound;
	
	public AudioSource audioSource;

    public void PlayLotusComingSound()
    {
        if (LannoLin.Controllers.AudioManager.isSoundEnabled)
        {
            // The arrival clip is chosen by the parent's name; any other parent name plays
            // nothing.
            switch (transform.parent.name)
            {
                case "lotusparent1":
                    audioSource.PlayOneShot(lotus_coming1);
                    break;
                case "lotusparent2":
                    audioSource.PlayOneShot(lotus_coming2);
                    break;
                case "lotusparent3":
                    audioSource.PlayOneShot(lotus_coming3);
                    break;
            }
        }
    }
    public void PlayAudienceSound()
    {
        if (LannoLin.Controllers.AudioManager.isSoundEnabled)
        {
            // PlayOneShot lets this clip overlap anything already playing on the same source.
            audioSource.PlayOneShot(AudienceSound);
        }
    }
    public void PlayLotusBlastSound()
    {
        if (LannoLin.Controllers.AudioManager.isSoundEnabled)
        {
            audioSource.PlayOneShot(lotus_blast);
        }
    }
    public void PlayLotusOpenSound()
    {
        if (LannoLin.Controllers.AudioManager.isSoundEnabled)
        {
            audioSource.PlayOneShot(lotus_open);
        }
    }
    public void destroyThis()
    {
        // Destroys the parent, which takes this object and every sibling with it.
        Destroy(transform.parent.gameObject);
    }

}
