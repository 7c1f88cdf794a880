/*
 * Handles the end of a touch or mouse press in the Gameplay screen, records finished words and
 * plays the effects that follow. OnMouseUp uses the pause flag, the finger id that owns the drag
 * and a physics raycast to decide what the release means. It can end a close-button hold, hand a
 * dropped letter or sticker to OnMouseUpForWord or OnMouseUpForSticker, or tween the dragged clone
 * back to its slot. The named iTween callbacks, such as DestroyTempLetter, then restore slots and
 * clear the clone. ScoreUpdate adds entries to the XML documents held by xdocument_handling and
 * saves them. The other helpers play cross-sign, sticker and dolphin effects and pick letter
 * sprites and outline colours, all working through shared fields such as object_check, fingerID,
 * temporary_letter, learning_abcd and StickerClone.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Gameplay : MonoBehaviour
{
    /// <summary>
    /// Nothing happens while ResolutionDetector reports the game as paused. Most branches act only
    /// when fingerID equals touchId, so only the finger that started a drag or hold can finish it,
    /// and fingerID is then reset to -1 to release ownership.
    /// </summary>
    public void OnMouseUp(Vector3 position, int touchId)
    {
        if (!ResolutionDetector.instance.GamePauseEnable)
        {
            // Shows the tap hint on the current slot only when a clone exists for that index and
            // the touch was not a drag. The length check keeps object_check inside
            // temporary_letter before it is indexed.
            if (object_check != -1 && temporary_letter.Length > object_check && temporary_letter[object_check] != null &&
                !isFingerDrag)
            {
                learning_abcd[object_check].transform.FindChild("font_tap").gameObject.SetActive(true);
            }
            isFingerDrag = false;
            ishelpinable = true;
            // The release time is stored here and on Delay_pointingWord, so idle timing elsewhere
            // counts from this release.
            uptime = Time.time;
            Delay_pointingWord.Instance.uptime = Time.time;
            // For str_number 0 with the LetterStyle setting "capital", the word is uppercased
            // before it is compared with target_string, so "cat" becomes "CAT".
            if (str_number == 0 &&
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "capital")
            {
                img_temp_string = img_temp_string.ToUpper();
            }
            // While the built word differs from the target, zoomOutAlphabet runs 0.1 s later.
            if (target_string != img_temp_string)
            {
                Invoke("zoomOutAlphabet", 0.1f);
            }
            // A release by the finger that holds the close button ends that hold. It cancels the
            // hand-help coroutine, hides the arrow and dark overlays, sets the slider back to 0
            // and sets MouseDown to true again.
            if (!MouseDown && fingerID == touchId)
            {
                StopCoroutine("HandHelpForClose");
                if (transform.FindChild("handhelpclose"))
                {
                    Destroy(handhelpclose);
                }
                CloseDark.SetActive(false);
                transform.FindChild("Btn_Close/Arrow").gameObject.SetActive(false);
                transform.FindChild("Btn_Close/BG_Dark").gameObject.SetActive(false);
                CloseLight.GetComponent<Slider>().value = 0;
                MouseDown = true;
                fingerID = -1;
            }
            else
            {
                // Any other release casts a ray from the screen point, up to 100 units, to find
                // what lies under the finger.
                Ray ray = Camera.main.ScreenPointToRay(position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100f) && object_check >= 0)
                {
                    // In letter mode with a live clone, the object that was hit decides the drop.
                    if (!StickerCollection.activeSelf && temporary_letter[object_check] != null)
                    {

                        OnMouseUpForWord(hit.collider.gameObject, touchId);
                    }
                    else if (StickerCollection.activeSelf)
                    {

                        // A drop on StickerPanel with a held clone is handled as a sticker
                        // placement. Any other hit by the owning finger sends a "Sticker_1(Clone)"
                        // back to StickerList child object_check + 1 at local y 81.5 over 0.3 s.
                        // For example, object_check 0 targets child 1. DestroyTempLetter receives
                        // the clone when the tween ends.
                        if (hit.collider.name == "StickerPanel" && StickerClone != null)
                        {
                            OnMouseUpForSticker(hit.collider.gameObject, position, touchId);
                        }
                        else if (fingerID == touchId)
                        {
                            if (StickerClone != null && StickerClone.name == "Sticker_1(Clone)")
                            {
                                iTween.MoveTo(StickerClone, iTween.Hash("x", StickerCollection.transform.FindChild("StickerList").GetChild(object_check + 1).localPosition.x,
                                    "y", 81.5f, "time", 0.3f, "islocal", true, "oncomplete", "DestroyTempLetter", "oncompletetarget", gameObject, "oncompleteparams", StickerClone));
                            }
                            fingerID = -1;
                        }
                    }
                    else if (temporary_letter[object_check] == null && fingerID == touchId)
                    {
                        fingerID = -1;
                        destroy_letter = true;
                    }
                }
                else if (!StickerCollection.activeSelf && object_check >= 0)
                {
                    if (fingerID == touchId)
                    {
                        if (temporary_letter[object_check] != null)
                        {
                            checkDistance(object_check);
                            temporary_letter[object_check].transform.GetComponent<Animator>().SetTrigger("LetterReleased");
                            letteritween();
                            fingerID = -1;
                        }
                        else
                        {
                            fingerID = -1;
                        }
                    }

                }
                else if (StickerCollection.activeSelf && object_check >= 0 && !Main_menu.MainmenuInstance.IsStickerCollected && fingerID == touchId)
                {
                    if (StickerClone != null && StickerClone.name == "Sticker_1(Clone)")
                    {
                        iTween.MoveTo(StickerClone, iTween.Hash("x", StickerCollection.transform.FindChild("StickerList").GetChild(object_check + 1).localPosition.x,
                            "y", 81.5f, "time", 0.3f, "islocal", true, "oncomplete", "DestroyTempLetter", "oncompletetarget", gameObject, "oncompleteparams", StickerClone));
                        destroy_letter = false;
                    }
                    fingerID = -1;
                }

            }
            // Lays the word slots out again while the word is unfinished. Only the last slot at an
            // even index is mirrored. A 3-letter word mirrors box[2], while a 4-letter word ends
            // at index 3 and mirrors nothing. This matches the mirrored _First sprite that
            // DroppingLetterColor gives to an odd-length word. Null entries in box are skipped.
            if (target_string != img_temp_string)
            {
                for (int i = 0; i < img_temp_string.Length; i++)
                {
                    if (box[i] != null)
                    {
                        if (i == img_temp_string.Length - 1 && i % 2 == 0)
                        {
                            box[i].transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
                        }
                        else
                        {
                            box[i].transform.GetChild(0).localScale = new Vector3(1, 1, 1);
                        }
                        box[i].transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 3;
                    }
                }
            }
        }
    }

    #region DataHandling
    /// <summary>
    /// Fires LetterReleased and tweens the clone to the local position of
    /// learning_abcd[object_check] in 0.3 s. At the end it calls destroy on this object with the
    /// clone. If the clone's world position already equals the slot's under Unity's approximate
    /// Vector3 equality, no sound plays. Otherwise reverseMusic is named as the tween's onstart
    /// callback. The Tracing check does not change which tween is built.
    /// </summary>
    private void checkDistance(int object_check)
    {
        if (Tracing.activeSelf)
        {
            if (temporary_letter[object_check].transform.position == learning_abcd[object_check].transform.position)
            {
                temporary_letter[object_check].transform.GetComponent<Animator>().SetTrigger("LetterReleased");
                iTween.MoveTo(temporary_letter[object_check], iTween.Hash("x", learning_abcd[object_check].transform.localPosition.x,
                        "y", learning_abcd[object_check].transform.localPosition.y, "islocal", true, "time", 0.3f, "oncomplete", "destroy", "oncompletetarget", gameObject, "oncompleteparams", temporary_letter[object_check]));
            }
            else
            {
                temporary_letter[object_check].transform.GetComponent<Animator>().SetTrigger("LetterReleased");
                iTween.MoveTo(temporary_letter[object_check], iTween.Hash(
                    "onstart", "reverseMusic",
                    "onstarttarget", gameObject,
                    "x", learning_abcd[object_check].transform.localPosition.x,
                    "y", learning_abcd[object_check].transform.localPosition.y,
                    "time", 0.3f,
                    "islocal", true, "oncomplete", "destroy",
                    "oncompletetarget", gameObject, "oncompleteparams",
                    temporary_letter[object_check])
                    );
            }
        }
        else
        {
            if (temporary_letter[object_check].transform.position == learning_abcd[object_check].transform.position)
            {
                temporary_letter[object_check].transform.GetComponent<Animator>().SetTrigger("LetterReleased");
                iTween.MoveTo(temporary_letter[object_check], iTween.Hash("x", learning_abcd[object_check].transform.localPosition.x,
                        "y", learning_abcd[object_check].transform.localPosition.y, "islocal", true, "time", 0.3f, "oncomplete", "destroy", "oncompletetarget", gameObject, "oncompleteparams", temporary_letter[object_check]));
            }
            else
            {
                temporary_letter[object_check].transform.GetComponent<Animator>().SetTrigger("LetterReleased");
                iTween.MoveTo(temporary_letter[object_check], iTween.Hash(
                    "onstart", "reverseMusic",
                    "onstarttarget", gameObject,
                    "x", learning_abcd[object_check].transform.localPosition.x,
                    "y", learning_abcd[object_check].transform.localPosition.y,
                    "time", 0.3f,
                    "islocal", true, "oncomplete", "destroy",
                    "oncompletetarget", gameObject, "oncompleteparams",
                    temporary_letter[object_check]));
            }
        }
    }

    /// <summary>
    /// Has three stages: an optional report entry, a collected-image entry that is always added,
    /// and score counters. Each document is saved right after it is changed.
    /// </summary>
    private void ScoreUpdate()
    {
        #region Report
        // Report entries are written only when the GenerateReport setting is the string "true".
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("GenerateReport").Attribute("value").Value == "true")
        {
            // New entries are added with AddFirst, so the first Spelling element carries the
            // newest id and the next id is that value plus one. If the first id is "4", the new id
            // is 5. An empty report starts at 0, and a non-numeric id makes int.Parse throw.
            if (xdocument_handling.instance.ReportCard.Root.Element("Report").Element("Spelling") == null)
            {
                ReportCount = 0;
            }
            else
            {
                XElement Element_value = xdocument_handling.instance.ReportCard.Root.Element("Report").Element("Spelling");
                ReportCount = int.Parse(Element_value.Attribute("id").Value);
                ReportCount++;
            }
            DateTime time = System.DateTime.Now;
            // Both strings use the current culture. "hh" with "tt" gives a 12-hour time with an
            // AM/PM marker.
            string day = time.ToString("dd MMMM, yyyy");
            string time_now = time.ToString("hh:mm:ss tt");
            // The mode label follows the active panel: Tracing gives "Blank Spelling", Learning
            // gives "Spelling" and FillTheBlank gives "Fill In Blanks". If none of them is active,
            // no entry is added, but Xml_Count is still set and the report is still saved.
            if (Tracing.activeSelf)
            {
                XElement ReportCollection = new XElement("Spelling");
                ReportCollection.Add(new XAttribute("id", ReportCount.ToString()));
                ReportCollection.Add(new XAttribute("day", day));
                ReportCollection.Add(new XAttribute("time", time_now));
                ReportCollection.Add(new XAttribute("spelling", img_temp_string));
                ReportCollection.Add(new XAttribute("mode", "Blank Spelling"));
                xdocument_handling.instance.ReportCard.Element("Resources").Element("Report").AddFirst(ReportCollection);
            }
            else if (Learning.activeSelf)
            {
                XElement ReportCollection = new XElement("Spelling");
                ReportCollection.Add(new XAttribute("id", ReportCount.ToString()));
                ReportCollection.Add(new XAttribute("day", day));
                ReportCollection.Add(new XAttribute("time", time_now));
                ReportCollection.Add(new XAttribute("spelling", img_temp_string));
                ReportCollection.Add(new XAttribute("mode", "Spelling"));
                xdocument_handling.instance.ReportCard.Element("Resources").Element("Report").AddFirst(ReportCollection);
            }
            else if (FillTheBlank.activeSelf)
            {
                XElement ReportCollection = new XElement("Spelling");
                ReportCollection.Add(new XAttribute("id", ReportCount.ToString()));
                ReportCollection.Add(new XAttribute("day", day));
                ReportCollection.Add(new XAttribute("time", time_now));
                ReportCollection.Add(new XAttribute("spelling", img_temp_string));
                ReportCollection.Add(new XAttribute("mode", "Fill In Blanks"));
                xdocument_handling.instance.ReportCard.Element("Resources").Element("Report").AddFirst(ReportCollection);
            }
            Xml_Count = ReportCount;
            XMLParser.SaveXML(xdocument_handling.instance.ReportCard, "ReportCard.xml", true);
        }
        #endregion
        #region CollectedImage
        // Uses the same newest-first id rule as the report, on the collected-image document, and
        // does not depend on the GenerateReport setting.
        if (xdocument_handling.instance.ImageCollected.Root.Element("Report").Element("Spelling") == null)
        {
            imagecount = 0;
        }
        else
        {
            XElement Element_value_1 = xdocument_handling.instance.ImageCollected.Root.Element("Report").Element("Spelling");
            imagecount = int.Parse(Element_value_1.Attribute("id").Value);
            imagecount++;
        }
        XElement ImageCollection = new XElement("Spelling");
        ImageCollection.Add(new XAttribute("id", imagecount.ToString()));
        ImageCollection.Add(new XAttribute("spelling", img_temp_string));
        xdocument_handling.instance.ImageCollected.Element("Resources").Element("Report").AddFirst(ImageCollection);
        XMLParser.SaveXML(xdocument_handling.instance.ImageCollected, "ImageCollected.xml", true);
        #endregion
        #region ScoreUpdate
        // The counter for the active mode is incremented and written back as a string. FinalScore
        // goes up on every call, even when no mode panel is active.
        if (Tracing.activeSelf)
        {
            MontessoriScore++;
            xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Montessori").Attribute("value").Value = MontessoriScore.ToString();
        }
        else if (Learning.activeSelf)
        {
            LearningScore++;
            xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Learning").Attribute("value").Value = LearningScore.ToString();
        }
        else if (FillTheBlank.activeSelf)
        {
            FillTheBlankScore++;
            xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("FillTheBlank").Attribute("value").Value = FillTheBlankScore.ToString();
        }
        FinalScore++;
        xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("FinalScore").Attribute("value").Value = FinalScore.ToString();
        XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
        #endregion
    }

    #endregion

    #region Animations
    /// <summary>
    /// Waits 0.1 s before playing the reverse sound, so the sound begins just after the return
    /// tween starts.
    /// </summary>
    private IEnumerator reverseMusic()
    {
        yield return new WaitForSeconds(.1f);
        Gameplay_lionSound.instance.ReverePuzzle();
    }

    /// <summary>
    /// Plays the dolphin eye-blink sound after a 0.9 s delay.
    /// </summary>
    IEnumerator dolphinEyeBlink()
    {
        yield return new WaitForSeconds(.9f);
        Gameplay_lionSound.instance.DolphinEyeBlink();
    }

    /// <summary>
    /// Turns off the Animator two levels up so it does not override the tweened scale and rotation.
    /// It then grows the cross to 1.25, punches its z rotation by 50 degrees twice and shrinks it
    /// back to 1. Each wait is 0.01 s longer than the tween before it, so tweens never overlap, and
    /// the whole run takes about 2.05 s.
    /// </summary>
    private IEnumerator LearningLetterUnmatchCrossSignAnimation(GameObject crossimage, int indextocheck)
    {
        // Index 2 keeps x negative at every step (-1.25, then -1), so a horizontally mirrored
        // cross stays mirrored.
        if (indextocheck == 2)
        {
            crossimage.transform.parent.parent.GetComponent<Animator>().enabled = false;
            iTween.ScaleTo(crossimage, iTween.Hash(
                    "x", -1.25f,
                    "y", 1.25f,
                    "time", .3f,
                    "islocal", true));
            yield return new WaitForSeconds(.31f);
            iTween.PunchRotation(crossimage, iTween.Hash(
                    "z", 50,
                    "time", .7f,
                    "islocal", true));
            yield return new WaitForSeconds(.71f);
            yield return new WaitForSeconds(.01f);
            iTween.PunchRotation(crossimage, iTween.Hash(
                "z", 50,
                "time", .7f,
                "islocal", true));
            yield return new WaitForSeconds(.71f);
            iTween.ScaleTo(crossimage, iTween.Hash(
                                "x", -1,
                                "y", 1,
                                "time", .3f,
                                "islocal", true));
            // As in the else branch, the Animator turns back on once the shrink has finished.
            yield return new WaitForSeconds(.31f);
            crossimage.transform.parent.parent.GetComponent<Animator>().enabled = true;
        }
        else
        {
            crossimage.transform.parent.parent.GetComponent<Animator>().enabled = false;
            iTween.ScaleTo(crossimage, iTween.Hash(
                    "x", 1.25f,
                    "y", 1.25f,
                    "time", .3f,
                    "islocal", true));
            yield return new WaitForSeconds(.31f);
            iTween.PunchRotation(crossimage, iTween.Hash(
                    "z", 50,
                    "time", .7f,
                    "islocal", true));
            yield return new WaitForSeconds(.71f);
            yield return new WaitForSeconds(.01f);
            iTween.PunchRotation(crossimage, iTween.Hash(
                "z", 50,
                "time", .7f,
                "islocal", true));
            yield return new WaitForSeconds(.71f);
            iTween.ScaleTo(crossimage, iTween.Hash(
                                "x", 1,
                                "y", 1,
                                "time", .3f,
                                "islocal", true));
            yield return new WaitForSeconds(.31f);
            crossimage.transform.parent.parent.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// In Learning mode it plays the same grow, punch and shrink sequence as the learning variant
    /// without mirroring. In other modes it shows the cross and pulses it between scale 1 and 0.7.
    /// </summary>
    private IEnumerator LetterUnmatchCrossSignAnimation(GameObject crossimage)
    {
        if (Learning.activeSelf)
        {
            crossimage.transform.parent.parent.GetComponent<Animator>().enabled = false;
            iTween.ScaleTo(crossimage, iTween.Hash(
                    "x", 1.25f,
                    "y", 1.25f,
                    "time", .3f,
                    "islocal", true));
            yield return new WaitForSeconds(.31f);
            iTween.PunchRotation(crossimage, iTween.Hash(
                    "z", 50,
                    "time", .7f,
                    "islocal", true));
            yield return new WaitForSeconds(.71f);
            yield return new WaitForSeconds(.01f);
            iTween.PunchRotation(crossimage, iTween.Hash(
                "z", 50,
                "time", .7f,
                "islocal", true));
            yield return new WaitForSeconds(.71f);
            iTween.ScaleTo(crossimage, iTween.Hash(
                                "x", 1,
                                "y", 1,
                                "time", .3f,
                                "islocal", true));
            yield return new WaitForSeconds(.31f);
            crossimage.transform.parent.parent.GetComponent<Animator>().enabled = true;
        }
        else
        {
            // The cross is switched on at scale 0 and pops in. It grows to 1, dips to 0.7, returns
            // to 1 and finally shrinks to 0. Each step is a 0.3 s eased tween followed by a 0.41 s
            // wait. The object stays active at scale 0 afterwards, and the Animator is not touched
            // on this path.
            crossimage.SetActive(true);
            crossimage.transform.localScale = new Vector3(0, 0, 0);
            iTween.ScaleTo(crossimage, iTween.Hash(
                "x", 1,
                "y", 1,
                "time", .3f,
                "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
            yield return new WaitForSeconds(.41f);
            iTween.ScaleTo(crossimage, iTween.Hash(
                                        "x", .7f,
                                        "y", .7f,
                                        "time", .3f,
                                        "islocal", true,
                                        "easetype", iTween.EaseType.easeInOutQuad));
            yield return new WaitForSeconds(.41f);
            iTween.ScaleTo(crossimage, iTween.Hash(
                                                "x", 1,
                                                "y", 1,
                                                "time", .3f,
                                                "islocal", true,
                                                "easetype", iTween.EaseType.easeInOutQuad));
            yield return new WaitForSeconds(.41f);
            iTween.ScaleTo(crossimage, iTween.Hash(
                                                        "x", 0,
                                                        "y", 0,
                                                        "time", .3f,
                                                        "islocal", true,
                                                        "easetype", iTween.EaseType.easeInOutQuad));
        }
    }

    /// <summary>
    /// Gives both Outline components on GameObject/Text the same darker shade of the named colour.
    /// The Text needs at least two Outline components. An unrecognised colour name leaves the
    /// outlines unchanged.
    /// </summary>
    private void DroppingLetterOutline(string color, GameObject LetterImage)
    {
        Outline[] LetterOutline = new Outline[2];
        LetterOutline = LetterImage.transform.FindChild("GameObject/Text").GetComponents<Outline>();
        if (color == "Pink")
        {
            LetterOutline[0].effectColor = new Color32(131, 16, 83, 255);
            LetterOutline[1].effectColor = new Color32(131, 16, 83, 255);
        }
        else if (color == "Yellow")
        {
            LetterOutline[0].effectColor = new Color32(154, 53, 2, 255);
            LetterOutline[1].effectColor = new Color32(154, 53, 2, 255);
        }
        else if (color == "Green")
        {
            LetterOutline[0].effectColor = new Color32(67, 114, 0, 255);
            LetterOutline[1].effectColor = new Color32(67, 114, 0, 255);
        }
        else if (color == "Purple")
        {
            LetterOutline[0].effectColor = new Color32(93, 71, 131, 255);
            LetterOutline[1].effectColor = new Color32(93, 71, 131, 255);
        }
    }

    /// <summary>
    /// In LetterBox, picks the sprite from the letter's 0-based position. Index 0 gets _First. The
    /// last index gets _LastEven for even-length words, and for odd-length words gets _First
    /// mirrored, with the text turned 180 degrees so it still reads correctly. Other odd indices
    /// get _Even and other even indices get _Odd. For "BALL" this gives _First, _Even, _Odd,
    /// _LastEven. For "CAT" it gives _First, _Even and a mirrored _First. In Panel, the plain
    /// colour sprite is used, and any other parent is left alone.
    /// </summary>
    private void DroppingLetterColor(bool IsSetScale, string color, int number, GameObject LetterImage)
    {
        if (LetterImage.transform.parent.name == "LetterBox")
        {
            if (number == 0)
            {
                LetterImage.transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + color + "_First");
            }
            else if (number == img_temp_string.Length - 1)
            {
                if (img_temp_string.Length % 2 == 0)
                {
                    LetterImage.transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + color + "_LastEven");
                }
                else
                {
                    LetterImage.transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + color + "_First");
                    // Mirroring happens only when IsSetScale is true, so callers can set the
                    // sprite without flipping the object again.
                    if (IsSetScale)
                    {
                        LetterImage.transform.localScale = new Vector3(-1, 1, 1);
                        LetterImage.transform.GetChild(0).GetChild(0).Rotate(0, 180, 0);
                    }
                }
            }
            else if (number % 2 != 0)
            {
                LetterImage.transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + color + "_Even");
            }
            else if (number % 2 == 0)
            {
                LetterImage.transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + color + "_Odd");
            }
        }
        else if (LetterImage.transform.parent.name == "Panel")
        {
            LetterImage.transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/" + color);
        }
    }

    /// <summary>
    /// iTween oncomplete target. It shows the slot letter that matches the returned clone, or
    /// re-enables the first hidden sticker slot, and then destroys the clone. Both flags are set
    /// even when clone is null.
    /// </summary>
    private void DestroyTempLetter(GameObject clone)
    {
        if (!StickerCollection.activeSelf)
        {
            // In Tracing mode, the first slot whose text matches the clone is shown, even if it is
            // already active.
            if (Tracing.activeSelf)
            {
                if (clone != null)
                {
                    for (int i = 0; i < img_temp_string.Length; i++)
                    {
                        if (clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text == learning_abcd[i].transform.GetChild(0).GetChild(0).transform.GetComponent<Text>().text)
                        {
                            learning_abcd[i].SetActive(true);
                            // A string-based StopCoroutine stops only coroutines that were started
                            // with the string overload of StartCoroutine.
                            StopCoroutine("LetterParticle");
                            if (clone.transform.FindChild("font_trail").gameObject.activeSelf)
                            {
                                clone.transform.FindChild("font_trail").gameObject.SetActive(false);
                            }
                            break;
                        }
                    }
                    Destroy(clone);
                }
            }
            else if (Learning.activeSelf || FillTheBlank.activeSelf)
            {
                if (clone != null)
                {
                    // These modes pick only a matching slot that is still hidden, so repeated
                    // letters, such as the two L's in "BALL", fill successive slots.
                    for (int i = 0; i < img_temp_string.Length; i++)
                    {
                        if (clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text == learning_abcd[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text && !learning_abcd[i].activeSelf)
                        {
                            learning_abcd[i].SetActive(true);
                            StopCoroutine("LetterParticle");
                            if (clone.transform.FindChild("font_trail").gameObject.activeSelf)
                            {
                                clone.transform.FindChild("font_trail").gameObject.SetActive(false);
                            }
                            break;
                        }
                    }
                    Destroy(clone);
                }
            }
        }
        else if (StickerCollection.activeSelf && clone != null)
        {
            // Re-enables the first hidden child among the first ten in StickerList. When
            // IsStickerPicked is set, that child's first child stays hidden.
            for (int i = 0; i < 10; i++)
            {
                if (!StickerCollection.transform.FindChild("StickerList").GetChild(i).gameObject.activeSelf)
                {
                    StickerCollection.transform.FindChild("StickerList").GetChild(i).gameObject.SetActive(true);
                    if (IsStickerPicked)
                    {
                        StickerCollection.transform.FindChild("StickerList").GetChild(i).GetChild(0).gameObject.SetActive(false);
                    }
                    if (clone.transform.FindChild("sticker_trail").gameObject.activeSelf)
                    {
                        clone.transform.FindChild("sticker_trail").gameObject.SetActive(false);
                    }
                    break;
                }
            }
            Destroy(clone);
            StickerClone = null;
        }
        // Both flags are set on every path, including when neither mode's clone was handled.
        destroy_letter = true;
        isitweenenable = true;
    }

    /// <summary>
    /// Plays the drop and wow sounds and spawns stiker_effect under ImageClone at local z -1, so it
    /// draws in front of the image. It then starts the highlight sequence.
    /// </summary>
    private void StarBack(GameObject sticker)
    {
        Gameplay_lionSound.instance.StickerDrop();
        Gameplay_lionSound.instance.StartCoroutine("WoWSound");
        Transform StickerEffect = ParticleSpawner.ParticlePool.Spawn("stiker_effect");
        StickerEffect.SetParent(ImageClone.transform);
        StickerEffect.localScale = new Vector3(1, 1, 1);
        StickerEffect.localPosition = new Vector3(0, 0, -1);
        StartCoroutine(HighLightSticker(sticker));
    }

    /// <summary>
    /// Sets ImageClone's z to 0 first, then waits 1.2 s before adding the shine and starting the
    /// dolphin jump. The dolphin stays visible about 2.0 s (0.9 + 0.3 + 0.8), so the whole sequence
    /// lasts about 3.2 s.
    /// </summary>
    private IEnumerator HighLightSticker(GameObject sticker)
    {
        ImageClone.transform.localPosition = new Vector3(ImageClone.transform.localPosition.x, ImageClone.transform.localPosition.y, 0);
        yield return new WaitForSeconds(1.2f);
        IsShineOn = true;
        Transform StickerShine = ParticleSpawner.ParticlePool.Spawn("sticker_shine_1");
        StickerShine.SetParent(ImageClone.transform);
        StickerShine.localScale = new Vector3(1, 1, 1);
        StickerShine.localPosition = new Vector3(0, 0, -1);
        GameObject dolphin = transform.FindChild("Background/WaterParent/FishSpine/DolphinJump").gameObject;
        dolphin.SetActive(true);
        Spine.Unity.SkeletonAnimation dolphinSkeletonAnimation = dolphin.GetComponent<SkeletonAnimation>();
        // Clearing the tracks restarts the jump on track 0 from its first frame. The animation
        // plays once without looping.
        dolphinSkeletonAnimation.state.ClearTracks();
        dolphinSkeletonAnimation.state.SetAnimation(0, "Dolphin_Jump", false);
        LionAnimationGameplay.instance.StartCoroutine("DolphinTrailParticle");
        dolphin.GetComponent<MeshRenderer>().sortingOrder = 3;
        StartCoroutine(DolphinBigAnimation.instance.startDolphinParticle(0));
        dolphin.GetComponent<MeshRenderer>().enabled = true;
        yield return new WaitForSeconds(.9f);
        Gameplay_lionSound.instance.DolphinEyeBlink();
        yield return new WaitForSeconds(.3f);
        dolphin.GetComponent<MeshRenderer>().sortingOrder = 3;
        yield return new WaitForSeconds(.8f);
        // Only the renderer is turned off, so the DolphinJump object itself stays active for the
        // next jump.
        dolphin.GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Callback that destroys the object passed to it.
    /// </summary>
    private void onCompleteText(GameObject floatingLetter)
    {
        Destroy(floatingLetter);
    }
    #endregion
}
