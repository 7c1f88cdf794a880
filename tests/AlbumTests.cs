/*
 * Fills the saved collection with 20 sticker ids and 4 gift ids and sets the scores to match, then
 * starts the game again so it reads them. It opens the album from the gift button and checks the
 * grid, the page dots under it, the toy tab, and closing and reopening.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AlbumTests : GameTest
{
    const string Album = "MainScreen/StickerCollection/BackGround/";

    [Fact]
    public void TheGiftButtonOpensTheFullerTabAndTheScrollBarLightsThePageDots()
    {
        // The first Start writes the store files into the test folder, and Saved loads and edits
        // those copies.
        Start();
        XDocument collection = Saved("StickerCollection.xml");
        for (int id = 1; id <= 20; id++)
        {
            collection.Root.Element("Sticker").Add(new XElement("CollectedStickers", new XAttribute("id", id)));
        }
        for (int id = 1; id <= 4; id++)
        {
            collection.Root.Element("Gift").Add(new XElement("GiftCollection", new XAttribute("id", id)));
        }
        Save(collection, "StickerCollection.xml");
        XDocument settings = Saved("SettingMenu.xml");
        settings.Root.Element("Score").Element("StickerScore").Attribute("value").Value = "10";
        settings.Root.Element("Score").Element("GiftScore").Attribute("value").Value = "4";
        Save(settings, "SettingMenu.xml");
        // The second Start makes the game read the edited files.
        Start();

        Run("wait 1", "tap MainScreen/Btn_GiftCollection", "wait 1");

        Assert.True(Find(Album + "Header/Stickers").activeSelf);
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i.ToString()), Items().Select(i => i.name));
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i.ToString()), Items().Select(i => i.GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { "paging-enable", "paging-disable" }, Dots());

        // A scrollbar value of 1 is the far end of the grid, so the second dot should light
        // instead of the first.
        Run("scroll " + Album + "ScrollObject/Scrollbar 1");
        Assert.Equal(new[] { "paging-disable", "paging-enable" }, Dots());

        Run("tap " + Album + "Header/Stickers/Btn_Toy", "wait 0.5");
        // The toy tab swaps the grid to the four gift sprites and hides the page dots.
        Assert.Equal(new[] { "1", "2", "3", "4" }, Items().Select(i => i.GetComponent<Image>().sprite.name));
        Assert.False(Find(Album + "Bottom").activeSelf);

        Run("tap " + Album + "CloseBtn", "wait 1");
        Assert.False(Find("MainScreen/StickerCollection").activeSelf);
        Assert.True(Find("MainScreen/Btn_Setting").GetComponent<Button>().enabled);
        Assert.True(Find("MainScreen/Btn_GiftCollection").GetComponent<Button>().enabled);
        // Dots keeps only dots active in the hierarchy, so with the album closed it returns none.
        Assert.Empty(Dots());

        // Reopening puts the lit dot back on the first page, and scrolling to the end works again.
        Run("tap MainScreen/Btn_GiftCollection", "wait 1");
        Assert.Equal(new[] { "paging-enable", "paging-disable" }, Dots());
        Run("scroll " + Album + "ScrollObject/Scrollbar 1");
        Assert.Equal(new[] { "paging-disable", "paging-enable" }, Dots());
    }

    static Transform[] Items()
    {
        Transform grid = Find(Album + "ScrollObject/GameObject/StcikerParent").transform;
        return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i)).ToArray();
    }

    // The sprites of the page dots shown under the grid.
    static string[] Dots()
    {
        Transform bottom = Find(Album + "Bottom").transform;
        return Enumerable.Range(0, bottom.childCount).Select(i => bottom.GetChild(i))
            .Where(dot => dot.gameObject.activeInHierarchy)
            .Select(dot => dot.GetComponent<Image>().sprite.name).ToArray();
    }
}
