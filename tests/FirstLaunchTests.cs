/*
 * Tests the stores in two ways. The first Start copies four XML files into the persistent folder,
 * and later starts read those copies. A date saved two days back in PlayerPrefs makes the next
 * start empty the sticker and gift lists and set both scores to zero.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using LannoLin.Controllers;
using UnityEngine;
using Xunit;

public class FirstLaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchCopiesTheStoresAndTheNextReadsThePersistentCopies()
    {
        Start();
        foreach (string file in new[] { "ReportCard.xml", "ImageCollected.xml", "SettingMenu.xml", "StickerCollection.xml" })
        {
            Assert.True(File.Exists(Path.Combine(Folder, file)), file);
        }
        // With the stores as first copied, the gift button stays hidden and sound is on.
        Assert.False(Find("MainScreen/Btn_GiftCollection").activeSelf);
        Assert.True(AudioManager.isSoundEnabled);

        XDocument settings = Saved("SettingMenu.xml");
        settings.Root.Element("Score").Element("GiftScore").Attribute("value").Value = "2";
        settings.Root.Element("Setting").Element("LetterSound").Attribute("value").Value = "false";
        Save(settings, "SettingMenu.xml");
        // The restart reads the edited copy: a GiftScore of 2 shows the gift button, and
        // LetterSound false turns sound off, which is also written to PlayerPrefs as 0.
        Start();

        Assert.True(Find("MainScreen/Btn_GiftCollection").activeSelf);
        Assert.False(AudioManager.isSoundEnabled);
        Assert.Equal(0, PlayerPrefs.GetInt("isSoundEnabled", 1));
    }

    [Fact]
    public void AStoredDateTwoDaysOldEmptiesTheCollectionAndBothScores()
    {
        Start();
        XDocument stickers = Saved("StickerCollection.xml");
        stickers.Root.Element("Sticker").Add(new XElement("CollectedStickers", new XAttribute("id", "3")));
        stickers.Root.Element("Gift").Add(new XElement("GiftCollection", new XAttribute("id", "1")));
        Save(stickers, "StickerCollection.xml");
        XDocument settings = Saved("SettingMenu.xml");
        settings.Root.Element("Score").Element("StickerScore").Attribute("value").Value = "1";
        settings.Root.Element("Score").Element("GiftScore").Attribute("value").Value = "1";
        Save(settings, "SettingMenu.xml");
        // The date is written in the invariant culture's short pattern (month/day/year) for two
        // days before today, so the next Start treats the stored progress as stale.
        PlayerPrefs.SetString("date", DateTime.Now.AddDays(-2).ToString("d", CultureInfo.InvariantCulture));

        Start();

        stickers = Saved("StickerCollection.xml");
        Assert.Empty(stickers.Root.Element("Sticker").Elements());
        Assert.Empty(stickers.Root.Element("Gift").Elements());
        settings = Saved("SettingMenu.xml");
        Assert.Equal("0", Setting(settings, "Score", "StickerScore"));
        Assert.Equal("0", Setting(settings, "Score", "GiftScore"));
        Assert.False(Find("MainScreen/Btn_GiftCollection").activeSelf);
    }
}
