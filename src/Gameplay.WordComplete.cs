/*
 * Runs the celebration that follows a correctly spelled word. spell_complete_anim locks input,
 * clears the active mode panel and starts fun_time_anim. That coroutine flips
 * GameController.instance.CallLotusAnim on every run, so successive words alternate between a
 * lotus sequence (CallLotusAnim) and a frog sequence (CallFrogAnim, then CreateWordOnFrogAnim and
 * FrogAnimCompletes). Both branches end in CallLevelCompleteAnimation, which recolours the word,
 * reveals the close button and hands off to NextFun to slide in the Next button. The steps share
 * the box array, img_temp, LetterBox and three lotus objects found by their names "lotusparent1"
 * to "lotusparent3".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using LannoLin.Controllers;

public partial class Gameplay : MonoBehaviour
{
    /// <summary>
    /// Flies a copy of the box's letter from `position` (local to this object) to the box's world
    /// position at linear speed 4, with onCompleteText receiving the copy when it arrives. It then
    /// plays the letter's clip and triggers the box's "LetterCorrect" animation.
    /// </summary>
    void PlaySoundForLetter(Transform box, Vector3 position)
    {
        // Lower-cased so the letter can be used as a WordSounds key; the flying copy below keeps
        // the original case.
        string text = box.FindChild("GameObject/Text").GetComponent<Text>().text.ToLower();
        GameObject funtime = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/Prefabs/funtime_animation/txt_abc"));
        funtime.name = ("txt_abc1");
        funtime.transform.SetParent(transform);
        funtime.transform.localPosition = position;
        funtime.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        funtime.GetComponent<Text>().text = box.transform.FindChild("GameObject/Text").GetComponent<Text>().text;
        // iTween's oncompleteparams passes the spawned copy back to onCompleteText, so the handler
        // knows which instance finished.
        iTween.MoveTo(funtime, iTween.Hash("delay", 0.0f, "x", box.position.x, "y", box.position.y, "speed", 4, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onCompleteText", "oncompleteparams", funtime));
        // A letter with no entry in WordSounds still gets its flying copy and box effects, just no
        // sound.
        if (AudioManager.isSoundEnabled && WordSounds.ContainsKey(text))
        {
            currentAudio.PlayOneShot(WordSounds[text]);
        }
        box.transform.FindChild("word_voice_effect").gameObject.SetActive(true);
        box.transform.GetComponent<Animator>().SetTrigger("LetterCorrect");
    }

    /// <summary>
    /// Plays the single LetterSound clip, not a per-letter clip, and only when sound is enabled.
    /// </summary>
    void PlaySoundForWord()
    {
        if (AudioManager.isSoundEnabled)
        {
            currentAudio.PlayOneShot(LetterSound);
        }
    }
    /// <summary>
    /// Both branches of the celebration start here. Toggling the shared flag first means one word
    /// takes the lotus branch (colour set 1) and the next takes the frog branch (colour set 2). The
    /// flag is read again later in this coroutine, so it must not change while the coroutine runs.
    /// </summary>
    IEnumerator fun_time_anim()
    {
        GameController.instance.CallLotusAnim = !GameController.instance.CallLotusAnim;
        if (GameController.instance.CallLotusAnim)
        {
            SpellingFinalColor(1);
        }
        else
        {
            SpellingFinalColor(2);
        }

        Gameplay_lionSound.instance.LastBrickMusic();
        // Every box up to the word length must exist; box is indexed by img_temp_string.Length.
        for (int a = 0; a < img_temp_string.Length; a++)
        {
            box[a].transform.FindChild("font_back_effect").gameObject.SetActive(true);
        }
        PlaySoundForWord();
        img_temp.transform.GetComponent<Animator>().SetTrigger("FunAnim");
        LetterBox.transform.GetComponent<Animator>().enabled = true;
        LetterBox.transform.GetComponent<Animator>().SetTrigger("Fun_Anim");
        yield return new WaitForSeconds(1.0f);
        // The extra end-of-frame wait makes the fun-time sounds and lion dance start after the
        // frame's rendering, following the 1 s word animation.
        yield return new WaitForEndOfFrame();
        GamePlay_Sound.instance.StartCoroutine("StartFunTimeSounds");
        LionAnimationGameplay.instance.FunTimeLionDance();
        yield return new WaitForSeconds(0.5f);
        img_temp.transform.GetComponent<Animator>().ResetTrigger("FunAnim");
        // Turning off LetterBox's animator stops it from fighting the later layout and sprite
        // changes made by SpellingFinalColor.
        LetterBox.transform.GetComponent<Animator>().enabled = false;
        GameObject funtime = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/Prefabs/fun_time"));
        funtime.name = ("funtime");
        funtime.transform.SetParent(transform);
        funtime.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        funtime.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Copies exactly three letters into the F/U/N slots of the prefab, so this needs at least
        // three boxes whatever the word length.
        funtime.transform.FindChild("F/a 1/Text").GetComponent<Text>().text = box[0].transform.FindChild("GameObject/Text").GetComponent<Text>().text;
        funtime.transform.FindChild("U/a 2/Text").GetComponent<Text>().text = box[1].transform.FindChild("GameObject/Text").GetComponent<Text>().text;
        funtime.transform.FindChild("N/a 3/Text").GetComponent<Text>().text = box[2].transform.FindChild("GameObject/Text").GetComponent<Text>().text;
        yield return new WaitForSeconds(2.5f);
        // The three lotus pads sit at local x -100, 50 and 200 on y -180. CallLotusAnim flies
        // letters from these same coordinates. Their names are how later coroutines find them with
        // GameObject.Find, so the names must stay unique in the scene.
        GameObject Lotus1 = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/Prefabs/funtime_animation/lotus_parent"));
        Lotus1.name = ("lotusparent1");
        Lotus1.transform.SetParent(transform);
        Lotus1.transform.localPosition = new Vector3(-100.0f, -180.0f, -1.0f);
        Lotus1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Only the frog branch sets the pads to the "lotus_leaf" state; the lotus branch leaves
        // them ready for "Lotus_open".
        if (!GameController.instance.CallLotusAnim)
        {
            Lotus1.transform.GetChild(0).GetComponent<Animator>().SetTrigger("lotus_leaf");
        }
        yield return new WaitForSeconds(0.2f);
        GameObject Lotus2 = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/Prefabs/funtime_animation/lotus_parent"));
        Lotus2.name = ("lotusparent2");
        Lotus2.transform.SetParent(transform);
        Lotus2.transform.localPosition = new Vector3(50.0f, -180.0f, -1.0f);
        Lotus2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (!GameController.instance.CallLotusAnim)
        {
            Lotus2.transform.GetChild(0).GetComponent<Animator>().SetTrigger("lotus_leaf");
        }
        yield return new WaitForSeconds(0.2f);
        GameObject Lotus3 = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/Prefabs/funtime_animation/lotus_parent"));
        Lotus3.name = ("lotusparent3");
        Lotus3.transform.SetParent(transform);
        Lotus3.transform.localPosition = new Vector3(200.0f, -180.0f, -1.0f);
        Lotus3.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (!GameController.instance.CallLotusAnim)
        {
            Lotus3.transform.GetChild(0).GetComponent<Animator>().SetTrigger("lotus_leaf");
        }

        GameObject dolphin = instance.transform.FindChild("Background/WaterParent/FishSpine/Dolphin_Clap_Jump").gameObject;
        dolphin.SetActive(true);
        Spine.Unity.SkeletonAnimation dolphinSkeletonAnimation = dolphin.GetComponent<Spine.Unity.SkeletonAnimation>();
        // Clearing the tracks before SetAnimation makes the non-looping dance start from its first
        // frame even if the dolphin was mid-animation.
        dolphinSkeletonAnimation.state.ClearTracks();
        dolphinSkeletonAnimation.state.SetAnimation(0, "Dolphin_Front_Dance_1", false);

        StartCoroutine(DolphinClapAnimation.instance.startDolphinClapParticleForGoodJob(0.0f));

        yield return new WaitForSeconds(1.5f);
        // Same flag as at the top: true leads to the flower-opening sequence, false spawns the
        // frog.
        if (GameController.instance.CallLotusAnim)
        {
            // Started by name, so the coroutine can also be stopped by name with StopCoroutine.
            StartCoroutine("CallLotusAnim");
        }
        else
        {
            CallFrogAnim();
        }
    }
    /// <summary>
    /// Lotus branch. It opens each pad one second apart and flies the matching letter out of it. It
    /// then replays the word celebration, closes the pads 0.3 s apart and starts
    /// CallLevelCompleteAnimation. It relies on all three lotusparent objects existing, because the
    /// Find results are used without null checks.
    /// </summary>
    IEnumerator CallLotusAnim()
    {
        GameObject lotus1 = GameObject.Find("lotusparent1");
        GameObject lotus2 = GameObject.Find("lotusparent2");
        GameObject lotus3 = GameObject.Find("lotusparent3");

        lotus1.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Lotus_open");
        PlaySoundForLetter(box[0].transform, new Vector3(-100.0f, -180.0f, -1.0f));
        yield return new WaitForSeconds(1.0f);
        lotus2.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Lotus_open");

        PlaySoundForLetter(box[1].transform, new Vector3(50.0f, -180.0f, -1.0f));
        yield return new WaitForSeconds(1.0f);
        lotus3.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Lotus_open");
        PlaySoundForLetter(box[2].transform, new Vector3(200.0f, -180.0f, -1.0f));
        yield return new WaitForSeconds(1.0f);
        img_temp.transform.GetComponent<Animator>().SetTrigger("FunAnim");
        LetterBox.transform.GetComponent<Animator>().enabled = true;
        // Recolours with set 2 even though this branch began with set 1, so the word changes
        // colour once the letters land.
        SpellingFinalColor(2);
        Gameplay_lionSound.instance.LastBrickMusic();
        for (int a = 0; a < img_temp_string.Length; a++)
        {
            box[a].transform.FindChild("font_back_effect").gameObject.SetActive(true);
        }
        PlaySoundForWord();
        img_temp.transform.GetComponent<Animator>().SetTrigger("FunAnim");
        LetterBox.transform.GetComponent<Animator>().enabled = true;
        LetterBox.transform.GetComponent<Animator>().SetTrigger("Fun_Anim");
        yield return new WaitForSeconds(2);
        lotus1.transform.GetChild(0).GetComponent<Lotus_sounds>().PlayAudienceSound();
        yield return new WaitForSeconds(1.0f);
        LetterBox.transform.GetComponent<Animator>().enabled = false;
        img_temp.transform.GetComponent<Animator>().ResetTrigger("FunAnim");
        lotus1.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Lotus_close");
        yield return new WaitForSeconds(0.3f);
        lotus2.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Lotus_close");
        yield return new WaitForSeconds(0.3f);
        lotus3.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Lotus_close");
        // CallLevelCompleteAnimation waits 1 s on its own before despawning the pads. The leaf
        // waves below are spawned during that window, while the pads still exist.
        StartCoroutine("CallLevelCompleteAnimation");
        yield return new WaitForSeconds(1.0f);
        Transform frog_wave = ParticleSpawner.ParticlePool.Spawn("leaf_wave");
        frog_wave.name = "leaf_wave";
        frog_wave.SetParent(instance.transform);
        // Offsets are in world units here (position, not localPosition): each wave sits 0.5 below
        // its pad's centre.
        frog_wave.position = new Vector2(lotus1.transform.position.x, lotus1.transform.position.y - (0.5f));
        frog_wave.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0.2f);
        frog_wave = ParticleSpawner.ParticlePool.Spawn("leaf_wave");
        frog_wave.name = "leaf_wave";
        frog_wave.SetParent(instance.transform);
        frog_wave.position = new Vector2(lotus2.transform.position.x, lotus2.transform.position.y - (0.5f));
        frog_wave.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0.2f);
        frog_wave = ParticleSpawner.ParticlePool.Spawn("leaf_wave");
        frog_wave.name = "leaf_wave";
        frog_wave.SetParent(instance.transform);
        frog_wave.position = new Vector2(lotus3.transform.position.x, lotus3.transform.position.y - (0.5f));
        frog_wave.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Frog branch. It only places the FrogSpine prefab at local (-225, -320); the letter and
    /// splash steps are in CreateWordOnFrogAnim and FrogAnimCompletes.
    /// </summary>
    public void CallFrogAnim()
    {
        GameObject frogspine = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/Prefabs/funtime_animation/FrogSpine"));
        frogspine.name = "FrogSpine";
        frogspine.transform.SetParent(transform);
        frogspine.transform.localPosition = new Vector3(-225.0f, -320.0f, -1.0f);
        frogspine.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

    }
    /// <summary>
    /// Handles one pad per call. pad 0 and pad 1 fly the first and second letters with glitter at
    /// local x -50 and 50. Any other value, such as 2 or -1, is treated as the last pad: it flies
    /// the third letter at x 200 and then runs the whole-word celebration for 2 s.
    /// </summary>
    public IEnumerator CreateWordOnFrogAnim(int pad)
    {
        if (pad == 0)
        {
            PlaySoundForLetter(box[0].transform, new Vector3(-50.0f, -180.0f, -1.0f));
            // The pooled particle is re-parented and given a fixed scale on each spawn, because a
            // pooled instance may keep a parent or scale from its last use.
            Transform frog_wave = ParticleSpawner.ParticlePool.Spawn("frog_glitters");
            frog_wave.name = "frog_wave";
            frog_wave.SetParent(transform);
            frog_wave.localPosition = new Vector3(-50.0f, -180.0f, -1.0f);
            frog_wave.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (pad == 1)
        {
            PlaySoundForLetter(box[1].transform, new Vector3(50.0f, -180.0f, -1.0f));
            Transform frog_wave = ParticleSpawner.ParticlePool.Spawn("frog_glitters");
            frog_wave.name = "frog_wave";
            frog_wave.SetParent(transform);
            frog_wave.localPosition = new Vector3(50.0f, -180.0f, -1.0f);
            frog_wave.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            PlaySoundForLetter(box[2].transform, new Vector3(200.0f, -180.0f, -1.0f));
            Transform frog_wave = ParticleSpawner.ParticlePool.Spawn("frog_glitters");
            frog_wave.name = "frog_wave";
            frog_wave.SetParent(transform);
            frog_wave.localPosition = new Vector3(200.0f, -180.0f, -1.0f);
            frog_wave.localScale = new Vector3(1f, 1f, 1f);
            yield return new WaitForSeconds(1.0f);
            PlaySoundForWord();
            img_temp.transform.GetComponent<Animator>().SetTrigger("FunAnim");
            LetterBox.transform.GetComponent<Animator>().enabled = true;
            LetterBox.transform.GetComponent<Animator>().SetTrigger("Fun_Anim");
            yield return new WaitForSeconds(2);
            // Disables LetterBox's animator again so it does not hold the pose set by later layout
            // changes.
            LetterBox.transform.GetComponent<Animator>().enabled = false;
            img_temp.transform.GetComponent<Animator>().ResetTrigger("FunAnim");
        }
    }

    /// <summary>
    /// Lands the frog. After 0.35 s it plays the splash sound and puts a "frog_wave" splash at
    /// anchored x = frogposition, y -230. It then starts the level-complete sequence and adds leaf
    /// waves under the three pads. For example, frogposition 50 places the splash under the middle
    /// pad's x.
    /// </summary>
    public IEnumerator FrogAnimCompletes(float frogposition)
    {
        yield return new WaitForSeconds(0.35f);
        Gameplay_lionSound.instance.DolphinSpalshJump();
        Transform FrogSplash = ParticleSpawner.ParticlePool.Spawn("frog_wave");
        FrogSplash.SetParent(instance.transform);
        FrogSplash.GetComponent<RectTransform>().anchoredPosition = new Vector3(frogposition, -230.0f, -1.0f);
        FrogSplash.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        StartCoroutine("CallLevelCompleteAnimation");
        yield return new WaitForSeconds(1.0f);
        // The pads are looked up only after the 1 s wait. CallLevelCompleteAnimation despawns them
        // starting at its own 1 s mark, so this ordering is close, and the Find results are not
        // null-checked.
        GameObject lotus1 = GameObject.Find("lotusparent1");
        GameObject lotus2 = GameObject.Find("lotusparent2");
        GameObject lotus3 = GameObject.Find("lotusparent3");
        Transform frog_wave = ParticleSpawner.ParticlePool.Spawn("leaf_wave");
        frog_wave.name = "leaf_wave";
        frog_wave.SetParent(instance.transform);
        frog_wave.position = new Vector2(lotus1.transform.position.x, lotus1.transform.position.y - (0.5f));
        frog_wave.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0.2f);
        frog_wave = ParticleSpawner.ParticlePool.Spawn("leaf_wave");
        frog_wave.name = "leaf_wave";
        frog_wave.SetParent(instance.transform);
        frog_wave.position = new Vector2(lotus2.transform.position.x, lotus2.transform.position.y - (0.5f));
        frog_wave.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0.2f);
        frog_wave = ParticleSpawner.ParticlePool.Spawn("leaf_wave");
        frog_wave.name = "leaf_wave";
        frog_wave.SetParent(instance.transform);
        frog_wave.position = new Vector2(lotus3.transform.position.x, lotus3.transform.position.y - (0.5f));
        frog_wave.localScale = new Vector3(1f, 1f, 1f);
    }
    /// <summary>
    /// Shared finale for both branches. After 1 s it ends the dolphin particles and despawns
    /// whichever pads still exist, 0.2 s apart. It then plays the word-complete animations with
    /// colour set 3, shows the close button, sets destroy_letter and finally starts NextFun.
    /// </summary>
    IEnumerator CallLevelCompleteAnimation()
    {
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(DolphinClapAnimation.instance.endDolphinClapParticleForGoodJob(0.0f));
        // Each pad is checked for null, so this finale also runs when some pads were never
        // created.
        if (GameObject.Find("lotusparent1") != null)
        {
            GameObject.Find("lotusparent1").transform.GetChild(0).GetComponent<Animator>().SetTrigger("lotus_despawn");
            yield return new WaitForSeconds(0.2f);
        }
        if (GameObject.Find("lotusparent2") != null)
        {
            GameObject.Find("lotusparent2").transform.GetChild(0).GetComponent<Animator>().SetTrigger("lotus_despawn");
            yield return new WaitForSeconds(0.2f);
        }
        if (GameObject.Find("lotusparent3") != null)
        {
            GameObject.Find("lotusparent3").transform.GetChild(0).GetComponent<Animator>().SetTrigger("lotus_despawn");
        }
        yield return new WaitForSeconds(1.0f);
        img_temp.transform.GetComponent<Animator>().SetTrigger("LetterComplete");
        img_temp.transform.GetComponent<Animator>().SetTrigger("LetterCompleteIdol");
        LetterBox.transform.GetComponent<Animator>().enabled = true;
        // Clearing "LetterCompleteReturn_1" first stops a trigger left over from an earlier word
        // from firing right after "LetterComplete_1".
        LetterBox.transform.GetComponent<Animator>().ResetTrigger("LetterCompleteReturn_1");
        LetterBox.transform.GetComponent<Animator>().SetTrigger("LetterComplete_1");
        SpellingFinalColor(3);
        Gameplay_lionSound.instance.LastBrickMusic();
        for (int a = 0; a < img_temp_string.Length; a++)
        {
            box[a].transform.FindChild("font_back_effect").gameObject.SetActive(true);
        }
        PlaySoundForWord();
        if (img_temp != null)
        {
            img_temp.transform.FindChild("toy_back_rays").gameObject.SetActive(true);
        }
        LionAnimationGameplay.instance.ObjectiveCompleteAnimation();
        yield return new WaitForSeconds(1.0f);
        GamePlay_Sound.instance.EndFuntimeSounds();
        yield return new WaitForSeconds(0.5f);
        CloseButton.SetActive(true);

        // Set only after the close button is visible, about 2.5 s into the finale's second half.
        destroy_letter = true;
        yield return new WaitForSeconds(1f);
        GamePlay_Sound.instance.StartCoroutine("PlayTaskCompleteSound");

        Gameplay_lionSound.instance.letterCorrectAudience();
        StartCoroutine("NextFun");
    }

    /// <summary>
    /// Entry point once the word is spelled. COUNT is reset, and colliders on the picture, each
    /// letter box and each learning_abcd slot are turned off so taps cannot change the word during
    /// the animation.
    /// </summary>
    IEnumerator spell_complete_anim()
    {
        COUNT = 0;
        HelpOffOnNext = true;
        img_temp.transform.GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            box[i].GetComponent<BoxCollider>().enabled = false;
            learning_abcd[i].transform.GetComponent<BoxCollider>().enabled = false;
        }
        yield return new WaitForSeconds(0.3f);

        // Learning and Tracing both use child 1 as their letter panel. It fades to transparent
        // over 0.5 s and then slides down. FillTheBlank's panel just slides down at once.
        if (Learning.activeSelf || Tracing.activeSelf)
        {
            GameObject LetterPanel;

            if (Learning.activeSelf)
                LetterPanel = Learning.transform.GetChild(1).gameObject;
            else
                LetterPanel = Tracing.transform.GetChild(1).gameObject;

            // The iTween onupdate callback receives the tweened value as object, hence the cast.
            // Only alpha changes; RGB is forced to white.
            iTween.ValueTo(LetterPanel, iTween.Hash("from", 1.0f, "to", 0, "time", 0.5f, "easetype",
                "linear", "onupdate", (System.Action<object>)((newVal) =>
            {
                LetterPanel.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, (float)newVal);
            })));
            // LetterPanelPositionChange waits 0.51 s, just past the 0.5 s fade, so the panel moves
            // only after it is invisible.
            StartCoroutine("LetterPanelPositionChange", LetterPanel);
        }
        else if (FillTheBlank.activeSelf)
        {
            GameObject LetterPanel = FillTheBlank.transform.GetChild(1).gameObject;
            LetterPanel.transform.DOLocalMoveY(-750f, 0.5f);
        }

        // With count 2 or 3 the extra 1.8 s wait applies only when diff_time is at least 0.35;
        // with count 2 and diff_time 0.2 there is no extra wait. Any other count always waits 1 s.
        if (Gameplay_lionSound.count == 2 || Gameplay_lionSound.count == 3)
        {
            if (diff_time >= 0.35f)
            {
                yield return new WaitForSeconds(1.8f);
            }
        }
        else
        {
            yield return new WaitForSeconds(1.00f);
        }

        StartCoroutine("fun_time_anim");
        CloseButton.SetActive(false);
    }

    IEnumerator LetterPanelPositionChange(GameObject letterpanel)
    {
        yield return new WaitForSeconds(0.51f);
        letterpanel.transform.DOLocalMoveY(-750f, 0.5f);
    }
    /// <summary>
    /// Restyles every box for a colour set: ImageType 1, 2 or anything else, with 3 used by the
    /// finale. The sprite is loaded as "LettersImages/" + ImageType + suffix; for example,
    /// ImageType 2 on the last box loads "LettersImages/2_Final_Last".
    /// </summary>
    public void SpellingFinalColor(int ImageType)
    {
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            box[i].transform.GetComponent<LayoutElement>().preferredHeight = 100;
            box[i].transform.GetComponent<LayoutElement>().preferredWidth = 100;
            // The first index wins, so a one-letter word gets only the "_Final_First" sprite and
            // none of the last-box handling.
            if (i == 0)
            {
                box[i].transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + ImageType + "_Final_First");
            }
            else if (i == img_temp_string.Length - 1)
            {
                box[i].transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + ImageType + "_Final_Last");
                box[i].transform.FindChild("GameObject").localScale = new Vector3(1f, 1f, 1f);
                // localRotation.y is the quaternion's y component, not an angle. It is 0 when
                // unrotated and about ±1 after the 180° turn, so the text is mirrored at most once
                // however often this runs.
                if (box[i].transform.FindChild("GameObject/Text").localRotation.y == 0f)
                {
                    box[i].transform.FindChild("GameObject/Text").Rotate(0.0f, 180.0f, 0.0f);
                }
            }
            else
            {
                box[i].transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + ImageType + "_Final");
            }

            Outline[] Shadow_list = new Outline[2];
            // The colour assignments below index [0] and [1], so each box's Text needs at least
            // two Outline components.
            Shadow_list = box[i].transform.FindChild("GameObject/Text").GetComponents<Outline>();
            if (ImageType == 1)
            {
                Shadow_list[0].effectColor = new Color32(135, 0, 82, 255);
                Shadow_list[1].effectColor = new Color32(135, 0, 82, 255);
            }
            else if (ImageType == 2)
            {
                Shadow_list[0].effectColor = new Color32(146, 25, 1, 255);
                Shadow_list[1].effectColor = new Color32(146, 25, 1, 255);
            }
            else
            {
                Shadow_list[0].effectColor = new Color32(111, 18, 137, 255);
                Shadow_list[1].effectColor = new Color32(111, 18, 137, 255);
            }
            box[i].transform.FindChild("GameObject/Text").GetComponent<Text>().color = new Color32(255, 224, 67, 255);
            // Removes gaps between boxes so the first, middle and last sprites join into one word
            // shape.
            LetterBox.transform.GetComponent<HorizontalLayoutGroup>().spacing = 0.00f;
        }
    }
    /// <summary>
    /// After the sticker animation, zeroes currentscore and GoodLuckScore, shows StickerCollection
    /// and hides whichever mode panel is active, checking Tracing first. It slides the sticker list
    /// in over 1 s and then starts NextFun.
    /// </summary>
    IEnumerator StickerCollectionNextFunction()
    {
        yield return new WaitForSeconds(1.0f);
        LionAnimationGameplay.instance.StickerCollectAnimation();
        yield return new WaitForSeconds(1f);
        currentscore = 0;
        GoodLuckScore = 0;
        StickerCollection.SetActive(true);
        if (Tracing.activeSelf)
        {
            Tracing.SetActive(false);
        }
        else if (Learning.activeSelf)
        {
            Learning.SetActive(false);
        }
        else if (FillTheBlank.activeSelf)
        {
            FillTheBlank.SetActive(false);
        }

        StickerCollection.transform.FindChild("StickerList").DOLocalMoveY(-800f, 1f);
        StartCoroutine("NextFun");
    }
    /// <summary>
    /// Re-enables UI input, then picks a delay before sliding Btn_Next to local y -300. The first
    /// match wins: toy_thread in the background means no wait. StickerCollection active means 4 s,
    /// while a StickerScreen child alone means no wait. An active GoodJob means 0.5 s, a GiftBox
    /// means 3.5 s, and otherwise the wait is 1.5 s.
    /// </summary>
    public IEnumerator NextFun()
    {
        eventsystem.transform.GetComponent<UnityEngine.EventSystems.EventSystem>().enabled = true;
        yield return new WaitForSeconds(0.1f);

        if (butterfly != null)
        {
            butterfly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
        }

        if (transform.FindChild("Background/toy_thread") != null)
        {
            Btn_Next.transform.DOLocalMoveY(-300f, 0.8f);
        }
        else if (StickerCollection.activeSelf || transform.FindChild("StickerScreen") != null)
        {
            if (StickerCollection.activeSelf)
            {
                yield return new WaitForSeconds(4.0f);
            }
            Btn_Next.transform.DOLocalMoveY(-300f, 0.8f);
        }
        else if (transform.FindChild("GoodJobParent/GoodJob").gameObject.activeSelf)
        {
            yield return new WaitForSeconds(0.5f);
            Btn_Next.transform.DOLocalMoveY(-300f, 0.8f);
        }
        else if (transform.FindChild("Background/WaterParent/GiftBox"))
        {
            yield return new WaitForSeconds(3.5f);
            Btn_Next.transform.DOLocalMoveY(-300f, 0.8f);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            Btn_Next.transform.DOLocalMoveY(-300f, 0.8f);
            // Only the default branch brings in ReloadButton, and only when sound is on.
            if (AudioManager.isSoundEnabled)
            {
                ReloadButton.transform.DOLocalMoveY(-190f, 0.8f);
            }
        }

        // Starts ButtonAnimationController by name after whichever delay was chosen above.
        StartCoroutine("ButtonAnimationController");
    }
}
