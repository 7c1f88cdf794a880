// The scenes the game's build would hold: scene 0 (the loader) and scene 1 (the game), built from code with blank art,
// as ref/scene.md lists them. The engine wakes scene 1 only once the builder returns (every Awake, then every OnEnable,
// roots in the order they are made), so every Awake sees a finished scene. Coordinates are canvas units of a 1280x800
// design, origin at the centre of the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
    const float DesignHeight = 800f;

    // A holder that keeps prefabs out of play while built.
    static GameObject holder;

    public static void Build(int index)
    {
        if (index == 0)
        {
            GameObject loader = new GameObject("Loader");
            loader.AddComponent<loading>();
        }
        else if (index == 1)
        {
            BuildGame();
        }
    }

    static void BuildGame()
    {
        holder = new GameObject("Prefabs");
        holder.SetActive(false);
        BuildPrefabs();

        GameObject resolution = Root("ResolutionDetector", false);
        GameObject camera = Root("Main Camera", false);
        GameObject eventSystem = Root("EventSystem", false);
        GameObject controller = Root("Controller", false);
        GameObject lionSound = Root("LionSound", false);
        GameObject gameController = Root("GameController", false);
        GameObject characters = Root("CharacterImages", false);
        GameObject canvas = Root("Canvas", true);

        eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
        controller.AddComponent<AudioSource>().loop = true;
        Characters(characters);
        BuildCanvas(canvas, eventSystem, controller);
        Singletons(resolution, canvas, controller);
        BuildCamera(camera, canvas);
        Gameplay_lionSound lion = lionSound.AddComponent<Gameplay_lionSound>();
        lionSound.AddComponent<AudioSource>();
        lion.gameplay = gameplay.gameObject;
        Clips(lion);
        gameController.AddComponent<GameController>().SoundBG = controller;

        UnityEngine.Object.Destroy(holder);
        // The menu lion's skeleton starts on its idle pose, as its inspector would set it.
        menuLion.AnimationName = "Standing_Left_Pose_Idle";
    }

    // A root object of the scene.
    static GameObject Root(string name, bool ui)
    {
        return ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
    }

    // A UI object (RectTransform) under parent at local (x, y).
    static GameObject Make(GameObject parent, string name, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    // A prefab: built under the inactive holder, then registered, which takes it out of the scene.
    static GameObject Prefab(string name)
    {
        return Make(holder, name);
    }

    static GameObject Register(string path, GameObject prefab)
    {
        StandIn.RegisterResource(path, prefab);
        return prefab;
    }

    static Sprite Art(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    static Image Img(GameObject go, string spritePath)
    {
        Image image = go.AddComponent<Image>();
        image.sprite = Art(spritePath);
        return image;
    }

    static Text Txt(GameObject go, string text)
    {
        Text label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(GameObject go, UnityEngine.Object target, string method, UnityEngine.Object argument = null)
    {
        Button button = go.AddComponent<Button>();
        button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    static Animator Anim(GameObject go)
    {
        return go.AddComponent<Animator>();
    }

    static BoxCollider Collider(GameObject go, float width, float height)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        return box;
    }

    static void Size(GameObject go, float width, float height)
    {
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
    }

    // Every AudioClip field of a script that the inspector would fill gets a blank clip named after the field.
    static void Clips(Component script)
    {
        for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    && !field.IsDefined(typeof(HideInInspector), false);
                if (serialized && field.FieldType == typeof(AudioClip) && field.GetValue(script) == null)
                {
                    field.SetValue(script, Resources.Load<AudioClip>("Sound/" + field.Name));
                }
            }
        }
    }

    // The letter colours: the 26 letters (both cases) shared out over the four ImageColor values in turn.
    static void Characters(GameObject go)
    {
        CharacterImageData data = ScriptableObject.CreateInstance<CharacterImageData>();
        data.name = "CharacterImageData";
        data.characterdata = new List<CharacterData>();
        ImageColor[] colors = { ImageColor.Pink, ImageColor.Yellow, ImageColor.Green, ImageColor.Purple };
        for (int c = 0; c < colors.Length; c++)
        {
            List<string> letters = new List<string>();
            for (char letter = (char)('A' + c); letter <= 'Z'; letter = (char)(letter + colors.Length))
            {
                letters.Add(letter.ToString());
                letters.Add(char.ToLowerInvariant(letter).ToString());
            }
            data.characterdata.Add(new CharacterData(string.Join(",", letters.ToArray()), colors[c]));
        }
        go.AddComponent<CharacterImages>()._CharacterImageData = data;
    }

    // The project's always-present helpers: the resolution watcher (with the pause overlay) and the sound players.
    static void Singletons(GameObject resolution, GameObject canvas, GameObject controller)
    {
        ResolutionDetector detector = resolution.AddComponent<ResolutionDetector>();
        detector.PauseScreen = PauseScreen;
        detector.PauseParent = canvas.transform;
        Clips(Sound(Root("soundplay", false).AddComponent<soundplay>()));
        Clips(Sound(Root("ModeSoundPlay", false).AddComponent<ModeSoundPlay>()));
        Clips(Sound(Root("MainScreenAnim", false).AddComponent<MainScreenAnim>()));
        GamePlay_Sound gameSound = Root("GamePlay_Sound", false).AddComponent<GamePlay_Sound>();
        Sound(gameSound).Controller = controller;
        Clips(gameSound);
    }

    static T Sound<T>(T player) where T : Component
    {
        player.gameObject.AddComponent<AudioSource>();
        return player;
    }

    static void BuildCamera(GameObject camera, GameObject canvas)
    {
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraAnim>().myCanvas = canvas.GetComponent<Canvas>();
        Clips(camera.GetComponent<CameraAnim>());
    }
}
