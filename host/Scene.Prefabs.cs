// Scene 1's prefabs: the inspector prefab fields (word boxes, letter tiles, the helping hand, stickers, the picture, the
// report rows, the pause overlay), the Resources prefabs the scripts load by path, and the particle pool's prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
    static GameObject FirstLetter, EvenLetter, OddLetter, LastEvenLetter, LastOddLetter, LetterTile1, LetterTile2;
    static GameObject HandClickHelp, StickerDrag, StickerPlaced, StickerItem, Picture, ReportPanel, ReportRow, PauseScreen;

    static void BuildPrefabs()
    {
        FirstLetter = WordBox("FirstLetter", "Disable_First", false);
        EvenLetter = WordBox("EvenLetter", "Disable_Even", false);
        OddLetter = WordBox("OddLetter", "Disable_Odd", false);
        LastEvenLetter = WordBox("LastEvenLetter", "Disable_LastEven", false);
        LastOddLetter = WordBox("LastOddLetter", "Disable_First", true);
        LetterTile1 = LetterTile("Learning_Letter1");
        LetterTile2 = LetterTile("Learning_Letter2");
        HandClickHelp = HandPrefab();
        StickerDrag = StickerPrefabs();
        Picture = PicturePrefab();
        ReportPrefabs();
        PauseScreen = PausePrefab();

        GameObject album = Prefab("StickerPrefab");
        Img(album, "Stickers/1");
        Register("Prefab/StickerPrefab", album);
        GameObject toy = Prefab("ToyPrefab");
        Img(toy, "toys/1");
        Anim(toy);
        Register("Prefab/ToyPrefab", toy);
        Register("Prefab/SettingMenu", SettingMenuPrefab());
        FunTimePrefabs();
        GiftPrefabs();
    }

    // A box of the word: the letter shows in GameObject/Text once the right tile is dropped on it.
    static GameObject WordBox(string name, string sprite, bool mirrored)
    {
        GameObject root = Prefab(name);
        Size(root, 120, 120);
        Collider(root, 100, 100).enabled = false;
        Anim(root);
        LayoutElement layout = root.AddComponent<LayoutElement>();
        layout.preferredWidth = 120;
        layout.preferredHeight = 120;
        GameObject face = Make(root, "GameObject");
        Img(face, "LettersImages/" + sprite);
        face.AddComponent<Canvas>().sortingOrder = 3;
        if (mirrored)
        {
            face.transform.localScale = new Vector3(-1, 1, 1);
        }
        OutlinedText(face, "");
        Anim(Make(face, "Img_Disable", 0, 0, false));
        Img(Make(face, "Img_Cross", 0, 0, false), "LettersImages/cross");
        Make(root, "font_effect", 0, 0, false);
        Make(root, "font_back_effect", 0, 0, false);
        Make(root, "word_voice_effect", 0, 0, false);
        return Register("#" + name, root);
    }

    // A letter tile the player drags onto the word's boxes.
    static GameObject LetterTile(string name)
    {
        GameObject root = Prefab(name);
        Size(root, 110, 110);
        // Off until InstructionHelp turns input on, as the word's boxes.
        Collider(root, 100, 100).enabled = false;
        Anim(root);
        root.AddComponent<Canvas>().sortingOrder = 6;
        LayoutElement layout = root.AddComponent<LayoutElement>();
        layout.preferredWidth = 110;
        layout.preferredHeight = 110;
        GameObject face = Make(root, "GameObject");
        Img(face, "LettersImages/Pink");
        OutlinedText(face, "");
        Make(root, "font_trail", 0, 0, false);
        Make(root, "font_tap", 0, 0, false);
        return Register("#" + name, root);
    }

    // The helping hand; its gift hint hides it again when the state ends (GiftInstructionState).
    static GameObject HandPrefab()
    {
        GameObject root = Prefab("HandClickHelp");
        Anim(root).AttachBehaviour("HintToTapGift", ScriptableObject.CreateInstance<GiftInstructionState>());
        GameObject shape = Make(root, "shape");
        Img(shape, "LettersImages/Pink");
        OutlinedText(shape, "b");
        Img(Make(root, "butterfly", 60, -60), "Gameplay/hand");
        return Register("#HandClickHelp", root);
    }

    // Sticker_1 (the one being dragged; its name is tested), StickerImage (placed on the board), Img_Sticker (the list).
    static GameObject StickerPrefabs()
    {
        GameObject drag = Prefab("Sticker_1");
        Size(drag, 100, 100);
        drag.AddComponent<Canvas>();
        Collider(drag, 100, 100);
        Img(Make(Make(drag, "Image"), "Image"), "Stickers/1");
        Make(drag, "sticker_trail", 0, 0, false);
        Register("#Sticker_1", drag);

        GameObject placed = Prefab("StickerImage");
        Size(placed, 100, 100);
        placed.AddComponent<Canvas>();
        Img(Make(placed, "Image"), "Stickers/1");
        StickerPlaced = Register("#StickerImage", placed);

        GameObject item = Prefab("Img_Sticker");
        Size(item, 100, 100);
        Collider(item, 100, 100);
        LayoutElement layout = item.AddComponent<LayoutElement>();
        layout.preferredWidth = 100;
        layout.preferredHeight = 100;
        Img(Make(Make(item, "Image"), "Image"), "Stickers/1");
        Make(item, "LineLeft", -55, 0);
        Make(item, "LineRight", 55, 0);
        StickerItem = Register("#Img_Sticker", item);
        return drag;
    }

    // The word's picture (Gameplay.img): tapping it says the word.
    static GameObject PicturePrefab()
    {
        GameObject root = Prefab("img");
        Img(root, "images/picture");
        Anim(root);
        Collider(root, 200, 200);
        Make(root, "toy_back_rays", 0, 0, false);
        return Register("#img", root);
    }

    // The settings' report card: a panel whose first child holds one row per spelled word.
    static void ReportPrefabs()
    {
        GameObject panel = Prefab("ReportCardPanel");
        Make(panel, "content");
        ReportPanel = Register("#ReportCardPanel", panel);
        GameObject row = Prefab("Report_Content");
        Size(row, 835, 100);
        Txt(Make(row, "Day", -300, 0), "");
        Txt(Make(row, "Spelling", 0, 0), "");
        Txt(Make(row, "Mode", 300, 0), "");
        ReportRow = Register("#Report_Content", row);
    }

    // The pause overlay that ResolutionDetector opens when the application is paused.
    static GameObject PausePrefab()
    {
        GameObject root = Prefab("PauseScreen");
        Img(root, "Gameplay/pause_background");
        GamePause pause = root.AddComponent<GamePause>();
        root.AddComponent<ScreenScale_Pause>();
        // Below the word's boxes and above the tiles: Gameplay also reads the tap on it as a touch, and the finger lifts
        // where no collider is (a box grown for a letter held when the game paused would otherwise take the letter).
        GameObject resume = Make(root, "Btn_Resume", 0, -150);
        Img(resume, "Gameplay/btn_resume");
        Btn(resume, pause, "OnResumeClick");
        Txt(Make(resume, "Text"), "Resume");
        return Register("#PauseScreen", root);
    }

    // The word celebration: the flying letter, "FUN" letters, the lily pads (their clip events: PlayLotusOpenSound when
    // a pad opens, destroyThis when it has sunk), the frog and the butterfly.
    static void FunTimePrefabs()
    {
        GameObject letter = Prefab("txt_abc");
        Txt(letter, "");
        Register("Particles/UIParticles/Prefabs/funtime_animation/txt_abc", letter);

        GameObject fun = Prefab("fun_time");
        string[] parts = { "F", "U", "N" };
        for (int i = 0; i < parts.Length; i++)
        {
            Txt(Make(Make(Make(fun, parts[i], (i - 1) * 150, 200), "a " + (i + 1)), "Text"), "");
        }
        Register("Particles/UIParticles/Prefabs/fun_time", fun);

        GameObject lotusParent = Prefab("lotus_parent");
        GameObject lotus = Make(lotusParent, "lotus");
        Animator animator = Anim(lotus);
        animator.AttachBehaviour("Lotus_open", ClipEvents.Create("PlayLotusOpenSound", null));
        animator.AttachBehaviour("lotus_despawn", ClipEvents.Create(null, "destroyThis"));
        Lotus_sounds sounds = lotus.AddComponent<Lotus_sounds>();
        sounds.audioSource = lotus.AddComponent<AudioSource>();
        Clips(sounds);
        Register("Particles/UIParticles/Prefabs/funtime_animation/lotus_parent", lotusParent);

        GameObject frog = Prefab("FrogSpine");
        Spine(frog, true);
        frog.AddComponent<FrogAnimation>();
        Register("Particles/UIParticles/Prefabs/funtime_animation/FrogSpine", frog);

        GameObject butterfly = Prefab("butterfly_parent");
        butterfly.AddComponent<ButterflyAnim>();
        Register("Particles/UIParticles/prefabs/butterfly_parent", butterfly);
    }

    // The gift box the player taps (its collider is the target) and the parade's bunting and trumpets.
    static void GiftPrefabs()
    {
        GameObject gift = Prefab("GiftBox");
        Collider(gift, 200, 200);
        Anim(Make(gift, "gift_box_anim_rect"));
        Register("Particles/UIParticles/Prefabs/GiftBox", gift);

        GameObject thread = Prefab("toy_thread");
        foreach (string side in new[] { "Left", "Right" })
        {
            GameObject trumpet = Make(thread, "Trumpet" + side, side == "Left" ? -500 : 500, 150);
            Anim(Make(Make(trumpet, "bugle_flute"), "bugle"));
            Make(trumpet, "bugle_music", 0, 0, false);
        }
        foreach (string side in new[] { "Right", "Left" })
        {
            GameObject bunting = Make(Make(thread, side + "Toran", side == "Left" ? -320 : 320, 330), side + "Toran");
            Anim(bunting);
            Anim(Make(bunting, "rope"));
        }
        Register("Particles/UIParticles/Prefabs/toy_thread", thread);
    }

    // The pool's effects whose structure the scripts use; every other name the pool makes blank.
    static List<GameObject> PoolPrefabs()
    {
        List<GameObject> effects = new List<GameObject>();
        effects.Add(Effect("board_particles"));
        GameObject balloon = Effect("balloon");
        GameObject pop = Make(balloon, "balloon_pop");
        ParticleSystem popSystem = pop.AddComponent<ParticleSystem>();
        popSystem.startDelay = 0.8f;
        ParticleSystem.SubEmittersModule subEmitters = balloon.GetComponent<ParticleSystem>().subEmitters;
        subEmitters.death1 = popSystem;
        balloon.AddComponent<AudioSource>();
        Clips(balloon.AddComponent<BaloonBlastSound>());
        effects.Add(balloon);
        effects.Add(Effect("balloon-test"));
        GameObject rays = Effect("gift_back_rays");
        rays.AddComponent<MeshRenderer>();
        effects.Add(rays);
        GameObject wave = Effect("sketboard_wave");
        Make(wave, "wave_left").AddComponent<ParticleSystem>();
        Make(wave, "wave_right").AddComponent<ParticleSystem>();
        effects.Add(wave);
        effects.Add(Effect("frog_wave"));
        foreach (GameObject effect in effects)
        {
            Register("#pool/" + effect.name, effect);
        }
        return effects;
    }

    static GameObject Effect(string name)
    {
        GameObject root = Prefab(name);
        root.AddComponent<ParticleSystem>();
        return root;
    }

    // A letter's label: a Text under PARENT named "Text", with the two Outlines the scripts recolour.
    static void OutlinedText(GameObject parent, string letter)
    {
        GameObject text = Make(parent, "Text");
        Txt(text, letter);
        text.AddComponent<Outline>();
        text.AddComponent<Outline>();
    }
}
