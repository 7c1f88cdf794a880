/*
 * Checks that the game starts to its main menu and that a boat opens its mode, then checks that
 * the layout scales with the screen's aspect. The first test reads the word from the letter boxes
 * and the tile names from the panel, and requires both to hold the same letters. The second test
 * starts at a set resolution and then changes it while the game runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheGameStartsToItsMainMenuAndABoatStartsItsMode()
    {
        string output = Start() + Run("wait 3");

        foreach (string boat in new[] { "Btn_Montessori", "Btn_Learning", "Btn_FillTheBlank" })
        {
            Assert.True(Find("MainScreen/Boat/" + boat).activeInHierarchy, boat);
        }
        Assert.True(Find("MainScreen/Btn_Setting").activeInHierarchy);
        Assert.False(Find("MainScreen/Btn_GiftCollection").activeSelf);
        Assert.Contains("[sound] MenuLion:", output);
        Assert.Contains("MainMenuMusic", output);

        Run("tap MainScreen/Boat/Btn_Learning/Boggi", "wait 4");

        Transform boxes = Find("Gameplay/Learning/LetterBackGround/LetterBox").transform;
        Transform tiles = Find("Gameplay/Learning/LettersPanel/Panel").transform;
        // Each box's first grandchild carries the letter text, while each tile is named by its
        // letter.
        string word = string.Concat(Enumerable.Range(0, boxes.childCount)
            .Select(i => boxes.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>().text));
        string tileLetters = string.Concat(Enumerable.Range(0, tiles.childCount).Select(i => tiles.GetChild(i).name));
        Assert.Equal(3, word.Length);
        // Both sides are sorted before comparing, so every letter of the word must have exactly
        // one tile.
        Assert.Equal(word.OrderBy(c => c), tileLetters.OrderBy(c => c));
    }

    [Fact]
    public void TheLayoutFollowsTheScreensAspectAndItsChanges()
    {
        Start(1024, 768);
        Run("wait 1");
        Transform boat = Find("MainScreen/Boat").transform;
        // A 4:3 screen gives 1.333 / 1.6, about 0.833, for the boat's x scale, compared to three
        // decimal places.
        Assert.Equal(1024f / 768f / 1.6f, boat.localScale.x, 3);

        Screen.SetResolution(1920, 1080, false);
        Run("wait 0.5");
        // After the switch to 1920x1080 the boat takes its wide-screen scale and the detector
        // reports a wide screen.
        Assert.Equal(boat.GetComponent<ScreenScale>().wideScreenScale, boat.localScale);
        Assert.Equal(ScreenType.Wide, ResolutionDetector.instance.screenType);
    }
}
