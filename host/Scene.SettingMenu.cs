// The Resources prefab "Prefab/SettingMenu": the grown-up number check (GrownupContainer) and the settings screen
// (SettingContainer) with its toggles, sub-screens (visible modes, report card, why free, more apps, phonics popup)
// and the kids-game badge. Every control is wired to the SettingMenu handler that ref/scene.md §2.2.1 names.
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
    /// <summary>
    /// The handler shared by every builder below; each listener is wired to it, so
    /// SettingMenuPrefab assigns it before any helper runs.
    /// </summary>
    static SettingMenu settings;

    static GameObject SettingMenuPrefab()
    {
        // Built under the inactive holder, so the SettingMenu added next does not wake while the
        // prefab is still being assembled.
        GameObject root = Prefab("SettingMenu");
        settings = root.AddComponent<SettingMenu>();
        settings.GrownupContainer = GrownupCheck(root);
        GameObject container = Make(root, "SettingContainer", 2000, 0);
        settings.SettingContainer = container;
        SettingsList(container);
        SettingsScreens(container);
        GameObject kids = Make(root, "KidsGame", -520, -300);
        // Zero scale hides the badge while it stays active; something must scale it up before it
        // can be seen or tapped.
        kids.transform.localScale = Vector3.zero;
        GameObject kidsButton = Make(kids, "KidsGame");
        Img(kidsButton, "Setting/kids_game");
        Btn(kidsButton, settings, "KidsGameClicked");
        Anim(kidsButton);
        GameObject alert = Make(kids, "AlertImg", 50, 50);
        Img(alert, "Setting/alert");
        settings.AlertImg = alert;
        settings.ReportCardPanel = ReportPanel;
        settings.Report_Content = ReportRow;
        return root;
    }

    // The number check: the code is shown in words, the grown-up types its digits.
    static GameObject GrownupCheck(GameObject root)
    {
        // The grown-up check and the settings screen are siblings under one root, so the handler
        // can show one and hide the other.
        GameObject grownup = Make(root, "GrownupContainer", 2000, 3);
        GameObject input = Make(grownup, "Img_Input", 0, 120);
        Img(input, "Setting/input");
        Txt(Make(input, "Txt_Input"), "");
        SettingButton(input, "Btn_Back", 200, 0, "NumberClearButtonPressed", null);
        Txt(Make(grownup, "Txt_Numbers", 0, 220), "");
        GameObject close = Make(grownup, "Btn_Close", 500, 300);
        Btn(close, settings, "CloseSettingMenu");
        Anim(Make(close, "Close"));
        // Ten keys, 0 to 9 inclusive, laid out in two rows of five.
        for (int digit = 0; digit <= 9; digit++)
        {
            // The column is digit % 5 shifted to -2..2 and spread 130 apart, so x runs from -260
            // to 260; digits 0-4 sit at y -20 and 5-9 at -150. For example, digit 7 gives 7 % 5 -
            // 2 = 0, so the key is at (0, -150).
            GameObject key = Make(grownup, "Btn_" + digit, (digit % 5 - 2) * 130, digit < 5 ? -20 : -150);
            Img(key, "Setting/number_key");
            // The Button is added by hand rather than through Btn because the listener's argument
            // is this same Button, which exists only after AddComponent; the handler tells keys
            // apart by it.
            Button button = key.AddComponent<Button>();
            button.onClick.AddPersistentListener(settings, "NumberPressed", button);
            Anim(key);
            Txt(Make(key, "Text"), digit.ToString());
        }
        return grownup;
    }

    // The scrolling list of settings on the main settings screen.
    static void SettingsList(GameObject container)
    {
        // ContentPanel sits inside the scroll view, and every settings row hangs off it.
        GameObject content = Make(Make(container, "SettingScrollview", 0, -40), "ContentPanel", 0, 270);
        settings.ContentPanel = content;
        GameObject share = Make(Make(content, "ShareIntent", 0, 150), "Panel");
        string[] shares = { "Btn_FB", "Btn_Whatsapp", "Btn_Twitter", "Btn_Mail", "Btn_GeneralShare" };
        for (int i = 0; i < shares.Length; i++)
        {
            // (i - 2) * 110 centres the five share buttons at -220, -110, 0, 110 and 220.
            GameObject go = Make(share, shares[i], (i - 2) * 110, 0);
            // The sprite path is the lower-cased object name, so "Btn_FB" loads "Setting/btn_fb".
            Img(go, "Setting/" + shares[i].ToLowerInvariant());
            go.AddComponent<Button>();
        }
        SettingButton(Make(content, "ReportCard", 0, 60), "Button", 250, 0, "ReportCardGeneration", null);
        SettingButton(Make(content, "VisibleMode", 0, 0), "Button", 250, 0, "IsVisibleModePressed", null);
        // Rows step down 60 units each, from -60 here to -480 for LetterStyle.
        Toggle(content, "BackgroundMusic", -60, "Volume_mute");
        Toggle(content, "LetterSound", -120, "LetterSoundMute");
        Toggle(content, "ShowHint", -180, "ShowHint");
        Toggle(content, "GenerateReportCard", -240, "GenerateReportCard");
        Toggle(content, "WordOrder", -300, "RightToLeftSpellingFunction");

        GameObject phonics = Make(content, "PhonicSound", 0, -360);
        Anim(Make(Make(phonics, "Phonics", -100, 0), "Selected"));
        // In each two-choice row the second option starts inactive, so Phonics, ABCD and Small are
        // what show at first.
        Anim(Make(Make(phonics, "Letter", 100, 0, false), "Selected"));
        GameObject phonicButton = Make(phonics, "Button", 250, 0);
        // The row's transform is passed so the handler can reach the Phonics and Letter children
        // it switches.
        Btn(phonicButton, settings, "OnSpellingSoundClickEvent", phonics.transform);
        Make(phonicButton, "Enable");
        Anim(Make(phonicButton, "Disable", 0, 0, false));

        GameObject keyboard = Make(content, "KeyboardLayout", 0, -420);
        Img(Make(keyboard, "ABCD", -100, 0), "Setting/abcd");
        Img(Make(keyboard, "Qwerty", 100, 0, false), "Setting/qwerty");

        GameObject style = Make(content, "LetterStyle", 0, -480);
        Anim(Make(Make(style, "Small", -100, 0), "Selected"));
        Anim(Make(Make(style, "Capital", 100, 0, false), "Selected"));
        SettingButton(style, "Button", 250, 0, "OnLetterStyleClicked", style.transform);
    }

    // An on/off row: Name/Button with Enable and Disable marks.
    static void Toggle(GameObject content, string name, float y, string handler)
    {
        // Each toggle row holds its Button 250 units to the right, and the handler named here is
        // the one the button calls.
        GameObject button = SettingButton(Make(content, name, 0, y), "Button", 250, 0, handler, null);
        Img(Make(button, "Enable"), "Setting/enable");
        // Anim returns the Animator on the Disable object, so .gameObject puts the image on that
        // same object; Disable starts inactive, so Enable is what shows at first.
        Img(Anim(Make(button, "Disable", 0, 0, false)).gameObject, "Setting/disable");
    }

    /// <summary>
    /// Make, then Btn with the shared handler, then an Animator. The object is returned so callers
    /// can hang marks or text under it.
    /// </summary>
    static GameObject SettingButton(GameObject parent, string name, float x, float y, string handler, Object argument)
    {
        GameObject go = Make(parent, name, x, y);
        Btn(go, settings, handler, argument);
        Anim(go);
        return go;
    }

    // The settings screen's other parts: rate us, why free, more apps, visible modes, report card, phonics popup.
    static void SettingsScreens(GameObject container)
    {
        GameObject rate = SettingButton(container, "Btn_Rateus", -400, -330, "OnRateUsButtonPress", null);
        Txt(Make(rate, "Txt_Visit"), "");
        Img(Make(container, "MainPanel"), "Setting/main_panel");
        Img(Make(container, "CenterRibbon", 0, 330), "Setting/ribbon");
        SettingButton(container, "Btn_Close", 560, 330, "CloseSettingMenu", null);
        SettingButton(container, "Btn_WFree", 400, -330, "btnWFree", null);

        // The sub-screens are all built inactive; their open and close handlers switch them on and
        // off.
        GameObject why = Make(container, "WhyFree", 0, 0, false);
        SettingButton(why, "btnClose", 450, 300, "CloseWhyNoPopup", null);
        Txt(Make(Make(why, "Scroll"), "ContentPanel"), "Why is this game free?");

        GameObject more = Make(container, "MoreAppsPopup", 0, 0, false);
        SettingButton(more, "btnClose", 450, 300, "MoreGameClosed", null);
        GameObject numbers = Make(more, "Btn_PlayNumbers", -200, 0);
        Btn(numbers, settings, "MoreAppLinkClicked", Make(numbers, "NumbersGame").transform);
        GameObject abc = Make(more, "Btn_PlayAbc", 200, 0);
        Btn(abc, settings, "MoreAppLinkClicked", Make(abc, "AbcGame").transform);
        SettingButton(container, "NumberGame", 0, -250, "NumberGameClicked", null);

        GameObject modes = Make(container, "VisibleMode", 0, 0, false);
        // The screen itself is the click argument, so one back handler is told which screen to
        // close.
        SettingButton(modes, "Btn_Back", -500, 300, "CloseVisibleModeButton", modes);
        ModeToggle(modes, "Tracing", 100, "IsTracingModeModeToggle");
        ModeToggle(modes, "Learning", 0, "IsLearningModeModeToggle");
        ModeToggle(modes, "FillTheBlank", -100, "IsFillTheBlanksModeModeToggle");

        GameObject report = Make(container, "ReportCard", 0, 0, false);
        settings.ReportCardScreen = report;
        SettingButton(report, "Btn_Back", -500, 300, "CloseReportButton", report);
        GameObject delete = SettingButton(report, "DeleteData", 450, 300, "DeleteReportCard", null);
        Anim(Make(delete, "Btn_Delete"));
        // The outer DeleteDataPopup starts inactive while its inner popup stays active, so showing
        // the outer object is enough to show the question.
        GameObject popup = Make(Make(report, "DeleteDataPopup", 0, 0, false), "popup");
        Txt(popup, "Delete the report card?");
        SettingButton(popup, "YesButton", -100, -80, "DeleteYes", null);
        SettingButton(popup, "NoButton", 100, -80, "DeleteNo", null);
        Txt(Make(report, "NoReport", 0, 0, false), "No words spelled yet");
        Txt(Make(Make(report, "WordsCount", 0, 300), "Count"), "0");

        // Like the delete popup, only the outer "phonicpopup" starts inactive.
        GameObject phonics = Make(Make(container, "phonicpopup", 0, 0, false), "PhonicPopup");
        Txt(phonics, "Turn phonics off?");
        SettingButton(phonics, "YesButton", -100, -80, "PhonicSoundChange", null);
        SettingButton(phonics, "NoButton", 100, -80, "Phonicpopupclose", null);
    }

    static void ModeToggle(GameObject modes, string name, float y, string handler)
    {
        // Built like Toggle, but under the visible-modes screen with rows 100 units apart, from
        // 100 down to -100.
        GameObject button = SettingButton(Make(modes, name, 0, y), "Button", 250, 0, handler, null);
        Img(Make(button, "Enable"), "Setting/enable");
        Img(Anim(Make(button, "Disable", 0, 0, false)).gameObject, "Setting/disable");
    }
}
