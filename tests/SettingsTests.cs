/*
 * Drives the grown-up check that guards the settings menu, and the toggles inside that menu.
 * OpenCheck opens the menu and turns the number words shown into the digit code, and Type taps one
 * digit button for each character; the path constants root every lookup in the cloned settings
 * menu. Panel positions read through X tell which screen is showing: the check at 0 and the
 * settings at 2000, or after a right code the check at -2000 and the settings at 0. The toggle
 * test checks the saved XML, the audio and menu statics, and that each choice is still shown after
 * the menu is closed and opened again.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LannoLin.Controllers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    const string Menu = "MainScreen/SettingMenu(Clone)/";
    const string Check = Menu + "GrownupContainer/";
    const string List = Menu + "SettingContainer/SettingScrollview/ContentPanel/";
    /// <summary>
    /// Each word's index is its digit, so Array.IndexOf maps a word straight to its number.
    /// </summary>
    static readonly string[] Words = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

    // Taps the settings button and reads the code the way a grown-up does: the four number words, as digits.
    string OpenCheck()
    {
        Run("wait 3", "tap MainScreen/Btn_Setting", "wait 1");
        string words = Find(Check + "Txt_Numbers").GetComponent<Text>().text;
        // The text is split on comma and space, so Three, One, Four, One gives 3141; a word not in
        // the array would give -1.
        return string.Concat(words.Split(new[] { ", " }, StringSplitOptions.None).Select(w => Array.IndexOf(Words, w)));
    }

    void Type(string digits)
    {
        Run(digits.Select(d => "tap " + Check + "Btn_" + d).ToArray());
    }

    static float X(string path)
    {
        return Find(path).transform.localPosition.x;
    }

    [Fact]
    public void TheCheckOpensTheSettingsOnlyForTheCodeShownInWords()
    {
        Start();
        string code = OpenCheck();
        // wrong keeps the first three digits and changes the last one: a code ending in 1 gets 2
        // and any other code gets 1, so wrong never equals the code.
        string wrong = code.Substring(0, 3) + (code[3] == '1' ? "2" : "1");

        // A fifth digit after four is ignored, so the input still shows the wrong code and both
        // panels stay where they are.
        Type(wrong + "7");
        Run("wait 1.5");
        Assert.Equal(wrong, Find(Check + "Img_Input/Txt_Input").GetComponent<Text>().text);
        Assert.Equal(0, X(Menu + "GrownupContainer"));
        Assert.Equal(2000, X(Menu + "SettingContainer"));

        // Four back taps clear all four digits, and the back button then hides.
        Run(Enumerable.Repeat("tap " + Check + "Img_Input/Btn_Back", 4).ToArray());
        Assert.Equal("", Find(Check + "Img_Input/Txt_Input").GetComponent<Text>().text);
        Assert.False(Find(Check + "Img_Input/Btn_Back").activeSelf);

        Type(code);
        Run("wait 1.5");
        Assert.Equal(-2000, X(Menu + "GrownupContainer"));
        Assert.Equal(0, X(Menu + "SettingContainer"));

        // Escape closes the menu and turns the settings button's input back on.
        Run("key escape", "wait 1.5");
        Assert.Null(Find(Menu));
        Assert.True(Find("MainScreen/Btn_Setting").GetComponent<Button>().enabled);
    }

    [Fact]
    public void EachToggleIsSavedAtOnceAndAppliedLive()
    {
        Start();
        Type(OpenCheck());
        Run("wait 1.5");

        // Phonic sound asks for confirmation in a popup, so its yes button is tapped after a short
        // wait.
        Run("tap " + List + "BackgroundMusic/Button", "tap " + List + "LetterSound/Button", "tap " + List + "ShowHint/Button",
            "tap " + List + "GenerateReportCard/Button", "tap " + List + "WordOrder/Button", "tap " + List + "LetterStyle/Button",
            "tap " + List + "PhonicSound/Button", "wait 0.2", "tap " + Menu + "SettingContainer/phonicpopup/PhonicPopup/YesButton",
            "wait 0.5");

        XDocument settings = Saved("SettingMenu.xml");
        // After one tap each, every one of these settings reads false in the saved file.
        foreach (string name in new[] { "BackgroundSound", "LetterSound", "Hint", "GenerateReport", "ForceToOrder", "PhonicSound" })
        {
            Assert.True("false" == Setting(settings, "Setting", name), name);
        }
        Assert.Equal("capital", Setting(settings, "Setting", "LetterStyle"));
        Assert.False(AudioManager.isMusicEnabled);
        Assert.False(AudioManager.isSoundEnabled);
        Assert.False(Find("").GetComponent<AudioSource>().enabled);
        Assert.False(Main_menu.MainmenuInstance.backGrnd_sound_water.isPlaying);
        Assert.False(soundplay.instance.buttonsoundplay);
        Assert.False(Main_menu.MainmenuInstance.ForceToOrder);
        Assert.False(Main_menu.MainmenuInstance.PhonicSound);
        Assert.True(Find(List + "PhonicSound/Letter").activeSelf);

        // The play-mode screen's back button gives the panel back: its buttons and the gift helper.
        Run("tap " + List + "VisibleMode/Button", "wait 0.5", "tap " + Menu + "SettingContainer/VisibleMode/Btn_Back", "wait 0.5");
        Assert.True(Find(Menu + "KidsGame").activeSelf);
        Assert.True(Find(List + "VisibleMode/Button").GetComponent<Button>().enabled);

        // A second tap turns the music back on; the change is saved at once and the water sound
        // plays again.
        Run("tap " + List + "BackgroundMusic/Button", "wait 0.5");
        Assert.Equal("true", Setting(Saved("SettingMenu.xml"), "Setting", "BackgroundSound"));
        Assert.True(Find("").GetComponent<AudioSource>().enabled);
        Assert.True(Main_menu.MainmenuInstance.backGrnd_sound_water.isPlaying);

        // The menu is opened again to check that the toggles show their saved state.
        Run("key escape", "wait 1.5");
        Type(OpenCheck());
        Run("wait 1.5");
        foreach (string toggle in new[] { "LetterSound", "ShowHint", "GenerateReportCard", "WordOrder" })
        {
            Assert.True(Find(List + toggle + "/Button/Disable").activeSelf, toggle);
        }
        Assert.True(Find(List + "LetterStyle/Capital").activeSelf);
    }
}
