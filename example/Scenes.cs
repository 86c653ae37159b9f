/*
 * Builds each scene and prefab in code, giving the game's scripts the objects, tags, fields and
 * resource paths they read. Register runs before any scene loads, as Program.Main does, and the
 * scene builders call Resources.Load for prefabs that Register adds. The builders share small
 * helpers. Make creates and parents objects, and Point places mech attachment points. AddButton
 * makes buttons whose Label child Program clicks by and prints. Panel gives menus an Animator and
 * a CanvasGroup.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the scenes "Menu", "Beta" and "GoapTest" and the prefabs the scripts load,
/// built in code as Unity would load them from the project's assets. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Beta", Beta);
        Engine.AddScene("GoapTest", GoapTest);

        // ItemButton has the same shape as AddButton's buttons, a Button with a Label child, so
        // shop item buttons can be clicked and printed by their label.
        Engine.Prefab("ItemButton", () =>
        {
            GameObject button = Make("ItemButton", null, typeof(RectTransform));
            button.AddComponent<Button>();
            button.AddComponent<ButtonData>();
            Make("Label", button.transform, typeof(RectTransform)).AddComponent<Text>();
            return button;
        });
        // Keys are the paths the scripts pass to Resources.Load. Each factory builds a new object
        // whenever it is called.
        Engine.Prefab("Projectile/Bullet", () => Make("Bullet").AddComponent<ProjectileScript>().gameObject);
        Engine.Prefab("Projectile/Missle", () => Make("Missle").AddComponent<ProjectileScript>().gameObject);
        Engine.Prefab("Explosion", () =>
        {
            GameObject explosion = Make("Explosion");
            explosion.AddComponent<ParticleSystem>();
            explosion.AddComponent<MechDeath>();
            return explosion;
        });
        // The enemy is a Mech tagged Enemy, the tag CrossHairCalculation searches for. Its pilot
        // and actions are added before AddProperties, which keeps the order rule described on
        // AddProperties.
        Engine.Prefab("Enemy Mech", () =>
        {
            GameObject enemy = Mech("Enemy Mech", "Enemy");
            enemy.AddComponent<MechAIPilot>();
            enemy.AddComponent<StrictlyFireAction>();
            enemy.AddComponent<FireAndDodgeAction>();
            enemy.AddComponent<StrictlyDodgeAction>();
            AddProperties(enemy);
            return enemy;
        });
        // Each loop pass has its own part variable, so each closure builds its own model.
        foreach (string part in new[] { "Legs", "Body", "Arms" })
            Engine.Prefab("Models/" + part, () => Model(part));
    }

    static void Menu()
    {
        AddAudio();
        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        Text money = AddText("Money", canvas);
        GameObject details = Make("DetailsPanel", canvas, typeof(RectTransform));
        details.tag = "DetailsPanel";
        Text detailsText = AddText("Details", details.transform);
        PreviewItem preview = AddPreview(canvas);

        MenuManager manager = Make("MenuManager", canvas).AddComponent<MenuManager>();
        MenuControl main = Panel<MenuControl>("Main Menu", canvas, "IsOpen", "Open");
        MenuControl shop = Panel<MenuControl>("Shop", canvas, "IsOpen", "Open");
        MenuControl garage = Panel<MenuControl>("Garage", canvas, "IsOpen", "Open");
        // The garage is built first because the shop section links each of its lists to the garage
        // list at the same index.
        Section garageSection = new Section(garage, manager, preview, null);
        Section shopSection = new Section(shop, manager, preview, garageSection);
        // Buy goes on the shop's item panel and Equip on the garage's. Each listener is the
        // purchase method of the script added to that button.
        Button buy = AddButton("Buy", shopSection.item.transform, null);
        buy.onClick.AddListener(buy.gameObject.AddComponent<BuyButtonScript>().purchase);
        Button equip = AddButton("Equip", garageSection.item.transform, null);
        equip.onClick.AddListener(equip.gameObject.AddComponent<EquipButtonScript>().purchase);

        // The manager starts with the main menu as current, and the shop section's first list,
        // item panel and selector fill its other panel fields.
        manager.CurrentMenu = main;
        manager.AdditionalMenu = shopSection.lists[0];
        manager.ItemPanel = shopSection.item;
        manager.SelectPanel = shopSection.selector;
        manager.moneyText = money;
        manager.pieceDataText = detailsText;

        AddButton("Shop", main.transform, shopSection.Open);
        AddButton("Garage", main.transform, garageSection.Open);
        Button start = AddButton("Start", main.transform, null);
        start.onClick.AddListener(start.gameObject.AddComponent<LoadingLevel>().Loader);
        Button exit = AddButton("Exit", main.transform, null);
        exit.onClick.AddListener(exit.gameObject.AddComponent<ExitGame>().Exit);
        // Both Back buttons share a name, so click Back reaches whichever one Program.Shown lets
        // through first in object order.
        AddButton("Back", shop.transform, () => manager.ShowMenu(main));
        AddButton("Back", garage.transform, () => manager.ShowMenu(main));
    }

    /// A shop or garage: a selector of part types, one button list per type and the item panel.
    class Section
    {
        public SelectorViewPanel selector;
        public PartListPanel[] lists;
        public ItemViewPanel item;
        MenuControl menu;
        MenuManager manager;

        /// <summary>
        /// A null garage makes this section the garage: its lists are marked isGaragePanel and
        /// point garageButtonManager at themselves. A shop section points list i at the garage's
        /// list i, so both sections depend on the same PanelType order.
        /// </summary>
        public Section(MenuControl menu, MenuManager manager, PreviewItem preview, Section garage)
        {
            this.menu = menu;
            this.manager = manager;
            selector = Panel<SelectorViewPanel>(menu.name + " Selector", menu.transform, "SelectorOpen", "SelectorStrafe");
            item = Panel<ItemViewPanel>(menu.name + " Item", menu.transform, "ItemOpen", "ItemStrafe");
            var types = (InstantiateShopButtons.PanelType[])Enum.GetValues(typeof(InstantiateShopButtons.PanelType));
            lists = new PartListPanel[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                PartListPanel list = Panel<PartListPanel>(menu.name + " " + types[i], menu.transform, "PanelOpen", "OptionStrafe");
                InstantiateShopButtons buttons = list.gameObject.AddComponent<InstantiateShopButtons>();
                buttons.thisPanelType = types[i];
                buttons.isGaragePanel = garage == null;
                buttons.buttonManager = list.gameObject;
                buttons.garageButtonManager = garage == null ? list.gameObject : garage.lists[i].gameObject;
                buttons.preview = preview;
                lists[i] = list;
                // list is declared inside the loop, so each selector button, labelled with its
                // type name, captures its own panel.
                AddButton(types[i].ToString(), selector.transform, () => manager.ShowPanel(list));
            }
        }

        public void Open()
        {
            manager.ShowMenu(menu);
            manager.ShowSelect(selector);
            manager.ShowItem(item);
            manager.ShowPanel(lists[0]);
        }
    }

    /// <summary>
    /// The placeholder's Image starts disabled, and Program prints preview: placeholder only while
    /// it is enabled. The three models come from the Models prefabs that Register adds.
    /// </summary>
    static PreviewItem AddPreview(Transform canvas)
    {
        GameObject previewObject = Make("Preview", canvas);
        PreviewItem preview = previewObject.AddComponent<PreviewItem>();
        preview.image = Make("Preview Image", previewObject.transform, typeof(RectTransform));
        preview.image.AddComponent<Image>();
        preview.placeHolder = Make("Preview Placeholder", previewObject.transform, typeof(RectTransform));
        preview.placeHolder.AddComponent<Image>().enabled = false;
        preview.legs = Resources.Load<GameObject>("Models/Legs");
        preview.body = Resources.Load<GameObject>("Models/Body");
        preview.arms = Resources.Load<GameObject>("Models/Arms");
        preview.m1000 = new Material("m1000");
        preview.m2000 = new Material("m2000");
        preview.m3000 = new Material("m3000");
        preview.m4000 = new Material("m4000");
        return preview;
    }

    /// A part model: its base renderer and an overlay renderer as child 0
    static GameObject Model(string part)
    {
        GameObject model = Make(part);
        model.AddComponent<Renderer>();
        Make(part + " Overlay", model.transform).AddComponent<Renderer>();
        return model;
    }

    static void Beta()
    {
        AddAudio();
        GameObject ground = Make("Ground");
        ground.tag = "Ground";
        ground.transform.position = new Vector3(0, -0.5f, 0);
        // The ground is centred at y -0.5 with height 1, which puts its top face at y 0 across 700
        // by 700 units. The water sits below that, at y -2.
        ground.AddComponent<BoxCollider>().size = new Vector3(700, 1, 700);
        GameObject water = Make("Water");
        water.transform.position = new Vector3(0, -2, 0);
        water.AddComponent<WaterTide>();
        GameObject spinner = Make("Spinner");
        spinner.transform.position = new Vector3(30, 10, 60);
        spinner.AddComponent<Spin>();

        Transform hud = Make("HUD", null, typeof(RectTransform)).transform;
        HUDHandler hudHandler = hud.gameObject.AddComponent<HUDHandler>();
        hudHandler.healthText = AddText("Health", hud);
        hudHandler.energyBar = (RectTransform)Make("Energy Bar", hud, typeof(RectTransform)).transform;
        // HUDHandler.preStart reads this height of 200 as the bar's full height.
        hudHandler.energyBar.sizeDelta = new Vector2(20, 200);
        hudHandler.compassManager = Make("Compass", hud, typeof(RectTransform)).AddComponent<CompassManager>();
        hudHandler.mainWeaponText = AddText("Main Weapon", hud);
        hudHandler.offhandWeaponText = AddText("Offhand Weapon", hud);
        hudHandler.backLeftText = AddText("Back Left Weapon", hud);
        hudHandler.backRightText = AddText("Back Right Weapon", hud);
        AddText("Scrap Earned", hud).gameObject.AddComponent<ScrapEarned>();

        GameMenuHandler menus = Make("Game Menu", hud).AddComponent<GameMenuHandler>();
        // The pause menu starts hidden. Resume calls showMenu(PAUSE, false), which hides it and
        // clears paused.
        menus.pauseMenu = Make("Pause Menu", hud, typeof(RectTransform));
        AddText("Paused", menus.pauseMenu.transform).text = "Paused";
        AddButton("Resume", menus.pauseMenu.transform, () => menus.showMenu(GameMenuHandler.Menus.PAUSE, false));
        menus.pauseMenu.SetActive(false);
        Make("CrossHair", hud).AddComponent<CrossHairCalculation>();

        // The Player tag is what CrossHairCalculation finds. The first-person camera sits at local
        // (0, 1.5, 0.5), and the third-person one 4 up and 10 behind. AddProperties comes after
        // PlayerPilot for the order its comment gives.
        GameObject player = Mech("Player", "Player");
        player.transform.position = new Vector3(20, 5, -20);
        PlayerPilot pilot = player.AddComponent<PlayerPilot>();
        pilot.firstPCam = Make("First Person Camera", player.transform).AddComponent<Camera>();
        pilot.firstPCam.transform.localPosition = new Vector3(0, 1.5f, 0.5f);
        pilot.thirdPCam = Make("Third Person Camera", player.transform).AddComponent<Camera>();
        pilot.thirdPCam.transform.localPosition = new Vector3(0, 4, -10);
        AddProperties(player);

        GameObject spawnPoint = Make("SpawnPoint");
        spawnPoint.transform.position = new Vector3(0, 10, 0);
        spawnPoint.AddComponent<SpawnPoint>();

        GameObject spawner = Make("Wave Spawn");
        spawner.transform.position = new Vector3(0, 0, 40);
        // The spawner gets the Enemy Mech prefab's transform, built by the factory Register added.
        spawner.AddComponent<BasicWaveSpawn>().mechBot = Resources.Load<GameObject>("Enemy Mech").transform;
    }

    /// A mech body: rigidbody, collider, animated model, smoke, weapon points and thrusters
    static GameObject Mech(string name, string tag)
    {
        GameObject mech = Make(name);
        mech.tag = tag;
        mech.AddComponent<Rigidbody>().drag = 2f;
        CapsuleCollider capsule = mech.AddComponent<CapsuleCollider>();
        capsule.radius = 1f;
        capsule.height = 3f;
        GameObject model = Make("Model", mech.transform);
        // The model's Animator enters Run while the Running bool is set. MechAnimator sits on this
        // child, not on the mech root.
        model.AddComponent<Animator>().Controller["Running"] = "Run";
        model.AddComponent<MechAnimator>();
        MechController controller = mech.AddComponent<MechController>();
        controller.AfterBurnerBackpack = Point(mech, "Backpack Thruster", new Vector3(0, 1.5f, -1.2f));
        controller.AfterBurnerLeftHip = Point(mech, "Left Hip Thruster", new Vector3(-1.2f, 0, 0));
        controller.AfterBurnerRightHip = Point(mech, "Right Hip Thruster", new Vector3(1.2f, 0, 0));
        foreach (GameObject thruster in new[] { controller.AfterBurnerBackpack, controller.AfterBurnerLeftHip, controller.AfterBurnerRightHip })
            thruster.AddComponent<ParticleSystem>();
        return mech;
    }

    /// MechProperties comes last, so its Update, which lets the next frame's energy change, runs
    /// after the pilot's moves.
    static void AddProperties(GameObject mech)
    {
        MechProperties properties = mech.AddComponent<MechProperties>();
        GameObject smoke = Point(mech, "Smoke", new Vector3(0, 2, 0));
        smoke.AddComponent<ParticleSystem>();
        smoke.SetActive(false);
        properties.smoke = smoke.transform;
        // With +x right and +z ahead, the main weapon point is front right, the offhand point
        // front left, and the back point above and behind.
        properties.mainWeaponCreationPoint = Point(mech, "Main Weapon Point", new Vector3(0.8f, 1, 1.5f)).transform;
        properties.offWeaponCreationPoint = Point(mech, "Offhand Weapon Point", new Vector3(-0.8f, 1, 1.5f)).transform;
        properties.backWeaponCreationPoint = Point(mech, "Back Weapon Point", new Vector3(0, 2, -1)).transform;
    }

    static void GoapTest()
    {
        GameObject actor = Make("Actor");
        // The goal is met once GameWon is true. The five actions are added in this order, and
        // BaseAIPilot breaks plan cost ties in favour of the earlier component.
        actor.AddComponent<BaseAIPilot>().Goal = new BaseGoal(new Pair<string, bool>(TestWorldState.GameWon, true));
        actor.AddComponent<Pathfinder>();
        actor.AddComponent<GetYellow>();
        actor.AddComponent<GetOrange>();
        actor.AddComponent<GetGreen>();
        actor.AddComponent<GetBlue>();
        actor.AddComponent<WinGame>();
        string[] colours = { "Yellow", "Orange", "Green", "Blue" };
        for (int i = 0; i < colours.Length; i++)
        {
            GameObject colour = Make(colours[i]);
            colour.tag = colours[i];
            // Even indices go to x 10 and odd ones to x -10, each 10 further ahead. That gives
            // Yellow (10,0,10), Orange (-10,0,20), Green (10,0,30) and Blue (-10,0,40). Each
            // object is tagged with its colour.
            colour.transform.position = new Vector3(i % 2 == 0 ? 10 : -10, 0, 10 * (i + 1));
        }
    }

    static void AddAudio()
    {
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
        audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
        // AudioManager indexes clips by SFXType and MusicType values, so this order has to match
        // BULLET, MISSILE, JETPACK and MENU.
        audio.sfxClips = new[] { new AudioClip("Bullet"), new AudioClip("Missile"), new AudioClip("Jetpack") };
        audio.musicClips = new[] { new AudioClip("Menu Music") };
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the object's local values, so a localPosition
    /// set later is relative to the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        GameObject gameObject = new GameObject(name, components);
        if (parent != null)
            gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    static GameObject Point(GameObject mech, string name, Vector3 localPosition)
    {
        GameObject point = Make(name, mech.transform);
        point.transform.localPosition = localPosition;
        return point;
    }

    static Text AddText(string name, Transform parent)
    {
        return Make(name, parent, typeof(RectTransform)).AddComponent<Text>();
    }

    /// <summary>
    /// onClick may be null for buttons whose listener is a component method wired after the button
    /// exists. The Label child carries the name as its text, which Program clicks by and prints as
    /// button.
    /// </summary>
    static Button AddButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, parent, typeof(RectTransform)).AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        AddText("Label", button.transform).text = name;
        return button;
    }

    /// A menu or panel that its Animator slides in when the bool is set
    static T Panel<T>(string name, Transform parent, string openBool, string openState) where T : Component
    {
        // The CanvasGroup is what Program.Shown checks, so the panel's contents stop being
        // clickable or printed while its group is not interactable.
        GameObject panel = Make(name, parent, typeof(RectTransform));
        panel.AddComponent<Animator>().Controller[openBool] = openState;
        panel.AddComponent<CanvasGroup>();
        return panel.AddComponent<T>();
    }
}
