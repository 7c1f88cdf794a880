// Scene 1: the canvas and its main-menu side (menu background with Main_menu, loading cover, leaves, particle pool,
// main screen with the boat buttons, the settings and gift buttons, the menu lion and the sticker/toy album).
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
    /// <summary>
    /// Set in BuildCanvas before Leaves, MainScreen and Album run, because their Btn calls wire
    /// clicks to it; it must stay among the first things made there.
    /// </summary>
    static Main_menu menu;
    /// <summary>
    /// The menu lion's SkeletonAnimation, set in MainScreen.
    /// </summary>
    static SkeletonAnimation menuLion;

    static void BuildCanvas(GameObject canvas, GameObject eventSystem, GameObject controller)
    {
        // Example: at 1280x800 the canvas sits at (640, 400), so children's positions count from
        // the screen's centre, scaled by height over DesignHeight; a screen exactly DesignHeight
        // tall gives scale 1.
        float scale = Screen.height / DesignHeight;
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        canvas.transform.localScale = new Vector3(scale, scale, 1);
        canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        // A looping AudioSource on the canvas itself.
        canvas.AddComponent<AudioSource>().loop = true;
        canvas.AddComponent<xdocument_handling>();
        canvas.AddComponent<Learning_Random_Number>();
        canvas.AddComponent<FillBlanks_RandomNumber>();

        GameObject background = Make(canvas, "BackGround");
        Img(background, "Background/menu_background");
        // Main_menu stays disabled at build; only its eventsystem and Controller are filled in
        // here.
        menu = background.AddComponent<Main_menu>();
        menu.enabled = false;
        menu.eventsystem = eventSystem;
        menu.Controller = controller;
        Clips(menu);

        Img(Make(canvas, "loading"), "Background/loading");
        Leaves(canvas);
        ParticlePool(canvas);
        MainScreen(canvas);
        // Gameplay is built last, so it is the canvas's last child, and UGUI draws later siblings
        // over earlier ones.
        BuildGameplay(canvas, eventSystem);
    }

    // The six leaf panels that close over the screen between menu and game; LeavesFalse hides them again.
    static void Leaves(GameObject canvas)
    {
        GameObject main = Make(Make(canvas, "Leaves-1"), "LeavesMain", 0, 0, false);
        string[] sides = { "Left", "Right" };
        string[] rows = { "Up", "Down", "Center" };
        float[] heights = { 260, -260, 0 };
        foreach (string side in sides)
        {
            for (int r = 0; r < rows.Length; r++)
            {
                // Example: "RightPanelDown" sits at (320, -260) with sprite "Leaves/leaves_down";
                // every Right panel also sets setXNegative.
                GameObject panel = Make(main, side + "Panel" + rows[r], side == "Left" ? -320 : 320, heights[r]);
                Img(panel, "Leaves/leaves_" + rows[r].ToLowerInvariant());
                Animator animator = Anim(panel);
                panel.AddComponent<ScreenScale_ScaleDiff>().setXNegative = side == "Right";
                // Only LeftPanelUp's animator gets LeavesFalse, on its "LeftLeavesUp" state.
                if (side == "Left" && rows[r] == "Up")
                {
                    animator.AttachBehaviour("LeftLeavesUp", ScriptableObject.CreateInstance<LeavesFalse>());
                }
            }
        }
    }

    // The particle pool "ParticleSpawn": the effects whose structure the scripts use are prefabs, the rest come blank.
    static void ParticlePool(GameObject canvas)
    {
        GameObject spawner = Make(canvas, "ParticleSpawner");
        spawner.AddComponent<ParticleSpawner>();
        SpawnPool pool = spawner.AddComponent<SpawnPool>();
        // The pool is named "ParticleSpawn" and holds the transforms of the effects from
        // PoolPrefabs.
        pool.poolName = "ParticleSpawn";
        foreach (GameObject effect in PoolPrefabs())
        {
            pool.prefabs.Add(effect.transform);
        }
    }

    static void MainScreen(GameObject canvas)
    {
        GameObject screen = Make(canvas, "MainScreen");
        // Its AlertImg is filled in below, once the settings button exists to hold it.
        MainScreenParticleSpawner sparkle = screen.AddComponent<MainScreenParticleSpawner>();

        GameObject boat = Make(screen, "Boat", 0, -120);
        Img(boat, "MainMenu/boat");
        boat.AddComponent<ScreenScale>();
        // Three boat buttons at x -330, 0 and 330, each a Boggi at y 40; Btn_Montessori calls
        // IsTracingButtonPressed.
        BoatButton(boat, "Btn_Montessori", -330, "IsTracingButtonPressed");
        BoatButton(boat, "Btn_Learning", 0, "IsLearningButtonPressed");
        BoatButton(boat, "Btn_FillTheBlank", 330, "IsFillTheBlankButtonPressed");

        // The "logo animation" object starts inactive.
        Anim(Make(Make(screen, "MainLogo", 0, 260), "logo animation", 0, 0, false));

        GameObject setting = Make(screen, "Btn_Setting", 560, 330);
        Img(setting, "MainMenu/btn_setting");
        Btn(setting, menu, "IsSettingButtonPressed");
        Anim(Make(setting, "Setting"));
        sparkle.AlertImg = Make(setting, "Alert", 40, 40);
        Img(sparkle.AlertImg, "MainMenu/alert");

        GameObject gift = Make(screen, "Btn_GiftCollection", -560, 330);
        Img(gift, "MainMenu/btn_gift");
        Btn(gift, menu, "onGiftButton");
        Anim(Make(gift, "Gift"));

        Make(screen, "FishSpineMainscreen", -420, -320);

        GameObject lion = Make(screen, "MenuLion", 430, -230);
        // The menu lion adds SkeletonAnimation directly, so it gets no MeshRenderer from Spine.
        menuLion = lion.AddComponent<SkeletonAnimation>();
        lion.AddComponent<AudioSource>();
        Clips(lion.AddComponent<MainMenuLionAnimation>());
        lion.AddComponent<ScreenScale_Lion>();

        Album(screen);
    }

    static void BoatButton(GameObject boat, string name, float x, string handler)
    {
        GameObject boggi = Make(Make(boat, name, x, 40), "Boggi");
        Img(boggi, "MainMenu/boggi");
        Btn(boggi, menu, handler);
        Anim(Make(boggi, "Image_1"));
    }

    // The sticker/toy album: two tabs, a scrolling grid of collected items, page dots and a close button.
    static void Album(GameObject screen)
    {
        GameObject album = Make(screen, "StickerCollection", 0, 0, false);
        GameObject background = Make(album, "BackGround");
        Img(background, "Stickers/album_background");
        background.AddComponent<ScreenScale>();

        GameObject header = Make(background, "Header", 0, 260);
        GameObject stickers = Make(header, "Stickers");
        // The Stickers tab starts active and the Toy tab inactive; each tab holds the button that
        // calls the handler for the other.
        GameObject toys = Make(header, "Toy", 0, 0, false);
        Anim(Make(stickers, "Selected", -120, 0));
        Btn(Make(stickers, "Btn_Toy", 120, 0), menu, "onToys", stickers);
        Anim(Make(toys, "Selected", 120, 0));
        Btn(Make(toys, "Btn_Sticker", -120, 0), menu, "onStcikerClick", toys);

        GameObject scroll = Make(background, "ScrollObject", 0, 20);
        GameObject grid = Make(Make(scroll, "GameObject"), "StcikerParent");
        GridLayoutGroup layout = grid.AddComponent<GridLayoutGroup>();
        layout.cellSize = new Vector2(100, 100);
        layout.spacing = new Vector2(20, 15);
        layout.constraint = GridLayoutGroup.Constraint.FixedRowCount;
        // Three rows of 100 cells give 3×100 + 2×15 = 330 height, and six columns give 6×100 +
        // 5×20 = 700 width, the view's size.
        layout.constraintCount = 3;
        GameObject scrollbar = Make(scroll, "Scrollbar", 0, -200);
        Scrollbar bar = scrollbar.AddComponent<Scrollbar>();
        // The bar hands itself to Main_menu.OnValueChanged on every change.
        bar.onValueChanged.AddPersistentListener(menu, "OnValueChanged", bar);
        // The scroll view, six sticker columns wide: the bar slides the grid, and the tabs' reset of the grid to x = 0
        // brings the bar (and so the page dots) back to the start.
        ScrollRect view = scroll.AddComponent<ScrollRect>();
        view.content = (RectTransform)grid.transform;
        view.horizontalScrollbar = bar;
        Size(scroll, 700, 330);

        GameObject bottom = Make(background, "Bottom", 0, -250, false);
        for (int page = 1; page <= 6; page++)
        {
            // Page dots at x = (page - 3.5)×40, that is -100, -60, -20, 20, 60 and 100, all
            // inactive with "Stickers/paging-disable".
            Img(Make(bottom, "page" + page, (page - 3.5f) * 40, 0, false), "Stickers/paging-disable");
        }

        // The close button at (420, 260) calls Main_menu.BtnClose.
        GameObject close = Make(background, "CloseBtn", 420, 260);
        Img(close, "Stickers/btn_close");
        Btn(close, menu, "BtnClose");
        Anim(close);
    }
}
