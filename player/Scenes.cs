/*
 * Builds the Menu scene, the TestScene and the Item prefab in code, wiring each component's fields
 * and button listeners as the inspector would. Program registers Menu and TestScene in
 * SceneManager.scenes and Item in Resources.assets, so LoadScene runs a scene method while
 * Engine.building is set and wakes the new roots afterwards. The small helpers give every object
 * they make a RectTransform and a parent, so the scenes' objects form UI trees under a few root
 * objects. The static arrays are built once per process and are shared by every later load of a
 * scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Object = UnityEngine.Object;

/// <summary>
/// The two scenes, the Item prefab and the assets, built as the inspector would have wired them.
/// Sprites and clips are blank placeholders named after what they stand for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// In MusicController's order.
    /// </summary>
    static readonly string[] SoundNames = { "MouseEntered", "MouseDown", "CraftAll", "GameOver", "CraftOne", "CraftTwo", "CraftThree", "CraftFour", "CraftFive", "Remove", "SettingsMouseEnter", "SettingsMouseDown", "NoCraft" };

    /// <summary>
    /// In the animator's order, which ItemSpawner's AllColors follows.
    /// </summary>
    static readonly Colors[] ColorOrder = { Colors.Black, Colors.Blue, Colors.Green, Colors.Red, Colors.White, Colors.Yellow };

    /// <summary>
    /// ColorSprites[i] is the sprite for ColorOrder[i]; ColorAssets and ColorToSprite both rely on
    /// that alignment, so reordering one array without the other mismatches colours and sprites.
    /// </summary>
    static readonly Sprite[] ColorSprites = ColorOrder.Select(c => Sprite(c.ToString())).ToArray();

    /// <summary>
    /// Each colour asset takes the sprite at its own index. For example, index 1 gives Blue with
    /// the sprite named "Blue". The same List instance is handed to ItemSpawner on every TestScene
    /// load, so a change made to it lasts across reloads.
    /// </summary>
    static readonly List<ColorScriptableObject> ColorAssets = ColorOrder.Select((c, i) => new ColorScriptableObject { name = c.ToString(), Color = c, ColorSprite = ColorSprites[i] }).ToList();

    /// <summary>
    /// Each entry gives the name, the stars and then the colours in order. For example, Cloud has 2
    /// stars and needs White, White, Blue. Rainbow's eight colours match the eight colour images
    /// per recipe row, and 5 stars matches the five star images.
    /// </summary>
    static readonly Recipe[] RecipeAssets =
    {
        Recipe("Lemon", 1, Colors.Yellow, Colors.Yellow),
        Recipe("Cloud", 2, Colors.White, Colors.White, Colors.Blue),
        Recipe("Forest", 2, Colors.Green, Colors.Green, Colors.Yellow),
        Recipe("Ocean", 3, Colors.Blue, Colors.Blue, Colors.White, Colors.Green),
        Recipe("Night", 4, Colors.Black, Colors.Black, Colors.Blue, Colors.White, Colors.Yellow),
        Recipe("Rainbow", 5, Colors.Red, Colors.Yellow, Colors.Green, Colors.Blue, Colors.White, Colors.Black, Colors.Red, Colors.Yellow),
    };

    /// <summary>
    /// Each call makes a new Sprite, so two images built from the same name hold distinct objects;
    /// the printed screen shows only the name.
    /// </summary>
    static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// The recipe's sprite is named after the recipe itself.
    /// </summary>
    static Recipe Recipe(string name, int stars, params Colors[] colors) => new Recipe { name = name, Stars = stars, CraftingRecipe = colors, Sprite = Sprite(name) };

    static GameObject Ui(string name, Transform parent, params Type[] types)
    {
        // RectTransform is appended so that the GameObject constructor makes it the transform; the
        // other types are added as components in the order given.
        var go = new GameObject(name, types.Append(typeof(RectTransform)).ToArray());
        // A null parent leaves the object among the scene's roots, which are printed and searched
        // in creation order.
        go.transform.SetParent(parent);
        return go;
    }

    static T Ui<T>(string name, Transform parent) where T : Component => Ui(name, parent, typeof(T)).GetComponent<T>();

    static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        var label = Ui<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    static Image Image(string name, Transform parent, string sprite)
    {
        var image = Ui<Image>(name, parent);
        image.sprite = Sprite(sprite);
        return image;
    }

    /// <summary>
    /// A button whose own text is its label.
    /// </summary>
    static TextMeshProUGUI Button(string name, Transform parent, string label, Action onClick, params Type[] types)
    {
        // Any extra types come before Button and TextMeshProUGUI in the component list, and the
        // engine wakes and updates scripts in that order.
        GameObject go = Ui(name, parent, types.Append(typeof(Button)).Append(typeof(TextMeshProUGUI)).ToArray());
        go.GetComponent<Button>().onClick.AddListener(onClick);
        go.GetComponent<TextMeshProUGUI>().text = label;
        // Returns the label, not the Button; callers reach the Button or the object through it, as
        // the settings button and BackToMenu do.
        return go.GetComponent<TextMeshProUGUI>();
    }

    static Canvas Canvas(string name, Transform parent, bool enabled = true)
    {
        var canvas = Ui<Canvas>(name, parent);
        canvas.enabled = enabled;
        return canvas;
    }

    public static void Menu()
    {
        // GetComponents returns the two AudioSources in the order they were added, so index 0 is
        // the music source and index 1 the sound source.
        var music = new GameObject("MusicController", typeof(MusicController), typeof(AudioSource), typeof(AudioSource));
        var controller = music.GetComponent<MusicController>();
        controller.Music = music.GetComponents<AudioSource>()[0];
        controller.Music.clip = new AudioClip { name = "Music" };
        controller.Sounds = music.GetComponents<AudioSource>()[1];
        // A played clip is printed by its name, so these names are what appear on the sound lines.
        controller.sounds = SoundNames.Select(n => new AudioClip { name = n }).ToArray();

        Canvas settingsCanvas = Canvas("Settings", null);
        settingsCanvas.gameObject.AddComponent<CanvasResizer2>().IsCanvas = true;
        var settings = settingsCanvas.gameObject.AddComponent<SettingsController>();
        settings.SettingsButton = Button("SettingsButton", settingsCanvas.transform, "Settings", settings.OpenSettings, typeof(SettingsButtonSounds)).gameObject;
        Image("SettingsIcon", settings.SettingsButton.transform, "SettingsIcon").gameObject.AddComponent<CanvasResizer2>();
        settings.SettingsPanel = Ui("SettingsPanel", settingsCanvas.transform, typeof(VolumeController));
        var volume = settings.SettingsPanel.GetComponent<VolumeController>();
        volume.SoundSlider = Ui<Slider>("SoundSlider", settings.SettingsPanel.transform);
        // The slider value passed in is ignored; UpdateVolume reads the slider itself. The slide
        // command sets slider.value before invoking, so the new value is already in place.
        volume.SoundSlider.onValueChanged.AddListener(v => volume.UpdateVolume());
        volume.SoundText = Text("SoundText", settings.SettingsPanel.transform, "");
        volume.MusicSlider = Ui<Slider>("MusicSlider", settings.SettingsPanel.transform);
        volume.MusicSlider.onValueChanged.AddListener(v => volume.UpdateMusicVolume());
        volume.MusicText = Text("MusicText", settings.SettingsPanel.transform, "");
        settings.BackToMenu = Button("BackToMenu", settings.SettingsPanel.transform, "Back to menu", settings.MainMenu).GetComponent<Button>();
        Button("Resume", settings.SettingsPanel.transform, "Resume", settings.OpenSettings);
        Button("Quit", settings.SettingsPanel.transform, "Quit", settings.QuitGame);
        // This runs while the scene is still being built, so only the flag changes. When the panel
        // is later activated outside building, its VolumeController is woken then.
        settings.SettingsPanel.SetActive(false);

        var gui = new GameObject("GUI", typeof(GUI)).GetComponent<GUI>();
        gui.StartUI = Canvas("StartUI", gui.transform);
        Button("Start", gui.StartUI.transform, "Start", gui.StartGame, typeof(ButtonSounds));
        Button("Credits", gui.StartUI.transform, "Credits", gui.OpenCredits, typeof(ButtonSounds));
        Button("Tutorial", gui.StartUI.transform, "Tutorial", gui.OpenTutorial, typeof(ButtonSounds));
        gui.GUICanvas = Canvas("GUICanvas", gui.transform);
        gui.GUICanvas.gameObject.AddComponent<CanvasResizer>().IsCanvas = true;
        Image("Title", gui.GUICanvas.transform, "Title").gameObject.AddComponent<CanvasResizer>();
        // This canvas starts disabled, so Program's Shown skips it and all its children, and
        // CreditsBack cannot be clicked until the canvas is enabled.
        gui.CreditsCanvas = Canvas("CreditsCanvas", gui.transform, false);
        Text("CreditsText", gui.CreditsCanvas.transform, "Credits");
        Button("CreditsBack", gui.CreditsCanvas.transform, "Back", gui.CloseCredits);
        gui.TutorialCanvas = Canvas("TutorialCanvas", gui.transform, false);
        Text("TutorialText", gui.TutorialCanvas.transform, "Craft the recipes from the colours in the container");
        // One tutorial item is made per colour, and its Color is the index into ColorOrder. For
        // example, i = 3 gives the Red item with Color 3.
        for (int i = 0; i < ColorOrder.Length; i++)
        {
            GameObject item = Image("Tutorial" + ColorOrder[i], gui.TutorialCanvas.transform, "Item").gameObject;
            var tutorial = item.AddComponent<AnimationTutorial>();
            tutorial.anim = item.AddComponent<Animator>();
            tutorial.Color = i;
        }
        Button("TutorialBack", gui.TutorialCanvas.transform, "Back", gui.CloseTutorial);
    }

    public static void TestScene()
    {
        Canvas game = Canvas("GameC", null);
        game.gameObject.AddComponent<CanvasResizer>().IsCanvas = true;
        var score = Ui<ScoreController>("ScoreText", game.transform);
        // TextMeshProUGUI is added after ScoreController, so the script comes first after the
        // RectTransform.
        score.Text = score.gameObject.AddComponent<TextMeshProUGUI>();

        var container = Ui<ContainerScript>("Container", game.transform);
        // Ten stages of 60.
        container.GetComponent<RectTransform>().rect.height = 600;
        var spawner = Ui<ItemSpawner>("Spawner", game.transform);
        spawner.CS = container;
        spawner.AllColors = ColorAssets;

        var recipes = Ui<RecipeController>("RecipePanel", game.transform);
        // The list starts with six null entries, one per recipe slot built below, so it can be
        // indexed by slot.
        recipes.Recipes = new List<Recipe>(new Recipe[6]);
        for (int i = 0; i < 6; i++)
        {
            // A copy of i is needed because the for loop's variable is shared by every lambda.
            // Without the copy, every button would call with 6, its value after the loop.
            int slot = i;
            var recipe = Ui<RecipeObject>("Recipe" + i, recipes.transform);
            recipe.Image = Ui<Image>("Recipe" + i + "Picture", recipe.transform);
            recipe.RecipeImages = Enumerable.Range(0, 8).Select(j => Ui("Recipe" + slot + "Color" + j, recipe.transform, typeof(Image), typeof(Animator)).GetComponent<Image>()).ToArray();
            recipe.StarImages = Enumerable.Range(0, 5).Select(j => Image("Recipe" + slot + "Star" + j, recipe.transform, "Star")).ToArray();
            // Slots 0–2 are named Craft0–Craft2 and also get a Remove button; slots 3–5 are named
            // Pick3–Pick5. All of them call AttemptCraft with their own slot, and their labels
            // start empty.
            recipe.CraftButtonText = Button((i < 3 ? "Craft" : "Pick") + i, recipe.transform, "", () => recipes.AttemptCraft(slot));
            if (i < 3)
            {
                Button("Remove" + i, recipe.transform, "Remove", () => recipes.Remove(slot));
            }
        }

        new GameObject("AllRecipes", typeof(AllRecipes)).GetComponent<AllRecipes>().EveryRecipes = RecipeAssets;
        var colorToSprite = new GameObject("ColorToSprite", typeof(ColorToSprite)).GetComponent<ColorToSprite>();
        colorToSprite.colors = ColorOrder;
        colorToSprite.sprites = ColorSprites;

        // The game-over canvas starts disabled and is a separate root; GameOverCanvas holds both
        // canvases.
        Canvas over = Canvas("GameOverC", null, false);
        var gameOver = over.gameObject.AddComponent<GameOverCanvas>();
        gameOver.GameOverC = over;
        gameOver.GameC = game;
        gameOver.ScoreText = Text("GameOverText", over.transform, "");
        Button("Restart", over.transform, "Restart", gameOver.RestartLevel);
    }

    /// <summary>
    /// The prefab "Prefabs/Item".
    /// </summary>
    public static Object Item()
    {
        var item = new GameObject("Item", typeof(RectTransform), typeof(Image), typeof(Animator), typeof(ItemController), typeof(CanvasResizer));
        // Instantiate remaps this field in each clone to the clone's own Animator, because it
        // points into the original object.
        item.GetComponent<ItemController>().anim = item.GetComponent<Animator>();
        item.GetComponent<CanvasResizer>().IsSpawned = true;
        return item;
    }
}
