/*
 * Plays Learning words one after another and checks the reward after each, along with what is
 * written to the saved XML files and score settings. PlayToTheGiftBox builds on
 * PlayToTheStickerScreen, and both are chains of SpellAndNext and NextWhenReady, which poll state
 * through WaitFor rather than using fixed waits. WaitFor runs half-second waits until its
 * condition holds or 120 tries, 60 seconds, have passed, and it returns the gathered output
 * without failing when time runs out; the assertions that follow catch that case. The sticker test
 * starts the game again to check that the saved board is loaded back.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Rewards after each Learning word (cat, hat, dog, sun, pig, fox...): good job, sticker, good job, gift box, parade.
/// </summary>
public class RewardTests : GameTest
{
    [Fact]
    public void TheFirstWordEarnsTheGoodJobBannerAndIsRecorded()
    {
        Start();
        Run("wait 3", "tap MainScreen/Boat/Btn_Learning/Boggi");
        // There is no wait after the boat tap, because SpellAndNext waits for the close slider
        // that comes with the word.
        string output = SpellAndNext() + Run("wait 2");

        Assert.True(Find("Gameplay/GoodJobParent/GoodJob").activeInHierarchy);
        Assert.Contains("[sound] Gameplay: GudJob", output);
        // Single requires exactly one report row after one word.
        XElement row = Saved("ReportCard.xml").Root.Element("Report").Elements().Single();
        Assert.Equal("cat", row.Attribute("spelling").Value);
        Assert.Equal("Spelling", row.Attribute("mode").Value);
        Assert.Equal("cat", Saved("ImageCollected.xml").Root.Element("Report").Elements().Single().Attribute("spelling").Value);
        // Scores are read back as strings from SettingMenu.xml, and after one word both the
        // Learning score and the final score are 1.
        Assert.Equal("1", Setting(Saved("SettingMenu.xml"), "Score", "Learning"));
        Assert.Equal("1", Setting(Saved("SettingMenu.xml"), "Score", "FinalScore"));
    }

    [Fact]
    public void AStickerDraggedOntoTheBoardIsKeptAndIsOnTheBoardNextTime()
    {
        PlayToTheStickerScreen();
        // Sticker 6 is dragged from the list onto the board panel, and its id and position are
        // then saved.
        Run("drag Gameplay/StickerCollection/StickerList/6 Gameplay/StickerCollection/StickerBoard/StickerPanel", "wait 1");

        XElement sticker = Saved("StickerCollection.xml").Root.Element("Sticker").Elements("CollectedStickers").Single();
        Assert.Equal("6", sticker.Attribute("id").Value);
        Assert.Equal("1", Setting(Saved("SettingMenu.xml"), "Score", "StickerScore"));
        // Two words are done, so the Learning score is 2 and there are two report rows, while the
        // sticker score counts the one sticker.
        Assert.Equal("2", Setting(Saved("SettingMenu.xml"), "Score", "Learning"));
        Assert.Equal(2, Saved("ReportCard.xml").Root.Element("Report").Elements().Count());

        // After the restart, the second word's sticker screen must show sticker 6 again, loaded
        // from the saved file.
        Start();
        Run("wait 3", "tap MainScreen/Boat/Btn_Learning/Boggi");
        SpellAndNext();
        NextWhenReady();
        SpellAndNext();
        Transform board = Find("Gameplay/StickerCollection/StickerBoard/StickerPanel").transform;
        // The board fills only after the screen loads, so the check waits for a child before it
        // reads one.
        WaitFor(() => board.childCount > 0);
        Assert.Equal("6", board.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
        // The saved xpos is parsed as a float and compared exactly with the placed sticker's local
        // x.
        Assert.Equal(float.Parse(sticker.Attribute("xpos").Value), board.GetChild(0).localPosition.x);
    }

    [Fact]
    public void TheFourthWordsGiftBoxOpensToAToyThatIsKeptAndShownInTheAlbum()
    {
        PlayToTheGiftBox();
        string output = Run("touch Gameplay/Background/WaterParent/GiftBox", "wait 2");

        // The balloons pop once per delay of their pop effect, not every frame.
        Assert.InRange(output.Split('\n').Count(line => line.StartsWith("[sound] balloon")), 1, 3);

        // The saved gift id must match the toy sprite that is shown, so the toy on screen is the
        // one recorded.
        string toy = Saved("StickerCollection.xml").Root.Element("Gift").Elements("GiftCollection").Single().Attribute("id").Value;
        Assert.Equal(toy, Find("Gameplay/Background/WaterParent/toy").GetComponent<Image>().sprite.name);
        Assert.Equal("1", Setting(Saved("SettingMenu.xml"), "Score", "GiftScore"));
        Assert.Equal("4", Setting(Saved("SettingMenu.xml"), "Score", "Learning"));

        NextWhenReady();
        WaitFor(() => Find("Gameplay/Btn_Close").activeSelf);
        // Back on the main menu, the gift collection button opens the album, whose only child must
        // be named by the toy id.
        Run("slide Gameplay/Btn_Close/SliserClose 1", "wait 5", "tap MainScreen/Btn_GiftCollection", "wait 2");
        Transform album = Find("MainScreen/StickerCollection/BackGround/ScrollObject/GameObject/StcikerParent").transform;
        Assert.Equal(toy, album.Cast<Transform>().Single().name);
    }

    [Fact]
    public void TheParadePlaysAfterFiveWordsAndPlayGoesOn()
    {
        PlayToTheGiftBox();
        // The gift is opened first and the fifth word is spelled next, and the parade follows.
        Run("touch Gameplay/Background/WaterParent/GiftBox");
        NextWhenReady();
        SpellAndNext();

        WaitFor(() => Find("Gameplay/Background/toy_thread") != null);
        Assert.NotNull(Find("Gameplay/Background/toy_thread"));
        // ImageCollected lists the words newest first.
        Assert.Equal(new[] { "pig", "sun", "dog", "hat", "cat" },
            Saved("ImageCollected.xml").Root.Element("Report").Elements().Select(e => e.Attribute("spelling").Value));
        Assert.Equal(5, Saved("ReportCard.xml").Root.Element("Report").Elements().Count());
        Assert.Equal("5", Setting(Saved("SettingMenu.xml"), "Score", "Learning"));

        WaitFor(() => Find("Gameplay/Btn_Close").activeSelf);
        // Once the close slider is back, the parade thread is gone and the sixth word, fox, is
        // laid out ready to spell.
        Assert.Null(Find("Gameplay/Background/toy_thread"));
        Assert.Equal("fox", Find("Gameplay/Learning/LetterBackGround/CharacterImage").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Spell("Learning");
        Transform boxes = Find("Gameplay/Learning/LetterBackGround/LetterBox").transform;
        Assert.DoesNotContain(boxes.Cast<Transform>(), b => b.FindChild("GameObject").GetComponent<Image>().sprite.name.Contains("Disable"));
    }

    // Learning's first two words: the good job banner, then the sticker screen, ready for the drag.
    void PlayToTheStickerScreen()
    {
        Start();
        Run("wait 3", "tap MainScreen/Boat/Btn_Learning/Boggi");
        SpellAndNext();
        NextWhenReady();
        SpellAndNext();
        // The final wait leaves the sticker screen ready to take the drag.
        WaitForTheHandHint();
    }

    // On to the fourth word's gift box, ready for the touch (the sticker dragged onto the board, the second good job).
    void PlayToTheGiftBox()
    {
        PlayToTheStickerScreen();
        // The drag has no wait of its own, because the NextWhenReady that follows polls until Next
        // is ready.
        Run("drag Gameplay/StickerCollection/StickerList/6 Gameplay/StickerCollection/StickerBoard/StickerPanel");
        NextWhenReady();
        SpellAndNext();
        NextWhenReady();
        SpellAndNext();
        WaitForTheHandHint();
    }

    // Waits until the current Learning word is laid out (the close slider comes back with it), spells it, then taps Next
    // once it has come in.
    string SpellAndNext()
    {
        string output = WaitFor(() => Find("Gameplay/Btn_Close").activeSelf) + Spell("Learning");
        return output + NextWhenReady();
    }

    string NextWhenReady()
    {
        Transform next = Find("Gameplay/Btn_Next").transform;
        // Next counts as come in once it is enabled and above -310, which allows for its rest
        // position of -300.
        string output = WaitFor(() => next.GetComponent<Button>().enabled && next.localPosition.y > -310);
        return output + Run("tap Gameplay/Btn_Next", "wait 1");
    }

    // The sticker and gift screens take the child's drag or touch once their hand hint shows and input is back on.
    void WaitForTheHandHint()
    {
        EventSystem input = Find("/EventSystem").GetComponent<EventSystem>();
        WaitFor(() => Find("Gameplay/handhelp") != null && input.enabled);
    }

    string WaitFor(Func<bool> done)
    {
        string output = "";
        // The condition is checked before each wait, so a condition that is already true costs no
        // wait and gives an empty string; at most 120 half-second waits are run.
        for (int i = 0; i < 120 && !done(); i++)
        {
            output += Run("wait 0.5");
        }
        return output;
    }
}
