/*
 * Plays the three spelling modes end to end through scripted commands, checking on-screen objects,
 * sprites, animator triggers and the sound lines in the output that Run returns. Each test calls
 * Start, taps a boat's Boggi to open a mode, and waits in game seconds before it reads any state.
 * Box turns a mode and an index into a letter-box path, Letter reads the letter shown in that box,
 * and Tile finds the tile carrying a letter, so tests can drag the right or the wrong tile without
 * knowing tile names. The theory renames entries in the loaded word list before the mode opens, so
 * the layout follows those words.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void TracingTakesAWordAfterWrongDropsHintsAndFlashesTheTileAtTheThirdWrongPick()
    {
        Start();
        // The waits cover the boat ride and the word layout, and the hand hint is checked straight
        // after the five-second wait.
        Run("wait 3", "tap MainScreen/Boat/Btn_Montessori/Boggi", "wait 5");
        Assert.NotNull(Find("Gameplay/Tracing/handhelp"));
        // Nine seconds later the first box still shows its disabled overlay, because nothing has
        // been dropped on it yet.
        Run("wait 9");
        Assert.True(Find(Box("Tracing", 0) + "/GameObject/Img_Disable").activeSelf);

        // right is the tile for box 0's letter and wrong is the tile for box 1's letter, so the
        // word's first two letters must differ for wrong to be a wrong pick.
        string right = Tile("Tracing", Letter("Tracing", 0)), wrong = Tile("Tracing", Letter("Tracing", 1));
        // After two wrong drops on box 0, the lion says no, the cross shows, and the wrong tile is
        // still shown in the panel instead of being taken.
        string output = Run("drag " + wrong + " " + Box("Tracing", 0), "wait 1", "drag " + wrong + " " + Box("Tracing", 0), "wait 1");
        Assert.Contains("[sound] LionSound: lion_sayingNo", output);
        Assert.True(Find(Box("Tracing", 0) + "/GameObject/Img_Cross").activeSelf);
        Assert.True(Find(wrong + "/GameObject").activeInHierarchy);
        // The hint triggers already fired on the right tile are counted first, so the third wrong
        // drop can be checked as adding exactly two.
        int hints = Find(right).GetComponent<Animator>().Triggers.Count(t => t == "letter_hint");
        Run("drag " + wrong + " " + Box("Tracing", 0), "wait 1");
        Assert.Equal(hints + 2, Find(right).GetComponent<Animator>().Triggers.Count(t => t == "letter_hint"));

        // Spell's output is joined with the 23-second wait that covers the end-of-word sequence,
        // so the lotus sound can be found in it.
        output = Spell("Tracing") + Run("wait 23");
        // Every box checked must have lost its disabled sprite and must show its letter text.
        for (int i = 0; i < 3; i++)
        {
            Assert.DoesNotContain("Disable", Find(Box("Tracing", i) + "/GameObject").GetComponent<Image>().sprite.name);
            Assert.True(Find(Box("Tracing", i) + "/GameObject/Text").activeSelf);
        }
        Assert.Contains("[sound] lotus: lotus_open", output);
        // -300 is the y that Next rests at once it has come in, and NextWhenReady in RewardTests
        // accepts any y above -310 for the same state.
        Assert.Equal(-300f, Find("Gameplay/Btn_Next").transform.localPosition.y);
    }

    [Fact]
    public void LearningSpellsTwoWordsTheSecondWithTheFrogAndReplaysIt()
    {
        Start();
        Run("wait 3", "tap MainScreen/Boat/Btn_Learning/Boggi", "wait 5");
        // Touching the picture plays the word's sound, which shows that the first Learning word is
        // cat.
        Assert.Contains("[sound] Gameplay: CAT", Run("touch Gameplay/Learning/LetterBackGround/CharacterImage/img(Clone)", "wait 1"));
        Spell("Learning");
        // After the first word's end sequence, Next is tapped twice before the boxes are read back
        // as the current word, and that word must no longer be cat.
        Run("wait 23", "tap Gameplay/Btn_Next", "wait 8", "tap Gameplay/Btn_Next", "wait 8");
        string word = Letter("Learning", 0) + Letter("Learning", 1) + Letter("Learning", 2);
        Assert.NotEqual("cat", word);

        // Unhurried drops praise each letter, and the word's last one earns the word-complete cheer.
        string output = Spell("Learning", 2) + Run("wait 8");
        Assert.Contains("[sound] LionSound: taskComplete_postive", output);
        // The frog shows while the cheer plays and is gone 17 seconds later, by which time Next
        // has come in.
        Assert.NotNull(Find("Gameplay/FrogSpine"));
        Run("wait 17");
        Assert.Null(Find("Gameplay/FrogSpine"));
        Assert.Equal(-300f, Find("Gameplay/Btn_Next").transform.localPosition.y);

        // Reload replays the word: first each letter's tripled sound in order, then the whole word
        // in capitals.
        output = Run("tap Gameplay/ReloadButton", "wait 5");
        // IndexOf gives -1 for a letter sound that is missing, and that fails the first check; for
        // a word such as dog the lookups are ddd, ooo and ggg.
        int[] replay = word.Select(c => output.IndexOf("[sound] Gameplay: " + c + c + c)).ToArray();
        Assert.True(replay[0] >= 0 && replay[0] < replay[1] && replay[1] < replay[2], output);
        Assert.True(output.IndexOf("[sound] Gameplay: " + word.ToUpper()) > replay[2], output);
    }

    [Fact]
    public void FillTheBlankHoldsDropsWhilePausedAndClosesToTheMainMenu()
    {
        Start();
        Run("wait 3", "tap MainScreen/Boat/Btn_FillTheBlank/Boggi", "wait 5");
        string right = Tile("FillTheBlank", Letter("FillTheBlank", 0));

        // A drop made while paused must not land, so the pause screen stays up and box 0 keeps its
        // disabled sprite.
        Run("pause", "drag " + right + " " + Box("FillTheBlank", 0), "wait 1");
        Assert.NotNull(Find("PauseScreen(Clone)"));
        Assert.Contains("Disable", Find(Box("FillTheBlank", 0) + "/GameObject").GetComponent<Image>().sprite.name);
        // The resume command and the screen's resume button close the pause screen, and the right
        // tile is still in the panel to be used.
        Run("resume", "tap PauseScreen(Clone)/Btn_Resume", "wait 1");
        Assert.Null(Find("PauseScreen(Clone)"));
        Assert.True(Find(right + "/GameObject").activeInHierarchy);

        string output = Spell("FillTheBlank");
        Assert.DoesNotContain("Disable", Find(Box("FillTheBlank", 0) + "/GameObject").GetComponent<Image>().sprite.name);
        // A full slide of the close slider returns to the main menu and hides Gameplay.
        output += Run("wait 23", "slide Gameplay/Btn_Close/SliserClose 1", "wait 2");
        Assert.True(Find("MainScreen").activeSelf, output);
        Assert.False(Find("Gameplay").activeSelf);
    }

    // Words longer than the four tile colours, each with a letter twice (the first holds the b and h of the Tracing and
    // Fill the Blank hints); in Tracing the second word is longer than the first.
    [Theory]
    [InlineData("Tracing", "Btn_Montessori")]
    [InlineData("Learning", "Btn_Learning")]
    [InlineData("FillTheBlank", "Btn_FillTheBlank")]
    public void LongWordsWithARepeatedLetterAreLaidOutWholeAndSpelled(string mode, string boat)
    {
        Start();
        // Picks the word list for the mode under test; any mode other than Tracing or Learning
        // gets the Fill the Blank list.
        XDocument words = mode == "Tracing" ? xdocument_handling.instance.ImgData_tracing
            : mode == "Learning" ? xdocument_handling.instance.ImgData_learning : xdocument_handling.instance.ImgData_filltheblank;
        // The first two entries are renamed before the boat is tapped, so the mode lays out hobby
        // first and elephant second.
        words.Descendants("ImgData").ElementAt(0).SetAttributeValue("name", "hobby");
        words.Descendants("ImgData").ElementAt(1).SetAttributeValue("name", "elephant");
        Run("wait 3", "tap MainScreen/Boat/" + boat + "/Boggi", "wait 5");
        // Tiles sorts the panel letters, so hobby's five tiles read bbhoy, with one tile for each
        // b.
        Assert.Equal("bbhoy", Tiles(mode));

        Spell(mode);
        // The five boxes, one for each letter of hobby, must all lose the disabled sprite.
        for (int i = 0; i < 5; i++)
        {
            Assert.DoesNotContain("Disable", Find(Box(mode, i) + "/GameObject").GetComponent<Image>().sprite.name);
        }
        if (mode == "Tracing")
        {
            // Only Tracing is taken on to the second word, and elephant's eight letters, sorted,
            // read aeehlnpt.
            Run("wait 23", "tap Gameplay/Btn_Next", "wait 8", "tap Gameplay/Btn_Next", "wait 8");
            Assert.Equal("aeehlnpt", Tiles(mode));
        }
    }

    // The letters on the mode's tiles, sorted.
    static string Tiles(string mode)
    {
        Transform panel = Find("Gameplay/" + mode + "/LettersPanel/Panel").transform;
        // Each tile gives its Text string, and those strings are sorted and then joined into one
        // string.
        return string.Concat(panel.Cast<Transform>().Select(t => t.FindChild("GameObject/Text").GetComponent<Text>().text).OrderBy(c => c));
    }

    /// <summary>
    /// Indices start at 0 and follow the word's letter order, which is why the word is rebuilt by
    /// reading boxes 0, 1 and 2 in turn.
    /// </summary>
    static string Box(string mode, int index)
    {
        return "Gameplay/" + mode + "/LetterBackGround/LetterBox/btn_box_" + index;
    }

    static string Letter(string mode, int index)
    {
        return Find(Box(mode, index) + "/GameObject/Text").GetComponent<Text>().text;
    }

    /// <summary>
    /// Returns the path of the first tile in the panel whose text equals the letter; First throws
    /// when no tile carries it, and with a repeated letter the earlier tile is the one returned.
    /// </summary>
    static string Tile(string mode, string letter)
    {
        Transform panel = Find("Gameplay/" + mode + "/LettersPanel/Panel").transform;
        Transform tile = Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i))
            .First(t => t.FindChild("GameObject/Text").GetComponent<Text>().text == letter);
        return "Gameplay/" + mode + "/LettersPanel/Panel/" + tile.name;
    }
}
