/*
 * Builds one word round for the Learning or Fill-the-Blank mode of Gameplay and then stages its
 * entry animation. Each start method resets the mode flags and panel positions. It picks a word
 * from an XML image-data document using a stored score reduced modulo 62, then creates one slot
 * tile in box and one draggable letter tile in learning_abcd for each character, and colours them.
 * Both start methods then launch image_animator_start by name. That coroutine loads the letter and
 * word sounds, slides in the active mode's panels with DOTween, shows the picture, picks the first
 * slot to fill in lettercount and enables the slot colliders. Both start methods write the same
 * shared fields (img_temp_string, box, learning_abcd, LetterBox, animatormove), so building one
 * round replaces the references of the previous one.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
#pragma warning disable 0618
using LannoLin.Controllers;
public partial class Gameplay : MonoBehaviour
{

    #region Function Learns

    /// <summary>
    /// Every slot shows its letter in this mode; only the order of the tiles in the letter panel is
    /// randomised.
    /// </summary>
    public void Learning_Start()
    {
        // Pool of colour names. A name is removed once a tile uses it, so among the first tiles
        // those that take a pool colour never repeat one.
        List<string> colorname = new List<string>();
        colorname.Add("Pink");
        colorname.Add("Yellow");
        colorname.Add("Green");
        colorname.Add("Purple");
        // Resetting animatormove makes image_animator_start wait 1 s instead of 1.7 s and lets the
        // letter background slide in again.
        animatormove = false;
        transform.FindChild("Btn_Close/SliserClose").GetComponent<Slider>().value = 0;
        // Both panels are parked off screen here: the background at x 900 and the letter panel at
        // y -750. The coroutine later moves them to x 50 and y -280.
        transform.FindChild("Learning/LetterBackGround").localPosition = new Vector3(900, 75, 0);
        transform.FindChild("Learning/LettersPanel").localPosition = new Vector3(353.63f, -750, 0);
        // Exactly one of the three mode flags is true after this block.
        TracingActive = false;
        LearningActive = true;
        FilltheBlankActive = false;
        currentscore = 0;
        // Only the y of ReloadButton changes, to -470; x and z are kept.
        ReloadButton.transform.localPosition = new Vector3(ReloadButton.transform.localPosition.x, -470, ReloadButton.transform.localPosition.z);
        Learning.SetActive(true);
        LetterBox = transform.FindChild("Learning/LetterBackGround/LetterBox").gameObject;
        // Negative spacing makes neighbouring slot tiles overlap by 19 units.
        LetterBox.transform.GetComponent<HorizontalLayoutGroup>().spacing = -19;

        // These timestamps are reset again at the end of image_animator_start, once the round
        // becomes interactive.
        uptime = Time.time;
        Delay_pointingWord.Instance.uptime = Time.time;
        // A stored "0" selects word 0. Any other value is parsed, and Int32.Parse throws on
        // non-numeric text. Both branches then give value % 62: for example 75 gives 13 and 124
        // gives 0.
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Learning").Attribute("value").Value == "0")
        {
            SelectedLetterNumber = 0;
        }
        else
        {
            SelectedLetterNumber = Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Learning").Attribute("value").Value);
            if (SelectedLetterNumber % 62 == 0)
            {
                SelectedLetterNumber = 0;
            }
            else
            {
                SelectedLetterNumber = SelectedLetterNumber % 62;
            }
        }
        // Candidate words are the ImgData elements under ImageData in the learning image document,
        // matched by their id attribute as text.
        var dataValues = from entry in xdoc_imgdata_learning.Root.Element("ImageData").Elements("ImgData")
                         select entry;
        // The stored score is reduced modulo 62 above, so ids must run 0..61; a missing id makes
        // wordNode null and the next line throws.
        XElement wordNode = dataValues.Where(entry => entry.Attribute("id").Value == SelectedLetterNumber.ToString()).FirstOrDefault();
        img_temp_string = wordNode.Attribute("name").Value;
        // Only the exact setting "capital" upper-cases the word; otherwise the stored case is
        // kept.
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "capital")
        {
            img_temp_string = img_temp_string.ToUpper();
        }
        // The picture is created hidden and only shown in image_animator_start after its first
        // waits, around 2 s or more in.
        img_temp = Instantiate(img);
        img_temp.gameObject.SetActive(false);
        img_temp.transform.SetParent(Learning.transform.GetChild(0).GetChild(0).transform, false);

        img_temp.GetComponent<Image>().sprite = Resources.Load<Sprite>("images/" + img_temp_string.ToLower());
        img_temp.GetComponent<Image>().SetNativeSize();
        canvas.GetComponent<Learning_Random_Number>().Start_Randomnumber();
        // Slot prefab choice, shown for "APPLE" (length 5): index 0 uses FirstLetter, 1
        // EvenLetter, 2 OddLetter, 3 EvenLetter, 4 LastOddLetter. When the last index is odd,
        // LastEvenLetter is used and widened to 110.
        for (int j = 0; j < img_temp_string.Length; j++)
        {
            if (j == 0)
            {
                box[j] = Instantiate(FirstLetter);
            }
            else if (j == img_temp_string.Length - 1)
            {
                if (j % 2 == 0)
                {
                    box[j] = Instantiate(LastOddLetter);
                }
                else
                {
                    box[j] = Instantiate(LastEvenLetter);
                    box[j].transform.GetComponent<LayoutElement>().preferredWidth = 110;
                }
            }
            else if (j % 2 != 0)
            {
                box[j] = Instantiate(EvenLetter);
            }
            else if (j % 2 == 0)
            {
                box[j] = Instantiate(OddLetter);
            }
            // Slots are named btn_box_0, btn_box_1 and so on, in word order.
            box[j].gameObject.name = "btn_box_" + j;
            box[j].gameObject.transform.SetParent(LetterBox.transform, false);
            GameObject textObject = box[j].gameObject.transform.GetChild(0).GetChild(0).gameObject;
            textObject.GetComponent<Text>().text = (img_temp_string[j].ToString());
            // Slot letters start light blue with a white outline. Fill-the-Blank later turns its
            // visible slots white.
            textObject.GetComponent<Text>().color = new Color32(140, 219, 233, 255);
            textObject.GetComponent<Outline>().effectColor = new Color32(255, 255, 255, 255);
            // Even indices use Learning_Letter1 and every odd index uses Learning_Letter2,
            // including the last one.
            if (j % 2 == 0)
            {
                learning_abcd[j] = Instantiate(Learning_Letter1);
            }
            else if (j == img_temp_string.Length - 1)
            {
                learning_abcd[j] = Instantiate(Learning_Letter2);
            }
            else
            {
                learning_abcd[j] = Instantiate(Learning_Letter2);
            }
            learning_abcd[j].transform.SetParent(Learning.transform.FindChild("LettersPanel/Panel").transform, false);
            // The tile at position j shows the letter at a drawn index rather than letter j, so
            // tile order differs from word order, while slot j keeps letter j.
            int letterIndex = canvas.GetComponent<Learning_Random_Number>().Learning_Randomnumber();
            learning_abcd[j].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = img_temp_string[letterIndex].ToString();
            learning_abcd[j].name = img_temp_string[letterIndex].ToString();
            // The colour name comes from CharacterImages for the tile's letter, before any
            // replacement from the pool.
            Img_temp_color = CharacterImages.Instance.GetImageData(img_temp_string[letterIndex].ToString());
            // A letter whose colour is not among the unused names gets a random unused colour
            // instead, so neighbouring tiles differ; once all four are used, from the fifth letter
            // on, a letter keeps its own colour.
            if (!colorname.Contains(Img_temp_color) && colorname.Count > 0)
            {
                DolphinAnimation.instance.ShuffleGenericList<string>(colorname);
                Img_temp_color = colorname[0];
            }
            // The chosen colour is applied as fill and outline. List.Remove simply returns false
            // when the colour is no longer in the pool.
            DroppingLetterColor(true, Img_temp_color, j, learning_abcd[j]);
            DroppingLetterOutline(Img_temp_color, learning_abcd[j]);
            colorname.Remove(Img_temp_color);
        }
        // Gives tiles with repeated letters distinct object names. For tiles named P, P, P: j at
        // the first P renames the others to P0 and P1. Later passes compare P0 with P1 and find no
        // match.
        for (int j = 0; j < img_temp_string.Length; j++)
        {
            int counter = 0;
            for (int k = j + 1; k < img_temp_string.Length; k++)
            {
                if (learning_abcd[j].name == (learning_abcd[k].name))
                {
                    // The new name is built from the tile's text, which equals its original name,
                    // plus a counter that starts at 0 for each j.
                    learning_abcd[k].name = ((learning_abcd[k].transform.GetChild(0).GetChild(0).GetComponent<Text>().text) + counter.ToString());
                    counter++;
                }
            }
        }
        // On the first Learning round, the first tile whose letter is C or c is moved to sibling
        // index 1, the second place in the panel. Later matches are ignored because of the break.
        if (LearningScore == 0)
        {
            for (int j = 0; j < img_temp_string.Length; j++)
            {
                Text tileText = learning_abcd[j].transform.FindChild("GameObject/Text").GetComponent<Text>();
                if (tileText.text == "C" || tileText.text == "c")
                {
                    learning_abcd[j].transform.SetSiblingIndex(1);
                    break;
                }
            }
        }
        // Started by string name, so it can also be stopped by that name.
        StartCoroutine("image_animator_start");
    }

    #endregion

    #region FillTheBlank
    /// <summary>
    /// Builds the same tiles as Learning_Start, using the FillTheBlank score and image document. It
    /// then hides about half of the slot letters and colours the visible slots to match their
    /// letter tiles. The first round also gets special handling.
    /// </summary>
    public void FillTheBlank_Start()
    {
        List<string> colorname = new List<string>();
        colorname.Add("Pink");
        colorname.Add("Yellow");
        colorname.Add("Green");
        colorname.Add("Purple");
        animatormove = false;
        transform.FindChild("Btn_Close/SliserClose").GetComponent<Slider>().value = 0;
        transform.FindChild("FillTheBlank/LetterBackGround").localPosition = new Vector3(900, 75, 0);
        transform.FindChild("FillTheBlank/LettersPanel").localPosition = new Vector3(353.63f, -750, 0);
        TracingActive = false;
        LearningActive = false;
        FilltheBlankActive = true;
        currentscore = 0;
        ReloadButton.transform.localPosition = new Vector3(ReloadButton.transform.localPosition.x, -470, ReloadButton.transform.localPosition.z);
        FillTheBlank.SetActive(true);
        LetterBox = transform.FindChild("FillTheBlank/LetterBackGround/LetterBox").gameObject;
        LetterBox.transform.GetComponent<HorizontalLayoutGroup>().spacing = -19;

        uptime = Time.time;
        Delay_pointingWord.Instance.uptime = Time.time;
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("FillTheBlank").Attribute("value").Value == "0")
        {
            SelectedLetterNumber = 0;
        }
        else
        {
            SelectedLetterNumber = Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("FillTheBlank").Attribute("value").Value);
            if (SelectedLetterNumber % 62 == 0)
            {
                SelectedLetterNumber = 0;
            }
            else
            {
                SelectedLetterNumber = SelectedLetterNumber % 62;
            }
        }

        var dataValues = from entry in xdoc_imgdata_filltheblank.Root.Element("ImageData").Elements("ImgData")
                         select entry;
        XElement wordNode = dataValues.Where(entry => entry.Attribute("id").Value == SelectedLetterNumber.ToString()).FirstOrDefault();
        img_temp_string = wordNode.Attribute("name").Value;
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "capital")
        {
            img_temp_string = img_temp_string.ToUpper();
        }
        img_temp = Instantiate(img);
        img_temp.gameObject.SetActive(false);
        img_temp.transform.SetParent(FillTheBlank.transform.GetChild(0).GetChild(0).transform, false);

        img_temp.GetComponent<Image>().sprite = Resources.Load<Sprite>("images/" + img_temp_string.ToLower());
        img_temp.GetComponent<Image>().SetNativeSize();
        canvas.GetComponent<Learning_Random_Number>().Start_Randomnumber();
        for (int j = 0; j < img_temp_string.Length; j++)
        {
            if (j == 0)
            {
                box[j] = Instantiate(FirstLetter);
            }
            else if (j == img_temp_string.Length - 1)
            {
                if (j % 2 == 0)
                {
                    box[j] = Instantiate(LastOddLetter);
                }
                else
                {
                    box[j] = Instantiate(LastEvenLetter);
                    box[j].transform.GetComponent<LayoutElement>().preferredWidth = 110;
                }
            }
            else if (j % 2 != 0)
            {
                box[j] = Instantiate(EvenLetter);
            }
            else if (j % 2 == 0)
            {
                box[j] = Instantiate(OddLetter);
            }
            box[j].gameObject.name = "btn_box_" + j;
            box[j].gameObject.transform.SetParent(LetterBox.transform, false);
            GameObject textObject = box[j].gameObject.transform.GetChild(0).GetChild(0).gameObject;
            textObject.GetComponent<Text>().text = (img_temp_string[j].ToString());
            textObject.GetComponent<Text>().color = new Color32(140, 219, 233, 255);
            textObject.GetComponent<Outline>().effectColor = new Color32(255, 255, 255, 255);
            if (j % 2 == 0)
            {
                learning_abcd[j] = Instantiate(Learning_Letter1);
            }
            else if (j == img_temp_string.Length - 1)
            {
                learning_abcd[j] = Instantiate(Learning_Letter2);
            }
            else
            {
                learning_abcd[j] = Instantiate(Learning_Letter2);
            }
            learning_abcd[j].transform.SetParent(FillTheBlank.transform.FindChild("LettersPanel/Panel").transform, false);
            int letterIndex = canvas.GetComponent<Learning_Random_Number>().Learning_Randomnumber();
            learning_abcd[j].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = img_temp_string[letterIndex].ToString();
            learning_abcd[j].name = img_temp_string[letterIndex].ToString();
            Img_temp_color = CharacterImages.Instance.GetImageData(img_temp_string[letterIndex].ToString());
            if (!colorname.Contains(Img_temp_color) && colorname.Count > 0)
            {
                DolphinAnimation.instance.ShuffleGenericList<string>(colorname);
                Img_temp_color = colorname[0];
            }
            DroppingLetterColor(true, Img_temp_color, j, learning_abcd[j]);
            DroppingLetterOutline(Img_temp_color, learning_abcd[j]);
            colorname.Remove(Img_temp_color);
        }
        // Integer division hides Length/2 slot letters: 2 for a five-letter word, 0 for a
        // one-letter word. Indices come from FillBlanks_RandomNumber after its reset.
        canvas.GetComponent<FillBlanks_RandomNumber>().Start_Randomnumber();
        for (int j = 0; j < img_temp_string.Length / 2; j++)
        {
            int hiddenIndex = canvas.GetComponent<FillBlanks_RandomNumber>().FillBlanksRandomNumber();

            box[hiddenIndex].transform.FindChild("GameObject/Text").gameObject.SetActive(false);
        }
        // Each slot that is still visible takes the sprite name of the first letter tile with the
        // same text as its colour, and its text turns white. Hidden slots keep the light-blue
        // text, which marks them as blanks.
        for (int j = 0; j < img_temp_string.Length; j++)
        {
            if (box[j].transform.GetChild(0).GetChild(0).gameObject.activeSelf)
            {
                for (int l = 0; l < img_temp_string.Length; l++)
                {

                    // Matching is by text, so for repeated letters every visible slot copies the
                    // colour of the earliest matching tile.
                    if (box[j].transform.FindChild("GameObject/Text").GetComponent<Text>().text == learning_abcd[l].transform.FindChild("GameObject/Text").GetComponent<Text>().text)
                    {
                        string spriteName = learning_abcd[l].transform.FindChild("GameObject").GetComponent<Image>().sprite.name;
                        DroppingLetterColor(false, spriteName, j, box[j]);
                        DroppingLetterOutline(spriteName, box[j]);
                        box[j].transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                        break;
                    }
                }
            }
        }
        for (int j = 0; j < img_temp_string.Length; j++)
        {
            int counter = 0;
            for (int k = j + 1; k < img_temp_string.Length; k++)
            {
                if (learning_abcd[j].name == (learning_abcd[k].name))
                {
                    learning_abcd[k].name = ((learning_abcd[k].transform.GetChild(0).GetChild(0).GetComponent<Text>().text) + counter.ToString());
                    counter++;
                }
            }

        }
        // First Fill-the-Blank round: the H tile is moved to second place, and slot 0 is forced
        // blank with a disabled sprite. The first slot after it that is hidden gets revealed and
        // coloured. For "HAT" with slot 2 hidden at random, slot 2 is revealed, so only slot 0
        // stays blank.
        if (FillTheBlankScore == 0)
        {
            for (int j = 0; j < img_temp_string.Length; j++)
            {
                string tileLetter = learning_abcd[j].transform.FindChild("GameObject/Text").GetComponent<Text>().text;
                if (tileLetter == "H" || tileLetter == "h")
                {
                    learning_abcd[j].transform.SetSiblingIndex(1);
                    break;
                }
            }
            // The disabled sprite only replaces the look of slot 0. Its text is hidden on the next
            // line, so it counts as a blank for lettercount.
            box[0].transform.FindChild("GameObject").GetComponent<Image>().sprite = Resources.Load<Sprite>("LettersImages/Disable_First_1");
            box[0].transform.FindChild("GameObject/Text").gameObject.SetActive(false);
            for (int j = 1; j < img_temp_string.Length; j++)
            {
                if (!box[j].transform.FindChild("GameObject/Text").gameObject.activeSelf)
                {
                    for (int l = 0; l < img_temp_string.Length; l++)
                    {

                        if (box[j].transform.FindChild("GameObject/Text").GetComponent<Text>().text == learning_abcd[l].transform.FindChild("GameObject/Text").GetComponent<Text>().text)
                        {
                            string spriteName = learning_abcd[l].transform.FindChild("GameObject").GetComponent<Image>().sprite.name;
                            DroppingLetterColor(false, spriteName, j, box[j]);
                            DroppingLetterOutline(spriteName, box[j]);
                            box[j].transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                            box[j].transform.FindChild("GameObject/Text").gameObject.SetActive(true);
                            // This sets the revealed text white again, after the colour set two
                            // lines above.
                            box[j].transform.FindChild("GameObject/Text").GetComponent<Text>().color = new Color(255, 255, 255, 255);
                            break;
                        }
                    }
                    // The loop stops at the first hidden slot even when no tile text matched it,
                    // so at most one slot is revealed.
                    break;
                }
            }
        }
        StartCoroutine("image_animator_start");
    }
    #endregion
    /// <summary>
    /// Plays the whole-word clip LetterSound, loaded in image_animator_start just before this
    /// starts, 1.2 s after the call. Nothing plays when sound is disabled.
    /// </summary>
    IEnumerator LionImageStringSound(string imagestring)
    {
        if (AudioManager.isSoundEnabled)
        {
            yield return new WaitForSeconds(1.2f);
            currentAudio.PlayOneShot(LetterSound);
        }
    }

    #region CurrentImage
    /// <summary>
    /// Runs after either start method, or whenever Tracing is active. Its waits add up to about
    /// 3.85 s, or 4.55 s when animatormove is already true, before the round accepts input.
    /// </summary>
    IEnumerator image_animator_start()  //For Animation Delay Images
    {
        Btn_Next.transform.localPosition = new Vector3(Btn_Next.transform.localPosition.x, -470, Btn_Next.transform.localPosition.z);
        ReloadButton.transform.localPosition = new Vector3(ReloadButton.transform.localPosition.x, -470, ReloadButton.transform.localPosition.z);
        // Copies the main menu's ForceToOrder for this round.
        ForceToOrder = Main_menu.MainmenuInstance.ForceToOrder;
        // 1.7 s when the background has already slid in; 1 s after a start method has reset
        // animatormove.
        if (animatormove)
        {
            yield return new WaitForSeconds(1.7f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        // The butterfly effect comes from Resources and is renamed to a fixed name.
        butterfly = (GameObject)Instantiate(Resources.Load("Particles/UIParticles/prefabs/butterfly_parent"));
        butterfly.name = "butterfly";
        BarFilling.instance.ShowBar();
        // Cleared first so that only this word's letters have sounds; the same dictionary is
        // refilled per word.
        WordSounds.Clear();
        // Keys are lower-case letters. With phonics on, "a" loads ABCD/aaa; with phonics off it
        // loads ABCD/A.
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            string letter = box[i].transform.FindChild("GameObject/Text").GetComponent<Text>().text.ToLower();
            if (Main_menu.MainmenuInstance.PhonicSound)
            {
                // A repeated letter, such as the second P in "APPLE", sets its entry again.
                WordSounds[letter.ToLower()] = Resources.Load<AudioClip>("Sound/ABC Spell/WordSound/ABCD/" + letter + letter + (letter));

            }
            else
            {
                WordSounds[letter.ToLower()] = Resources.Load<AudioClip>("Sound/ABC Spell/WordSound/ABCD/" + letter.ToUpper());
            }
        }
        // The whole-word clip path uses the upper-case word, whatever the letter style is.
        LetterSound = Resources.Load<AudioClip>("Sound/ABC Spell/WordSound/" + img_temp_string.ToUpper());
        LionAnimationGameplay.instance.EnterNewSceneAnimation();
        StartCoroutine("LionImageStringSound", img_temp_string);
        ishelpinable = true;
        HelpOffOnNext = false;
        uptime = Time.time;
        Delay_pointingWord.Instance.uptime = Time.time;


        // Tracing is checked first, then Learning, then FillTheBlank. Each branch sets the letter
        // panel to x 0, y -750, replacing the x of 353.63 set by the start methods.
        if (Tracing.activeSelf)
        {
            GameObject LetterBackground = Tracing.transform.GetChild(0).gameObject;
            transform.FindChild("Tracing/LettersPanel").localPosition = new Vector3(0, -750, 0);
            LetterBackground.transform.FindChild("LetterBox").localScale = Vector3.one;
            // The background slides to x 50 over 0.5 s only once, and animatormove stays true
            // until a start method resets it.
            if (!animatormove)
            {
                LetterBackground.transform.DOLocalMoveX(50, 0.5f);
                animatormove = true;
            }
        }
        else if (Learning.activeSelf)
        {
            GameObject LetterBackground = Learning.transform.GetChild(0).gameObject;
            transform.FindChild("Learning/LettersPanel").localPosition = new Vector3(0, -750, 0);
            LetterBackground.transform.FindChild("LetterBox").localScale = Vector3.one;
            if (!animatormove)
            {
                LetterBackground.transform.DOLocalMoveX(50, 0.5f);
                animatormove = true;
            }
        }
        else if (FillTheBlank.activeSelf)
        {
            GameObject LetterBackground = FillTheBlank.transform.GetChild(0).gameObject;
            transform.FindChild("FillTheBlank/LettersPanel").localPosition = new Vector3(0, -750, 0);
            LetterBackground.transform.FindChild("LetterBox").localScale = Vector3.one;
            if (!animatormove)
            {
                LetterBackground.transform.DOLocalMoveX(50, 0.5f);
                animatormove = true;
            }
        }
        // After 1.1 s the bird entry runs, for Fill-the-Blank only, and the picture appears. One
        // second later the letter panel rises.
        yield return new WaitForSeconds(1.1f);
        if (FillTheBlank.activeSelf)
        {
            Bird.GetComponent<BirdAnimation>().StartCoroutine("BirdEntryAnimFillBlank");
        }
        img_temp.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        if (Tracing.activeSelf)
        {
            for (int i = 0; i < img_temp_string.Length; i++)
            {
                GameObject LetterPanel = Tracing.transform.GetChild(1).gameObject;
                LetterPanel.transform.DOLocalMoveY(-280, 0.5f);
            }
            // Tracing and Learning begin filling at slot 0.
            lettercount = 0;
        }
        else if (Learning.activeSelf)
        {
            GameObject LetterPanel = Learning.transform.GetChild(1).gameObject;
            LetterPanel.transform.DOLocalMoveY(-280, 0.5f);
            lettercount = 0;
        }
        else if (FillTheBlank.activeSelf)
        {
            GameObject LetterPanel = FillTheBlank.transform.GetChild(1).gameObject;
            LetterPanel.transform.DOLocalMoveY(-280, 0.5f);
            for (int i = 0; i < img_temp_string.Length; i++)
            {
                // Fill-the-Blank begins at the first hidden slot. If none is hidden, lettercount
                // keeps its previous value.
                if (!box[i].transform.FindChild("GameObject/Text").gameObject.activeSelf)
                {
                    lettercount = i;
                    break;
                }
            }
        }
        // Slot colliders are enabled only after the panels have been moved into place.
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            box[i].transform.GetComponent<BoxCollider>().enabled = true;
        }
        StartCoroutine("InstructionHelp");

        yield return new WaitForSeconds(0.75f);
        // After another 0.75 s the close button appears and the typed target, its counter and the
        // word-completed flag are reset.
        CloseButton.SetActive(true);
        target_string = string.Empty;
        str_number = 0;
        uptime = Time.time;
        Delay_pointingWord.Instance.uptime = Time.time;
        Delay_pointingWord.Instance.IsWordCompleted = false;

    }
    #endregion
}
