/*
 * Drives the main menu of a Unity scene: it plays an intro movie, starts background music, shows
 * or hides the three mode buttons on the boat from saved settings, and hands control to the
 * Gameplay object when a mode is chosen. A mode tap spawns a particle on the pressed carriage,
 * locks the boat buttons, plays the leaf-closing animations and, after a timed wait, swaps
 * MainScreen for Gameplay and deactivates this object. Returning re-enables the object, so
 * OnEnable re-arms the buttons and rereads settings. The gift button opens a paged collection of
 * stickers or toys built from the XML data held by xdocument_handling, with page dots tracked
 * against the scrollbar.
 */
using LannoLin.Controllers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using System.Xml.Linq;

public partial class Main_menu : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to reach Awake; a later instance leaves it pointing at the first
    /// one.
    /// </summary>
    public static Main_menu MainmenuInstance;
    /// <summary>
    /// These four sound and hint flags start as true; three of them are overwritten from the saved
    /// settings by getvariablevalues shortly after each enable.
    /// </summary>
    [HideInInspector]
    public bool LetterSoundEnable = true;
    [HideInInspector]
    public bool PhonicSound = true;
    [HideInInspector]
    public bool HintEnable = true;
    [HideInInspector]
    public bool BackGroundSound = true;
    public GameObject eventsystem;
    /// <summary>
    /// The scene references below are filled by Start, or by other methods when needed, so methods
    /// that use Boat, MainScreen or StickerCollectionObject rely on Start having run first.
    /// </summary>
    GameObject SettingMenuPrefab;
    GameObject GrownupContainer;
    GameObject SettingContainer;
    GameObject Boat;
    GameObject canvas;
    GameObject StickerCollectionObject;
    GameObject Tree;
    GameObject GrassUp;
    GameObject GrassDown;
    GameObject Base;
    GameObject GrassBottom;
    GameObject RailwayTrack;
    GameObject MainScreen;
    GameObject Leaves;
    GameObject LetterSelectPanel;
    GameObject ReportCard_Panel;
    GameObject ReportContent;
    GameObject ContentPanel;
    public GameObject ReportCardPanel;
    public GameObject Report_Content;
    public GameObject Controller;
    /// <summary>
    /// The particle spawned on the pressed carriage, kept so UpdateLetterPanel can pass it to
    /// Gameplay.BoardParticleOff.
    /// </summary>
    Transform BoardParticle;
    string FinalString="aaaa";
    /// <summary>
    /// Scrollbar boundaries for the current collection tab, pageCount + 1 values from 0 to 1,
    /// rebuilt each time a tab with items opens.
    /// </summary>
    List<float> valueList;
    /// <summary>
    /// Number of 18-item pages in the tab last opened with items; an empty tab leaves the earlier
    /// value in place.
    /// </summary>
    int pageCount;
    int ReportCount;
    /// <summary>
    /// Item counts taken by StickerGiftCount and compared in GiftButtonClicked to pick the opening
    /// tab; BtnClose sets both back to zero.
    /// </summary>
    int StickerCount;
    int GiftCount;
    string TargetString;
    int count;
    /// <summary>
    /// Set to true once the settings prefab has been created; while it is true, Escape no longer
    /// quits from Update.
    /// </summary>
    public bool SettingMenuOpen;
    [HideInInspector]
    public bool TracingButtonPressed;
    [HideInInspector]
    public bool LearningButtonPressed;
    [HideInInspector]
    public bool FillTheBlankesPressed;
    [HideInInspector]
    public bool ForceToOrder;
    [HideInInspector]
    public bool Qwertykeyboardlayout;
   
  
    [HideInInspector]
    public bool IsStickerCollected;
    [HideInInspector]
    public AudioSource backGrnd_sound_water;
    [HideInInspector]
    public AudioSource backGrnd_sound;
    public AudioClip MainMenuMusic;
    public AudioClip WaterWave;
    
    

    void Awake()
    {
        // The intro movie coroutine is started before the singleton check, so every instance
        // starts it.
        StartCoroutine("startMovie");
        if (MainmenuInstance == null) 
        { MainmenuInstance = this; }
    }

    void OnEnable()
    {
        // OnEnable also runs on the very first enable, before Start has filled Boat and
        // MainScreen; the 1.5 second wait in this coroutine lets Start run before those fields are
        // used.
        StartCoroutine("buttonactiveonfromgameplay");
        // Settings are read 0.1 seconds later rather than at once, so the flags keep their field
        // defaults until then.
        Invoke("getvariablevalues", 0.1f);
    }
    IEnumerator startMovie()
    {
        // The movie plays with hidden controls and scaled to fill the screen over a black
        // background.
        Handheld.PlayFullScreenMovie("title-intro.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
            yield return new WaitForEndOfFrame();
        // After the movie call and one end-of-frame wait, the sibling "loading" object is hidden
        // and the boat sound starts.
        transform.parent.FindChild("loading").gameObject.SetActive(false);
        MainScreenAnim.instance.BoatSound();
    }
    /// <summary>
    /// Waits one second, then turns the Button components of the three carriages and of the setting
    /// and gift buttons back on.
    /// </summary>
    public IEnumerator enableButton()
    {
        yield return new WaitForSeconds(1f);
        Boat.transform.FindChild("Btn_Learning/Boggi").GetComponent<Button>().enabled = true;
        Boat.transform.FindChild("Btn_FillTheBlank/Boggi").GetComponent<Button>().enabled = true;
        Boat.transform.FindChild("Btn_Montessori/Boggi").GetComponent<Button>().enabled = true;
        MainScreen.transform.FindChild("Btn_Setting").GetComponent<Button>().enabled = true;
        MainScreen.transform.FindChild("Btn_GiftCollection").GetComponent<Button>().enabled = true;
    }
   
    void getvariablevalues()
    {
        // Pulls force-order, letter-sound, phonic-sound and music settings from the shared XML
        // handler; HintEnable and the keyboard flag are not touched here.
        ForceToOrder = xdocument_handling.instance.GetForceOrderValue();
        LetterSoundEnable = xdocument_handling.instance.GetSoundValue();
        PhonicSound = xdocument_handling.instance.GetPhonicSoundValue();
        BackGroundSound = xdocument_handling.instance.GetBackgroundMusicValue();
    }
   
    void Start()
    {
        DOTween.Init();
        // The parent canvas carries the music AudioSource and Controller carries the looping water
        // sound; both are given their clips before any playback starts.
        canvas = transform.parent.gameObject;
        backGrnd_sound = canvas.GetComponent<AudioSource>();
        backGrnd_sound.clip = MainMenuMusic;
        backGrnd_sound_water = Controller.GetComponent<AudioSource>();
        backGrnd_sound_water.clip = WaterWave;
        backGrnd_sound_water.loop = true;
        // Music starts only when the global music flag is on, and then only after the 0.1 second
        // delay inside backGroundSound.
        if (AudioManager.isMusicEnabled)
        {
            StartCoroutine("backGroundSound");
        }
        // These lookups by child name must succeed before BoatVisibility and Update run, since
        // both use Boat, MainScreen or StickerCollectionObject.
        Leaves = transform.parent.FindChild("Leaves-1").gameObject;
        MainScreen = transform.parent.FindChild("MainScreen").gameObject;
        Boat = MainScreen.transform.FindChild("Boat").gameObject;
        StickerCollectionObject = MainScreen.transform.FindChild("StickerCollection").gameObject;
       BoatVisibility();
        // The global sound flag is copied to the button-sound players; the lion sound object may
        // be absent, so it is checked for null first.
        if (AudioManager.isSoundEnabled)
        {
            soundplay.instance.buttonsoundplay = true;
            if (Gameplay_lionSound.instance != null)
            {
                Gameplay_lionSound.instance.IsSoundTrue = true;
            }
            ModeSoundPlay.instance.buttonsoundplay = true;
        }
        else
        {
            soundplay.instance.buttonsoundplay = false;
            if (Gameplay_lionSound.instance != null)
            {
                Gameplay_lionSound.instance.IsSoundTrue = false;
            }
            ModeSoundPlay.instance.buttonsoundplay = false;
        }
    }
    IEnumerator backGroundSound()
    {
        // Both clips are started together after 0.1 seconds, so music and water loop begin on the
        // same frame.
        yield return new WaitForSeconds(0.1f);
        backGrnd_sound.Play();
        backGrnd_sound_water.Play();
    }
  
    /// <summary>
    /// Hides only the first active panel found in the order Tracing, Learning, FillTheBlank,
    /// StickerCollection, then refreshes the boat so setting changes made meanwhile are shown.
    /// </summary>
    public void GameplayClose()
    {
        if (Gameplay.instance.Tracing.activeSelf)
        {
            Gameplay.instance.Tracing.SetActive(false);
        }
        else if (Gameplay.instance.Learning.activeSelf)
        {
            Gameplay.instance.Learning.SetActive(false);
        }
        else if (Gameplay.instance.FillTheBlank.activeSelf)
        {
            Gameplay.instance.FillTheBlank.SetActive(false);
        }
        else if (Gameplay.instance.StickerCollection.activeSelf)
        {
            Gameplay.instance.StickerCollection.SetActive(false);
        }
         BoatVisibility();
    }
    /// <summary>
    /// Each of the Tracing, Learning and FillTheBlanks elements under Setting/VisibleMode must
    /// exist with a value attribute; only the exact text "true" shows its button and anything else
    /// hides it.
    /// </summary>
    public void BoatVisibility()
    {
        XElement visibleModes = xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode");
        // The Tracing setting controls the button named Btn_Montessori, not a button named after
        // tracing.
        if (visibleModes.Element("Tracing").Attribute("value").Value == "true")
        {
            Boat.transform.FindChild("Btn_Montessori").gameObject.SetActive(true);
        }
        else { Boat.transform.FindChild("Btn_Montessori").gameObject.SetActive(false); }
        if (visibleModes.Element("Learning").Attribute("value").Value == "true")
        {
            Boat.transform.FindChild("Btn_Learning").gameObject.SetActive(true);
        }
        else
        {
            Boat.transform.FindChild("Btn_Learning").gameObject.SetActive(false);
        }
        if (visibleModes.Element("FillTheBlanks").Attribute("value").Value == "true")
        {
            Boat.transform.FindChild("Btn_FillTheBlank").gameObject.SetActive(true);
        }
        else
        {
            Boat.transform.FindChild("Btn_FillTheBlank").gameObject.SetActive(false);
        }
    }
    void Update()
    {
        
          
            // Escape quits only when no settings menu has been opened and the collection is
            // hidden; with the collection open it closes it and re-enables the setting and gift
            // buttons instead, and with the settings menu open it does nothing here.
            if (Input.GetKeyDown(KeyCode.Escape) && !SettingMenuOpen && !StickerCollectionObject.activeSelf)
            {
                Application.Quit();
            }
            else if (Input.GetKeyDown(KeyCode.Escape) && StickerCollectionObject.activeSelf)
            {

                StickerCollectionObject.SetActive(false);
                MainScreen.transform.FindChild("Btn_Setting").GetComponent<Button>().enabled = true;
                MainScreen.transform.FindChild("Btn_GiftCollection").GetComponent<Button>().enabled = true;
            }
        
    }
    /// <summary>
    /// Hides the letter select panel and turns the three carriage buttons back on.
    /// </summary>
    void EscapeUpdate()
    {
        LetterSelectPanel.SetActive(false);
        StartCoroutine("buttonactiveon");
    }
    public void IsSettingButtonPressed()
    {
        // Instantiate names copies with a "(Clone)" suffix, so finding this child means a settings
        // menu is already open and the tap is ignored.
        if (MainScreen.transform.FindChild("SettingMenu(Clone)"))
        { }
        else
        {
            // The setting and gift buttons are switched off before the menu appears, so neither
            // can be tapped again during the 0.35 second wait.
            MainScreen.transform.FindChild("Btn_Setting").GetComponent<Button>().enabled = false;
            MainScreen.transform.FindChild("Btn_GiftCollection").GetComponent<Button>().enabled = false;

            StartCoroutine("buttonactiveoff");
            soundplay.instance.onClickSound();
            canvas.transform.FindChild("MainScreen/Btn_Setting/Setting").GetComponent<Animator>().SetTrigger("Click");
            StartCoroutine("SettingPressedUpdate");
        }
    }
    /// <summary>
    /// The 0.35 second wait lets the button click animation play before the settings prefab is
    /// loaded from Resources.
    /// </summary>
    IEnumerator SettingPressedUpdate()
    {
        yield return new WaitForSeconds(0.35f);
        SettingMenuPrefab = (GameObject)Instantiate(Resources.Load("Prefab/SettingMenu"));
        SettingMenuPrefab.transform.SetParent(MainScreen.transform);
        SettingMenuPrefab.transform.localScale = Vector3.one;
        SettingMenuPrefab.transform.localPosition = new Vector3(0f, 0f, 0f);
        // A zero sizeDelta with a zero local position leaves the menu's size to its anchors inside
        // MainScreen.
        SettingMenuPrefab.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
        SettingMenuOpen = true;
    }
    IEnumerator UpdateLetterPanel()
    {
        // Input is switched off for the whole leaf transition so no other tap can start during the
        // screen swap.
        eventsystem.transform.GetComponent<UnityEngine.EventSystems.EventSystem>().enabled = false;
        if (Gameplay_lionSound.instance != null)
        { Gameplay_lionSound.instance.LeavesCloseRight();}
        // The menu waits 1s between the right and left leaf closes before swapping screens.
        yield return new WaitForSeconds(1f);
        if (Gameplay_lionSound.instance != null)
        { Gameplay_lionSound.instance.LeavesCloseLeft();}
        // Once this object is deactivated Unity stops its coroutines at their next yield; the two
        // Gameplay calls after it still run only because no yield follows, so adding a wait after
        // this line would skip them.
        MainScreen.SetActive(false);
        transform.parent.FindChild("Gameplay").gameObject.SetActive(true);
        this.gameObject.SetActive(false);

        transform.parent.FindChild("Gameplay").GetComponent<Gameplay>().BoardParticleOff(BoardParticle);
        transform.parent.FindChild("Gameplay").GetComponent<Gameplay>().GameplayStart();



    }
    /// <summary>
    /// The logo animator is enabled just long enough to receive the skip trigger and is left
    /// disabled afterwards.
    /// </summary>
    public void IsTracingButtonPressed()
    {
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().enabled = true;
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().SetTrigger("skip");
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().enabled = false;
        Boat.transform.FindChild("Btn_Montessori/Boggi/Image_1").GetComponent<Animator>().SetTrigger("Click");
        // A pooled particle is placed on the pressed carriage at anchored position (0, 30) and
        // scaled to 190 by 160, and stays referenced in BoardParticle for the handoff to Gameplay.
        BoardParticle = ParticleSpawner.ParticlePool.Spawn("board_particles");
        BoardParticle.SetParent(Boat.transform.FindChild("Btn_Montessori/Boggi"));
        BoardParticle.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 30, -1);
        BoardParticle.localScale = new Vector3(190f, 160f, 1f);
       
        // Carriage buttons are locked at once so a second tap cannot start another transition;
        // only the Button components are disabled, so the carriages stay visible.
        StartCoroutine("buttonactiveoff");
        ModeSoundPlay.instance.onClickSound();
        TracingButtonPressed = true;
        
        LeavesAnimationStart();
      
    }
    /// <summary>
    /// Activates the first child of Leaves, fires the six panel triggers and starts
    /// UpdateLetterPanel, which waits and then swaps to Gameplay; all three mode buttons end up
    /// here.
    /// </summary>
    void LeavesAnimationStart()
    {
        Leaves.transform.GetChild(0).gameObject.SetActive(true);
        Leaves.transform.GetChild(0).FindChild("LeftPanelUp").GetComponent<Animator>().SetTrigger("LeftLeavesUp");
        Leaves.transform.GetChild(0).FindChild("LeftPanelDown").GetComponent<Animator>().SetTrigger("LeftLeavesDown");
        Leaves.transform.GetChild(0).FindChild("LeftPanelCenter").GetComponent<Animator>().SetTrigger("LeftLeavesCenter");
        Leaves.transform.GetChild(0).FindChild("RightPanelUp").GetComponent<Animator>().SetTrigger("RightLeavesUp");
        Leaves.transform.GetChild(0).FindChild("RightPanelDown").GetComponent<Animator>().SetTrigger("RightLeavesDown");
        Leaves.transform.GetChild(0).FindChild("RightPanelCenter").GetComponent<Animator>().SetTrigger("RightLeavesCenter");
        StartCoroutine("UpdateLetterPanel");
    }
    /// <summary>
    /// Same steps as the tracing button, applied to the Btn_Learning carriage and setting
    /// LearningButtonPressed.
    /// </summary>
    public void IsLearningButtonPressed()
    {
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().enabled = true;
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().SetTrigger("skip");
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().enabled = false;
        Boat.transform.FindChild("Btn_Learning/Boggi/Image_1").GetComponent<Animator>().SetTrigger("Click");
        BoardParticle = ParticleSpawner.ParticlePool.Spawn("board_particles");
        BoardParticle.SetParent(Boat.transform.FindChild("Btn_Learning/Boggi"));
        BoardParticle.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 30, -1);
        BoardParticle.localScale = new Vector3(190f, 160f, 1f);
        StartCoroutine("buttonactiveoff");
        ModeSoundPlay.instance.onClickSound();
        LearningButtonPressed = true;
       
            LeavesAnimationStart();
    }
    /// <summary>
    /// Same steps as the tracing button, applied to the Btn_FillTheBlank carriage and setting
    /// FillTheBlankesPressed.
    /// </summary>
    public void IsFillTheBlankButtonPressed()
    {
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().enabled = true;
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().SetTrigger("skip");
        transform.parent.transform.FindChild("MainScreen/MainLogo/logo animation").GetComponent<Animator>().enabled = false;
        Boat.transform.FindChild("Btn_FillTheBlank/Boggi/Image_1").GetComponent<Animator>().SetTrigger("Click");
        BoardParticle = ParticleSpawner.ParticlePool.Spawn("board_particles");
        BoardParticle.SetParent(Boat.transform.FindChild("Btn_FillTheBlank/Boggi"));
        BoardParticle.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 30, -1);
        BoardParticle.localScale = new Vector3(190f, 160f, 1f);
        StartCoroutine("buttonactiveoff");
        ModeSoundPlay.instance.onClickSound();
        FillTheBlankesPressed = true;
        
            LeavesAnimationStart();
    }
    public IEnumerator buttonactiveoff()
    {
        Boat.transform.FindChild("Btn_Learning/Boggi").GetComponent<Button>().enabled = false;
        Boat.transform.FindChild("Btn_FillTheBlank/Boggi").GetComponent<Button>().enabled = false;
        Boat.transform.FindChild("Btn_Montessori/Boggi").GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Re-enables the Button components of all three carriages, the counterpart of buttonactiveoff.
    /// </summary>
    public IEnumerator buttonactiveon()
    {
        Boat.transform.FindChild("Btn_Learning/Boggi").GetComponent<Button>().enabled = true;
        Boat.transform.FindChild("Btn_FillTheBlank/Boggi").GetComponent<Button>().enabled = true;
        Boat.transform.FindChild("Btn_Montessori/Boggi").GetComponent<Button>().enabled = true;

        yield return new WaitForSeconds(0.1f);
    }
   
    /// <summary>
    /// The header passed in is the one being hidden; its sibling named Stickers is shown in its
    /// place, and the grid is rebuilt from the collected sticker ids.
    /// </summary>
    public void onStcikerClick(GameObject currentHeader)
    {
        soundplay.instance.onClickSound();
        Transform scrollContent = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent");
        // Moving the content back to x = 0 shows the first page when the tab opens.
        scrollContent.localPosition = new Vector3(0f, scrollContent.localPosition.y, scrollContent.localPosition.z);
        GameObject grid = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent").gameObject;
        grid.transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(100f, 100f);
        grid.transform.GetComponent<GridLayoutGroup>().spacing = new Vector2(20f, 15f);
        GameObject parent = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent").gameObject;
        foreach (Transform child in parent.transform)
        {
            Destroy(child.gameObject);
        }
        currentHeader.SetActive(false);
        currentHeader.transform.parent.FindChild("Stickers").gameObject.SetActive(true);
        MainScreen.transform.FindChild("StickerCollection/BackGround/Header/Stickers/Selected").GetComponent<Animator>().SetTrigger("Click");
        // Page dots left from the toy tab are hidden first, as the toy tab does for stickers.
        foreach (Transform child in this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom").transform)
        {
            child.gameObject.SetActive(false);
        }
        // One item is built per id attribute of the CollectedStickers elements under
        // Resources/Sticker; with none, the grid stays empty and pageCount and valueList keep
        // their earlier values.
        var sticker_id = xdocument_handling.instance.Xdoc_StickerCollection.Element("Resources").Element("Sticker").Elements("CollectedStickers").Attributes("id").ToArray();
        if (sticker_id.Length > 0)
        {
            foreach (var id in sticker_id)
            {
                GameObject sticker = Instantiate(Resources.Load("Prefab/StickerPrefab") as GameObject);
                sticker.transform.SetParent(parent.transform);
                // Each item is named by its id and takes the sprite at Stickers/<id> from
                // Resources.
                sticker.name = id.Value;
                sticker.GetComponent<Image>().sprite = Resources.Load<Sprite>("Stickers/" + id.Value);
                sticker.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
                // Items are made to take no pointer events, so they are display only.
                sticker.GetComponent<Image>().raycastTarget = false;
            }
             // Pages hold 18 items, rounded up: 40 stickers give 40 / 18 = 2 with 4 left over, so
             // pageCount becomes 3.
             pageCount = (sticker_id.Length/18);
                                 if((sticker_id.Length % 18) != 0)
                                 {
                                     pageCount = pageCount + 1;
                                 }
                                 // The dot row appears only for two or more pages; children named
                                 // page1 up to pageN must exist under Bottom.
                                 if (pageCount > 1)
                                 {
                                     this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom").gameObject.SetActive(true);

                                     for (int i = 1; i <= pageCount; i++)
                                     {
                                         this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom/page" + i + "").gameObject.SetActive(true);
                                     }
                                 }
                                 else
                                 {
                                     this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom").gameObject.SetActive(false);
                                 }
                                 // The first dot is marked as the current page, matching the
                                 // content reset to x = 0 above.
                                 this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom/page1").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Stickers/paging-enable");
                                 valueList = new List<float>();
                                 // The boundaries below are scrollbar values from 0 to 1, one more
                                 // than the page count:
                                 // 2 pages give 0, 0.5 and 1.
                                 float divider = 1f / pageCount;
                                 float sumvalue = 0f;
                                 for (int i = 0; i <= pageCount; i++)
                                 {
                                     valueList.Add(sumvalue);
                                     sumvalue += divider;
                                 }
        }
       
    }
    /// <summary>
    /// Lights each dot whose boundary pair contains the scrollbar value; with 3 pages the
    /// boundaries are about 0, 0.33, 0.67 and 1, so a value of 0.5 lights page2 only, and a value
    /// exactly on a boundary lights both pages beside it.
    /// </summary>
    public void OnValueChanged(Scrollbar scrollbar)
    {
        // valueList needs pageCount + 1 entries, which exist once a tab has been opened with at
        // least one item.
        for (int i = 1; i <= pageCount; i++)
        {

            if (scrollbar.value >= valueList[i - 1] && scrollbar.value <= valueList[i])
            {
                transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom/page" + i + "").GetComponent<Image>().sprite = Resources.Load<Sprite>("Stickers/paging-enable");
            }
            else
            {
                transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom/page" + i + "").GetComponent<Image>().sprite = Resources.Load<Sprite>("Stickers/paging-disable");
            }
        }
    }
    /// <summary>
    /// Mirror of onStcikerClick for toys: the header passed in is hidden and its Toy sibling shown,
    /// items come from the id attributes of Gift/GiftCollection and sprites from toys/&lt;id&gt;.
    /// </summary>
    public void onToys(GameObject currentHeader)
    {
        soundplay.instance.onClickSound();
        Transform scrollContent = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent");
        scrollContent.localPosition = new Vector3(0f, scrollContent.localPosition.y, scrollContent.localPosition.z);
        GameObject grid = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent").gameObject;
        // Toys use larger 125 by 125 cells with no vertical spacing, against 100 by 100 cells and
        // 15 spacing for stickers.
        grid.transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(125f, 125f);
        grid.transform.GetComponent<GridLayoutGroup>().spacing = new Vector2(20f, 0f);
        GameObject parent = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent").gameObject;
        foreach (Transform child in parent.transform)
        {
            Destroy(child.gameObject);
        }
        currentHeader.SetActive(false);
        currentHeader.transform.parent.FindChild("Toy").gameObject.SetActive(true);
        MainScreen.transform.FindChild("StickerCollection/BackGround/Header/Toy/Selected").GetComponent<Animator>().SetTrigger("Click");
        foreach (Transform child in this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom").transform)
        {
            child.gameObject.SetActive(false);
        }
        var sticker_id = xdocument_handling.instance.Xdoc_StickerCollection.Element("Resources").Element("Gift").Elements("GiftCollection").Attributes("id").ToArray();
        if (sticker_id.Length > 0)
        {
            foreach (var id in sticker_id)
            {
                GameObject sticker = Instantiate(Resources.Load("Prefab/StickerPrefab") as GameObject);
                sticker.transform.SetParent(parent.transform);
                sticker.name = id.Value;
                sticker.GetComponent<Image>().sprite = Resources.Load<Sprite>("toys/" + id.Value);
                sticker.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
                sticker.GetComponent<Image>().raycastTarget = false;
            }
            // Toys use the same 18-per-page rule; 18 toys give exactly one page and no dot row.
            pageCount = (sticker_id.Length / 18);
            if ((sticker_id.Length % 18) != 0)
            {
                pageCount = pageCount + 1;
            }
            if (pageCount > 1)
            {
                this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom").gameObject.SetActive(true);

                for (int i = 1; i <= pageCount; i++)
                {
                    this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom/page" + i + "").gameObject.SetActive(true);
                }
            }
            else
            {
                this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom").gameObject.SetActive(false);
            }
            // The page dots reuse the sprites from the Stickers folder.
            this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Bottom/page1").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Stickers/paging-enable");
            valueList = new List<float>();
            float divider = 1f / pageCount;
            float sumvalue = 0f;
            for (int i = 0; i <= pageCount; i++)
            {
                valueList.Add(sumvalue);
                sumvalue += divider;
            }
        }
       
    }
    
    public void onGiftButton()
    {
        // Setting and gift buttons stay off until StickerClose or Escape in Update turns them back
        // on.
        MainScreen.transform.FindChild("Btn_Setting").GetComponent<Button>().enabled = false;
        MainScreen.transform.FindChild("Btn_GiftCollection").GetComponent<Button>().enabled = false;
        canvas.transform.FindChild("MainScreen/Btn_GiftCollection/Gift").GetComponent<Animator>().SetTrigger("Click");
        // Counts are taken before the coroutine starts, so GiftButtonClicked compares fresh
        // values.
        StickerGiftCount();
        StartCoroutine("GiftButtonClicked");
    }
    void StickerGiftCount()
    {
        // These count elements, whether or not they carry an id, while the tabs build one item per
        // id attribute.
        StickerCount = xdocument_handling.instance.Xdoc_StickerCollection.Element("Resources").Element("Sticker").Elements("CollectedStickers").Count();
        GiftCount = xdocument_handling.instance.Xdoc_StickerCollection.Element("Resources").Element("Gift").Elements("GiftCollection").Count();
    }
    IEnumerator GiftButtonClicked()
    {
        yield return new WaitForSeconds(0.35f);
        this.transform.parent.FindChild("MainScreen/StickerCollection").gameObject.SetActive(true);
        // Whichever collection holds more items opens first, and a tie opens toys. StickerCount and
        // GiftCount are the counts set by StickerGiftCount just before this.
        if (StickerCount > GiftCount)
        {
            
            // The Toy header is passed because it is the one hidden when the sticker tab opens;
            // the toy branch below passes Stickers for the same reason.
            onStcikerClick(this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Header/Toy").gameObject);
            GameObject grid = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent").gameObject;
            grid.transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(100f, 100f);
            grid.transform.GetComponent<GridLayoutGroup>().spacing = new Vector2(20f, 15f);
        }
        else
        {
            onToys(this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/Header/Stickers").gameObject);
            GameObject grid = this.transform.parent.FindChild("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent").gameObject;
            grid.transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(125f, 125f);
            grid.transform.GetComponent<GridLayoutGroup>().spacing = new Vector2(20f, 0f);
        }
    }
    /// <summary>
    /// Plays the close sound and animation, clears the counts and leaves the hiding and resets to
    /// StickerClose.
    /// </summary>
    public void BtnClose()
    {
        soundplay.instance.onClickSound();
        MainScreen.transform.FindChild("StickerCollection/BackGround/CloseBtn").GetComponent<Animator>().SetTrigger("Click");
        StickerCount = 0;
        GiftCount = 0;
        StartCoroutine("StickerClose");
    }
    IEnumerator StickerClose()
    {
        // The first wait lets the close animation play; the second keeps the setting and gift
        // buttons locked a further 0.3 seconds after the panel is hidden.
        yield return new WaitForSeconds(0.35f);
        this.transform.parent.FindChild("MainScreen/StickerCollection").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        MainScreen.transform.FindChild("Btn_Setting").GetComponent<Button>().enabled = true;
        MainScreen.transform.FindChild("Btn_GiftCollection").GetComponent<Button>().enabled = true;
        // Every dot under Bottom is set back to the disabled sprite and hidden, so the next
        // opening starts with no dot lit; each child needs an Image with a sprite.
        foreach (Transform child in MainScreen.transform.FindChild("StickerCollection/BackGround/Bottom"))
        {
            // Sprites loaded from Resources keep their asset name, so comparing the name finds the
            // dot that is currently lit.
            if (child.GetComponent<Image>().sprite.name == "paging-enable")
            {
                child.GetComponent<Image>().sprite = Resources.Load<Sprite>("Stickers/paging-disable");
            }
            child.gameObject.SetActive(false);
        }
        StartCoroutine("buttonactiveon");
    }

    /// <summary>
    /// Started from OnEnable, so it runs both at first launch and on each return from Gameplay,
    /// re-enabling all five menu buttons after 1.5 seconds.
    /// </summary>
    IEnumerator buttonactiveonfromgameplay()
    {
        yield return new WaitForSeconds(1.5f);
        Boat.transform.FindChild("Btn_Learning/Boggi").GetComponent<Button>().enabled = true;
        Boat.transform.FindChild("Btn_FillTheBlank/Boggi").GetComponent<Button>().enabled = true;
        Boat.transform.FindChild("Btn_Montessori/Boggi").GetComponent<Button>().enabled = true;
        MainScreen.transform.FindChild("Btn_Setting").GetComponent<Button>().enabled = true;
        MainScreen.transform.FindChild("Btn_GiftCollection").GetComponent<Button>().enabled = true;

    }

    //Checking whether the device is connected to internet or not using Wifi or Network Data on Mobile
    public bool isInternetAvailable()
    {
            // Any other reachability value, including NotReachable, returns false; the check
            // reports only the kind of network path, not whether a server answers.
            return ((Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) || (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)) ? true : false;
    }

}
