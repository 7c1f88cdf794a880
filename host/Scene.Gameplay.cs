// Scene 1: Canvas/Gameplay, the play screen (inactive until a mode is chosen): the three mode boards, the animated
// background, the lion and bird, the close slider, the sticker board, the good-job banner and the Next/Reload buttons.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
    /// <summary>
    /// Set at the start of BuildGameplay; LionSpine, CloseSlider and RoundButton read it, so they
    /// must run after that assignment.
    /// </summary>
    static Gameplay gameplay;

    static void BuildGameplay(GameObject canvas, GameObject eventSystem)
    {
        GameObject play = Make(canvas, "Gameplay", 0, 0, false);
        // Gameplay shares this object with its AudioSource and Delay_pointingWord.
        gameplay = play.AddComponent<Gameplay>();
        play.AddComponent<AudioSource>();
        play.AddComponent<Delay_pointingWord>();
        gameplay.canvas = canvas;
        gameplay.eventsystem = eventSystem;
        // All three boards come from ModeBoard with the same child names, so the scripts reach the
        // same paths whatever the mode.
        gameplay.Tracing = ModeBoard(play, "Tracing");
        gameplay.Learning = ModeBoard(play, "Learning");
        gameplay.FillTheBlank = ModeBoard(play, "FillTheBlank");
        PlayBackground(play);
        LionSpine(play);
        CloseSlider(play);
        gameplay.StickerCollection = StickerBoard(play);
        // GoodJob sits under GoodJobParent at y 120 and is made without a MeshRenderer (Spine with
        // false).
        Spine(Make(Make(play, "GoodJobParent", 0, 120), "GoodJob", 0, 0, false), false);

        // RoundButton puts both at y -470: Btn_Next at x 500, ReloadButton at x 340.
        gameplay.Btn_Next = RoundButton(play, "Btn_Next", 500, "IsNextButtonPressed");
        gameplay.ReloadButton = RoundButton(play, "ReloadButton", 340, "IsReloadButtonPressed");
        GameObject shadow = Make(play, "LionShadow", -420, -330);
        Img(shadow, "Gameplay/lion_shadow");
        gameplay.LionShadow = shadow;
        GameObject bar = Make(play, "BarFilling", 0, 360);
        bar.AddComponent<BarFilling>();
        Img(Make(Make(bar, "Bar", 0, 0, false), "Fill"), "Gameplay/bar_fill");
        GameObject dark = Make(play, "CloseDark", 0, 0, false);
        Img(dark, "Gameplay/close_dark");
        gameplay.CloseDark = dark;

        // These prefab fields come from Scene.Prefabs' statics, so BuildPrefabs must have run
        // first; otherwise they are null and Picture.GetComponent below throws.
        gameplay.FirstLetter = FirstLetter;
        gameplay.EvenLetter = EvenLetter;
        gameplay.OddLetter = OddLetter;
        gameplay.LastEvenLetter = LastEvenLetter;
        gameplay.LastOddLetter = LastOddLetter;
        gameplay.Learning_Letter1 = LetterTile1;
        gameplay.Learning_Letter2 = LetterTile2;
        gameplay.HandClickHelp = HandClickHelp;
        gameplay.Sticker = StickerDrag;
        gameplay.StickerImage = StickerPlaced;
        gameplay.Img_Sticker = StickerItem;
        // img takes the picture's Image component, not the picture object.
        gameplay.img = Picture.GetComponent<Image>();
        Clips(gameplay);
    }

    // A mode's board: [0] LetterBackGround ([0] CharacterImage for the picture, LetterBox for the word's boxes) and
    // [1] LettersPanel ([0] Panel for the letter tiles).
    static GameObject ModeBoard(GameObject play, string name)
    {
        GameObject mode = Make(play, name, 0, 0, false);
        // The board sits at (900, 75), with the picture slot CharacterImage at x -330 and the
        // word's LetterBox at x 150 inside it.
        GameObject board = Make(mode, "LetterBackGround", 900, 75);
        Img(board, "Gameplay/letter_background");
        Make(board, "CharacterImage", -330, 0);
        GameObject letterBox = Make(board, "LetterBox", 150, 0);
        // The layout group lines up the word boxes placed under LetterBox; the Animator belongs to
        // the row as a whole.
        letterBox.AddComponent<HorizontalLayoutGroup>();
        Anim(letterBox);
        GameObject letters = Make(mode, "LettersPanel", 0, -750);
        Img(letters, "Gameplay/letters_panel");
        letters.AddComponent<ScreenScale>();
        // Tiles under Panel are laid out in a row 20 apart; LettersPanel sits at y -750 and
        // carries ScreenScale.
        Make(letters, "Panel").AddComponent<HorizontalLayoutGroup>().spacing = 20;
        return mode;
    }

    // The scenery: the water (its "start" state carries the letter board along: WaterAnimationStates), the fish and
    // dolphins, mountains, hills, flowers and grass.
    static void PlayBackground(GameObject play)
    {
        GameObject background = Make(play, "Background");
        GameObject water = Make(background, "WaterParent");
        Img(water, "Gameplay/water");
        Anim(water).AttachBehaviour("start", ScriptableObject.CreateInstance<WaterAnimationStates>());
        GameObject fish = Make(water, "FishSpine", 0, -250);
        // Spine returns the skeleton, so .gameObject gets back to the object to add the dolphin
        // script; DolphinJump starts inactive.
        Spine(Make(fish, "DolphinJump", 200, 0, false), true).gameObject.AddComponent<DolphinBigAnimation>();
        Spine(Make(fish, "Dolphin_Clap_Jump", 0, 0), true).gameObject.AddComponent<DolphinClapAnimation>();
        GameObject dolphin = Make(fish, "Dolphin_Stat_Jump", 350, -40);
        Spine(dolphin, true);
        dolphin.AddComponent<DolphinAnimation>();
        GameObject smallFish = Make(fish, "Fish_Stat_Jump", -250, -40);
        Spine(smallFish, true);
        smallFish.AddComponent<FishAnimation>();
        // Anim returns the Animator, and its gameObject is dolphin_trail, which holds the two
        // particle children, both inactive.
        GameObject trail = Anim(Make(Make(fish, "trail"), "dolphin_trail")).gameObject;
        Make(trail, "trail_water", 0, 0, false).AddComponent<ParticleSystem>();
        Make(trail, "trail_splash", 0, 0, false).AddComponent<ParticleSystem>();
        Anim(Make(background, "MountainParent", 0, 200));
        Anim(Make(background, "Hills", 0, 100));
        Make(Anim(Make(background, "FlowerParent", -500, -200)).gameObject, "Flower_Leaves_1");
        Anim(Make(background, "BottomGrassParent", 0, -370));
    }

    static SkeletonAnimation Spine(GameObject go, bool mesh)
    {
        // Every Spine object gets a SkeletonAnimation; only mesh true adds a MeshRenderer, and
        // GoodJob is made without one.
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        if (mesh)
        {
            go.AddComponent<MeshRenderer>();
        }
        return skeleton;
    }

    // The lion's corner: [0] the jumping dolphin, [1] the dolphin the lion rides, the lion, its mask and the bird.
    static void LionSpine(GameObject play)
    {
        GameObject corner = Make(play, "LionSpine", -420, -150);
        corner.AddComponent<ScreenScale_Lion>();
        Make(corner, "Dolphin_Jumping", 120, -120);
        Make(corner, "Dolphin_Ride", 0, -120, false);
        GameObject lion = Make(corner, "Lion");
        Spine(lion, true);
        lion.AddComponent<LionAnimationGameplay>();
        Make(corner, "mask", 370, 140);

        GameObject bird = Make(corner, "Bird", 250, 250);
        // The bird's renderer is turned off at build; Spine with true must add the MeshRenderer
        // first, or GetComponent here finds none.
        Spine(bird, true).gameObject.GetComponent<MeshRenderer>().enabled = false;
        // Two sources: one on Bird itself and one on its BirdVoice child.
        bird.AddComponent<AudioSource>();
        Make(bird, "BirdVoice").AddComponent<AudioSource>();
        Make(Make(bird, "wings"), "bird_feathers", 0, 0, false);
        Clips(bird.AddComponent<BirdAnimation>());
        gameplay.Bird = bird;
    }

    // Slide to close: the player drags the Handle along the slider to 1.
    static void CloseSlider(GameObject play)
    {
        GameObject close = Make(play, "Btn_Close", 540, 330, false);
        GameObject slider = Make(close, "SliserClose");
        // Each value change calls Gameplay.OnSliderValueChanged, so Host's "slide
        // Gameplay/Btn_Close/SliserClose 1" reaches it while the finger is on the Handle.
        slider.AddComponent<Slider>().onValueChanged.AddPersistentListener(gameplay, "OnSliderValueChanged");
        // The Handle sits at x -60 under "Handle Slide Area", where Host's depth-first search
        // finds it and presses; its collider is 90 by 90.
        GameObject handle = Make(Make(slider, "Handle Slide Area"), "Handle", -60, 0);
        Img(handle, "Gameplay/close_handle");
        Collider(handle, 90, 90);
        Anim(Make(handle, "Img_Btn"));
        Img(Make(close, "Arrow", 0, -60, false), "Gameplay/close_arrow");
        Img(Make(close, "BG_Dark", 0, 0, false), "Gameplay/close_dark");
        // CloseButton is the whole inactive group, CloseLight only the slider object inside it.
        gameplay.CloseButton = close;
        gameplay.CloseLight = slider;
    }

    // After two words: the sticker list along the bottom and the board the player drops a sticker on.
    static GameObject StickerBoard(GameObject play)
    {
        GameObject stickers = Make(play, "StickerCollection", 0, 0, false);
        stickers.AddComponent<ScreenScale>();
        // Stickers in the list lie in a row 10 apart at y -800; the drop board's panel sits at
        // (850, 60).
        Make(stickers, "StickerList", 0, -800).AddComponent<HorizontalLayoutGroup>().spacing = 10;
        GameObject panel = Make(Make(stickers, "StickerBoard", 850, 60), "StickerPanel");
        Img(panel, "Stickers/sticker_board");
        // The panel's 700 by 380 collider starts disabled.
        Collider(panel, 700, 380).enabled = false;
        return stickers;
    }

    static GameObject RoundButton(GameObject play, string name, float x, string handler)
    {
        GameObject go = Make(play, name, x, -470);
        // The sprite path comes from the lower-cased name, e.g. "ReloadButton" gives
        // "Gameplay/reloadbutton"; Btn wires the click to the named Gameplay method.
        Img(go, "Gameplay/" + name.ToLowerInvariant());
        Btn(go, gameplay, handler);
        Anim(Make(go, "Image"));
        return go;
    }
}
