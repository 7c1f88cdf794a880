/*
 * Handles taps and touches during gameplay. OnMouseDown raycasts from the screen point and sends
 * the hit to one of these: the close handle, the unopened gift box, the picture, a letter or
 * sticker pick-up, or a box's letter sound. Picking something up claims fingerID, clears
 * destroy_letter so no second pick is accepted, replaces the item with a temporary clone and
 * stores that clone's RectTransform in new_pos. InstructionHelp shows a hand hint for the active
 * mode and saves the cleared help flag to SettingMenu.xml. It then re-enables the EventSystem,
 * destroy_letter and the colliders. In forced-order play, a wrong pick is sent back through
 * IncorrectLetterTouched and letteritween, and every third wrong pick makes the expected letter
 * flash.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public partial class Gameplay : MonoBehaviour
{
    /// <summary>
    /// After a 0.7s pause, checks the mode panels in order: Tracing, then Learning, then
    /// FillTheBlank. The first active panel whose help flag reads "true", or whose score is 0, gets
    /// a hand hint. Whether or not a hint appears, the tail of the method always runs and turns
    /// input back on.
    /// </summary>
    IEnumerator InstructionHelp()
    {
        yield return new WaitForSeconds(0.7f);

        if (Tracing.activeSelf)
        {
            // The flag is compared as text, so any value other than "true" (including "false")
            // shows the hint only while MontessoriScore is 0.
            string helpenable = xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("MontessoriHelp").Attribute("value").Value;

            if (helpenable == "true" || MontessoriScore == 0)
            {
                // The clone is kept in handhelp so the touch handlers can Destroy it later; its
                // name "handhelp" is what their FindChild("handhelp") checks look for.
                handhelp = Instantiate(HandClickHelp);
                handhelp.name = "handhelp";
                // The hint is parented to the Tracing panel first, so localPosition (160, -60, -1)
                // is measured from that panel.
                handhelp.transform.SetParent(Tracing.transform);
                handhelp.transform.localPosition = new Vector3(160f, -60f, -1f);

                int a;
                // Looks through the first img_temp_string.Length letter tiles for "B" or "b" and
                // copies its text into the hint; after the break, a indexes that tile.
                for (a = 0; a < img_temp_string.Length; a++)
                {
                    if (learning_abcd[a].transform.FindChild("GameObject/Text").GetComponent<Text>().text == "B" || learning_abcd[a].transform.FindChild("GameObject/Text").GetComponent<Text>().text == "b")
                    {
                        handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text = learning_abcd[a].transform.FindChild("GameObject/Text").GetComponent<Text>().text;
                        break;
                    }
                }
                // The hint takes the matched tile's sprite, and that sprite's name then chooses
                // the outline colour.
                handhelp.transform.FindChild("shape").GetComponent<Image>().sprite = learning_abcd[a].transform.FindChild("GameObject").GetComponent<Image>().sprite;

                string tempcolor = learning_abcd[a].transform.FindChild("GameObject").GetComponent<Image>().sprite.name;
                Outline[] letteroutline = new Outline[2];
                // GetComponents returns every Outline on the hint text, and both indexes 0 and 1
                // are written. Sprite names other than Pink, Yellow, Green and Purple leave the
                // prefab's outline colours as they are.
                letteroutline = handhelp.transform.FindChild("shape/Text").GetComponents<Outline>();
                if (tempcolor == "Pink")
                {
                    letteroutline[0].effectColor = new Color32(131, 16, 83, 255);
                    letteroutline[1].effectColor = new Color32(131, 16, 83, 255);
                }
                else if (tempcolor == "Yellow")
                {
                    letteroutline[0].effectColor = new Color32(154, 53, 2, 255);
                    letteroutline[1].effectColor = new Color32(154, 53, 2, 255);
                }
                else if (tempcolor == "Green")
                {
                    letteroutline[0].effectColor = new Color32(67, 114, 0, 255);
                    letteroutline[1].effectColor = new Color32(67, 114, 0, 255);
                }
                else if (tempcolor == "Purple")
                {
                    letteroutline[0].effectColor = new Color32(93, 71, 131, 255);
                    letteroutline[1].effectColor = new Color32(93, 71, 131, 255);
                }

                // With LetterStyle "small" the copied text is lowercased, e.g. "B" becomes "b". It
                // runs after the copy so it applies to whatever case the tile had.
                if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "small")
                {
                    handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text = handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text.ToLower();
                }

                handhelp.GetComponent<Animator>().SetTrigger("HintToDragLetter");

                // Writing "false" and saving the whole settings document means that later rounds
                // show this hint only while the mode's score is 0.
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("MontessoriHelp").Attribute("value").Value = "false";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
            }
        }
        else if (Learning.activeSelf)
        {
            // Unlike the Tracing and FillTheBlank branches, this branch copies no tile, sprite or
            // outline; the hint keeps the prefab's own shape and text, only lowercased in small
            // style.
            string helpenable = xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("LearningHelp").Attribute("value").Value;

            if (helpenable == "true" || LearningScore == 0)
            {
                handhelp = Instantiate(HandClickHelp);
                handhelp.name = "handhelp";
                handhelp.transform.SetParent(Learning.transform);
                handhelp.transform.localPosition = new Vector3(160f, -60f, -1f);

                if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "small")
                {
                    handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text = handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text.ToLower();
                }

                handhelp.GetComponent<Animator>().SetTrigger("HintToDragLetter");

                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("LearningHelp").Attribute("value").Value = "false";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
            }

        }
        else if (FillTheBlank.activeSelf)
        {
            // Same steps as the Tracing branch, but for the FillTheBlank flag and score, and
            // searching the tiles for "H" or "h".
            string helpenable = xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("FillTheBlankHelp").Attribute("value").Value;

            if (helpenable == "true" || FillTheBlankScore == 0)
            {
                handhelp = Instantiate(HandClickHelp);
                handhelp.name = "handhelp";
                handhelp.transform.SetParent(FillTheBlank.transform);
                handhelp.transform.localPosition = new Vector3(160f, -60f, -1f);

                int a;
                for (a = 0; a < img_temp_string.Length; a++)
                {
                    if (learning_abcd[a].transform.FindChild("GameObject/Text").GetComponent<Text>().text == "H" || learning_abcd[a].transform.FindChild("GameObject/Text").GetComponent<Text>().text == "h")
                    {
                        handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text = learning_abcd[a].transform.FindChild("GameObject/Text").GetComponent<Text>().text;
                        break;
                    }
                }
                handhelp.transform.FindChild("shape").GetComponent<Image>().sprite = learning_abcd[a].transform.FindChild("GameObject").GetComponent<Image>().sprite;

                string tempcolor = learning_abcd[a].transform.FindChild("GameObject").GetComponent<Image>().sprite.name;
                Outline[] letteroutline = new Outline[2];
                letteroutline = handhelp.transform.FindChild("shape/Text").GetComponents<Outline>();
                if (tempcolor == "Pink")
                {
                    letteroutline[0].effectColor = new Color32(131, 16, 83, 255);
                    letteroutline[1].effectColor = new Color32(131, 16, 83, 255);
                }
                else if (tempcolor == "Yellow")
                {
                    letteroutline[0].effectColor = new Color32(154, 53, 2, 255);
                    letteroutline[1].effectColor = new Color32(154, 53, 2, 255);
                }
                else if (tempcolor == "Green")
                {
                    letteroutline[0].effectColor = new Color32(67, 114, 0, 255);
                    letteroutline[1].effectColor = new Color32(67, 114, 0, 255);
                }
                else if (tempcolor == "Purple")
                {
                    letteroutline[0].effectColor = new Color32(93, 71, 131, 255);
                    letteroutline[1].effectColor = new Color32(93, 71, 131, 255);
                }

                if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "small")
                {
                    handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text = handhelp.transform.FindChild("shape/Text").GetComponent<Text>().text.ToLower();
                }

                handhelp.GetComponent<Animator>().SetTrigger("HintToDragLetter");

                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("FillTheBlankHelp").Attribute("value").Value = "false";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
            }
        }

        // Runs on every path, including when no panel is active or no hint was shown.
        // destroy_letter is the flag OnMouseDown and OnMouseDownForWord require before accepting a
        // pick.
        eventsystem.transform.GetComponent<UnityEngine.EventSystems.EventSystem>().enabled = true;
        destroy_letter = true;
        // The colliders of the boxes and letter tiles come on 0.2s after input, so until then the
        // raycast in OnMouseDown cannot hit them.
        yield return new WaitForSeconds(0.2f);
        int b;
        for (b = 0; b < img_temp_string.Length; b++)
        {
            box[b].transform.GetComponent<BoxCollider>().enabled = true;
        }
        for (b = 0; b < img_temp_string.Length; b++)
        {
            learning_abcd[b].transform.GetComponent<BoxCollider>().enabled = true;
        }

    }
    /// <summary>
    /// Started by name from OnMouseDownForWord. After 0.01s it reads object_check as it is at that
    /// moment and turns on that clone's font_trail child.
    /// </summary>
    IEnumerator LetterParticle()
    {
        yield return new WaitForSeconds(0.01f);
        temporary_letter[object_check].transform.FindChild("font_trail").gameObject.SetActive(true);
    }

    /// <summary>
    /// Picks up a letter tile. It acts only while destroy_letter is set and no finger owns a drag
    /// (fingerID == -1). It claims the touch id and clears destroy_letter, so a second touch is
    /// ignored until something sets it again. It stops the active mode's idle coroutines, removes
    /// any hint, hides the tile and puts a temporary clone in its slot; new_pos then points at the
    /// clone for the drag.
    /// </summary>
    public void OnMouseDownForWord(GameObject clickedObject,int touchId)
    {

        // Cleared on every call, even when the pick is refused below.
        ishelpinable = false;
        if (destroy_letter)
        {
            if (fingerID == -1)
            {
                fingerID = touchId;
                // letter_check maps the clicked name to a tile index; OnMouseDown calls this
                // method only when that index is 0 or more.
                object_check = letter_check(clickedObject.name.ToString());
                LionAnimationGameplay.instance.LionIdleCounter = 0;

                destroy_letter = false;

                // The picture itself is skipped; for a tile, the image data for its letter text is
                // looked up into Img_temp_color.
                if (clickedObject.name != img_temp.gameObject.name)
                {
                    Img_temp_color = CharacterImages.Instance.GetImageData(clickedObject.transform.FindChild("GameObject/Text").GetComponent<Text>().text);
                }

                if (FillTheBlank.activeSelf)
                {
                    // Stopping a coroutine by string only affects coroutines that were started
                    // with the string form of StartCoroutine.
                    StopCoroutine("IdleFillTheBlankGameplayAnimation");
                    StopCoroutine("IdleFillTheBlankScaleChange");
                    if (FillTheBlank.transform.FindChild("handhelp"))
                    {
                        Destroy(handhelp);
                    }

                }
                else if (Learning.activeSelf)
                {
                    StopCoroutine("IdleLearningGameplayAnimation");
                    StopCoroutine("IdleLearningImageAlphaChange");
                    if (Learning.transform.FindChild("handhelp"))
                    {
                        Destroy(handhelp);
                    }

                }
                else
                {
                    StopCoroutine("IdleTracingGameplayAnimation");
                    StopCoroutine("IdleTracingImageAlphaChange");
                    if (Tracing.transform.FindChild("handhelp"))
                    {
                        Destroy(handhelp);
                    }

                }

                // Sets the scale of each of the first img_temp_string.Length tiles back to (1, 1,
                // 1) once the idle coroutines have been stopped.
                int a;
                for (a = 0; a < img_temp_string.Length; a++)
                {
                    learning_abcd[a].transform.localScale = new Vector3(1f, 1f, 1f);
                }

                // Also covers a hint parented directly under this object rather than under a mode
                // panel.
                if (transform.FindChild("handhelp"))
                {
                    Destroy(handhelp);
                }
                // Even indexes clone Learning_Letter1 and odd ones Learning_Letter2 (e.g. 0 and 2
                // use the first, 1 and 3 the second); both arms of the outer test make the same
                // choice.
                if (object_check == img_temp_string.Length - 1)
                {
                    if (object_check % 2 == 0)
                        temporary_letter[object_check] = Instantiate(Learning_Letter1) as GameObject;
                    else
                        temporary_letter[object_check] = Instantiate(Learning_Letter2) as GameObject;
                }
                else
                {
                    if (object_check % 2 == 0)
                        temporary_letter[object_check] = Instantiate(Learning_Letter1) as GameObject;
                    else
                        temporary_letter[object_check] = Instantiate(Learning_Letter2) as GameObject;
                }

                // Copies the tile's text into the clone and gives the clone's Canvas sortingOrder
                // 6, the same order the sticker clone gets.
                temporary_letter[object_check].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = learning_abcd[object_check].transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
                temporary_letter[object_check].transform.GetComponent<Canvas>().sortingOrder = 6;
                // In Tracing, a letter that occurs in img_temp_string gets a sprite loaded from
                // Resources at "LettersImages/" plus the tile's sprite name, a text colour and
                // matching outlines; other letters keep the prefab look. Every clone gets a
                // preferred layout height of 100.
                if (Tracing.activeSelf)
                {
                    string letter = temporary_letter[object_check].transform.FindChild("GameObject/Text").GetComponent<Text>().text;
                    if (img_temp_string.Contains(letter))
                    {
                        string spriteName = learning_abcd[object_check].transform.FindChild("GameObject").GetComponent<Image>().sprite.name;
                        temporary_letter[object_check].transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + spriteName);
                        temporary_letter[object_check].transform.FindChild("GameObject/Text").GetComponent<Text>().color = new Color(255, 255, 255, 255);
                        DroppingLetterOutline(spriteName, temporary_letter[object_check]);
                    }
                    temporary_letter[object_check].GetComponent<LayoutElement>().preferredHeight = 100;
                }
                else
                {
                    // In the other modes, the sprite is copied straight from the tile and the
                    // outline is chosen from its name.
                    temporary_letter[object_check].transform.GetChild(0).GetComponent<Image>().sprite = learning_abcd[object_check].transform.GetChild(0).GetComponent<Image>().sprite;
                    string spriteName = temporary_letter[object_check].transform.FindChild("GameObject").GetComponent<Image>().sprite.name;
                    DroppingLetterOutline(spriteName, temporary_letter[object_check]);
                }
                learning_abcd[object_check].SetActive(false);
                // The clone's collider is off so the raycast in OnMouseDown cannot pick the
                // dragged clone itself.
                temporary_letter[object_check].GetComponent<BoxCollider>().enabled = false;

                if (FillTheBlank.activeSelf)
                {
                    // worldPositionStays is false, so the clone keeps its local layout values
                    // under the active panel's GetChild(1).GetChild(0) container.
                    temporary_letter[object_check].transform.SetParent(FillTheBlank.transform.GetChild(1).GetChild(0).transform, false);
                }
                else if (Learning.activeSelf)
                {
                    temporary_letter[object_check].transform.SetParent(Learning.transform.GetChild(1).GetChild(0).transform, false);
                }
                else
                {
                    temporary_letter[object_check].transform.SetParent(Tracing.transform.GetChild(1).GetChild(0).transform, false);
                }
                // Takes the hidden tile's sibling index so the clone sits in the tile's place in
                // the sibling order.
                temporary_letter[object_check].transform.SetSiblingIndex(learning_abcd[object_check].transform.GetSiblingIndex());
                temporary_letter[object_check].GetComponent<Animator>().SetTrigger("LetterTouched");
                StartCoroutine("LetterParticle");
                if (ForceToOrder)
                {
                    // Compares the picked letter with the one expected next,
                    // img_temp_string[lettercount]. A mismatch bumps the counter and sends the
                    // clone back after 0.5s. For "CAT" at lettercount 0, picking A three times
                    // gives counts 1, 2 and 3; the third resets the count and makes the tile found
                    // by letter_check("C") flash.
                    if (temporary_letter[object_check].transform.FindChild("GameObject/Text").GetComponent<Text>().text != img_temp_string[lettercount].ToString())
                    {
                        incorrectlettercount++;
                        StartCoroutine("IncorrectLetterTouched",temporary_letter[object_check]);
                    }
                    if (incorrectlettercount == 3)
                    {
                        incorrectlettercount = 0;
                        int number=letter_check(img_temp_string[lettercount].ToString());
                        StartCoroutine("IncorrectLetterHelp",number);
                    }
                }
                if (LannoLin.Controllers.AudioManager.isSoundEnabled)
                {
                    // The sound key is the lowercased letter, and a sound plays only when
                    // WordSounds has that key and sound is on.
                    string sound = clickedObject.transform.FindChild("GameObject/Text").GetComponent<Text>().text.ToLower();
                    if (WordSounds.ContainsKey(sound))
                    {
                        currentAudio.PlayOneShot(WordSounds[sound]);
                    }
                }
                new_pos = temporary_letter[object_check].transform as RectTransform;
            }
        }
    }
    /// <summary>
    /// Picks up the next sticker. It acts only when the clicked object is StickerList's child at
    /// object_check, destroy_letter is set, no sticker is picked, and no finger owns a drag.
    /// </summary>
    void OnMouseDownForSticker(GameObject ClickedObject,int touchId)
    {
        if (destroy_letter == true && ClickedObject.name == StickerCollection.transform.FindChild("StickerList").GetChild(object_check).name && IsStickerPicked == false)
        {
            if (fingerID == -1)
            {
                fingerID = touchId;
                if (transform.FindChild("handhelp"))
                {
                    Destroy(handhelp);
                }
                destroy_letter = false;

                StickerName = ClickedObject.name;
                StickerClone = Instantiate(Sticker);
                StickerCollection.transform.FindChild("StickerList").GetChild(object_check).gameObject.SetActive(false);
                // The bound check keeps object_check + 1 inside StickerList before the next
                // entry's LineLeft is shown.
                if (object_check < StickerCollection.transform.FindChild("StickerList").childCount - 1)
                {
                    StickerCollection.transform.FindChild("StickerList").GetChild(object_check + 1).FindChild("LineLeft").gameObject.SetActive(true);
                }
                // The clone is appended as the last child and then moved to the original's index.
                // This pushes the hidden original to object_check + 1, which is why the sprite
                // below is read from object_check + 1 (e.g. object_check 2: the clone ends at 2
                // and the original at 3).
                StickerClone.transform.SetParent(StickerCollection.transform.FindChild("StickerList"), false);
                StickerClone.transform.SetSiblingIndex(StickerCollection.transform.FindChild("StickerList").GetChild(object_check).GetSiblingIndex());
                StickerClone.transform.GetComponent<Canvas>().overrideSorting = true;
                StickerClone.transform.GetComponent<Canvas>().sortingOrder = 6;
                StickerClone.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = StickerCollection.transform.FindChild("StickerList").GetChild(object_check + 1).GetChild(0).GetChild(0).GetComponent<Image>().sprite;
                
                StickerClone.transform.GetComponent<BoxCollider>().enabled = false;
                StickerClone.transform.FindChild("sticker_trail").gameObject.SetActive(true);
                // Once at least one sticker is placed and the shine is on, the shine on the panel
                // child named after stickercount is moved under ParticleSpawner and handed back to
                // the pool.
                if (stickercount >= 1 && IsShineOn == true)
                {
                    IsShineOn = false;
                    GameObject stickerPanel = transform.FindChild("StickerCollection/StickerBoard/StickerPanel").gameObject;
                    GameObject placedSticker = stickerPanel.transform.FindChild(stickercount.ToString()).gameObject;
                    placedSticker.transform.FindChild("sticker_shine_1").SetParent(transform.parent.FindChild("ParticleSpawner"));
                    ParticleSpawner.ParticlePool.Despawn(transform.parent.FindChild("ParticleSpawner/sticker_shine_1"));
                }
                Gameplay_lionSound.instance.StickerStar();
                new_pos = StickerClone.transform as RectTransform;
                // The StickerPanel collider is turned on at pick-up, so raycasts can reach the
                // panel while the sticker is held.
                StickerCollection.transform.FindChild("StickerBoard/StickerPanel").GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Sets giftopen first, so OnMouseDown stops sending the gift box here. It then stops the
    /// lion's audio, plays the drum roll end, and triggers GiftBlast on the gift animator.
    /// </summary>
    public void OnMouseDownforGift()
    {
        giftopen = true;
        if (transform.FindChild("handhelp"))
        {
            Destroy(handhelp);
        }
        Gameplay_lionSound.instance.GetComponent<AudioSource>().Stop();
        Gameplay_lionSound.instance.GiftDrumRollEnd();
        transform.FindChild("Background/WaterParent/GiftBox/gift_box_anim_rect").GetComponent<Animator>().SetTrigger("GiftBlast");
        // Pooled transforms may be reused, so each spawned effect gets its local position and unit
        // scale set again on every spawn.
        Transform balloons = ParticleSpawner.ParticlePool.Spawn("balloon");
        balloons.localPosition = new Vector3(0f, 0f, -1f);
        balloons.localScale = new Vector3(1f, 1f, 1f);
        Transform balloons_test = ParticleSpawner.ParticlePool.Spawn("balloon-test");
        balloons_test.localPosition = new Vector3(0f, -331f, -1f);
        balloons_test.localScale = new Vector3(1f, 1f, 1f);
        Transform confetti = ParticleSpawner.ParticlePool.Spawn("confetti");
        confetti.localPosition = new Vector3(-2f, 311f, -1f);
        confetti.localScale = new Vector3(1f, 1f, 1f);
        // Starts ToysFromGift and cancels any pending GiftInstruction invoke.
        StartCoroutine("ToysFromGift");
        CancelInvoke("GiftInstruction");
    }
    /// <summary>
    /// Entry point for a tap or touch, given its screen position and touch id; nothing happens
    /// unless destroy_letter is set. The hit collider's name is checked in order: Handle, an
    /// unopened GiftBox under WaterParent, the picture img_temp, a letter or sticker index, and
    /// finally a box.
    /// </summary>
    public void OnMouseDown(Vector3 position, int touchId)
    {
        if (destroy_letter)
        {
            Ray ray = Camera.main.ScreenPointToRay(position);
            RaycastHit hit;
            //See if there is any collider on current object selected.
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.collider.name == "Handle")
                {
                    // The handle needs a free finger and MouseDown still set. Clearing MouseDown
                    // and claiming fingerID keeps repeated touches from opening the close prompt
                    // again.
                    if (fingerID == -1 && MouseDown == true)
                    {
                        fingerID = touchId;
                        MouseDown = false;
                        soundplay.instance.onClickSound();
                        hit.collider.transform.FindChild("Img_Btn").GetComponent<Animator>().SetTrigger("Click");
                        CloseDark.SetActive(true);
                        transform.FindChild("Btn_Close/Arrow").gameObject.SetActive(true);
                        transform.FindChild("Btn_Close/BG_Dark").gameObject.SetActive(true);
                        StartCoroutine("HandHelpForClose");
                    }
                }
                else if (hit.collider.name == "GiftBox" && giftopen == false && hit.transform.parent.name == "WaterParent")
                {
                    OnMouseDownforGift();
                }
                else if (hit.collider.name == img_temp.name)//image tapping
                {
                    // DisableInputForDelay(1f) closes the _canInput gate, so a quick second tap on
                    // the picture does not restart the animation and sound.
                    if (GameController._canInput == true)
                    {
                        GameController.instance.DisableInputForDelay(1f);
                        img_temp.transform.GetComponent<Animator>().SetTrigger("ImageTap");
                        if (LannoLin.Controllers.AudioManager.isSoundEnabled)
                        {
                            currentAudio.PlayOneShot(LetterSound);
                        }
                    }
                }
                else
                {
                    // A negative index means the hit is neither a letter nor a sticker; an active
                    // StickerCollection decides which pick-up handler gets it.
                    object_check = letter_check(hit.collider.name.ToString());
                    if (object_check >= 0)
                    {
                        if (StickerCollection.activeSelf)
                        {
                            OnMouseDownForSticker(hit.collider.gameObject,touchId);
                        }
                        else
                        {
                            OnMouseDownForWord(hit.collider.gameObject,touchId);
                           
                        }
                    }
                    else
                    {
                        if (LannoLin.Controllers.AudioManager.isSoundEnabled)
                        {
                            // Box taps are handled only while sound is on, since playing the box's
                            // letter is all they do.
                            for (int a = 0; a < img_temp_string.Length; a++)
                            {
                                if (hit.collider.name == box[a].gameObject.name)
                                {
                                    LionAnimationGameplay.instance.LionIdleCounter = 0;
                                    // Removing a hint here also writes closehelp into GiftScore
                                    // and saves the settings.
                                    if (transform.FindChild("handhelp"))
                                    {
                                        Destroy(handhelp);
                                        xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("GiftScore").Attribute("value").Value = closehelp.ToString();
                                        XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
                                    }
                                    if (GameController._canInput == true)
                                    {
                                        // The 0.7s input delay stops overlapping letter sounds
                                        // from repeated box taps; the key is the box letter
                                        // lowercased.
                                        GameController.instance.DisableInputForDelay(0.7f);
                                        box_text_letter = box[a].transform.FindChild("GameObject/Text").GetComponent<Text>();
                                        if (WordSounds.ContainsKey(box_text_letter.text.ToLower()))
                                        {
                                            currentAudio.PlayOneShot(WordSounds[box_text_letter.text.ToLower()]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes the tile at number flash by triggering letter_hint twice, 0.73s apart; both mode
    /// branches do the same thing.
    /// </summary>
    IEnumerator IncorrectLetterHelp(int number)
    {
        if (Tracing.activeSelf)
        {
            learning_abcd[number].transform.GetComponent<Animator>().SetTrigger("letter_hint");
            yield return new WaitForSeconds(0.73f);
            learning_abcd[number].transform.GetComponent<Animator>().SetTrigger("letter_hint");
        }
        else
        {
            learning_abcd[number].transform.GetComponent<Animator>().SetTrigger("letter_hint");
            yield return new WaitForSeconds(0.73f);
            learning_abcd[number].transform.GetComponent<Animator>().SetTrigger("letter_hint");
        }



    }
    /// <summary>
    /// Waits 0.5s, then acts on temporary_letter[object_check] as it is at that moment. Destroyed
    /// Unity objects compare equal to null, so a clone already removed during the wait is skipped.
    /// </summary>
    IEnumerator IncorrectLetterTouched(GameObject letter)
    {

        yield return new WaitForSeconds(0.5f);

        if (temporary_letter[object_check] != null)
        {
            if (Tracing.activeSelf)
            {

                // checkDistance runs before the LetterReleased trigger and the return tween.
                checkDistance(object_check);
                temporary_letter[object_check].transform.GetComponent<Animator>().SetTrigger("LetterReleased");
                letteritween();
            }
            else if (Learning.activeSelf || FillTheBlank.activeSelf)
            {
                checkDistance(object_check);
                temporary_letter[object_check].transform.GetComponent<Animator>().SetTrigger("LetterReleased");
                letteritween();
            }
        }
    }
    /// <summary>
    /// isitweenenable lets only one return tween start. It is cleared here and the clone is moved
    /// over 0.3s back to its tile: to the tile's local x and y in Tracing, or to the tile's x and y
    /// 0 in the other modes. DestroyTempLetter on this object is called with the clone when the
    /// tween ends.
    /// </summary>
    void letteritween()
    {
        if (isitweenenable == true)
        {
            isitweenenable = false;

            if (Tracing.activeSelf)
            {
                iTween.MoveTo(temporary_letter[object_check], iTween.Hash("x", learning_abcd[object_check].transform.localPosition.x, "y", learning_abcd[object_check].transform.localPosition.y, "time", .3f, "islocal", true, "oncomplete", "DestroyTempLetter", "oncompletetarget", gameObject, "oncompleteparams", temporary_letter[object_check]));

            }
            else if (Learning.activeSelf || FillTheBlank.activeSelf)
            {
                iTween.MoveTo(temporary_letter[object_check], iTween.Hash("x", learning_abcd[object_check].transform.localPosition.x, "y",0, "time", .3f, "islocal", true, "oncomplete", "DestroyTempLetter", "oncompletetarget", gameObject, "oncompleteparams", temporary_letter[object_check]));

            }
        }
        else
        {
            // With the flag already cleared, the clone is destroyed at once instead of animated.
            if (temporary_letter[object_check] != null)
            {
                DestroyTempLetter(temporary_letter[object_check]);
            }
        }
    }
}
