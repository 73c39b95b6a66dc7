// The host's part of Unity's scene loading: it builds each scene's objects and scripts, fills the
// scripts' empty object fields generically, then adds by hand only what the scripts look up by tag,
// name, child name or GetComponent.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene builder makes its roots, sets by hand any field whose object must be shared or placed
/// elsewhere, then calls Fill, which keeps set fields and creates the rest as children; the steps
/// after Fill reach into filled fields, so moving one of them before its Fill meets a null.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Same names and order as the Egg enum without All; Game makes one template per entry, tagged
    /// with its name.
    /// </summary>
    public static readonly string[] EggKinds = { "Bob", "Clark", "Dave", "Frank", "Lucy", "Sammy", "Valentine", "Willow", "August", "Rudolph", "Toby" };

    public static void Build(string name)
    {
        // The log line and the camera come before the switch, so an unknown name throws only after
        // both exist; only Game uses the camera further.
        Console.WriteLine("[scene] " + name);
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        switch (name)
        {
            case "Main":
                MainScene();
                break;
            case "Game":
                Game(camera);
                break;
            case "Store":
                Store();
                break;
            case "Tutorial":
                Tutorial();
                break;
            case "Cast":
                Cast();
                break;
            case "MoreGames":
                MoreGames();
                break;
            default:
                throw new ArgumentException("Scene '" + name + "' is not in the build");
        }
    }

    static void MainScene()
    {
        var main = Root<MainController>("MainController");
        var music = new GameObject("MainMusic") { tag = "MainMusic" };
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioFade>();
        music.AddComponent<DontDestroy>().objectTag = "MainMusic";
        // Assigned before Fill(main), so Fill keeps this tagged music object instead of making a
        // plain child for goMainMusic; the fade object works the same way.
        main.goMainMusic = music;
        Root<LocalizzationController>("LocalizzationController");
        main.fadeControllerGameObject = new GameObject("Fade");
        main.fadeControllerGameObject.AddComponent<FadeController>();
        Fill(main);
        // These labels hang under objects Fill has just created, so these lines must follow it.
        Child(main.goDayGiftTime, "Label").AddComponent<Text>();
        Child(main.goVideoGiftTime, "Label").AddComponent<Text>();
        Child(main.goGiftBombImage, "GiftBombLabel").AddComponent<Text>();
        Child(main.goGiftSlowPowerImage, "GiftSlowPowerLabel").AddComponent<Text>();
        Child(main.goGiftComboPowerImage, "GiftComboPowerLabel").AddComponent<Text>();
        Child(main.goGiftCoinsImage, "GiftCoinsLabel").AddComponent<Text>();
        foreach (var label in new[] { main.goBombLabel, main.goSlowPowerLabel, main.goComboPowerLabel, main.goLifeLabel, main.goCoinsLabel })
        {
            label.AddComponent<Text>();
        }
        main.goDayGiftBoxButton.AddComponent<Animator>();
        main.goVideoGiftBoxButton.AddComponent<Animator>();
        // settingsController and its buttons exist because Fill recursed into the settings
        // component it added.
        main.settingsController.musicButton.gameObject.AddComponent<Image>();
        main.settingsController.audioButton.gameObject.AddComponent<Image>();
        var rate = Root<RateGameController>("RateGameController");
        // A string, which Fill ignores; only Fill(rate) creates the object fields.
        rate.androidId = "com.samplestudio.game";
        Fill(rate);
    }

    static void Game(GameObject camera)
    {
        var game = Root<GameController>("GameController");
        Root<LocalizzationController>("LocalizzationController");
        game.audioController = Root<AudioController>("AudioController");
        game.fadeControllerGameObject = new GameObject("Fade");
        game.fadeControllerGameObject.AddComponent<FadeController>();
        // Sharing the scene camera keeps Fill from making a second one as a child; the shaker goes
        // on that same camera.
        game.mainCamera = camera;
        camera.AddComponent<ObjectShaker>();
        var ground = new GameObject("Ground");
        ground.AddComponent<Collider>().size = new Vector3(200, 0.2f, 200);
        // Eleven templates spaced ten units apart in x: index 3 gives x = 30.
        for (int i = 0; i < EggKinds.Length; i++)
        {
            Egg(EggKinds[i], i);
        }
        // The audio children are named like their fields and set before Fill, so Fill skips them;
        // each fade sits on the same object as its source.
        game.musicController = Child(game.gameObject, "musicController").AddComponent<AudioSource>();
        game.musicFadeController = game.musicController.gameObject.AddComponent<AudioFade>();
        game.ambientSoundController = Child(game.gameObject, "ambientSoundController").AddComponent<AudioSource>();
        game.ambientSoundFadeController = game.ambientSoundController.gameObject.AddComponent<AudioFade>();
        Fill(game);
        foreach (var label in new[] { game.lifeGameObject, game.moneyGameObject, game.bombTextGO, game.comboPowerTextGO, game.slowPowerTextGO })
        {
            label.AddComponent<Text>();
        }
        game.comboPowerIconActiveGO.AddComponent<Image>();
        game.slowPowerIconActiveGO.AddComponent<Image>();
        // Runs last so it finds the objects Fill created.
        ScoreLabels();
    }

    /// <summary>An egg template, tagged by kind and kept far behind the board; the pools copy it.</summary>
    static void Egg(string kind, int index)
    {
        var egg = Root<EggController>(kind);
        egg.tag = kind;
        egg.transform.position = new Vector3(index * 10, 0, 1000);
        egg.gameObject.AddComponent<Collider>().size = new Vector3(3, 3, 3);
        Fill(egg);
        egg.eggModel.AddComponent<Renderer>();
        egg.eggModel.AddComponent<Animator>();
        egg.shadowModel.AddComponent<Renderer>();
    }

    static void Store()
    {
        var store = Root<StoreController>("StoreController");
        Fill(store);
        Scroll(store.scrollViewController, store.scrollviewContent);
        // The panels exist only after Fill, so they are moved here.
        store.livesPanelController.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2200);
        store.coinsPanelController.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -3100);
        store.fullVersionPanelController.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -4400);
        foreach (var label in new[] { store.playerMoneyTextGO, store.playerBombTextGO, store.playerComboTextGO, store.playerSlowTextGO, store.playerLivesTextGO, store.coinsPanelController.errorMessageText })
        {
            label.AddComponent<Text>();
        }
        var dialog = store.buyPowerUpsDialog;
        foreach (var image in new[] { dialog.bombImage, dialog.comboImage, dialog.slowPowerImage })
        {
            // Each power-up image gets its count label, then starts hidden.
            Child(image, "NumText").AddComponent<Text>();
            image.SetActive(false);
        }
    }

    static void Tutorial()
    {
        var tutorial = Root<TutorialController>("TutorialController");
        // Arrays are not Unity object fields, so Fill would leave these null; the loop makes them.
        tutorial.slides = new GameObject[4];
        tutorial.dots = new DotController[4];
        for (int i = 0; i < 4; i++)
        {
            tutorial.slides[i] = Child(tutorial.gameObject, "Slide" + (i + 1));
            // Only the first slide starts visible.
            tutorial.slides[i].SetActive(i == 0);
            tutorial.dots[i] = Child(tutorial.gameObject, "Dot" + (i + 1)).AddComponent<DotController>();
            // Array entries are out of Fill's reach, so each dot is filled here.
            Fill(tutorial.dots[i]);
        }
        // Made under the second slide and set before Fill, which would otherwise create them under
        // the tutorial root.
        tutorial.slide02_IT = Child(tutorial.slides[1], "slide02_IT");
        tutorial.slide02_EN = Child(tutorial.slides[1], "slide02_EN");
        Fill(tutorial);
        foreach (var button in new[] { tutorial.prevButton, tutorial.restartButton, tutorial.playButton, tutorial.okButton })
        {
            button.SetActive(false);
        }
    }

    static void Cast()
    {
        var cast = Root<CastController>("CastController");
        Fill(cast);
        // No content is passed, so the Fill inside Scroll creates one.
        Scroll(cast.scrollViewController, null);
    }

    static void MoreGames()
    {
        var more = Root<MoreGameController>("MoreGameController");
        Fill(more);
        foreach (var image in new[] { more.primaryGameImage, more.secondaryGameImage })
        {
            image.gameObject.AddComponent<FadeInZoomObject>().animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
        }
    }

    /// <summary>The score and stage labels show their numbers in a Text, and stamps in an Image.</summary>
    static void ScoreLabels()
    {
        // Scans every object in the engine over a list copy, not only the game controller's
        // children.
        foreach (var go in Engine.AllObjects.ToList())
        {
            // TextCounter writes through a Text fetched from its own object, so these objects need
            // one.
            if (go.GetComponent<StageNumberController>() != null || go.GetComponent<TextCounter>() != null)
            {
                go.AddComponent<Text>();
            }
            var stamp = go.GetComponent<StampController>();
            if (stamp != null)
            {
                stamp.stamp.AddComponent<Image>();
                // A stamp object named newRecord is tagged Stamp, any other Star.
                go.tag = go.name == "newRecord" ? "Stamp" : "Star";
            }
        }
    }

    /// <summary>A scroll view: the ScrollRect over the given content (or a new one), in a phone-sized viewport.</summary>
    static void Scroll(ScrollViewController controller, RectTransform content)
    {
        var scroll = controller.gameObject.AddComponent<ScrollRect>();
        // Set before Fill so a given content is kept; with null, Fill creates the content child as
        // it does the viewport.
        scroll.content = content;
        Fill(scroll);
        scroll.viewport.sizeDelta = new Vector2(Screen.width, Screen.height);
        // Content takes the screen width and a fixed height of 5332.
        scroll.content.sizeDelta = new Vector2(Screen.width, 5332f);
    }

    static T Root<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // With worldPositionStays false the child keeps its local transform as created.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Every public field of a Unity object type that is still null gets a new child named after the
    /// field, holding that component (a plain child for GameObject fields), filled in turn. Dialogs
    /// start hidden and have their Animator.
    /// </summary>
    public static void Fill(Component component)
    {
        // Only public instance fields are visited; private and static ones stay untouched.
        foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = field.FieldType;
            // GameObject is no Component, hence the separate check.
            bool isObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            // Skipping set fields lets callers pre-assign objects; a second Fill on the same
            // component adds nothing at that level.
            if (!isObject || field.GetValue(component) != null)
            {
                continue;
            }
            var child = Child(component.gameObject, field.Name);
            if (type == typeof(GameObject))
            {
                field.SetValue(component, child);
            }
            else if (typeof(Transform).IsAssignableFrom(type))
            {
                // Every GameObject already has a transform, so no component is added.
                field.SetValue(component, child.transform);
            }
            else
            {
                var added = child.AddComponent(type);
                field.SetValue(component, added);
                // A type with any public method named ShowDialog also gets an Animator on the same
                // child.
                if (type.GetMethods().Any(m => m.Name == "ShowDialog"))
                {
                    child.AddComponent<Animator>();
                }
                // Depth first: each added component has its own fields filled before the next
                // field of its parent.
                Fill(added);
            }
            // Checked for every filled field, GameObject or component: a field named
            // buyPowerUpsDialog leaves its child inactive.
            if (field.Name.EndsWith("Dialog", StringComparison.OrdinalIgnoreCase))
            {
                child.SetActive(false);
            }
        }
    }
}
