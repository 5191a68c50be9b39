// The scenes that Unity's editor would hold for these scripts, built by the host from the project's
// own components with their fields wired as the editor wires them. Art is blank: sprites, textures
// and materials are empty placeholders.
using System.Collections.Generic;
using System.Reflection;
using FENRARA;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.Timeline;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code. A builder creates the scene's objects, adds the project's components
/// and assigns the public fields and button listeners that the editor would otherwise hold. Program
/// calls Register first, so SceneManager can run the builder that matches the loaded name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The wardrobe's layer number. BuildGameplay puts the wardrobe object on this layer and turns
    /// the same number into WardrobeManager's mask (1 &lt;&lt; 8 = 256), so both stay in step when
    /// it changes.
    /// </summary>
    const int WardrobeLayer = 8;

    /// <summary>
    /// The names given here are the ones that Program and the game's scripts can pass to
    /// SceneManager.LoadScene.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Splash", BuildSplash);
        SceneManager.Register("Shop", BuildShop);
        SceneManager.Register("Gameplay", BuildGameplay);
    }

    public static void BuildSplash()
    {
        // The ad stubs set their static instance fields in Awake, so scripts can reach them
        // through those fields once this object exists.
        var ads = Obj("Ads");
        ads.AddComponent<AdmobScript>();
        ads.AddComponent<InterstitialAdTest>();
        ads.AddComponent<NativeAdTest>();
        ads.AddComponent<AdViewTest>();
        ads.AddComponent<Adds>();

        var canvas = UI("Canvas", null);
        var splash = canvas.AddComponent<Splash>();
        // The alert and loading panels start inactive (the third argument is false). Their child
        // controls are still created and wired.
        splash.Alert = UI("Alert", canvas, false);
        Click("Quit", splash.Alert, splash.Quit);
        splash.Loading = UI("Loading", canvas, false);
        splash.LoadingSlider = UI("Bar", splash.Loading).AddComponent<Image>();
        // The loading bar starts empty.
        splash.LoadingSlider.fillAmount = 0;
        splash.LoadingText = Text("Percent", splash.Loading);
    }

    public static void BuildShop()
    {
        var shopObject = Obj("Shop");
        shopObject.AddComponent<SaveManager>();
        var shop = shopObject.AddComponent<ShopManager>();
        var canvas = UI("Canvas", null);
        // The Weapons button's own object carries the Animator that the shop drives as
        // ShopAnimator.
        shop.ShopAnimator = Click("Weapons", canvas, shop.WeaponSelect).gameObject.AddComponent<Animator>();
        Click("SwordCategory", canvas, () => shop.CategorySelect(0));
        shop.Scroll = UI("ScrollView", canvas);
        shop.Scroll.AddComponent<ScrollRect>();
        shop.ScrollViewAnimator = shop.Scroll.AddComponent<Animator>();
        var list = UI("Swords", shop.Scroll);
        // There is a single list, to match the single weapon category set up below.
        shop.ScrollViews = new[] { (RectTransform)list.transform };
        shop.WeaponImages = new[] { new Sprite { name = "Swords" } };
        shop.SelectedWeapon = UI("Category", canvas).AddComponent<Image>();
        shop.Attack = UI("Attack", canvas).AddComponent<Slider>();
        shop.Stamina = UI("Stamina", canvas).AddComponent<Slider>();
        shop.WeaponPriceText = Text("Price", canvas);
        shop.BuyButton = Click("Buy", canvas, shop.Buy);
        shop.SelectButton = Click("Select", canvas, shop.Select);
        shop.BackButton = Click("Back", canvas, shop.Back);
        shop.BuyPanel = UI("BuyPanel", canvas, false);
        Click("Yes", shop.BuyPanel, shop.Yes);
        Click("No", shop.BuyPanel, shop.No);
        shop.insufficientCash = UI("InsufficientCash", canvas, false);
        shop.Loading = UI("Loading", canvas, false);

        int[] prices = { 0, 500, 1200, 2500 };
        var swords = new ShopManager.SingleWeapon[prices.Length];
        shop.Swords = new GameObject[prices.Length];
        // With four prices this array holds three entries. The lock of sword i is stored at index
        // i - 1.
        shop.SwordsLock = new Image[prices.Length - 1];
        for (int i = 0; i < prices.Length; i++)
        {
            // The lambda captures this copy. A C# for loop shares one variable across all passes,
            // so capturing i directly would make every button call ShowWeapon(4).
            int index = i;
            var button = Click("Sword" + i, list, () => shop.ShowWeapon(index));
            // The models are scene roots, and only model 0 starts active.
            shop.Swords[i] = Obj("SwordModel" + i, null, i == 0);
            swords[i] = new ShopManager.SingleWeapon { _button = button, _weapon = shop.Swords[i], price = prices[i] };
            // Sword 0 is free and has no lock.
            if (i > 0)
                shop.SwordsLock[i - 1] = UI("Lock", button.gameObject, false).AddComponent<Image>();
        }
        // A single Sword category ties the button list to the four single weapons and their
        // prices.
        shop._weapons = new[]
        {
            new ShopManager.Weapons { name = "Sword", weaponType = ShopManager.WeaponType.Sword, Buttons_Parent = list, _single_weapon = swords },
        };
    }

    public static void BuildGameplay()
    {
        var managers = Obj("Managers");
        var player = Obj("Player");
        player.AddComponent<Animator>();
        player.AddComponent<TimelineHandler>();
        managers.AddComponent<GameManager>().Player = player;
        managers.AddComponent<SaveManager>();
        managers.AddComponent<TapManager>();
        Obj("EventSystem").AddComponent<EventSystem>();

        // The player's rig: root, pivot, camera.
        var rig = Obj("MainCamera").AddComponent<CameraHandler>();
        rig.values = new CameraValues { normalY = 1.6f, crouchingY = 1.2f, normalZ = -3, normalFov = 60 };
        rig.target = player.transform;
        // The hierarchy is MainCamera, then Pivot, then Camera. The handler keeps the pivot and
        // the camera's transform, and CameraManager keeps the Camera itself.
        rig.pivot = Obj("Pivot", rig.gameObject).transform;
        var camera = Obj("Camera", rig.pivot.gameObject).AddComponent<Camera>();
        rig.camTrans = camera.transform;
        // The rig that turns to the speaker during a dialogue.
        var orbit = Obj("OrbitRig").AddComponent<OrbitCamera>();
        // The orbit rig's own pivot and camera are not stored in any field.
        Obj("Camera", Obj("Pivot", orbit.gameObject)).AddComponent<Camera>();
        // m_Target is a protected serialized field of TargetFollower, so it is set by reflection,
        // as the editor would set it. TargetFollower.LateUpdate then follows the player.
        typeof(TargetFollower).GetField("m_Target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(orbit, player.transform);
        var cameras = managers.AddComponent<CameraManager>();
        cameras.MainCamera = rig;
        cameras.GamePlayCamera = camera;
        cameras.orbitCamera = orbit;

        var canvas = UI("Canvas", null);
        var ui = managers.AddComponent<UIManager>();
        ui.Controls = UI("Controls", canvas).AddComponent<CanvasGroup>();
        var controls = ui.Controls.gameObject;
        ui.ActivityTimeTxt = Text("Timer", controls);
        ui.PlayerControls = new[] { UI("Joystick", controls), UI("Jump", controls) };
        // The car controls start hidden, and the player controls start shown.
        ui.CarControls = new[] { UI("Steering", controls, false), UI("Pedals", controls, false) };
        ui.ActivityCompletePanel = UI("ActivityComplete", canvas, false);
        ui.ActivityCompleteCashTxt = Text("Cash", ui.ActivityCompletePanel);
        ui.AlertPanel = UI("Alert", canvas, false);
        ui.AlertMsgText = Text("Message", ui.AlertPanel);
        ui.AlertPanelActionButton = UI("Action", ui.AlertPanel).AddComponent<Button>();
        ui.Loading = UI("Loading", canvas, false);
        ui.LoadingSlider = UI("Bar", ui.Loading).AddComponent<Slider>();
        ui.LoadingText = Text("Percent", ui.Loading);
        ui.infoPanel = UI("Info", canvas);
        ui.infoPanel.AddComponent<Animator>();
        ui.infoText = Text("Text", ui.infoPanel);
        ui.Rate = "https://play.google.com/store/apps/details?id=com.example.pet.care";
        Click("RateUs", controls, ui.RateUs);

        var dialogues = managers.AddComponent<DialogueManager>();
        var box = UI("DialogueBox", canvas);
        dialogues.DialogueBoxAnimator = box.AddComponent<Animator>();
        dialogues.nameText = Text("Name", box);
        dialogues.dialogueText = Text("Sentence", box);
        Click("Next", box, () => dialogues.DisplayNextSentence(true));
        Click("Skip", box, dialogues.SkipDialogue);

        // The bowl is tagged "Bowl" and carries a trigger collider. The dog's runAndEat gets the
        // bowl's transform as MoveTowards.
        var bowl = Point("Bowl", 0, 0, 6).gameObject;
        bowl.tag = "Bowl";
        bowl.AddComponent<Collider>().isTrigger = true;
        var dog = Point("Dog", 2, 0, 0).gameObject;
        dog.AddComponent<Animator>();
        dog.AddComponent<Collider>();
        var eat = dog.AddComponent<runAndEat>();
        eat.MoveTowards = bowl.transform;
        eat.LookAT = player.transform;
        eat.speed = 2;

        // The Strings object is created with new, not loaded as an asset. It reaches
        // UIManager.HelpSentence through the dialogue's second trigger event.
        var help = new Strings { helpSentence = "Tap the wardrobe to change clothes." };
        var keeper = Point("Shopkeeper", -3, 0, 4).gameObject;
        keeper.AddComponent<DialogueTrigger>().dialogue = new Dialogue
        {
            name = "Shopkeeper",
            Actor = keeper.AddComponent<Animator>(),
            Focus = keeper.transform,
            ActionAnimation = new[] { Actions.Talk, Actions.Wave },
            TriggerEvents = new[] { Event(eat.StartEating), Event(() => ui.HelpSentence(help)) },
            sentences = new[] { "Your dog looks hungry.", "Its bowl is by the gate.", "Come back when it has eaten." },
        };

        var gardener = Point("Gardener", 5, 0, 0).gameObject;
        gardener.AddComponent<Animator>();
        // NPCStateManager.PlayAction moves the gardener to ActionPosition[index] before each
        // action, so Walk plays at Path and Sit at Bench. Because repeatLastState is true, a
        // ChangeState after Sit keeps Sit playing instead of calling EndState.
        Obj("GardenerActions").AddComponent<NPCActionTrigger>().state = new NPCState
        {
            Actor = gardener.AddComponent<NPCStateManager>(),
            actions = new[] { Actions.Walk, Actions.Sit },
            ActionPosition = new[] { Point("Path", 5, 0, 2), Point("Bench", 6, 0, 5) },
            repeatLastState = true,
        };
        var guard = Obj("Guard").AddComponent<Petroling>();
        guard.moveTowards = Point("GuardPost", -6, 0, 8);

        var wardrobes = managers.AddComponent<WardrobeManager>();
        // 1 << 8 gives 256, the mask with only the wardrobe's layer bit set.
        wardrobes.WardrobeMask = 1 << WardrobeLayer;
        var closet = Point("Wardrobe", 0, 1.2f, 5).gameObject;
        closet.layer = WardrobeLayer;
        closet.transform.localScale = new Vector3(2, 2, 1);
        closet.AddComponent<Collider>();
        var wardrobe = closet.AddComponent<Wardrobe>();
        wardrobe.CharacterMaterials = new[] { new Material { name = "Shirt" }, new Material { name = "Trousers" } };
        wardrobe.CharactersTextures = new[] { new Texture { name = "RedShirt" }, new Texture { name = "BlueJeans" } };
        Click("Wardrobe", controls, () => wardrobes.WardrobeSelect(true));

        // The puzzle panel starts inactive. The Puzzle button below calls StartPuzzle.
        var puzzle = UI("Puzzle", canvas, false).AddComponent<PuzzleManager>();
        puzzle.ViewImage = UI("Preview", puzzle.gameObject).AddComponent<Image>();
        puzzle.PuzzleContainer = UI("Sets", puzzle.gameObject);
        puzzle.TotalPuzzlePieces = 3;
        puzzle.PreviewSprite = new[] { new Sprite { name = "Picture0" }, new Sprite { name = "Picture1" } };
        puzzle.OnComplete = Event(() => ui.ActivityComplete(100));
        puzzle.OnCorrect = new UnityEvent();
        var board = UI("Board", puzzle.gameObject);
        // Each of the two pictures gets its own inactive set of three pieces and its own three
        // zones on the shared board. The board therefore holds six zones, named by set then piece,
        // for example "Zone12" for set 1, piece 2.
        for (int s = 0; s < puzzle.PreviewSprite.Length; s++)
        {
            var set = UI("Set" + s, puzzle.PuzzleContainer, false);
            for (int p = 0; p < puzzle.TotalPuzzlePieces; p++)
            {
                var zone = UI("Zone" + s + p, board).AddComponent<Droper>();
                // The zones sit at x = 0, 300 and 600, with y = 600.
                zone.transform.position = new Vector3(300 * p, 600);
                UI("Glow", zone.gameObject).AddComponent<Image>();
                var piece = UI("Piece" + p, set);
                // The pieces start reversed, at y = 200. Piece 0 starts at x = 600, under zone 2,
                // and piece 2 starts at x = 0, under zone 0. Only piece 1 starts under its own
                // zone, at x = 300.
                piece.transform.position = new Vector3(300 * (2 - p), 200);
                piece.AddComponent<CanvasGroup>();
                piece.AddComponent<Dragger>().DropeZone = zone;
            }
        }
        Click("Puzzle", controls, puzzle.StartPuzzle);

        var timeline = managers.AddComponent<TimelineManager>();
        timeline.CutsceneCamera = Obj("CutsceneCamera", null, false).AddComponent<Camera>();
        timeline.Fade = UI("Fade", canvas).AddComponent<CanvasGroup>();
        timeline.SkipButton = UI("Skip", canvas, false).AddComponent<Button>();
        timeline.playableDirector = Obj("Director").AddComponent<PlayableDirector>();
        // The list order matches the Cutscene enum, which indexes it: Intro is 0 and Ending is 1.
        timeline.Custscens = new List<TimelineAsset>
        {
            new TimelineAsset { name = "Intro", fixedDuration = 12 },
            new TimelineAsset { name = "Ending", fixedDuration = 8 },
        };
        timeline.AllCutscenesAssets = Obj("CutsceneAssets");
        timeline.CutscenesShowObject = new[] { Obj("CutsceneActors", timeline.AllCutscenesAssets, false) };
        // The dog, the guard and the gameplay controls are the objects a cutscene hides.
        timeline.CutscenesHideObjects = new[] { dog, guard.gameObject };
        timeline.HideUIElement = new[] { ui.Controls };

        var activities = managers.AddComponent<ActivityManager>();
        // ActivityManager.Init picks an entry by the saved Activity index and clamps an index past
        // the end to the last entry. A saved value of 5, for example, selects SolveThePuzzle.
        activities.Activities = new[] { Obj("FeedTheDog").AddComponent<Activity>(), Obj("SolveThePuzzle").AddComponent<Activity>() };

        var time = managers.AddComponent<TimeManager>();
        time.MainLight = Obj("Sun").AddComponent<Light>();
        RenderSettings.skybox = new Material { name = "Skybox" };
        // The night preset is created with new and holds values that differ from TimeSettings'
        // defaults of 1 and white.
        var night = new TimeSettings
        {
            SunAngle = new Vector3(-10, 30, 0),
            Exposure = 0.3f,
            AtmosphereThicness = 0.6f,
            LightColor = new Color(0.4f, 0.45f, 0.7f),
            Lightintensity = 0.2f,
        };
        Click("Night", controls, () => time.SetTime(night));
    }

    /// <summary>
    /// Creates a GameObject, and gives it a RectTransform when ui is true. The object is parented
    /// without keeping its world position, and its active state is set last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, bool ui = false)
    {
        var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // A null parent gives a null transform here, so the object stays at the scene root.
        go.transform.SetParent(parent?.transform, false);
        go.SetActive(active);
        return go;
    }

    static GameObject UI(string name, GameObject parent, bool active = true) => Obj(name, parent, active, true);
    static TextMeshProUGUI Text(string name, GameObject parent) => UI(name, parent).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// Creates a root object placed at the given world position and returns its Transform.
    /// </summary>
    static Transform Point(string name, float x, float y, float z)
    {
        var point = Obj(name).transform;
        point.position = new Vector3(x, y, z);
        return point;
    }

    /// <summary>
    /// Adds a Button to a new UI object, registers the callback on its onClick event and returns
    /// the Button.
    /// </summary>
    static Button Click(string name, GameObject parent, UnityAction onClick)
    {
        var button = UI(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Wraps a single callback in a new UnityEvent.
    /// </summary>
    static UnityEvent Event(UnityAction action)
    {
        var unityEvent = new UnityEvent();
        unityEvent.AddListener(action);
        return unityEvent;
    }
}
