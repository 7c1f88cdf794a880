/*
 * Runs a number gate and then a settings screen. When enabled, it picks four random digits, shows
 * them as words, and waits for the user to tap the same digits; a match slides the settings panel
 * in. The settings panel copies values from a shared XML settings document and static audio flags
 * into pairs of Enable/Disable objects. Each toggle flips the value, saves the XML, and updates
 * flags on the main menu and sound singletons. Sub-screens open by hiding the main settings
 * widgets and close by showing them again, usually after a 0.35 second wait for a click animation.
 * Escape closes the top layer, and closing the menu parks both containers off-screen and destroys
 * this object.
 */
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LannoLin.Controllers;

/// <summary>
/// The component's lifetime runs from Awake to the Destroy call at the end of DestroyGrownupMenu.
/// Most methods reach their widgets by fixed child paths under SettingContainer, GrownupContainer,
/// ContentPanel or this transform, so renaming a child in the hierarchy breaks those lookups.
/// </summary>
public class SettingMenu : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake so other scripts can reach the live menu through a static reference.
	/// </summary>
	public static SettingMenu instance;
	/// <summary>
	/// Number of digits typed into the gate. NumberPressedUpdate keeps it between 0 and 4; OnEnable
	/// and SettingOpen reset it, and DestroyGrownupMenu sets it to 0.
	/// </summary>
	int count;
	/// <summary>
	/// Id read from the first Spelling element of the report XML. It is -1 when the report has no
	/// entries, and it sets both the row loop and the "words count" label.
	/// </summary>
	int ReportCount;
	public bool SettingMenuOpen;
	/// <summary>
	/// True while the report card screen is open, so Escape can close it. It is cleared 0.1 seconds
	/// after the screen closes, or at once when Escape closes it.
	/// </summary>
	bool reportcardscreen;
	/// <summary>
	/// Set for 0.8 seconds after the correct code is typed, so Escape cannot close the gate while
	/// the panels are sliding.
	/// </summary>
	bool IsMoving;
	/// <summary>
	/// True from a more-apps tap until MoreGameClickedUpdate shows the popup. The Escape branch for
	/// that popup checks it.
	/// </summary>
	bool MoreAppsClicked;
	/// <summary>
	/// Digits the user has typed into the gate so far. NumberPressedUpdate compares it with
	/// FinalString after each tap.
	/// </summary>
	string TargetString;
	public GameObject GrownupContainer;
	public GameObject SettingContainer;
	public GameObject ReportCardScreen;
	public GameObject ContentPanel;
	public GameObject AlertImg;
	GameObject canvas;
	public GameObject ReportCardPanel;
	public GameObject Report_Content;
	/// <summary>
	/// Instance built from ReportCardPanel by ReportCardGeneration. Null means the list must be
	/// built again. Closing the report and DeleteYes destroy it and set it back to null.
	/// </summary>
	GameObject ReportCard_Panel;
	/// <summary>
	/// Most recent row instantiated from Report_Content while the report list is filled.
	/// </summary>
	GameObject ReportContent;
	public Sprite NumberGameImage;
	public Sprite KidsGameImage;
	/// <summary>
	/// Shared guard for the three visible-mode toggles. It stays false while one toggle coroutine
	/// runs, including its 0.35 second wait, so taps in that window are ignored.
	/// </summary>
	bool isTouchable = true;

	/// <summary>
	/// Word for each digit, indexed by the digit itself. OnEnable fills it before building the gate
	/// label.
	/// </summary>
	string[] NumberWord = new string[10];
	bool grownupshows = true;
	string MoreAppGame=string.Empty;
    string NumberGamePackage = "com.lannolin.numbers123.toddler.counting.tracing";
    /// <summary>
    /// Package id checked by CheckForAppInstalled in OnEnable.
    /// </summary>
    string KidsGamePackage = "com.lannolin.abc_kids_toddler_tracing_phonics";
    /// <summary>
    /// Must stay four characters long, because OnEnable replaces index 0 to 3 one at a time with
    /// Remove and Insert.
    /// </summary>
    string FinalString = "aaaa";

	void Awake(){
		// Set in Awake, before any Start or button callback on this object runs.
		instance = this;
	}

	void Start () {
		// The grandparent object holds the AudioSource that Volume_muteUpdate enables or disables.
		canvas = transform.parent.parent.gameObject;


		// Once KidsGameClicked has stored 1 under "AlertImg", the alert image stays hidden every
		// time the menu is created.
		if(PlayerPrefs.GetInt("AlertImg",0) == 1)
		{
			AlertImg.SetActive(false);
		}
	}

	void OnDisable()
	{
        // Runs when the object is disabled, including when DestroyGrownupMenu destroys it. It
        // hands button control back to the main menu and shows the fish object that OnEnable hid.
        Main_menu.MainmenuInstance.StartCoroutine("buttonactiveon");
        transform.parent.FindChild("FishSpineMainscreen").gameObject.SetActive(true);
    }

    void FishObjectOff()
    {
        // Called through Invoke 0.1 seconds after OnEnable, so the fish object is hidden one short
        // moment after the menu appears.
        transform.parent.FindChild("FishSpineMainscreen").gameObject.SetActive(false);

    }

	void OnEnable()
	{
        // Each enable resets the gate: the word table, the typed input, and a new random code.
        Invoke("FishObjectOff",0.1f);
		NumberWord[0]="Zero";
		NumberWord[1]="One";
		NumberWord[2]="Two";
		NumberWord[3]="Three";
		NumberWord[4]="Four";
		NumberWord[5]="Five";
		NumberWord[6]="Six";
		NumberWord[7]="Seven";
		NumberWord[8]="Eight";
		NumberWord[9]="Nine";
		TargetString=string.Empty;
		// The input text is reached by a path from this transform, so GrownupContainer must be a
		// direct child named exactly that.
		Text LetterInput=gameObject.transform.FindChild("GrownupContainer/Img_Input/Txt_Input").gameObject.GetComponent<Text>();
		GameObject ClearNumber=GrownupContainer.transform.FindChild("Img_Input/Btn_Back").gameObject;
		LetterInput.text=TargetString;
		// The back (clear) button is hidden until at least one digit has been typed.
		ClearNumber.SetActive(false);
		// Slides the gate to x = 0. Update, CloseSettingMenu and CloseSettingMenuUpdate treat a
		// localPosition.x of exactly 0 as "this container is on screen".
		GrownupContainer.transform.DOLocalMoveX(0,0.5f,false);
		int[] a=new int[4];
		// Integer Random.Range excludes its upper bound, so each digit is 0 to 8. For example, a =
		// {3, 0, 7, 1} makes FinalString "3071" and the label "Three, Zero, Seven, One".
		for (int i=0; i<4; i++) {
			a[i]=UnityEngine.Random.Range(0,9);
			FinalString=FinalString.Remove(i,1);
			FinalString=FinalString.Insert(i,a[i].ToString());
		}
		Text NumberLabel=GrownupContainer.transform.FindChild("Txt_Numbers").gameObject.GetComponent<Text>();
		// The user sees the digits only as words and must type them as numerals, which
		// NumberPressedUpdate compares with FinalString.
		NumberLabel.text=NumberWord[a[0]]+", "+NumberWord[a[1]]+", "+NumberWord[a[2]]+", "+NumberWord[a[3]];
		count=0;

		string BtnRateText=string.Empty;
		// The rate-button caption depends on Constants.MarketPlace. Any value other than the two
		// checked leaves it empty.
		if(Constants.MarketPlace=="google"){
			BtnRateText="Please Visit Google Play Store To Review";
		}else if(Constants.MarketPlace=="amazon"){
			BtnRateText="Please Visit Amazon App Store To Review";
		}
		SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/ShareIntent").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("Btn_Rateus/Txt_Visit").GetComponent<Text>().text=BtnRateText;

		// Installation is checked only while the stored flag is 0. Once it has been stored as 1,
		// this block never queries the device again.
		if(PlayerPrefs.GetInt("KidsGameInstalled",0) == 0)
		{
			if(CheckForAppInstalled(KidsGamePackage)){
				PlayerPrefs.SetInt("KidsGameInstalled",1);
			}else{
				PlayerPrefs.SetInt("KidsGameInstalled",0);
			}
		}
	}
    void GrownupVariableFalse(){
        // Called through Invoke 0.8 seconds after a correct code, which ends the Escape lockout
        // set in NumberPressedUpdate.
        IsMoving = false;
    }
	void Update(){
		// Escape is handled only while the main menu's SettingMenuOpen flag is true. Branches that
		// clear it and then start VariableManage therefore ignore further Escape presses for 0.1
		// seconds.
		if (Input.GetKeyUp(KeyCode.Escape) && Main_menu.MainmenuInstance.SettingMenuOpen && gameObject.activeSelf && !IsMoving) {
			// The checks run in a fixed order and only the first match acts: gate, more-apps
			// popup, why-free, delete popup, phonics popup, report card, visible modes, then the
			// settings panel itself.
			if(GrownupContainer.transform.localPosition.x==0)
			{
				Main_menu.MainmenuInstance.SettingMenuOpen = false;

				// With the gate on screen, Escape closes the whole menu rather than returning to
				// an earlier screen.
				GrownupContainer.transform.DOLocalMoveX(-2000f,0.5f,false);
				StartCoroutine(DestroyGrownupMenu());
			}			
			else if(SettingContainer.transform.FindChild("MoreAppsPopup").gameObject.activeSelf && !MoreAppsClicked)
			{
				// Closes the more-apps popup at once, without the close button's animation and
				// 0.35 second Invoke that MoreGameClosed uses.
				MoreGameClosedUpdate();
			}
			else if(SettingContainer.transform.FindChild("WhyFree").gameObject.activeSelf)
			{
				// Does the same restore as CloseWhyNoPopupUpdate, without the click wait and
				// without resetting the scroll position.
				SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(true);
				SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("WhyFree").gameObject.SetActive(false);
				
				SettingContainer.transform.FindChild("WhyFree/btnClose").GetComponent<Button>().enabled = true;
				// Puts the why-free text back at its start position so the next opening does not
				// show the old scroll offset.
				SettingContainer.transform.FindChild("WhyFree/Scroll/ContentPanel").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);

				transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");
			}
			else if(SettingContainer.transform.FindChild("ReportCard/DeleteDataPopup").gameObject.activeSelf)
			{
				// Closes the delete confirmation and re-enables the report screen's buttons, which
				// DeleteReportCard disabled.
				Main_menu.MainmenuInstance.SettingMenuOpen = false;
				SettingContainer.transform.FindChild("ReportCard/DeleteDataPopup").gameObject.SetActive(false);
				SettingContainer.transform.FindChild("ReportCard/DeleteData").GetComponent<Button>().enabled = true;
				SettingContainer.transform.FindChild("ReportCard/Btn_Back").GetComponent<Button>().enabled = true;
				StartCoroutine(VariableManage());
			}
			else if(SettingContainer.transform.FindChild("phonicpopup").gameObject.activeSelf)
			{
				Main_menu.MainmenuInstance.SettingMenuOpen = false;
				// Hides the phonics confirmation popup, which leaves the phonics setting
				// unchanged.
				SettingContainer.transform.FindChild("phonicpopup").gameObject.SetActive(false);
				StartCoroutine(VariableManage());
			}
			else if(ReportCardScreen.activeSelf && reportcardscreen && Main_menu.MainmenuInstance.SettingMenuOpen)
			{
				reportcardscreen = false;
				// Passes playClick = false, so the back-button click animation and sound are
				// skipped when Escape closes the report.
				CloseReportUpdate1(ReportCardScreen, false);
				SettingButtonHandle(true);
				StartCoroutine(VariableManage());
			}
			else if(SettingContainer.transform.FindChild("VisibleMode").gameObject.activeSelf)
			{
				// Restores the main settings widgets hidden by IsVisibleModePressed and re-enables
				// the button group.
				SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("VisibleMode").gameObject.SetActive(false);
				SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(true);
				SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(true);
				SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
				
				
				transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");

                SettingButtonHandle(true);

            }			
			else if(SettingContainer.transform.localPosition.x==0)
			{
				// Last case: the settings panel itself is on screen, so it slides off and the menu
				// is destroyed.
				Main_menu.MainmenuInstance.SettingMenuOpen = false;
				SettingContainer.transform.DOLocalMoveX(-2000f,0.5f,false);
				StartCoroutine(DestroyGrownupMenu());
			}
			
            // Runs after every handled Escape, whichever branch acted, including the ones that
            // close the whole menu.
            SettingButtonHandle(true);
        }
	}

    /// <summary>
    /// Shared teardown for Escape and the close buttons. The waits let the slide-out tween run
    /// before panels are reset and the object is destroyed.
    /// </summary>
    IEnumerator DestroyGrownupMenu()
    {
        count = 0;
        // Hides the KidsGame object by scaling it to zero; SettingOpen grows it back with iTween.
        transform.FindChild("KidsGame").localScale = Vector3.zero;
        yield return new WaitForSeconds(0.35f);
        // Re-enables the main-screen settings and gift buttons, which sit beside this object under
        // the same parent.
        transform.parent.FindChild("Btn_Setting").GetComponent<Button>().enabled = true;
        transform.parent.FindChild("Btn_GiftCollection").GetComponent<Button>().enabled = true;
        // If a sub-screen is still open, the main settings widgets are shown again here, so the
        // layout is in its default state.
        if (SettingContainer.transform.FindChild("ReportCard").gameObject.activeSelf)
        {
            Destroy(ReportCard_Panel);
            SettingContainer.transform.FindChild("ReportCard").gameObject.SetActive(false);
            SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(true);
            SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
        }
        if (SettingContainer.transform.FindChild("VisibleMode").gameObject.activeSelf)
        {
            SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("VisibleMode").gameObject.SetActive(false);
            SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(true);
            SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(0.2f);
        // Parks both containers at x = 2000, so neither matches the x == 0 tests after teardown.
        GrownupContainer.transform.localPosition = new Vector3(2000f , 3f , 0);
        SettingContainer.transform.localPosition = new Vector3(2000f, 0f, 0);
        Main_menu.MainmenuInstance.SettingMenuOpen = false;
        SettingMenuOpen = false;
        Main_menu.MainmenuInstance.BoatVisibility();
        // Destroying the object also triggers OnDisable, which restarts the main menu's button
        // coroutine.
        Destroy(gameObject);
    }

	IEnumerator VariableManage()
	{
		// Re-opens Escape handling 0.1 seconds after a branch of Update turned it off, so one key
		// release cannot close two layers.
		yield return new WaitForSeconds(.1f);
		Main_menu.MainmenuInstance.SettingMenuOpen = true;
	}

	public void CloseSettingMenu()
	{
		soundplay.instance.onClickSound();
		// Only the container that is on screen at x = 0 plays its close-button animation.
		// CloseSettingMenuUpdate then waits for the animation before sliding it out.
		if (GrownupContainer.transform.localPosition.x == 0)
					{
			GrownupContainer.transform.FindChild("Btn_Close/Close").GetComponent<Animator>().SetTrigger("Click");
			StartCoroutine(CloseSettingMenuUpdate());
		}
		else if (SettingContainer.transform.localPosition.x == 0)
		{
			SettingContainer.transform.FindChild("Btn_Close").GetComponent<Animator>().SetTrigger("Click");
			StartCoroutine(CloseSettingMenuUpdate());
		}
    }

    public void btnWFree()
    {
        soundplay.instance.onClickSound();
        // Disables the whole button group, and this button separately, until the popup is open, so
        // a second tap cannot start another open.
        SettingButtonHandle(false);
        SettingContainer.transform.FindChild("Btn_WFree").GetComponent<Button>().enabled = false;
        SettingContainer.transform.FindChild("Btn_WFree").GetComponent<Animator>().SetTrigger("Click");
        StartCoroutine(WhyFreePopupOpen());
    }

    IEnumerator WhyFreePopupOpen()
    {
        // The 0.35 second wait lets the click animation finish before the main widgets are hidden
        // and the why-free panel is shown.
        yield return new WaitForSeconds(0.35f);
        SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(false);
        SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("WhyFree").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("Btn_WFree").GetComponent<Button>().enabled = true;
    }

    public void CloseWhyNoPopup()
    {
        soundplay.instance.onClickSound();
        SettingButtonHandle(true);
        // The close button stays disabled until CloseWhyNoPopupUpdate has restored the panel and
        // re-enabled it.
        SettingContainer.transform.FindChild("WhyFree/btnClose").GetComponent<Button>().enabled = false;
        SettingContainer.transform.FindChild("WhyFree/btnClose").GetComponent<Animator>().SetTrigger("Click");
        StartCoroutine(CloseWhyNoPopupUpdate());
    }

    IEnumerator CloseWhyNoPopupUpdate()
    {
        yield return new WaitForSeconds(0.35f);
        SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(true);
        SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("WhyFree").gameObject.SetActive(false);

        SettingContainer.transform.FindChild("WhyFree/btnClose").GetComponent<Button>().enabled = true;
        // Resets the popup's scroll content to the origin so it reopens at the top.
        SettingContainer.transform.FindChild("WhyFree/Scroll/ContentPanel").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        
        transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");
        // Moves the settings scroll content to the offset that matches whether NumberGame is
        // visible.
        SettingScrollPosition();
    }

    IEnumerator CloseSettingMenuUpdate()
    {
        yield return new WaitForSeconds(0.35f);
        // Either container can be on screen; whichever sits at x = 0 slides to -2000 before
        // teardown starts.
        if (GrownupContainer.transform.localPosition.x == 0)
        {
            GrownupContainer.transform.DOLocalMoveX(-2000f, 0.5f, false);
        }
        if (SettingContainer.transform.localPosition.x == 0)
        {
            SettingContainer.transform.DOLocalMoveX(-2000f, 0.5f, false);
        }
        StartCoroutine(DestroyGrownupMenu());
    }

    public void NumberPressed(Button button)
	{
		soundplay.instance.onClickSound();
		// The tapped button's first child Text holds the digit that NumberPressedUpdate appends.
		button.transform.GetComponent<Animator>().SetTrigger("Click");
		StartCoroutine(NumberPressedUpdate(button));
	}

	IEnumerator NumberPressedUpdate(Button button)
	{
		// Runs synchronously up to its first yield. Example: FinalString "3071" and taps 3, 0, 7,
		// 1 build "3071", which matches. A fifth tap raises count to 5, which is undone, so
		// nothing is appended. A wrong four-digit entry stays until it is cleared.
		count++;
		Text LetterInput=transform.FindChild("GrownupContainer/Img_Input/Txt_Input").GetComponent<Text>();
		GameObject ClearNumber=GrownupContainer.transform.FindChild("Img_Input/Btn_Back").gameObject;
		if(count<5){
			TargetString+=button.transform.GetChild(0).GetComponent<Text>().text;
			LetterInput.text=TargetString;
			ClearNumber.SetActive(true);
		}
		else{
			count--;
		}
		if(FinalString==TargetString){
			// Locks out Escape for 0.8 seconds as soon as the code matches, covering both the wait
			// below and the slide.
			IsMoving = true;
            Invoke("GrownupVariableFalse",0.8f);
		}

		yield return new WaitForSeconds(.35f);
		// Checked again after the wait, so a clear press during the click animation cancels the
		// opening.
		if(FinalString==TargetString){			
			Invoke("SettingOpen",0.01f);
		}
	}

	public void NumberClearButtonPressed()
	{
		soundplay.instance.onClickSound();
		// Only reachable while at least one digit is typed, because the clear button is hidden
		// whenever TargetString becomes empty.
		count--;
		GameObject ClearNumber=GrownupContainer.transform.FindChild("Img_Input/Btn_Back").gameObject;
		Text LetterInput=transform.FindChild("GrownupContainer/Img_Input/Txt_Input").GetComponent<Text>();
		// Drops the last typed digit. Example: "307" becomes "30" and count goes from 3 to 2.
		TargetString=TargetString.Remove(TargetString.Length-1,1);
		LetterInput.text=TargetString;
		if(TargetString.Length==0){
			ClearNumber.SetActive(false);
		}
	}

	void SettingOpen()
	{
		Text LetterInput=transform.FindChild("GrownupContainer/Img_Input/Txt_Input").GetComponent<Text>();
		GameObject ClearNumber=GrownupContainer.transform.FindChild("Img_Input/Btn_Back").gameObject;
		// The gate slides out while the settings panel slides in, and both tweens take 0.5
		// seconds.
		GrownupContainer.transform.DOLocalMoveX(-2000f,0.5f,false);
		SettingContainer.transform.DOLocalMoveX(0,0.5f,false);

		// Grows the KidsGame object from the zero scale set by DestroyGrownupMenu to full size
		// over 0.5 seconds.
		iTween.ScaleTo(transform.FindChild("KidsGame").gameObject,iTween.Hash("x",1,"y",1,"time",.5f));
		transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");

		// Each block below shows one setting by activating one object of its Enable/Disable pair.
		// Music and letter sound come from AudioManager; the XML values must equal "true",
		// "simple" or "small" exactly, otherwise the other object is shown.
		if(AudioManager.isMusicEnabled)
		{
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Disable").gameObject.SetActive(false);
		}
		else
		{
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Disable").gameObject.SetActive(true);
		}
		
		if(AudioManager.isSoundEnabled)
		{
			ContentPanel.transform.FindChild("LetterSound/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("LetterSound/Button/Disable").gameObject.SetActive(false);
			// Also keeps the click-sound flag in step with the letter-sound setting.
			soundplay.instance.buttonsoundplay = true;
			
		}
		else
		{
			ContentPanel.transform.FindChild("LetterSound/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("LetterSound/Button/Disable").gameObject.SetActive(true);
			soundplay.instance.buttonsoundplay = false;

			

		}
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value == "true")
        {
            ContentPanel.transform.FindChild("PhonicSound/Phonics").gameObject.SetActive(true);
            ContentPanel.transform.FindChild("PhonicSound/Letter").gameObject.SetActive(false);
        }
        else
        {
            ContentPanel.transform.FindChild("PhonicSound/Phonics").gameObject.SetActive(false);
            ContentPanel.transform.FindChild("PhonicSound/Letter").gameObject.SetActive(true);
        }
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("KeyboardLayout").Attribute("value").Value == "simple")
        {
            ContentPanel.transform.FindChild("KeyboardLayout/ABCD").gameObject.SetActive(true);
            ContentPanel.transform.FindChild("KeyboardLayout/Qwerty").gameObject.SetActive(false);
        }
        else
        {
            ContentPanel.transform.FindChild("KeyboardLayout/ABCD").gameObject.SetActive(false);
            ContentPanel.transform.FindChild("KeyboardLayout/Qwerty").gameObject.SetActive(true);
        }
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("Hint").Attribute("value").Value == "true")
		{
			ContentPanel.transform.FindChild("ShowHint/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("ShowHint/Button/Disable").gameObject.SetActive(false);
		}
		else
		{
			ContentPanel.transform.FindChild("ShowHint/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("ShowHint/Button/Disable").gameObject.SetActive(true);
		}
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("GenerateReport").Attribute("value").Value == "true")
		{
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Disable").gameObject.SetActive(false);
		}
		else
		{
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Disable").gameObject.SetActive(true);
		}

		if(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value == "small")
		{
			ContentPanel.transform.FindChild("LetterStyle/Small").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("LetterStyle/Capital").gameObject.SetActive(false);
			
		}
		else
		{
			ContentPanel.transform.FindChild("LetterStyle/Small").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("LetterStyle/Capital").gameObject.SetActive(true);
			
		}

		// Word order is read from the main menu's ForceToOrder flag rather than from the settings
		// XML.
		if(Main_menu.MainmenuInstance.ForceToOrder)
		{
			ContentPanel.transform.FindChild("WordOrder/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("WordOrder/Button/Disable").gameObject.SetActive(false);
			
		}
		else
		{
			ContentPanel.transform.FindChild("WordOrder/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("WordOrder/Button/Disable").gameObject.SetActive(true);
			
		}

		// Clears the gate input and counter so the next time the gate is used it starts empty.
		LetterInput.text=string.Empty;
		TargetString=string.Empty;
		ClearNumber.SetActive(false);
		count=0;
	}

	public void Volume_mute()
	{
		StartCoroutine(Volume_muteUpdate());
	}

	IEnumerator Volume_muteUpdate()
	{
		// Common pattern for the toggles: if Disable is showing (the setting is off), its click
		// animation plays first and the sound comes after 0.35 seconds; otherwise the sound plays
		// at once.
		GameObject Disable=ContentPanel.transform.FindChild("BackgroundMusic/Button/Disable").gameObject;
		if(Disable.activeSelf){
			Disable.transform.GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			soundplay.instance.onClickSound();
		}
		else{
			soundplay.instance.onClickSound();
		}
		// The current AudioManager state decides the direction. The XML value, saved file,
		// AudioManager, gameplay flag and main-menu flag are all set to the opposite.
		if(AudioManager.isMusicEnabled)
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("BackgroundSound").Attribute("value").Value="false";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			AudioManager.SetMusicStatus(false);
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Disable").gameObject.SetActive(true);
			Gameplay_lionSound.instance.IsBackGround_Sound=false;
			Main_menu.MainmenuInstance.BackGroundSound=false;
		}
		else
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("BackgroundSound").Attribute("value").Value="true";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			AudioManager.SetMusicStatus(true);
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("BackgroundMusic/Button/Disable").gameObject.SetActive(false);
			Gameplay_lionSound.instance.IsBackGround_Sound=true;
			Main_menu.MainmenuInstance.BackGroundSound=true;
		}

		// Reads AudioManager again after the flip, so the canvas AudioSource and the water sound
		// follow the new state.
		if(AudioManager.isMusicEnabled)
		{
			canvas.GetComponent<AudioSource>().enabled=true;
			Main_menu.MainmenuInstance.backGrnd_sound_water.Play ();
		}
		else
		{
			canvas.GetComponent<AudioSource>().enabled=false;
			Main_menu.MainmenuInstance.backGrnd_sound_water.Stop ();
		}


	}


	public void LetterSoundMute()
	{
		StartCoroutine(LetterSoundMuteUpdate());
	}

	IEnumerator LetterSoundMuteUpdate()
	{
		GameObject Disable=ContentPanel.transform.FindChild("LetterSound/Button/Disable").gameObject;
		if(Disable.activeSelf){
			Disable.transform.GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			soundplay.instance.onClickSound();
		}
		else{
			soundplay.instance.onClickSound();
		}
		// Same flip as background music, applied to the letter-sound value. It also updates the
		// button-sound flags on both sound players and the main menu's LetterSoundEnable.
		if(AudioManager.isSoundEnabled)
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterSound").Attribute("value").Value="false";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			AudioManager.SetSoundStatus(false);
			ContentPanel.transform.FindChild("LetterSound/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("LetterSound/Button/Disable").gameObject.SetActive(true);
			soundplay.instance.buttonsoundplay = false;
			Gameplay_lionSound.instance.IsSoundTrue=false;
			ModeSoundPlay.instance.buttonsoundplay = false;
			Main_menu.MainmenuInstance.LetterSoundEnable=false;
		}
		else
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterSound").Attribute("value").Value="true";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			AudioManager.SetSoundStatus(true);
			ContentPanel.transform.FindChild("LetterSound/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("LetterSound/Button/Disable").gameObject.SetActive(false);
			soundplay.instance.buttonsoundplay = true;
			Gameplay_lionSound.instance.IsSoundTrue=true;
			ModeSoundPlay.instance.buttonsoundplay = true;
			Main_menu.MainmenuInstance.LetterSoundEnable=true;

		}
	}

	public void ShowHint()
	{
		StartCoroutine(ShowHintUpdate());
	}

	IEnumerator ShowHintUpdate()
	{
		GameObject Disable=ContentPanel.transform.FindChild("ShowHint/Button/Disable").gameObject;
		if(Disable.activeSelf){
			Disable.transform.GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			soundplay.instance.onClickSound();
		}
		else{
			soundplay.instance.onClickSound();
		}
		// Unlike the audio toggles, the stored XML string decides the direction; anything other
		// than "true" turns the hint on.
		if(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("Hint").Attribute("value").Value == "true")
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("Hint").Attribute("value").Value="false";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			ContentPanel.transform.FindChild("ShowHint/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("ShowHint/Button/Disable").gameObject.SetActive(true);
			Main_menu.MainmenuInstance.HintEnable=false;
		}
		else
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("Hint").Attribute("value").Value="true";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			ContentPanel.transform.FindChild("ShowHint/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("ShowHint/Button/Disable").gameObject.SetActive(false);
			Main_menu.MainmenuInstance.HintEnable=true;
		}
	}

	public void PhonicSoundMute()
	{
		StartCoroutine(PhonicSoundMuteUpdate());
	}

	IEnumerator PhonicSoundMuteUpdate()
	{
		GameObject Disable = ContentPanel.transform.FindChild("PhonicSound/Button/Disable").gameObject;
		if( Disable.activeSelf){
			Disable.transform.GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			soundplay.instance.onClickSound();
		}
		else{
			soundplay.instance.onClickSound();
		}
		// Flips the stored PhonicSound value and the main menu's PhonicSound flag together. The
		// widgets it shows and hides are the PhonicSound/Button pair.
		if(xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value == "true")
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value="false";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			ContentPanel.transform.FindChild("PhonicSound/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("PhonicSound/Button/Disable").gameObject.SetActive(true);
			Main_menu.MainmenuInstance.PhonicSound=false;
		}
		else
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value="true";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			ContentPanel.transform.FindChild("PhonicSound/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("PhonicSound/Button/Disable").gameObject.SetActive(false);
			Main_menu.MainmenuInstance.PhonicSound=true;
		}
	}
	public void GenerateReportCard()
	{
		StartCoroutine(GenerateReportCardUpdate());
	}

	IEnumerator GenerateReportCardUpdate()
	{
		GameObject Disable=ContentPanel.transform.FindChild("GenerateReportCard/Button/Disable").gameObject;
		if(Disable.activeSelf){
			Disable.transform.GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			soundplay.instance.onClickSound();
		}
		else{
			soundplay.instance.onClickSound();
		}
        // Changes only the XML value and its two widgets; no runtime flag on another object is
        // updated here.
        if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("GenerateReport").Attribute("value").Value == "true")
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("GenerateReport").Attribute("value").Value="false";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Disable").gameObject.SetActive(true);

		}
		else
		{
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("GenerateReport").Attribute("value").Value="true";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("GenerateReportCard/Button/Disable").gameObject.SetActive(false);
		}
	}


    public void IsVisibleModePressed()
    {
        soundplay.instance.onClickSound();
        // Replaces the main settings widgets with the visible-mode screen and copies the three
        // stored mode values onto their switches.
        SettingButtonHandle(false);
        SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("VisibleMode").gameObject.SetActive(true);
        SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(false);
        SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(false);
        XElement VisibleMode = xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode");
        if (VisibleMode.Element("Tracing").Attribute("value").Value == "true")
        {
            SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Enable").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Disable").gameObject.SetActive(false);
        }
        else
        {
            SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Enable").gameObject.SetActive(false);
            SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Disable").gameObject.SetActive(true);
        }

        if (VisibleMode.Element("Learning").Attribute("value").Value == "true")
        {
            SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Enable").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Disable").gameObject.SetActive(false);
        }
        else
        {
            SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Enable").gameObject.SetActive(false);
            SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Disable").gameObject.SetActive(true);
        }

        // The XML element is named FillTheBlanks while the widget is named FillTheBlank; both
        // names must be kept as written.
        if (VisibleMode.Element("FillTheBlanks").Attribute("value").Value == "true")
        {
            SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Enable").gameObject.SetActive(true);
            SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Disable").gameObject.SetActive(false);
        }
        else
        {
            SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Enable").gameObject.SetActive(false);
            SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Disable").gameObject.SetActive(true);
        }
    }

	public void CloseVisibleModeButton(GameObject visiblemode)
	{
		soundplay.instance.onClickSound();
		// The back button's click animation plays before CloseVisibleModeUpdate restores the main
		// panel.
		SettingContainer.transform.FindChild("VisibleMode/Btn_Back").GetComponent<Animator>().SetTrigger("Click");
        StartCoroutine(CloseVisibleModeUpdate(visiblemode));
    }

    IEnumerator CloseVisibleModeUpdate(GameObject visiblemode)
    {
        yield return new WaitForSeconds(0.35f);
        SettingButtonHandle(true);
        SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
        // The passed object is hidden, and its parent's children are shown again, so it must be a
        // direct child of SettingContainer.
        visiblemode.SetActive(false);
        visiblemode.transform.parent.FindChild("Btn_Rateus").gameObject.SetActive(true);
        visiblemode.transform.parent.FindChild("SettingScrollview").gameObject.SetActive(true);
        visiblemode.transform.parent.FindChild("MainPanel").gameObject.SetActive(true);
        visiblemode.transform.parent.FindChild("Btn_Close").gameObject.SetActive(true);
        visiblemode.transform.parent.FindChild("Btn_WFree").gameObject.SetActive(true);
        visiblemode.transform.parent.FindChild("CenterRibbon").gameObject.SetActive(true);
		transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");
	}
	
	public void IsTracingModeModeToggle()
	{
		// A tap while any mode toggle is still running is dropped rather than queued.
		if (isTouchable) {
            isTouchable = false;
            StartCoroutine (IsTracingModeModeToggleUpdate ());
		}
	}
	
	IEnumerator IsTracingModeModeToggleUpdate () 
	{
        GameObject Disable = SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Disable").gameObject;
        GameObject Learningbutton = SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Disable").gameObject;
        GameObject FillTheBlankbutton = SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Disable").gameObject;
        // When the other two modes are both disabled, the tap does nothing. This keeps at least
        // one of the three modes enabled.
        if (Learningbutton.activeSelf && FillTheBlankbutton.activeSelf)
        {
        }
        else
        {
            if (Disable.activeSelf)
            {
                Disable.transform.GetComponent<Animator>().SetTrigger("Click");
                yield return new WaitForSeconds(0.35f);
                soundplay.instance.onClickSound();
            }
            else
            {
                soundplay.instance.onClickSound();
            }
            if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("Tracing").Attribute("value").Value == "true")
            {
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("Tracing").Attribute("value").Value = "false";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
                SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Enable").gameObject.SetActive(false);
                SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Disable").gameObject.SetActive(true);
            }
            else
            {
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("Tracing").Attribute("value").Value = "true";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
                SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Enable").gameObject.SetActive(true);
                SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Disable").gameObject.SetActive(false);
            }
        }
        // Released on both paths, including the one that changes nothing, so the switches never
        // stay locked.
        isTouchable = true;
	}

	public void IsLearningModeModeToggle()
	{
		if(isTouchable) {
            isTouchable = false;
            StartCoroutine (IsLearningModeModeToggleUpdate ());
		}
	}
	IEnumerator IsLearningModeModeToggleUpdate () 
	{
        GameObject Disable = SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Disable").gameObject;
        GameObject Tracingbutton = SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Disable").gameObject;
        GameObject FillTheBlankbutton = SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Disable").gameObject;
        // Same rule as Tracing: Learning cannot change while Tracing and FillTheBlank are both
        // disabled.
        if (Tracingbutton.activeSelf && FillTheBlankbutton.activeSelf)
        {
        }
        else
        {
            if (Disable.activeSelf)
            {
                Disable.transform.GetComponent<Animator>().SetTrigger("Click");
                yield return new WaitForSeconds(0.35f);
                soundplay.instance.onClickSound();
            }
            else
            {
                soundplay.instance.onClickSound();
            }
            if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("Learning").Attribute("value").Value == "true")
            {
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("Learning").Attribute("value").Value = "false";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
                SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Enable").gameObject.SetActive(false);
                SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Disable").gameObject.SetActive(true);
            }
            else
            {
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("Learning").Attribute("value").Value = "true";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
                SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Enable").gameObject.SetActive(true);
                SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Disable").gameObject.SetActive(false);
            }
        }
        isTouchable = true;
	}

	public void IsFillTheBlanksModeModeToggle()
	{
		if(isTouchable) {
            isTouchable = false;
            StartCoroutine(IsFillTheBlanksModeModeToggleUpdate());
		}
	}
	IEnumerator IsFillTheBlanksModeModeToggleUpdate () 
	{
        GameObject Disable = SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Disable").gameObject;
        GameObject Tracingbutton = SettingContainer.transform.FindChild("VisibleMode/Tracing/Button/Disable").gameObject;
        GameObject Learningbutton = SettingContainer.transform.FindChild("VisibleMode/Learning/Button/Disable").gameObject;
        // Same rule: FillTheBlank cannot change while Tracing and Learning are both disabled.
        if (Tracingbutton.activeSelf && Learningbutton.activeSelf)
        {
        }
        else
        {
            if (Disable.activeSelf)
            {
                Disable.transform.GetComponent<Animator>().SetTrigger("Click");
                yield return new WaitForSeconds(0.35f);
                soundplay.instance.onClickSound();
            }
            else
            {
                soundplay.instance.onClickSound();
            }
            if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("FillTheBlanks").Attribute("value").Value == "true")
            {
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("FillTheBlanks").Attribute("value").Value = "false";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
                SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Enable").gameObject.SetActive(false);
                SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Disable").gameObject.SetActive(true);
            }
            else
            {
                xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("VisibleMode").Element("FillTheBlanks").Attribute("value").Value = "true";
                XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
                SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Enable").gameObject.SetActive(true);
                SettingContainer.transform.FindChild("VisibleMode/FillTheBlank/Button/Disable").gameObject.SetActive(false);
            }
        }
        isTouchable = true;
	}

	public void ReportCardGeneration(){
		soundplay.instance.onClickSound();
		// Marks the report screen as open so Escape can close it.
		reportcardscreen = true;
        SettingButtonHandle(false);
		SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(false);
		SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("ReportCard").gameObject.SetActive(true);
        // This local hides the ReportCardScreen field; the list is built under SettingContainer's
        // ReportCard child.
        GameObject ReportCardScreen = SettingContainer.transform.FindChild("ReportCard").gameObject;
        // The list is built only when no panel exists. It is reused until closing the report or
        // DeleteYes destroys it and sets it to null.
        if(ReportCard_Panel == null){
		    ReportCard_Panel=Instantiate(ReportCardPanel) as GameObject;
		    ReportCard_Panel.transform.SetParent(ReportCardScreen.transform,false);
		    GameObject content=ReportCard_Panel.transform.GetChild(0).gameObject;
		    // With no Spelling element, the screen shows NoReport, hides DeleteData, sets the
		    // count to 0 and returns before any rows are made.
		    if(xdocument_handling.instance.ReportCard.Root.Element("Report").Element("Spelling") == null){
			    ReportCount=-1;
			    SettingContainer.transform.FindChild("ReportCard/NoReport").gameObject.SetActive(true);
			    SettingContainer.transform.FindChild("ReportCard/DeleteData").gameObject.SetActive(false);
			    SettingContainer.transform.FindChild("ReportCard/WordsCount/Count").GetComponent<Text>().text="0";
			    return ;
		    }
		    SettingContainer.transform.FindChild("ReportCard/DeleteData").gameObject.SetActive(true);
		    SettingContainer.transform.FindChild("ReportCard/NoReport").gameObject.SetActive(false);
		    XElement ReportElement=xdocument_handling.instance.ReportCard.Root.Element("Report").Element("Spelling");
		    // Treats the id of the first Spelling element as the highest id and builds rows from
		    // it downward.
		    ReportCount=int.Parse(ReportElement.Attribute("id").Value);
		    int row=-1;
		    // Shows at most the 50 newest entries. Example: ReportCount = 60 makes rows for ids 60
		    // down to 11, which is 50 rows and a content height of 5000.
		    if(ReportCount>49){
			    for (int i=ReportCount; i>(ReportCount-50); i--) {
                    row++;
                    ReportContent = Instantiate(Report_Content) as GameObject;
                    ReportContent.transform.SetParent(content.transform, false);
                    GameObject SpellObject = ReportContent;
                    // Each row is found by comparing the id attribute with i.ToString(), so ids
                    // must be written as plain integers.
                    XElement ReportEachElement = xdocument_handling.instance.ReportCard.Root.Element("Report").Elements("Spelling").Where(entry => entry.Attribute("id").Value == i.ToString()).FirstOrDefault();
                    SpellObject.transform.GetChild(0).GetComponent<Text>().text = ReportEachElement.Attribute("day").Value + "\n" + ReportEachElement.Attribute("time").Value;
                    SpellObject.transform.GetChild(1).GetComponent<Text>().text = ReportEachElement.Attribute("spelling").Value;
                    SpellObject.transform.GetChild(2).GetComponent<Text>().text = ReportEachElement.Attribute("mode").Value;
                    // Content height grows by 100 per row while the width stays 835, so the scroll
                    // view covers all rows.
                    content.GetComponent<RectTransform>().sizeDelta = new Vector2(835f, (row + 1) * 100);
                }
		    }
		    else {
			    // With 50 or fewer entries every id down to 0 is shown. Example: ReportCount = 3
			    // gives rows 3, 2, 1, 0, a height of 400 and a count label of 4.
			    for (int i=ReportCount; i>=0; i--) {
                    row++;
                    ReportContent = Instantiate(Report_Content) as GameObject;
                    ReportContent.transform.SetParent(content.transform, false);
                    // Here the row is found again by its child index. This gives the same object
                    // as ReportContent because each row is added as the last child.
                    GameObject SpellObject = (ReportCard_Panel.transform.GetChild(0).GetChild(row)).gameObject;
                    XElement ReportEachElement = xdocument_handling.instance.ReportCard.Root.Element("Report").Elements("Spelling").Where(entry => entry.Attribute("id").Value == i.ToString()).FirstOrDefault();
                    SpellObject.transform.GetChild(0).GetComponent<Text>().text = ReportEachElement.Attribute("day").Value + "\n" + ReportEachElement.Attribute("time").Value;
                    SpellObject.transform.GetChild(1).GetComponent<Text>().text = ReportEachElement.Attribute("spelling").Value;
                    SpellObject.transform.GetChild(2).GetComponent<Text>().text = ReportEachElement.Attribute("mode").Value;
                    content.GetComponent<RectTransform>().sizeDelta = new Vector2(835f, (row + 1) * 100);
                }
		    }
		    // The label shows ReportCount + 1, which assumes ids run from 0 with no gaps.
		    SettingContainer.transform.FindChild("ReportCard/WordsCount/Count").GetComponent<Text>().text=(ReportCount+1).ToString();
	    }
    }

    public void OnRateUsButtonPress()
	{
		soundplay.instance.onClickSound();
        SettingButtonHandle(false);
		SettingContainer.transform.FindChild("Btn_Rateus").GetComponent<Animator>().SetTrigger("Click");
		SettingContainer.transform.FindChild("Btn_Rateus").GetComponent<Button>().enabled = false;
		// Offline, the tap only plays its animation and re-enables the button group, including
		// Btn_Rateus.
		if (Main_menu.MainmenuInstance.isInternetAvailable()) {
			StartCoroutine(RateButtonUpdate());
		} else
		{
            SettingButtonHandle(true);
        }
	}

	IEnumerator RateButtonUpdate()
	{
		yield return new WaitForSeconds(0.35f);
		// Opens the rate page after the click animation, then re-enables the buttons 0.2 seconds
		// later.
		Application.OpenURL (Constants.RATE_US_URL);
		yield return new WaitForSeconds(0.2f);
		SettingContainer.transform.FindChild("Btn_Rateus").GetComponent<Button>().enabled = true;
        SettingButtonHandle(true);
        
    }

	public void OnBackButtonPressed(){
		soundplay.instance.onClickSound();
		// Hides whichever sub-screen is open and then shows the shared main widgets. The report
		// panel instance is kept, unlike CloseReportUpdate.
		if(SettingContainer.transform.FindChild("ReportCard").gameObject.activeSelf)
		{
			SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
			SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
			SettingContainer.transform.FindChild("ReportCard").gameObject.SetActive(false);
		}
		else if(SettingContainer.transform.FindChild("VisibleMode").gameObject.activeSelf)
		{
			SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
			SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
			SettingContainer.transform.FindChild("VisibleMode").gameObject.SetActive(false);
		}
		SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(true);
		SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
		transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");
        SettingButtonHandle(true);
    }


	
	public void IsLetterStyleButtonPressed()
	{
		soundplay.instance.onClickSound();
		// The visible child decides the flip; the XML value is written as "capital" or "small".
		if (ContentPanel.transform.FindChild("LetterStyle/Small").gameObject.activeSelf) {
            ContentPanel.transform.FindChild("LetterStyle/Small").gameObject.SetActive(false);
            ContentPanel.transform.FindChild("LetterStyle/Capital").gameObject.SetActive(true);
            xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value = "capital";
            XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
        } else {
            ContentPanel.transform.FindChild("LetterStyle/Small").gameObject.SetActive(true);
            ContentPanel.transform.FindChild("LetterStyle/Capital").gameObject.SetActive(false);
            xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value = "small";
            XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
        }
	}

	public void DeleteReportCard()
	{
        // Both report buttons stay disabled until the popup closes, so the popup cannot be opened
        // twice.
        SettingContainer.transform.FindChild("ReportCard/DeleteData").GetComponent<Button>().enabled = false;
        SettingContainer.transform.FindChild("ReportCard/Btn_Back").GetComponent<Button>().enabled = false;
        soundplay.instance.onClickSound();
        SettingContainer.transform.FindChild("ReportCard/DeleteData/Btn_Delete").GetComponent<Animator>().SetTrigger("Click");
		StartCoroutine(DeleteReportCardUpdate());
	}

	IEnumerator DeleteReportCardUpdate()
	{
        yield return new WaitForSeconds(0.35f);
        SettingContainer.transform.FindChild("ReportCard/DeleteDataPopup").gameObject.SetActive(true);
	}

	public void DeleteYes()
	{
		soundplay.instance.onClickSound();
		SettingContainer.transform.FindChild("ReportCard/DeleteDataPopup/popup/YesButton").GetComponent<Animator>().SetTrigger("Click");
		// ToList takes a snapshot first, so removing nodes does not change the sequence being
		// iterated.
		foreach(XNode Nd in xdocument_handling.instance.ReportCard.Root.Element("Report").Elements("Spelling").ToList())
		{
			Nd.Remove();
		}
		XMLParser.SaveXML(xdocument_handling.instance.ReportCard,"ReportCard.xml",true);
        // The old panel is destroyed and cleared so ReportCardGeneration rebuilds from the
        // now-empty XML, showing NoReport and a count of 0.
        Destroy(ReportCard_Panel);
        ReportCard_Panel = null;
        ReportCardGeneration ();
        // Hides the confirmation popup after 0.35 seconds and re-enables DeleteData and Btn_Back.
        StartCoroutine(DeleteNoUpdate());
        

    }

	public void DeleteNo()
	{
        soundplay.instance.onClickSound();
        SettingContainer.transform.FindChild("ReportCard/DeleteDataPopup/popup/NoButton").GetComponent<Animator>().SetTrigger("Click");
        StartCoroutine(DeleteNoUpdate());
	}

	IEnumerator DeleteNoUpdate()
	{
        yield return new WaitForSeconds(0.35f);
		// Shared by DeleteNo and DeleteYes: hides the popup and gives the report buttons back.
		SettingContainer.transform.FindChild("ReportCard/DeleteDataPopup").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("ReportCard/DeleteData").GetComponent<Button>().enabled = true;
		SettingContainer.transform.FindChild("ReportCard/Btn_Back").GetComponent<Button>().enabled = true;
	}

	public void OnLetterStyleClicked(Transform letterStyle)
	{
		soundplay.instance.onClickSound();
		// Switches to the letter style that is not currently shown, plays its Selected animation,
		// and stores it as "small" or "capital".
		if(letterStyle.FindChild("Capital").gameObject.activeSelf)
		{
			letterStyle.FindChild("Capital").gameObject.SetActive(false);
			letterStyle.FindChild("Small").gameObject.SetActive(true);
			letterStyle.FindChild("Small/Selected").GetComponent<Animator>().SetTrigger("Click");
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value="small";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
		}
		else
		{
			letterStyle.FindChild("Small").gameObject.SetActive(false);
			letterStyle.FindChild("Capital").gameObject.SetActive(true);
			letterStyle.FindChild("Capital/Selected").GetComponent<Animator>().SetTrigger("Click");
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("LetterStyle").Attribute("value").Value="capital";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu,"SettingMenu.xml",true);
		}
	}

	public void RightToLeftSpellingFunction()
	{
		StartCoroutine(RightToLeftSpellingFunctionUpdate());
	}

	IEnumerator RightToLeftSpellingFunctionUpdate()
	{
		GameObject Disable=ContentPanel.transform.FindChild("WordOrder/Button/Disable").gameObject;
		if( Disable.activeSelf){
			Disable.transform.GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			soundplay.instance.onClickSound();
		}
		else{
			soundplay.instance.onClickSound();
		}
		// Stores the value with SetForceOrderValue instead of SaveXML, then updates the main menu
		// flag and the WordOrder pair.
		if(Main_menu.MainmenuInstance.ForceToOrder)
		{
			xdocument_handling.instance.SetForceOrderValue("false");
			Main_menu.MainmenuInstance.ForceToOrder = false;
			ContentPanel.transform.FindChild("WordOrder/Button/Enable").gameObject.SetActive(false);
			ContentPanel.transform.FindChild("WordOrder/Button/Disable").gameObject.SetActive(true);
			Main_menu.MainmenuInstance.ForceToOrder = false;
			
		}
		else
		{
			xdocument_handling.instance.SetForceOrderValue("true");
			Main_menu.MainmenuInstance.ForceToOrder = true;
			ContentPanel.transform.FindChild("WordOrder/Button/Enable").gameObject.SetActive(true);
			ContentPanel.transform.FindChild("WordOrder/Button/Disable").gameObject.SetActive(false);
			Main_menu.MainmenuInstance.ForceToOrder = true;

            
        }
	}

    public void phonicsounddisable()
    {
        // Shows the phonics confirmation popup without a click sound or animation.
        SettingContainer.transform.FindChild("phonicpopup").gameObject.SetActive(true);
    }

    public void Phonicpopupclose()
    {
        soundplay.instance.onClickSound();
        StartCoroutine(phonicsounddisableupdate());
    }

    IEnumerator phonicsounddisableupdate()
    {
        // The No button's animation plays, and the popup closes 0.35 seconds later with the
        // setting unchanged.
        SettingContainer.transform.FindChild("phonicpopup/PhonicPopup/NoButton").GetComponent<Animator>().SetTrigger("Click");
        yield return new WaitForSeconds(0.35f);
        SettingContainer.transform.FindChild("phonicpopup").gameObject.SetActive(false);
    }

    public void PhonicSoundChange()
    {
        soundplay.instance.onClickSound();
        StartCoroutine(PhonicSoundChangeUpdate());
    }

    IEnumerator PhonicSoundChangeUpdate()
    {
        SettingContainer.transform.FindChild("phonicpopup/PhonicPopup/YesButton").GetComponent<Animator>().SetTrigger("Click");
        yield return new WaitForSeconds(0.35f);
        SettingContainer.transform.FindChild("phonicpopup").gameObject.SetActive(false);
        // After the Yes animation and popup close, PhonicSoundEnable runs on the next Invoke.
        Invoke("PhonicSoundEnable",0.01f);
    }

    public void PhonicSoundEnable()
    {
        // Switches the selector from Phonics to Letter, stores "false" and clears the main menu's
        // PhonicSound flag.
        GameObject phonicsound = ContentPanel.transform.FindChild("PhonicSound/Phonics").gameObject;
        soundplay.instance.onClickSound();
        phonicsound.SetActive(false);
        phonicsound.transform.parent.transform.FindChild("Letter").gameObject.SetActive(true);
        phonicsound.transform.parent.transform.FindChild("Letter/Selected").GetComponent<Animator>().SetTrigger("Click");
        xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value = "false";
        XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
        Main_menu.MainmenuInstance.PhonicSound = false;
    }

    public void OnSpellingSoundClickEvent(Transform phonicSound)
    {
        soundplay.instance.onClickSound();
        // Turning phonics off first asks for confirmation through the popup; turning it on goes
        // straight to ChangePhonicStatus.
        if (phonicSound.FindChild("Phonics").gameObject.activeSelf)
        {
            SettingContainer.transform.FindChild("phonicpopup").gameObject.SetActive(true);       
        }
        else
        {
            ChangePhonicStatus(phonicSound);
        }
    }

    public void ChangePhonicStatus(Transform phonicSound)
    {
        soundplay.instance.onClickSound();

        // With Phonics showing, this plays the popup's Yes animation and turns phonics off after
        // 0.35 seconds; otherwise it turns phonics on at once.
        if (phonicSound.FindChild("Phonics").gameObject.activeSelf)
        {
            SettingContainer.transform.FindChild("phonicpopup/PhonicPopup/YesButton").GetComponent<Animator>().SetTrigger("Click");
            StartCoroutine(phonicsoundfalse(phonicSound));
        }
        else
        {
            phonicSound.FindChild("Letter").gameObject.SetActive(false);
            phonicSound.FindChild("Phonics").gameObject.SetActive(true);
            phonicSound.FindChild("Phonics/Selected").GetComponent<Animator>().SetTrigger("Click");
            xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value = "true";
            XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
            Main_menu.MainmenuInstance.PhonicSound = true;
        }
    }

    IEnumerator phonicsoundfalse(Transform phonicSound)
    {
        // Waits for the Yes animation, then closes the popup and stores the Letter selection as
        // "false".
        yield return new WaitForSeconds(0.35f);
        SettingContainer.transform.FindChild("phonicpopup").gameObject.SetActive(false);
        phonicSound.FindChild("Phonics").gameObject.SetActive(false);
        phonicSound.FindChild("Letter").gameObject.SetActive(true);
        phonicSound.FindChild("Letter/Selected").GetComponent<Animator>().SetTrigger("Click");
        xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value = "false";
        XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
        Main_menu.MainmenuInstance.PhonicSound = false;
    }

	IEnumerator PhonicSoundChangeUpdate(Transform phonicSound)
	{
		// Transform overload of PhonicSoundChangeUpdate. Its button paths sit directly under
		// phonicpopup, unlike the PhonicPopup paths used elsewhere.
		if(phonicSound.FindChild("Phonics").gameObject.activeSelf)
		{
			SettingContainer.transform.FindChild("phonicpopup/YesButton").GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			SettingContainer.transform.FindChild("phonicpopup").gameObject.SetActive(false);
			phonicSound.FindChild("Phonics").gameObject.SetActive(false);
			phonicSound.FindChild("Letter").gameObject.SetActive(true);
			phonicSound.FindChild("Letter/Selected").GetComponent<Animator>().SetTrigger("Click");
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value="false";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
			Main_menu.MainmenuInstance.PhonicSound = false;
			
		}
		else
		{
			SettingContainer.transform.FindChild("phonicpopup/NoButton").GetComponent<Animator>().SetTrigger("Click");
			yield return new WaitForSeconds(0.35f);
			phonicSound.FindChild("Letter").gameObject.SetActive(false);
			phonicSound.FindChild("Phonics").gameObject.SetActive(true);
			phonicSound.FindChild("Phonics/Selected").GetComponent<Animator>().SetTrigger("Click");
			xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value="true";
			XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
			Main_menu.MainmenuInstance.PhonicSound = true;
		}
	}

	public void LetterSoundEnabled(GameObject lettersound)
	{
		soundplay.instance.onClickSound();
		// The passed object is hidden and its sibling "Phonics" is shown, so it must share a
		// parent with that object.
		lettersound.SetActive(false);
		lettersound.transform.parent.transform.FindChild("Phonics").gameObject.SetActive(true);
		lettersound.transform.parent.transform.FindChild("Phonics/Selected").GetComponent<Animator>().SetTrigger("Click");
		xdocument_handling.instance.Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value="true";
		XMLParser.SaveXML(xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
		Main_menu.MainmenuInstance.PhonicSound = true;
	}

	public void CloseReportButton(GameObject reportObject)
	{
		// Both report buttons stay disabled until reportcardscreenfalse re-enables them 0.1
		// seconds after the close.
		SettingContainer.transform.FindChild("ReportCard/DeleteData").GetComponent<Button>().enabled = false;
		SettingContainer.transform.FindChild("ReportCard/Btn_Back").GetComponent<Button>().enabled = false;
		CloseReportUpdate1(reportObject,true);
	}

	/// <summary>
	/// The playClick flag is false when Escape closes the report, because there is no back-button click
	/// animation or sound to play.
	/// </summary>
	void CloseReportUpdate1(GameObject reportObject, bool playClick)
	{
		if (playClick) {
			soundplay.instance.onClickSound();
			SettingContainer.transform.FindChild("ReportCard/Btn_Back").GetComponent<Animator>().SetTrigger("Click");
		}
		StartCoroutine(CloseReportUpdate(reportObject));
	}

	IEnumerator CloseReportUpdate(GameObject ReportObject)
	{
		// Waits for the back-button animation, then restores the main widgets around the report
		// object's parent.
		yield return new WaitForSeconds(0.35f);
		SettingButtonHandle(true);
		SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
		transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");
		ReportObject.SetActive(false);
		ReportObject.transform.parent.FindChild("Btn_Rateus").gameObject.SetActive(true);
		ReportObject.transform.parent.FindChild("SettingScrollview").gameObject.SetActive(true);
		ReportObject.transform.parent.FindChild("MainPanel").gameObject.SetActive(true);
		ReportObject.transform.parent.FindChild("Btn_Close").gameObject.SetActive(true);
		ReportObject.transform.parent.FindChild("Btn_WFree").gameObject.SetActive(true);
		ReportObject.transform.parent.FindChild("CenterRibbon").gameObject.SetActive(true);

        // Destroys the list and clears the reference so the next opening rebuilds it from the
        // current report XML.
        Destroy(ReportCard_Panel);
        ReportCard_Panel = null;
        StartCoroutine(reportcardscreenfalse());
	}

    IEnumerator reportcardscreenfalse()
    {
        // The short delay keeps reportcardscreen true until the close has finished, then
        // re-enables the report buttons.
        yield return new WaitForSeconds(0.1f);
        reportcardscreen = false;
        SettingContainer.transform.FindChild("ReportCard/DeleteData").GetComponent<Button>().enabled = true;
        SettingContainer.transform.FindChild("ReportCard/Btn_Back").GetComponent<Button>().enabled = true;
    }

	public void NumberGameClicked()
	{
        // Marks a more-apps opening as in progress and locks the button group until the popup is
        // shown.
        MoreAppsClicked = true;
        SettingButtonHandle(false);
        soundplay.instance.onClickSound();
        SettingContainer.transform.FindChild("NumberGame").GetComponent<Button>().enabled = false;
		SettingContainer.transform.FindChild("NumberGame").GetComponent<Animator>().SetTrigger("Click");
		// The click is counted only when online. Offline, the tap only re-enables the group, while
		// NumberGame's own button stays disabled.
		if (Main_menu.MainmenuInstance.isInternetAvailable()) {
			StartCoroutine (MoreGameClickedUpdate ("Number"));
			int NumberGameClickCount = PlayerPrefs.GetInt ("NumberGameClickCount", 0);
			NumberGameClickCount++;
			PlayerPrefs.SetInt ("NumberGameClickCount", NumberGameClickCount);
		} else {
            SettingButtonHandle(true);
        }
	}

    public void KidsGameClicked()
    {
        SettingButtonHandle(false);
        MoreAppsClicked = true;
        soundplay.instance.onClickSound();
        // Hides the alert and stores 1 under "AlertImg", so Start keeps it hidden in later
        // sessions. There is no connectivity check on this path.
        AlertImg.SetActive(false);
        PlayerPrefs.SetInt("AlertImg",1);
        MainScreenParticleSpawner.instance.AlertDisable();
        SettingContainer.transform.parent.FindChild("KidsGame/KidsGame").GetComponent<Button>().enabled = false;
        transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("IdleClick");
        StartCoroutine(MoreGameClickedUpdate("Kids"));
    }

	IEnumerator MoreGameClickedUpdate(string Game)
	{
        // After the click animation, the main widgets give way to the more-apps popup, and
        // MoreAppsClicked is cleared once the popup is shown.
        yield return new WaitForSeconds(0.35f);
        SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(false);
        SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(false);
        SettingContainer.transform.FindChild("MoreAppsPopup").gameObject.SetActive(true);
        MoreAppsClicked = false;
    }

    public void MoreGameClosed()
	{
		soundplay.instance.onClickSound();
        SettingContainer.transform.FindChild("MoreAppsPopup/btnClose").GetComponent<Animator>().SetTrigger("Click");
		// Waits 0.35 seconds for the close button's animation; Escape calls MoreGameClosedUpdate
		// directly without that wait.
		Invoke("MoreGameClosedUpdate",0.35f);
	}

	void MoreGameClosedUpdate()
	{
        SettingButtonHandle(true);
		SettingContainer.transform.FindChild("Btn_Rateus").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("SettingScrollview").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("MainPanel").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("Btn_Close").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("Btn_WFree").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("CenterRibbon").gameObject.SetActive(true);
		SettingContainer.transform.parent.FindChild("KidsGame").gameObject.SetActive(true);
		SettingContainer.transform.FindChild("MoreAppsPopup").gameObject.SetActive(false);
		SettingContainer.transform.FindChild("NumberGame").GetComponent<Button>().enabled = true;
		SettingContainer.transform.parent.FindChild("KidsGame/KidsGame").GetComponent<Button>().enabled = true;
		transform.FindChild("KidsGame/KidsGame").GetComponent<Animator>().SetTrigger("Idle");
		// After two or more counted online clicks, the NumberGame entry is hidden and the scroll
		// view is shrunk and moved down to fill its space.
		if (PlayerPrefs.GetInt ("NumberGameClickCount",0) >= 2) {
			SettingContainer.transform.FindChild ("NumberGame").gameObject.SetActive (false);
            SettingContainer.transform.FindChild("SettingScrollview").GetComponent<RectTransform>().sizeDelta = new Vector2(760, 340);
            SettingContainer.transform.FindChild("SettingScrollview").localPosition = new Vector3(0,-95,0);
            SettingContainer.transform.FindChild("SettingScrollview/ContentPanel").localPosition = new Vector3(0 , -210 , 0);
		}
	}

	public void MoreAppLinkClicked(Transform PlayNowBtn)
	{
		soundplay.instance.onClickSound();
		// The Play Now button's parent is disabled until the link opens and 0.8 seconds pass, or
		// at once when offline.
		PlayNowBtn.parent.GetComponent<Button>().enabled = false;
        if (Main_menu.MainmenuInstance.isInternetAvailable())
        {
            StartCoroutine(MoreGameLinkClickedUpdate(PlayNowBtn));
        }else
        {
            PlayNowBtn.parent.GetComponent<Button>().enabled = true;
        }
	}

	IEnumerator MoreGameLinkClickedUpdate(Transform PlayNowBtn)
	{
		yield return new WaitForSeconds(0.35f);
		// The button's name picks the link; any other name opens nothing but still re-enables the
		// button.
		if (PlayNowBtn.name == "NumbersGame") {
			Application.OpenURL (Constants.NumbersGameLink);		
		} else if(PlayNowBtn.name == "AbcGame")
		{
			Application.OpenURL (Constants.KidsGameLink);
		}
		yield return new WaitForSeconds(0.8f);
		PlayNowBtn.parent.GetComponent<Button>().enabled = true;

	}

    bool CheckForAppInstalled(string bundleID)
    {
		// Asks the Android PackageManager for a launch intent through the current Unity activity;
		// only an Android player can reach this call.
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;
		try { 
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
		} catch (System.Exception) { 
			//catches the exception if the app is not installed.
		}
		// A null intent, whether returned or left after a caught exception, counts as not
		// installed.
		if(launchIntent == null)
		{
			return false;
		}
		return true;
    }

    /// <summary>
    /// Enables or disables the settings buttons as a group, the share buttons, and the KidsGame
    /// button beside SettingContainer. Callers disable it while a sub-screen or transition runs and
    /// enable it afterward.
    /// </summary>
    public void SettingButtonHandle(bool enable)
    {
        SettingContainer.transform.FindChild("Btn_WFree").GetComponent<Button>().enabled = enable; 
        SettingContainer.transform.FindChild("Btn_Close").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.FindChild("Btn_Rateus").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.FindChild("NumberGame").GetComponent<Button>().enabled = enable;

        SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/ReportCard/Button").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/VisibleMode/Button").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.parent.FindChild("KidsGame/KidsGame").GetComponent<Button>().enabled = enable;

        SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/ShareIntent/Panel/Btn_FB").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/ShareIntent/Panel/Btn_Whatsapp").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/ShareIntent/Panel/Btn_Twitter").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/ShareIntent/Panel/Btn_Mail").GetComponent<Button>().enabled = enable;
        SettingContainer.transform.FindChild("SettingScrollview/ContentPanel/ShareIntent/Panel/Btn_GeneralShare").GetComponent<Button>().enabled = enable;
    }

    void SettingScrollPosition()
    {
        // Content sits at y 270 while NumberGame is visible and at y -210 once
        // MoreGameClosedUpdate has hidden it, matching the offset set there.
        if (SettingContainer.transform.FindChild("NumberGame").gameObject.activeSelf)
        {
            SettingContainer.transform.FindChild("SettingScrollview/ContentPanel").localPosition = new Vector3(0, 270, 0);
        }else
        {
            SettingContainer.transform.FindChild("SettingScrollview/ContentPanel").localPosition = new Vector3(0, -210, 0);
        }
    }
}
