/*
 * Runs the word-building game screen for three modes: tracing, learning and fill-the-blank.
 * GameplayStart reads scores and the hint setting from the settings XML, then starts the mode
 * whose main-menu flag is set. Tracing_Start picks a word, fills the LetterBox with one target box
 * per letter, and fills the letters panel with colour-coded letter tiles. Update runs an idle-hint
 * timer based on uptime and passes each touch to OnMouseDown, MouseDrag or OnMouseUp by phase. The
 * idle coroutines pulse tiles for unfilled boxes, flag boxes that are still empty, then reset
 * uptime and re-arm ishelpinable so the hint can repeat.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System;

public partial class Gameplay : MonoBehaviour
{
    private float MouseDown_time;
    private float MouseUp_time;
    private float diff_time;

    public AnimationClip HintForGift;
    private bool isitweenenable = true;
    private bool IsShineOn = true;
    public GameObject eventsystem;
    private GameObject butterfly;
    #region xml_docs_and_other_declaration
    private XDocument xdoc_imgdata_tracing;
    private XDocument xdoc_imgdata_learning;
    private XDocument xdoc_imgdata_filltheblank;
    private XDocument Temp;
    private XDocument ImageCollected;
    private Transform watershine_1;
    private Transform watershine_2;
    #endregion
    #region private_float_varibles
    /// <summary>
    /// Start time of the idle-hint window; Tracing_Start and the idle hint coroutines set it to
    /// Time.time, and Update fires a hint 5 to 6 seconds later.
    /// </summary>
    private float uptime;
    #endregion
    #region private_Int_varibles
    [HideInInspector]
    public int ReportCount = -1;
    private int currentscore;
    private int str_number;
    private int GoodLuckScore;
    private int object_check;
    [HideInInspector]
    public int imagecount = -1;
    private int LearningSpellingLetterCount;
    [HideInInspector]
    public int Xml_Count;
    private int stickercount;
    private int MontessoriScore;
    private int LearningScore;
    private int FillTheBlankScore;
    private int GiftScore;
    private int StickerScores;
    private int FinalScore;
    private int COUNT;
    private int closehelp;
    private int CelebrationScore;
    private int StickerPanelCount;
    #endregion
    #region Private_bool_varibles
    [HideInInspector]
    public bool ForceToOrder = true;
    public bool destroy_letter = true;
    private bool IsStickerPicked;
    [HideInInspector]
    public bool Qwertykeyboardlayout;
    public bool MouseDown = true;
    public bool IsClosePressed = true;
    public bool IsParadeTrue;
    [HideInInspector]
    public bool ishelpinable;
    private int lettercount;
    private int incorrectlettercount;
    private bool IsCelebrationCompleted;
    #endregion
    #region private_String_varibles
    [HideInInspector]
    public string img_temp_string;
    private string target_string;
    private string Img_temp_color;
    private string StickerName = string.Empty;
    #endregion
    #region private_prefab_Slider_Gameobjects
    public GameObject letterobject;
    public GameObject letterobject1;
    public GameObject Bird;
    public GameObject FirstLetter;
    public GameObject LastEvenLetter;
    public GameObject LastOddLetter;
    public GameObject EvenLetter;
    public GameObject OddLetter;
    public GameObject Sticker;
    public GameObject StickerImage;
    public GameObject Learning_Letter1;
    public GameObject Learning_Letter2;
    public GameObject Img_Sticker;
    public GameObject HandClickHelp;
    public GameObject CloseDark;
    public GameObject CloseLight;
    public GameObject Leaves;
    public GameObject StickerCollection;
    public GameObject CloseButton;
    public GameObject LionShadow;
    public GameObject ReloadButton;
    public GameObject Btn_Next;
    public GameObject canvas;
    public GameObject Learning;
    public GameObject Tracing;
    public GameObject FillTheBlank;
    private GameObject GiftBox;
    private GameObject StickerClone;
    private GameObject ImageClone;
    private GameObject handhelp;
    private GameObject handhelpclose;
    private GameObject LetterBox;
    private GameObject UpperLine;
    private GameObject MiddleLine;
    private GameObject LowerLine;
    #endregion
    #region private_GameObject_array_varibles_of_type_Transform_Script
    /// <summary>
    /// Letter objects with room for 26 entries; IdleTracingImageAlphaChange indexes all 26 without
    /// a null check.
    /// </summary>
    private GameObject[] abcd = new GameObject[26];
    private GameObject[] temporary_letter = new GameObject[26];
    /// <summary>
    /// Letter tiles, one per letter position of the current word, so words can have at most ten
    /// letters.
    /// </summary>
    private GameObject[] learning_abcd = new GameObject[10];
    [HideInInspector]
    public GameObject trail;
    [HideInInspector]
    public GameObject[] box = new GameObject[10];
    #endregion
    #region private_back_sprite_varibles
    public Image img;
    [HideInInspector]
    public Image img_temp;
    private Slider Closeslider;
    private RectTransform new_pos;
    #endregion
    public Dictionary<string, AudioClip> WordSounds = new Dictionary<string, AudioClip>();
    private Text box_text_letter;
    private AudioClip letter_clip;

    private bool capital;
    private bool HelpOffOnNext;
    private bool gamejuststart;
    private bool TracingActive;
    private bool LearningActive;
    private bool FilltheBlankActive;
    private bool isStickerScreen;
    private bool animatormove;
    private bool giftopen;
    private bool TracingPressed;
    private bool LearningPressed;
    private bool FillTheBlankPressed;
    public AudioClip CollectSticker_sound;
    public AudioClip GameBackgroundsound;
    public AudioClip ParadeBackground;
    [HideInInspector]
    public AudioClip LetterSound;


    /// <summary>
    /// Shared instance; Awake assigns it only while it is null, so the first Gameplay to wake keeps
    /// it.
    /// </summary>
    public static Gameplay instance = null;
    AudioSource currentAudio;
    private bool isFingerDrag;
    /// <summary>
    /// Id of the word picked from the tracing data, kept in the range 0 to 61 by Tracing_Start.
    /// </summary>
    private static int SelectedLetterNumber = -1;
    public bool HintFirstTime;
    private bool HintEnable;
    public bool IsGreaatJobOn;
    public bool IsGoodJobDone;
    private bool NextClicked;
    private bool ReloadClicked;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Caches this object's AudioSource, initialises DOTween before any tweens run, and sets
        // the canvas audio to 0.4 volume.
        currentAudio = GetComponent<AudioSource>();
        DOTween.Init();
        gamejuststart = true;
        canvas.GetComponent<AudioSource>().volume = 0.4f;
    }
    /// <summary>
    /// Loads shared data and score values, then starts one mode. Flags are checked in the order
    /// tracing, learning, fill-the-blank, and only the first set flag counts. Only that mode's
    /// score is parsed, so the other score fields keep earlier values (0 on first run). If no flag
    /// is set, no mode starts, but the bar reset still runs.
    /// </summary>
    public void GameplayStart()
    {
        xdoc_imgdata_tracing = canvas.GetComponent<xdocument_handling>().ImgData_tracing;
        xdoc_imgdata_learning = canvas.GetComponent<xdocument_handling>().ImgData_learning;
        xdoc_imgdata_filltheblank = canvas.GetComponent<xdocument_handling>().ImgData_filltheblank;
        ImageCollected = canvas.GetComponent<xdocument_handling>().ImageCollected;
        // Int32.Parse throws if the attribute is missing or not a whole number, so the settings
        // file must hold numeric score values.
        StickerScores = Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("StickerScore").Attribute("value").Value);
        GiftScore = Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("GiftScore").Attribute("value").Value);
        // Hints are enabled only when the stored value is exactly the lowercase string "true".
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("Hint").Attribute("value").Value == "true")
        {
            HintEnable = true;
        }
        else
        {
            HintEnable = false;
        }
        CloseDark.SetActive(false);
        transform.FindChild("LionSpine/Lion").gameObject.SetActive(true);
        transform.FindChild("LionSpine/mask").localPosition = new Vector2(370, 140);
        TracingPressed = Main_menu.MainmenuInstance.TracingButtonPressed;
        LearningPressed = Main_menu.MainmenuInstance.LearningButtonPressed;
        FillTheBlankPressed = Main_menu.MainmenuInstance.FillTheBlankesPressed;
        if (TracingPressed)
        {
            MontessoriScore = Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Montessori").Attribute("value").Value);
            Tracing_Start();
        }
        else if (LearningPressed)
        {
            LearningScore = Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Learning").Attribute("value").Value);
            Learning_Start();
        }
        else if (FillTheBlankPressed)
        {
            FillTheBlankScore = Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("FillTheBlank").Attribute("value").Value);
            FillTheBlank_Start();
        }
        // Starts the coroutine by name on the BarFilling instance, so it runs on that object and
        // stops if that object is disabled.
        BarFilling.instance.StartCoroutine("ResetBar");
    }

    // Update is called once per frame
    void Update()
    {
        // The hint fires only while 5 to 6 seconds have passed since uptime, and only while the
        // main screen is hidden. Past 6 seconds, no hint fires until uptime is reset.
        if (((Time.time - uptime) >= 5) && (Time.time - uptime <= 6) && HintEnable && ishelpinable && !canvas.transform.FindChild("MainScreen").gameObject.activeSelf)
        {
            // Cleared at once so the hint starts a single time within the one-second window
            // instead of every frame.
            ishelpinable = false;
            if (img_temp_string != null)
            {
                // Tracing and learning both use the learning hint sequence; HelpOffOnNext
                // suppresses hints in every mode.
                if ((Main_menu.MainmenuInstance.TracingButtonPressed) && (!HelpOffOnNext))
                {
                    StartCoroutine("IdleLearningGameplayAnimation");
                }
                else if ((Main_menu.MainmenuInstance.LearningButtonPressed) && (!HelpOffOnNext))
                {
                    StartCoroutine("IdleLearningGameplayAnimation");
                }
                else if ((Main_menu.MainmenuInstance.FillTheBlankesPressed) && (!HelpOffOnNext))
                {
                    StartCoroutine("IdleFillTheBlankGameplayAnimation");
                }

            }
        }

        // Stationary touches go to the drag handler, so MouseDrag is called every frame a finger
        // is down. Canceled touches are handled like Ended ones. The finger id is passed so
        // handlers can tell fingers apart.
        Touch[] myTouches = Input.touches;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.touches[i].phase == TouchPhase.Began)
            {
                OnMouseDown(myTouches[i].position, myTouches[i].fingerId);
            }
            else if ((Input.touches[i].phase == TouchPhase.Moved) || (Input.touches[i].phase == TouchPhase.Stationary))
            {
                MouseDrag(myTouches[i].position, myTouches[i].fingerId);
            }
            else if ((Input.touches[i].phase == TouchPhase.Ended) || (Input.touches[i].phase == TouchPhase.Canceled))
            {
                OnMouseUp(myTouches[i].position, myTouches[i].fingerId);
            }
        }
    }
    /// <summary>
    /// After a short wait, creates the close-button hand animation only if none exists, so repeated
    /// starts never stack copies; closehelp counts how many were created.
    /// </summary>
    IEnumerator HandHelpForClose()
    {
        yield return new WaitForSeconds(0.01f);
        if (handhelpclose == null)
        {
            handhelpclose = Instantiate(HandClickHelp);
            handhelpclose.name = "handhelpclose";
            handhelpclose.transform.SetParent(transform);
            handhelpclose.transform.GetComponent<Animator>().SetTrigger("HandCloseHelp");
            closehelp++;
        }
    }
    int fingerID = -1;
    /// <summary>
    /// Tweens any resized letter objects back to scale 1 over one second. After 0.3 seconds, it
    /// shows the Img_Disable overlay on each box whose Text child is still inactive, meaning that
    /// letter has not been placed yet.
    /// </summary>
    IEnumerator IdleTracingGameplayAnimation()
    {
        yield return new WaitForSeconds(0.05f);
        int i = 0;
        while (i < abcd.Length)
        {
            if (abcd[i] != null)
            {
                if (abcd[i].transform.localScale != new Vector3(1f, 1f, 1f))
                {
                    abcd[i].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
                }
            }
            i++;
        }
        yield return new WaitForSeconds(0.3f);
        for (int i_img_num = 0; i_img_num < img_temp_string.Length; i_img_num++)
        {
            if (!box[i_img_num].transform.FindChild("GameObject/Text").gameObject.activeSelf)
            {
                box[i_img_num].transform.FindChild("GameObject/Img_Disable").gameObject.SetActive(true);
                box[i_img_num].transform.FindChild("GameObject/Img_Disable").GetComponent<Animator>().SetTrigger("ImageChange");
            }
        }
    }
    /// <summary>
    /// Sets all 26 letter objects straight to scale 1 with no tween, then after 0.3 seconds flags
    /// unplaced boxes the same way as the tracing animation.
    /// </summary>
    IEnumerator IdleTracingImageAlphaChange()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < 26; i++)
        {
            abcd[i].transform.localScale = new Vector3(1f, 1f, 1f);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i_img_num1 = 0; i_img_num1 < img_temp_string.Length; i_img_num1++)
        {
            if (!box[i_img_num1].transform.FindChild("GameObject/Text").gameObject.activeSelf)
            {
                box[i_img_num1].transform.FindChild("GameObject/Img_Disable").gameObject.SetActive(true);
                box[i_img_num1].transform.FindChild("GameObject/Img_Disable").GetComponent<Animator>().SetTrigger("ImageChange");
            }
        }
    }
    /// <summary>
    /// Pulses each still-visible tile, one every 0.5 seconds, so a five-letter word takes about 2.5
    /// seconds. Then it resets uptime and re-arms the hint, so the next hint comes about five
    /// seconds after this sequence ends.
    /// </summary>
    IEnumerator IdleLearningGameplayAnimation()
    {
        yield return new WaitForSeconds(0.01f);
        int k = 0;
        while (k < img_temp_string.Length)
        {
            if (learning_abcd[k] != null && learning_abcd[k].transform.GetChild(0).gameObject.activeSelf)
            {
                learning_abcd[k].transform.GetComponent<Animator>().SetTrigger("letter_hint");
            }
            yield return new WaitForSeconds(0.5f);
            k++;
        }
        StartCoroutine("IdleLearningImageAlphaChange");
        uptime = Time.time;
        ishelpinable = true;
    }
    /// <summary>
    /// Restores tile scale after the hint pulse, then flags boxes whose text red channel rounds to
    /// 0.55.
    /// </summary>
    IEnumerator IdleLearningImageAlphaChange()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            if (learning_abcd[i] != null)
            {
                learning_abcd[i].transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        yield return new WaitForSeconds(0.3f);
        for (int i_img_num2 = 0; i_img_num2 < img_temp_string.Length; i_img_num2++)
        {
            if (box[i_img_num2] != null)
            {
                // 0.55 matches the hint colour set in Tracing_Start: 140/255 ≈ 0.549, which rounds
                // to 0.55. A box still showing that colour is unfilled. Invariant culture keeps
                // the decimal point a dot on every device locale.
                if (Math.Round(box[i_img_num2].transform.FindChild("GameObject/Text").GetComponent<Text>().color.r, 2).ToString(System.Globalization.CultureInfo.InvariantCulture) == "0.55")
                {
                    box[i_img_num2].transform.FindChild("GameObject/Img_Disable").gameObject.SetActive(true);
                    box[i_img_num2].transform.FindChild("GameObject/Img_Disable").GetComponent<Animator>().SetTrigger("ImageChange");
                }
            }
        }
    }
    /// <summary>
    /// For each box whose letter is still hidden, pulses the first tile showing the same letter.
    /// The break means only one tile is pulsed when a letter repeats. The wait is 0.5 seconds per
    /// position whether or not anything pulsed.
    /// </summary>
    IEnumerator IdleFillTheBlankGameplayAnimation()
    {
        yield return new WaitForSeconds(0.01f);
        int k = 0;
        while (k < img_temp_string.Length)
        {
            if (box[k] != null)
            {
                if (!box[k].transform.GetChild(0).GetChild(0).gameObject.activeSelf)
                {
                    for (int k1 = 0; k1 < img_temp_string.Length; k1++)
                    {
                        // Compares the visible letter text, not the object names, because
                        // duplicate tiles were given suffixed names in Tracing_Start.
                        if (box[k].transform.GetChild(0).GetChild(0).GetComponent<Text>().text.Equals(learning_abcd[k1].transform.GetChild(0).GetChild(0).GetComponent<Text>().text))
                        {
                            learning_abcd[k1].transform.GetComponent<Animator>().SetTrigger("letter_hint");
                            break;
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);

            k++;
        }
        StartCoroutine("IdleFillTheBlankScaleChange");
        uptime = Time.time;
        ishelpinable = true;
    }
    /// <summary>
    /// Same reset-and-flag steps as IdleLearningImageAlphaChange, started after the fill-the-blank
    /// hint.
    /// </summary>
    IEnumerator IdleFillTheBlankScaleChange()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            if (learning_abcd[i] != null)
            {
                learning_abcd[i].transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        yield return new WaitForSeconds(0.3f);
        for (int i_img_num2 = 0; i_img_num2 < img_temp_string.Length; i_img_num2++)
        {
            if (box[i_img_num2] != null)
            {
                if (Math.Round(box[i_img_num2].transform.FindChild("GameObject/Text").GetComponent<Text>().color.r, 2).ToString(System.Globalization.CultureInfo.InvariantCulture) == "0.55")
                {
                    box[i_img_num2].transform.FindChild("GameObject/Img_Disable").gameObject.SetActive(true);
                    box[i_img_num2].transform.FindChild("GameObject/Img_Disable").GetComponent<Animator>().SetTrigger("ImageChange");
                }
            }
        }
    }
    #region Montessori_Func
    public void Tracing_Start()
    {

        // The four colours tiles can take; each one is removed once used, so no two of the first
        // four tiles share a colour.
        List<string> color = new List<string>();
        color.Add("Pink");
        color.Add("Yellow");
        color.Add("Green");
        color.Add("Purple");
        animatormove = false;
        // Resets the close slider and moves the panels to their start positions before the word is
        // built.
        transform.FindChild("Btn_Close/SliserClose").GetComponent<Slider>().value = 0;
        transform.FindChild("Tracing/LetterBackGround").localPosition = new Vector3(900f, 75f, 0);
        transform.FindChild("Tracing/LettersPanel").localPosition = new Vector3(353.63f, -750f, 0);
        TracingActive = true;
        LearningActive = false;
        FilltheBlankActive = false;
        // Score for this word starts at zero on each call.
        currentscore = 0;
        ReloadButton.transform.localPosition = new Vector3(ReloadButton.transform.localPosition.x, -470f, ReloadButton.transform.localPosition.z);
        Tracing.SetActive(true);
        LetterBox = transform.FindChild("Tracing/LetterBackGround/LetterBox").gameObject;
        LetterBox.transform.GetComponent<HorizontalLayoutGroup>().spacing = -19.0f;
        // Both timers restart here, so the first idle hint comes five seconds after the word
        // appears.
        uptime = Time.time;
        Delay_pointingWord.Instance.uptime = Time.time;




        //====================================================

        //Every 62 word are called so SelectedLetterNumber has to be cut off

        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Montessori").Attribute("value").Value == "0")
        {
            // Score 0 gives id 0, score 62 gives 0, and score 75 gives 13. Both branches equal the
            // score modulo 62, so the id stays between 0 and 61.
            SelectedLetterNumber = 0;
        }
        else
        {
            SelectedLetterNumber = System.Int32.Parse(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Score").Element("Montessori").Attribute("value").Value);
            if (SelectedLetterNumber % 62 == 0)
            {
                SelectedLetterNumber = 0;
            }
            else
            {
                SelectedLetterNumber = SelectedLetterNumber % 62;
            }
        }



        //====================================================

        XElement node = xdoc_imgdata_tracing.Root.Element("ImageData").Elements("ImgData").Where(entry => entry.Attribute("id").Value == SelectedLetterNumber.ToString()).FirstOrDefault();
        // FirstOrDefault returns null when no ImgData has that id, so the tracing data must hold
        // an entry for every id from 0 to 61.
        img_temp_string = node.Attribute("name").Value;


        // Only the exact value "capital" switches the word to upper case; the sprite path below
        // uses lower case, so the same image file serves both styles.
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "capital")
            img_temp_string = img_temp_string.ToUpper();





        // The word's picture is cloned from the template and kept inactive, placed under the
        // Tracing panel's first grandchild.
        img_temp = Instantiate(img);
        img_temp.gameObject.SetActive(false);
        img_temp.transform.SetParent(Tracing.transform.GetChild(0).GetChild(0).transform, false);
        img_temp.GetComponent<Image>().sprite = Resources.Load<Sprite>("images/" + img_temp_string.ToLower());
        img_temp.GetComponent<Image>().SetNativeSize();
        // Prepares Learning_Random_Number before the loop; each Learning_Randomnumber call inside
        // the loop picks which letter a tile shows.
        canvas.GetComponent<Learning_Random_Number>().Start_Randomnumber();
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            // Box prefab depends on position. The first box uses FirstLetter. The last uses
            // LastOddLetter when its index is even, otherwise LastEvenLetter at width 110. Middle
            // boxes alternate. For "frog" this gives FirstLetter, EvenLetter, OddLetter,
            // LastEvenLetter.
            if (i == 0)
            {
                box[i] = Instantiate(FirstLetter);
            }
            else if (i == (img_temp_string.Length - 1))
            {
                if (i % 2 == 0)
                    box[i] = Instantiate(LastOddLetter);
                else
                {
                    box[i] = Instantiate(LastEvenLetter);
                    box[i].transform.GetComponent<LayoutElement>().preferredWidth = 110f;

                }

            }
            else
            {
                if (i % 2 != 0)
                    box[i] = Instantiate(EvenLetter);
                else if (i % 2 == 0)
                    box[i] = Instantiate(OddLetter);
            }
            // Boxes are named btn_box_ plus their index, matching their position in box and in the
            // word.
            box[i].gameObject.name = "btn_box_" + i;
            box[i].gameObject.transform.SetParent(LetterBox.transform, false);
            GameObject hintpanel_child = box[i].gameObject.transform.GetChild(0).GetChild(0).gameObject;
            hintpanel_child.GetComponent<Text>().text = img_temp_string[i].ToString();
            // This colour (red 140) is how the idle coroutines tell an unfilled box apart.
            hintpanel_child.GetComponent<Text>().color = new Color32(140, 219, 233, 255);
            hintpanel_child.GetComponent<Outline>().effectColor = new Color32(255, 255, 255, 255);
            // The box letter stays hidden until it is filled; the idle hints test this active
            // state.
            hintpanel_child.SetActive(false);
            // Even positions use Learning_Letter1; all other positions use Learning_Letter2, last
            // letter included.
            if (i % 2 == 0)
            {
                learning_abcd[i] = Instantiate(Learning_Letter1);
            }
            else if (i == (img_temp_string.Length - 1))
            {
                learning_abcd[i] = Instantiate(Learning_Letter2);
            }
            else
            {
                learning_abcd[i] = Instantiate(Learning_Letter2);
            }
            learning_abcd[i].transform.SetParent(Tracing.transform.FindChild("LettersPanel/Panel").transform, false);
            // Tile i shows the letter at index j, so tile order can differ from the word order
            // that the boxes keep.
            int j = canvas.GetComponent<Learning_Random_Number>().Learning_Randomnumber();
            learning_abcd[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = img_temp_string[j].ToString();
            // The tile is named after its letter; the loop below makes repeated letters' names
            // unique.
            learning_abcd[i].name = img_temp_string[j].ToString();

            // Looks up the letter's own colour name, which is checked against the colours still
            // left.
            Img_temp_color = CharacterImages.Instance.GetImageData(img_temp_string[j].ToString());

            // When a letter's own colour is missing or already used, a random colour from those
            // left is taken instead. Each chosen colour is then removed; once all four are used, a
            // letter keeps its own colour.
            if (!color.Contains(Img_temp_color) && color.Count > 0)
            {
                DolphinAnimation.instance.ShuffleGenericList<string>(color);
                Img_temp_color = color[0];
            }
            // The chosen colour is applied to the tile face and outline before it is removed from
            // the list.
            DroppingLetterColor(true, Img_temp_color, i, learning_abcd[i]);
            DroppingLetterOutline(Img_temp_color, learning_abcd[i]);
            color.Remove(Img_temp_color);

        }
        // Renames later tiles that share a name by adding a counter. For "apple", the second "p"
        // becomes "p0". For three "a" tiles, i = 0 renames them "a0" and "a1". Later passes
        // compare the new names, which no longer match.
        for (int i = 0; i < img_temp_string.Length; i++)
        {
            int count = 0;
            for (int j = i + 1; j < img_temp_string.Length; j++)
            {

                if (learning_abcd[i].name == learning_abcd[j].name)
                {
                    learning_abcd[j].name = learning_abcd[j].transform.GetChild(0).GetChild(0).GetComponent<Text>().text + count;
                    count++;
                }

            }
        }

        // LearningScore is not read in tracing mode, so this uses whatever value it holds (0
        // before any learning game). It moves the first C tile to sibling slot 1.
        if (LearningScore == 0)
        {
            for (int i = 0; i < img_temp_string.Length; i++)
            {
                Text TEXT = learning_abcd[i].transform.FindChild("GameObject/Text").GetComponent<Text>();
                if (TEXT.text == "C" || TEXT.text == "c")
                {
                    learning_abcd[i].transform.SetSiblingIndex(1);
                    break;
                }


            }
        }

        // Runs after the C move, so when both apply, the B tile ends up in slot 1.
        if (MontessoriScore == 0)
        {
            for (int i = 0; i < img_temp_string.Length; i++)
            {
                Text TEXT = learning_abcd[i].transform.FindChild("GameObject/Text").GetComponent<Text>();
                if (TEXT.text == "B" || TEXT.text == "b")
                {
                    learning_abcd[i].transform.SetSiblingIndex(1);
                    break;
                }


            }
        }

        // Started by name, so StopCoroutine("image_animator_start") can cancel it.
        StartCoroutine("image_animator_start");

    }
    #endregion
}
