/*
 * Loads the app's XML data into one shared component and applies the stored settings at startup.
 * Awake wipes saved copies on first launch. It then loads each persistent document from the
 * persistent data folder, copying the bundled default there first when it is absent; image data
 * documents are always read from bundled resources. Settings values drive the music and sound
 * flags, and the gift button's visibility follows the sticker and gift scores. A stored date is
 * checked on every startup, so sticker and gift progress is cleared once more than 24 hours have
 * passed; setters write the settings document back to disk immediately.
 */
using System;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using LannoLin.Controllers;
using LannoLin;

public class xdocument_handling : MonoBehaviour {
	
	[HideInInspector]
	public XDocument ReportCard;
	[HideInInspector]
	public XDocument ImgData_tracing;
	[HideInInspector]
	public XDocument ImgData_learning;
	[HideInInspector]
	public XDocument ImgData_filltheblank;
    [HideInInspector]
    public XDocument Xdoc_SettingMenu;
    [HideInInspector]
    public XDocument Xdoc_StickerCollection;
	[HideInInspector]
	public XDocument ImageCollected;

	public static xdocument_handling instance;

	void Awake()
	{	
		if (instance == null) 
		{
			// Only the first instance is stored, but later instances still run the rest of Awake
			// and reload every document.
			instance = this;
		}

        // The flag is set before the deletions, so saved XML files are removed at most once per
        // PlayerPrefs lifetime, and the loads below then copy fresh defaults.
        if (PlayerPrefs.GetInt("FirstTimeLaunch", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstTimeLaunch", 1);

            if (XMLParser.fileExists("ReportCard.xml", XMLParser.FileLocation.PersistantResource))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/ReportCard.xml");
            }
            if (XMLParser.fileExists("SettingMenu.xml", XMLParser.FileLocation.PersistantResource))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/SettingMenu.xml");
            }
            if (XMLParser.fileExists("StickerCollection.xml", XMLParser.FileLocation.PersistantResource))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/StickerCollection.xml");
            }
            if (XMLParser.fileExists("ImageCollected.xml", XMLParser.FileLocation.PersistantResource))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/ImageCollected.xml");
            }
           
        }

        // A missing date starts the 24-hour window. It is stored with the invariant short date
        // pattern, month/day/year, which CalculateHour splits on '/'.
        if (PlayerPrefs.GetString("date") == string.Empty)
        {
            DateTime currentDate = System.DateTime.Now;
            PlayerPrefs.SetString("date", currentDate.ToString("d", System.Globalization.CultureInfo.InvariantCulture));
        }

		// Each persistent document follows the same pattern: use the saved copy if present;
		// otherwise parse the bundled default, save it, and read it back from the persistent
		// location.
		if (XMLParser.fileExists("ReportCard.xml",XMLParser.FileLocation.PersistantResource)) 
		{
			ReportCard = XMLParser.ParseXML("ReportCard.xml", XMLParser.FileLocation.PersistantResource, false);
		} 
		else 
		{
			ReportCard = XMLParser.ParseXML("xml/ReportCard",XMLParser.FileLocation.ApplicationResource,false);
			XMLParser.SaveXML(ReportCard,"ReportCard.xml",true);
			ReportCard = XMLParser.ParseXML("ReportCard.xml",XMLParser.FileLocation.PersistantResource,false);
		}

		if (XMLParser.fileExists("ImageCollected.xml",XMLParser.FileLocation.PersistantResource)) 
		{
			ImageCollected = XMLParser.ParseXML("ImageCollected.xml", XMLParser.FileLocation.PersistantResource, false);
		} 
		else 
		{
			ImageCollected = XMLParser.ParseXML("xml/ImageCollected",XMLParser.FileLocation.ApplicationResource,false);
			XMLParser.SaveXML(ImageCollected,"ImageCollected.xml",true);
			ImageCollected = XMLParser.ParseXML("ImageCollected.xml",XMLParser.FileLocation.PersistantResource,false);
		}		

        if (XMLParser.fileExists("SettingMenu.xml",XMLParser.FileLocation.PersistantResource)) 
        {
            Xdoc_SettingMenu = XMLParser.ParseXML("SettingMenu.xml",XMLParser.FileLocation.PersistantResource,false);
        } 
        else 
        {
            Xdoc_SettingMenu = XMLParser.ParseXML("xml/SettingMenu",XMLParser.FileLocation.ApplicationResource,false);
			XMLParser.SaveXML(Xdoc_SettingMenu,"SettingMenu.xml",true);
			Xdoc_SettingMenu = XMLParser.ParseXML("SettingMenu.xml",XMLParser.FileLocation.PersistantResource,false);            
        }

        if (XMLParser.fileExists("StickerCollection.xml",XMLParser.FileLocation.PersistantResource)) 
        {
            Xdoc_StickerCollection = XMLParser.ParseXML("StickerCollection.xml",XMLParser.FileLocation.PersistantResource,false);
        } 
        else 
        {
            Xdoc_StickerCollection = XMLParser.ParseXML("xml/StickerCollection",XMLParser.FileLocation.ApplicationResource,false);
			XMLParser.SaveXML(Xdoc_StickerCollection,"StickerCollection.xml",true);						   
			Xdoc_StickerCollection = XMLParser.ParseXML("StickerCollection.xml",XMLParser.FileLocation.PersistantResource,false);
        }

		////*** background sound 
		if(Xdoc_SettingMenu.Root.Element("Setting").Element("BackgroundSound").Attribute("value").Value == "true")
		{
            PlayerPrefs.SetInt("isMusicEnabled", 1);
            AudioManager.SetMusicStatus(true);
			gameObject.transform.GetComponent<AudioSource>().enabled = true;	
		}
		else
		{
            PlayerPrefs.SetInt("isMusicEnabled", 0);
            AudioManager.SetMusicStatus(false);
			gameObject.transform.GetComponent<AudioSource>().enabled = false;
		}

		///***** Letter sound 
		if(Xdoc_SettingMenu.Root.Element("Setting").Element("LetterSound").Attribute("value").Value == "true")
		{
            PlayerPrefs.SetInt("isSoundEnabled", 1);
            AudioManager.SetSoundStatus(true);
		}
		else
		{
            PlayerPrefs.SetInt("isSoundEnabled", 0);
            AudioManager.SetSoundStatus(false);
		}

		// Image data documents are parsed from bundled resources on every launch and are never
		// saved.
		ImgData_tracing = XMLParser.ParseXML("xml/ImageData_Tracing",XMLParser.FileLocation.ApplicationResource,false);
		ImgData_learning = XMLParser.ParseXML("xml/ImageData_Learning",XMLParser.FileLocation.ApplicationResource,false);
		ImgData_filltheblank = XMLParser.ParseXML("xml/ImageData_FillTheBlank",XMLParser.FileLocation.ApplicationResource,false);

		// This runs before CalculateHour, and DeleteXMLData calls it again, so the button still
		// matches the scores after a reset.
		GiftButtonEnable ();

        AudioManager.initAudioStatus();
        CalculateHour();
    }

    void GiftButtonEnable()
    {
        // Int32.Parse throws on empty or non-numeric score text. Example: StickerScore 0 and
        // GiftScore 2 shows the button, while both at 0 hides it.
        int  StickerScore = Int32.Parse(Xdoc_SettingMenu.Root.Element("Score").Element("StickerScore").Attribute("value").Value);
        int GiftScore = Int32.Parse(Xdoc_SettingMenu.Root.Element("Score").Element("GiftScore").Attribute("value").Value);

        // The button must exist at that child path under this object, or gameObject access throws.
        var GiftButton = transform.FindChild("MainScreen/Btn_GiftCollection").gameObject;

        if (StickerScore > 0 || GiftScore > 0)
        {
            GiftButton.SetActive(true);
        }
        else
        {
            GiftButton.SetActive(false);
        }

    }

    /// <summary>
    /// Like the other getters below, this returns true only when the stored text is exactly "true";
    /// any other text gives false.
    /// </summary>
    public bool GetForceOrderValue()
    {
        string value  = Xdoc_SettingMenu.Root.Element("Setting").Element("ForceToOrder").Attribute("value").Value;

        if (value == "true")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	public bool GetBackgroundMusicValue()
	{
		string value  = Xdoc_SettingMenu.Root.Element("Setting").Element("BackgroundSound").Attribute("value").Value;

		if (value == "true")
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool GetSoundValue()
	{
		string value  = Xdoc_SettingMenu.Root.Element("Setting").Element("LetterSound").Attribute("value").Value;

		if (value == "true")
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool GetPhonicSoundValue()
	{
		string value  = Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value;

		if (value == "true")
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// The string is stored as given, so callers must pass lowercase "true" for GetPhonicSoundValue
	/// to read it back as true; the file is saved at once.
	/// </summary>
	public void SetPhonicSoundrValue(string value)
	{
        Xdoc_SettingMenu.Root.Element("Setting").Element("PhonicSound").Attribute("value").Value = value;
        XMLParser.SaveXML(Xdoc_SettingMenu,"SettingMenu.xml", true);
	}

	/// <summary>
	/// Same as the phonic setter: the text is stored unchanged and only exact "true" reads back as
	/// true in GetForceOrderValue.
	/// </summary>
	public void SetForceOrderValue(string value)
	{
        Xdoc_SettingMenu.Root.Element("Setting").Element("ForceToOrder").Attribute("value").Value = value;
        XMLParser.SaveXML(Xdoc_SettingMenu,"SettingMenu.xml", true);
	}

	/// <summary>
	/// Written in lower case, as "true" or "false", since GetBackgroundMusicValue compares against
	/// lowercase "true".
	/// </summary>
	public void SetMusicValueToXML(bool value)
	{
        Xdoc_SettingMenu.Root.Element("Setting").Element("BackgroundSound").Attribute("value").Value =  value.ToString().ToLower();
        XMLParser.SaveXML(Xdoc_SettingMenu,"SettingMenu.xml", true);
	}

	/// <summary>
	/// Writes "true" or "false" in lower case, matching the exact comparison in GetSoundValue and
	/// Awake.
	/// </summary>
	public void SetSoundValueToXML(bool value)
	{
        Xdoc_SettingMenu.Root.Element("Setting").Element("LetterSound").Attribute("value").Value = value.ToString().ToLower();
		XMLParser.SaveXML(Xdoc_SettingMenu,"SettingMenu.xml", true);
	}

    void CalculateHour()
    {
        string StrDate = PlayerPrefs.GetString("date");

        // The month/day/year text splits into parts [2] year, [0] month and [1] day, giving
        // midnight of the stored day, so elapsed hours count from that midnight rather than from
        // the moment of saving.
        DateTime oldDate = new DateTime(int.Parse(StrDate.Split('/')[2]), int.Parse(StrDate.Split('/')[0]), int.Parse(StrDate.Split('/')[1]));
        DateTime newDate = System.DateTime.Now;
        TimeSpan ts = newDate.Subtract(oldDate);
        double hour = ts.TotalHours;

        // The test is strictly more than 24 hours. Opening at 1 a.m. the day after the stored date
        // gives 25 hours and resets, while exactly midnight gives 24 and does not.
        if (hour > 24)
        {
            DeleteXMLData();
            // Storing today's date restarts the window, so each reset needs another full window to
            // pass.
            SetDateTime();
        }
    }

    /// <summary>
    /// set the current date at the time of display the sticker or the gift.
    /// </summary>
    public void SetDateTime()
    {
        DateTime currentDate = System.DateTime.Now;
        PlayerPrefs.SetString("date", currentDate.ToString("d", System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// delete the xmldata and save after dispaly 24 hours
    /// </summary>
    public void DeleteXMLData()
    {
        // XElement.RemoveAll clears both the child nodes and the attributes of Sticker and Gift,
        // leaving the empty elements in place for later additions.
        Xdoc_StickerCollection.Root.Element("Sticker").RemoveAll();
        Xdoc_StickerCollection.Root.Element("Gift").RemoveAll();

        // Both scores become "0", so the GiftButtonEnable call after saving hides the gift button.
        Xdoc_SettingMenu.Root.Element("Score").Element("StickerScore").Attribute("value").Value = "0";
        Xdoc_SettingMenu.Root.Element("Score").Element("GiftScore").Attribute("value").Value = "0";

        XMLParser.SaveXML(Xdoc_StickerCollection, "StickerCollection.xml", true);
        XMLParser.SaveXML(Xdoc_SettingMenu, "SettingMenu.xml", true);

        GiftButtonEnable();

    }
}
