/*
 * Builds the whole GamePlay scene in code under one root that stays inactive while it is filled,
 * so no component's Awake or OnEnable runs before its fields are set. Load adds each manager in a
 * fixed order, wires references between them and the car, builds the repeated children (rivals,
 * shop cells, vehicle models, boost pads, stars), then closes the windows the game opens later.
 * Add and Make parent every new object, and the one-argument Add puts it under the static root
 * that Load sets first. Activating the root at the end is what starts the scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: creates what the GamePlay scene held (the managers in the order their Awakes need, the
/// shop cells, the vehicles, the rivals and the track) under one inactive root, sets what the game
/// needs beyond the blank placeholders and activates the root once. Registered as scene "GamePlay".
/// </summary>
public static class GamePlay_Scene
{
    /// <summary>
    /// Sizes the shop cells and vehicle models, and sets how many entries of the XML characters
    /// list are read, so that list needs at least 73 entries.
    /// </summary>
    public const int CHARACTER_COUNT = 73;
    /// <summary>
    /// Sizes the rival array, and plus one gives the boost pads per path part: one for the player
    /// and one per rival.
    /// </summary>
    public const int AI_COUNT = 7;
    public const int AI_VEHICLE_COUNT = 38;

    /// <summary>
    /// Set at the start of Load and read by the one-argument Add, so no Add may run before it is
    /// assigned.
    /// </summary>
    static Transform root;

    public static void Load()
    {
        GameObject rootObject = new GameObject("GamePlay");
        // Deactivating before anything is added means components added below get no Awake until
        // the root is activated at the end of Load.
        rootObject.SetActive(false);
        root = rootObject.transform;

        Add<Test_Manager>("Test_Manager")._BOTTOM_BANNER = Test_Manager._BANNER.YES;
        Add<iCloud_Manager>("iCloud_Manager");

        XML_CONSTANTS xml = Add<XML_CONSTANTS>("XML_CONSTANTS");
        // Reads the constants XML from a fixed file under the data folder; StreamReader throws if
        // the file is missing, which stops Load here.
        xml.VARIABLE = XMLOp.Deserialize<XML_CONSTANTS.CONSTATNS>(Path.Combine(Application.dataPath, "XML", "carRushDemo_XML_CONSTANTS_Android.xml"));

        Doozy_Manager doozy = Add<Doozy_Manager>("Doozy_Manager");
        SceneData.Fill(doozy);

        AudioManager audio = Add<AudioManager>("AudioManager");
        SceneData.Fill(audio);
        // The toggles' bool values are ignored; each change only calls the manager's handler.
        audio.soundToggle.onValueChanged.AddListener(x => audio.SoundChange());
        audio.musicToggle.onValueChanged.AddListener(x => audio.MusicChange());

        Add<Custom_Advertisment>("Custom_Advertisment");
        Add<Custom_FB>("Custom_FB");
        Add<Custom_FireBase>("Custom_FireBase");
        Add<Custom_AppFlyer>("Custom_AppFlyer");
        Add<Custom_Lion_CrossPromo>("Custom_Lion_CrossPromo");
        Add<Custom_PushNotification>("Custom_PushNotification");
        Add<CustomHaptic>("CustomHaptic");
        Add<UnityMainThreadDispatcher>("UnityMainThreadDispatcher");
        Add<Custom_RemoteConfig>("Custom_RemoteConfig");
        Custom_ScreenLoader loader = Add<Custom_ScreenLoader>("Custom_ScreenLoader");
        SceneData.Fill(loader);
        // Dereferences the loader's window and labels, so SceneData.Fill must have set them by
        // this point; Nest keeps each child's local transform.
        Nest(loader.loadingWindow.transform, loader.img_Loading.transform, loader.lbl_Percentage.transform);
        Add<Game_Manager>("Game_Manager");

        // The car drives along +x towards the finish line.
        Car car = Add<Car>("Car");
        // LevelEnd hangs from the root, not the car, so it stays at x 150 while the car moves
        // along +x.
        car._levelEndObject = Make("LevelEnd", root);
        car._levelEndObject.transform.localPosition = new Vector3(150, 0, 0);
        // Both detectors are children of the car and point back to it; only their location enum
        // tells front from back.
        Ground_Detector front = Add<Ground_Detector>("Ground_Detector_Front", car.transform);
        front.player_car = car;
        front._detector_Location = Ground_Detector.DETECTOR_LOCATION.FRONT;
        Ground_Detector back = Add<Ground_Detector>("Ground_Detector_Back", car.transform);
        back.player_car = car;
        back._detector_Location = Ground_Detector.DETECTOR_LOCATION.BACK;
        Add<LevelEndTrigger>("LevelEndTrigger").car = car;

        Camera cam = Add<Camera>("Main Camera");
        camFollow follow = cam.gameObject.AddComponent<camFollow>();
        follow.Player = car.transform;
        follow.XFollow = true;
        // The camera starts behind and above the car, and camFollow with XFollow tracks the car's
        // transform.
        cam.transform.localPosition = new Vector3(-10, 5, -20);
        doozy.cameras.mainCam = cam;

        Name_Manager names = Add<Name_Manager>("Name_Manager");
        // Reads the whole names file into a TextAsset; a missing file makes ReadAllText throw.
        names.txt_Global_Names = new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, "Names.txt")));
        // The car's name label sits on a tag that Name_Manager raises; both car labels follow the mode.
        SceneData.Fill(car);
        // Passing false keeps the label's local position, so it sits at the NameTag's origin on
        // the car.
        car.infoPlayer.lbl_PlayerName.transform.SetParent(Make("NameTag", car.transform).transform, false);
        names.ingame_playerName = car.infoPlayer.lbl_PlayerName.gameObject;
        names.ingame_playerRank = car.infoPlayer.lbl_PlayerRank_ugui;
        SceneData.Fill(names);

        // Shop cell i reads rules[i], so the XML order decides each cell's unlock type and its
        // video, coin and level requirements.
        XML_CONSTANTS.CONSTATNS.CHARACTERS[] rules = xml.VARIABLE.characters;

        AI_Manager ai = Add<AI_Manager>("AI_Manager");
        ai._AI_cars = new Car_AI[AI_COUNT];
        for (int i = 0; i < AI_COUNT; i++)
        {
            // Each rival gets its own parent object, so rival i sits under AI_i_Parent inside
            // AI_Manager.
            Transform parent = Make("AI_" + i + "_Parent", ai.transform).transform;
            Car_AI rival = Add<Car_AI>("AI_" + i, parent);
            rival.vehicles = Add<AI_Vehicles>("Vehicles", rival.transform);
            for (int j = 0; j < AI_VEHICLE_COUNT; j++)
            {
                Add<Car_Trigger>("Vehicle_" + j, rival.vehicles.transform);
            }
            // Runs only after all 38 vehicle children of this rival exist under Vehicles.
            rival.vehicles.AssignInsepctor();
            ai._AI_cars[i] = rival;
        }

        Inventory_Manager inventory = Add<Inventory_Manager>("Inventory_Manager");
        string[] itemNames = { "Fuel", "Speed", "Coin" };
        inventory.INVENTORY_ITMES = new Item[itemNames.Length];
        for (int i = 0; i < itemNames.Length; i++)
        {
            Item item = Add<Item>("Item_" + itemNames[i], inventory.transform);
            // IDs follow the array order, so Fuel is 0, Speed 1 and Coin 2, and the names are
            // stored lower-cased, as in "fuel".
            item.ITEM_ID = i;
            item.ITEM_NAME = itemNames[i].ToLower();
            inventory.INVENTORY_ITMES[i] = item;
        }

        // The shop: one cell a vehicle, named by index, with the rules of the XML.
        RD_Events shopWindow = Add<RD_Events>("Shop_Window");
        Characters_cls characters = Add<Characters_cls>("Characters_cls");
        characters.character_RD = Add<RD_Events>("Character_Window");
        characters.shop_scrollView = Add<UIScrollView>("Shop_ScrollView", characters.transform);
        characters.shop_scrollView.gameObject.AddComponent<UIPanel>();
        characters.shop_scrollView.gameObject.AddComponent<UIGrid>();
        characters.shopRediectBtn = Add<Button>("Shop_Redirect_Button", characters.character_RD.transform);
        // The redirect button only activates the shop window, which is deactivated further down.
        characters.shopRediectBtn.onClick.AddListener(() => shopWindow.gameObject.SetActive(true));
        Character_Item[] cells = new Character_Item[CHARACTER_COUNT];
        Vehicle_Manager vehicles = Add<Vehicle_Manager>("Vehicle_Manager");
        vehicles.vehicleModels = new GameObject[CHARACTER_COUNT];
        for (int i = 0; i < CHARACTER_COUNT; i++)
        {
            Character_Item cell = Add<Character_Item>("Character_" + i, characters.shop_scrollView.transform);
            cell.unlock_Type = rules[i].TYPE;
            cell.REQUIRED_VIDEO_AMOUNT = rules[i].VIDEO_R;
            cell.REQUIRED_COIN_AMOUNT = rules[i].COIN_R;
            cell.REQUIRED_LEVEL_COUNT = rules[i].LEVEL_R;
            cell.char_type = CharType(i);
            // ROLLER and HOVER cells get the matching path type; CAR and PERSON both get ROAD.
            cell.path_Type = cell.char_type == Character_Item.CHARTYPE.ROLLER ? Path_Manager.PATH_TYPE.ROLLER
                : cell.char_type == Character_Item.CHARTYPE.HOVER ? Path_Manager.PATH_TYPE.HOVER : Path_Manager.PATH_TYPE.ROAD;
            cells[i] = cell;
            // Model i goes under the car at the same index as cell i, which is the index
            // Vehicle_Manager.Select_Click reads.
            vehicles.vehicleModels[i] = Make("Vehicle_Model_" + i, car.transform);
        }
        // DEFAULT_CHAR_INDEX must lie between 0 and 72, or this indexing throws.
        characters.current_Ch_Item = cells[characters.DEFAULT_CHAR_INDEX];
        SceneData.Fill(characters);
        Nest(characters.character_RD.transform, characters.select_Btn.transform, characters.req_Video_Btn.transform, characters.req_Coin_Btn.transform, characters.req_Level_Btn.transform);
        Nest(characters.req_Video_Btn.transform, characters.req_Video_lbl.transform);
        Nest(characters.req_Coin_Btn.transform, characters.req_Coin_lbl.transform);
        Nest(characters.req_Level_Btn.transform, characters.req_Level_lbl.transform);
        // The character window closes only after its buttons and labels are nested, so they stay
        // inactive with it.
        characters.character_RD.gameObject.SetActive(false);
        shopWindow.gameObject.SetActive(false);

        Gift_Manager gifts = Add<Gift_Manager>("Gift_Manager");
        // The gift button closes itself once claimed.
        gifts.rd_GiftButton = Add<RD_Events>("gift_Button", gifts.transform);
        gifts.gift_Button = gifts.rd_GiftButton.gameObject;
        SceneData.Fill(gifts);
        Nest(gifts.gift_Button.transform, gifts.gift_Number.transform);
        // The first three RETENTION cells in index order get 24, 48 and 72 hours; with fewer
        // matches the later slots stay null, and further matches are skipped.
        int[] giftHours = { 24, 48, 72 };
        gifts.retention_gift = new Gift_Manager.RETENTION_GIFT[giftHours.Length];
        int giftCounter = 0;
        for (int i = 0; i < CHARACTER_COUNT; i++)
        {
            if (cells[i].unlock_Type == Character_Item.UNLOCKTYPE.RETENTION && giftCounter < giftHours.Length)
            {
                gifts.retention_gift[giftCounter] = new Gift_Manager.RETENTION_GIFT();
                gifts.retention_gift[giftCounter].giftItem = cells[i];
                gifts.retention_gift[giftCounter].hours = giftHours[giftCounter];
                gifts.retention_gift[giftCounter].notificatonMessage = "Your gift vehicle is ready";
                giftCounter++;
            }
        }

        Coin_Earn_Manager coinEarn = Add<Coin_Earn_Manager>("Coin_Earn_Manager");
        SceneData.Fill(coinEarn);
        coinEarn.lbl_ranks = new Text[8];
        for (int i = 0; i < coinEarn.lbl_ranks.Length; i++)
        {
            // Labels are named Rank_1 to Rank_8 through i + 1 and hang under the earn window.
            coinEarn.lbl_ranks[i] = Add<Text>("Rank_" + (i + 1), coinEarn.window.transform);
        }
        Nest(coinEarn.window.transform, coinEarn.lbl_amount.transform, coinEarn.lbl_double_amount.transform, coinEarn.double_Video_Icon.transform,
            coinEarn.levelSucessfull.transform, coinEarn.levelFailed.transform, coinEarn.levelGameover.transform, coinEarn.emptyFuel.transform,
            coinEarn.crashLanding.transform, coinEarn.continueStatus_Sucess.transform, coinEarn.continueStatus_Failed.transform,
            coinEarn.continueStatus_NoThanks.transform);
        Nest(coinEarn.rd_Placement_Window.transform, coinEarn.lbl_placement_Text.transform);

        Continue_Manager continueManager = Add<Continue_Manager>("Continue_Manager");
        SceneData.Fill(continueManager);

        Countdown_Timer countdown = Add<Countdown_Timer>("Countdown_Timer");
        SceneData.Fill(countdown);
        // The counter window gets its own GraphicRaycaster, and its label gets a DOTweenAnimation
        // component.
        countdown.rd_Counter_Window.gameObject.AddComponent<GraphicRaycaster>();
        countdown.lbl_counter.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
        Nest(countdown.rd_Counter_Window.transform, countdown.lbl_counter.transform, countdown.lbl_statusMessage.transform,
            countdown.gob_MathchMaking.transform, countdown.gob_loadingIndicator.transform);

        Offline_Manager offline = Add<Offline_Manager>("Offline_Manager");
        SceneData.Fill(offline);
        Nest(offline.window.transform, offline.buttons_window.transform, offline.lbl_amount.transform, offline.lbl_double_amount.transform);
        Add<NGUI_Links>("NGUI_Links");

        Custom_Android_Rating rating = Add<Custom_Android_Rating>("Custom_Android_Rating");
        SceneData.Fill(rating);
        // The five stars are built in order, Star_1 to Star_5.
        rating.activeStarColor = Color.yellow;
        rating.deActiveStarColor = Color.gray;
        rating.stars = new Image[5];
        for (int i = 0; i < rating.stars.Length; i++)
        {
            rating.stars[i] = Add<Image>("Star_" + (i + 1), rating.transform);
        }

        Add<Custom_Resolution>("Custom_Resolution");

        ModeSelector modeSelector = Add<ModeSelector>("ModeSelector");
        SceneData.Fill(modeSelector);
        modeSelector.ActiveColor = Color.white;
        modeSelector.DisableColor = Color.gray;
        modeSelector.shopBtn.OnClick.AddListener(() => shopWindow.gameObject.SetActive(true));

        Custom_Unity_Purchase purchase = Add<Custom_Unity_Purchase>("Custom_Unity_Purchase");
        purchase.ACCOUNT_NAME = Custom_Unity_Purchase.ACCOUNT.LORVORIX;
        // One product per enum value, in the enum's declared order.
        System.Array productNames = System.Enum.GetValues(typeof(Custom_Unity_Purchase.PROUDCT_NAME));
        purchase.ios_Products = new Custom_Unity_Purchase.PROUDCT[productNames.Length];
        for (int i = 0; i < productNames.Length; i++)
        {
            Custom_Unity_Purchase.PROUDCT_NAME productName = (Custom_Unity_Purchase.PROUDCT_NAME)productNames.GetValue(i);
            Custom_Unity_Purchase.PROUDCT product = new Custom_Unity_Purchase.PROUDCT();
            product.Title = productName.ToString();
            product._accountName = Custom_Unity_Purchase.ACCOUNT.LORVORIX;
            product._productName = productName;
            // Names starting with "COIN_" become consumable and all others non-consumable; a value
            // named COIN_A would be consumable.
            product._productType = productName.ToString().StartsWith("COIN_") ? Custom_Unity_Purchase.PROUDCT_TYPE.CONSUMABLE : Custom_Unity_Purchase.PROUDCT_TYPE.NON_CONSUMABLE;
            // REMOVE_AD takes its ID from Custom_ID, and every other product takes a fixed prefix
            // plus its lower-cased name.
            product.bundleID = productName == Custom_Unity_Purchase.PROUDCT_NAME.REMOVE_AD ? Custom_ID.purchase_removeadID_Android : "bitcoin." + productName.ToString().ToLower();
            product.localizeText = Add<Text>("Price_" + productName, purchase.transform);
            // Each price label starts with the text "BUY".
            product.localizeText.text = "BUY";
            purchase.ios_Products[i] = product;
        }

        ThemeManager themes = Add<ThemeManager>("ThemeManager");
        string[] themeColors = { "2B3A67", "5C2A4D", "1E5B4F", "6B4A1F" };
        themes.themes = new ThemeManager.THEME[themeColors.Length];
        for (int i = 0; i < themeColors.Length; i++)
        {
            themes.themes[i] = new ThemeManager.THEME();
            // Each six-digit code parses to an opaque colour, because HexToColor uses alpha 255
            // when no alpha pair is given.
            themes.themes[i].fogColor = RDGlobal.HexToColor(themeColors[i]);
        }

        Path_Manager path = Add<Path_Manager>("Path_Manager");
        path.parts = new Path_Part[2];
        for (int i = 0; i < path.parts.Length; i++)
        {
            Path_Part part = Add<Path_Part>("Path_Part_" + i, path.transform);
            part.boostPad_Parent = Add<BoostPad_Parent>("BoostPads", part.transform);
            for (int j = 0; j < AI_COUNT + 1; j++)
            {
                Add<BoostPad>("BoostPad_" + j, part.boostPad_Parent.transform);
            }
            // includeInactive must be true because the whole root is still inactive, so without it
            // the array would be empty.
            part.boostPad_Parent.boostpads = part.boostPad_Parent.GetComponentsInChildren<BoostPad>(true);
            part.fireRings = new FireRing[] { Add<FireRing>("FireRing", part.transform) };
            // The parts are 100 apart along x, at 0 and 100.
            part.transform.localPosition = new Vector3(i * 100, 0, 0);
            path.parts[i] = part;
        }

        BuildingGenerator buildings = Add<BuildingGenerator>("BuildingGenerator");
        SceneData.Fill(buildings);
        buildings.blockParent = new GameObject[4];
        buildings.blockCollider = new BoxCollider2D[4];
        for (int i = 0; i < buildings.blockParent.Length; i++)
        {
            buildings.blockCollider[i] = Add<BoxCollider2D>("Block_" + i, buildings.transform);
            // Each block's GameObject is the one holding its collider, so index i matches in both
            // arrays.
            buildings.blockParent[i] = buildings.blockCollider[i].gameObject;
        }
        // blockPrefab comes from SceneData.Fill for the generator, so that call must run first.
        buildings.blockPrefab.AddComponent<MeshRenderer>();
        buildings.blockMat = new Material[] { new Material() };

        FuelToggle fuelToggle = Add<FuelToggle>("FuelToggle");
        // These bars come from the Doozy_Manager filled near the start, so the order of the two
        // steps matters.
        fuelToggle.FuelObjects = new GameObject[] { doozy.mainMenu.progress_fuel.gameObject };
        fuelToggle.EnergyObjets = new GameObject[] { doozy.mainMenu.progress_energy.gameObject };

        HoverBoards hoverBoards = Add<HoverBoards>("HoverBoards", car.transform);
        // Both boards hang under the HoverBoards object on the car, front first.
        hoverBoards.objects = new Transform[] { Make("Board_Front", hoverBoards.transform).transform, Make("Board_Back", hoverBoards.transform).transform };

        Popup_Inapp_Manager popupInapp = Add<Popup_Inapp_Manager>("Popup_Inapp_Manager");
        SceneData.Fill(popupInapp);
        Add<Android_Optimizer>("Android_Optimizer");

        // Scenery.
        Add<BG_Shapes>("BG_Shapes");
        Add<Material_Animation>("Material_Animation").gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        // Sits on the car, like the detectors and hover boards.
        Add<fixedRotation>("fixedRotation", car.transform);

        // Windows that the scene keeps closed until the game opens them.
        GameObject[] closed = { continueManager.continueSetup.window.gameObject, countdown.rd_Counter_Window.gameObject,
            rating.rd_window.gameObject, names.rd_nameWindow.gameObject, modeSelector.coinWarning_rd.gameObject, gifts.gift_Button, popupInapp.window.gameObject,
            doozy.shop.bundle_Window.gameObject, doozy.shop.coin_Window.gameObject, doozy.mainMenu.rd_LevelComplete.gameObject,
            doozy.mainMenu.rd_Lowfuel.gameObject };
        for (int i = 0; i < closed.Length; i++)
        {
            closed[i].SetActive(false);
        }

        // Activating the root starts Awake and OnEnable of every component that is still active
        // under it.
        rootObject.SetActive(true);
    }

    /// <summary>
    /// A plain mix of vehicle kinds: rollers, hover boards and people at the end of the list.
    /// </summary>
    static Character_Item.CHARTYPE CharType(int index)
    {
        // The ranges are inclusive, so index 63 gives ROLLER, 66 gives HOVER, 69 gives PERSON, and
        // 70 to 72 fall back to CAR.
        if (index >= 62 && index <= 64)
            return Character_Item.CHARTYPE.ROLLER;
        if (index >= 65 && index <= 67)
            return Character_Item.CHARTYPE.HOVER;
        if (index >= 68 && index <= 69)
            return Character_Item.CHARTYPE.PERSON;
        return Character_Item.CHARTYPE.CAR;
    }

    static void Nest(Transform window, params Transform[] children)
    {
        for (int i = 0; i < children.Length; i++)
        {
            // Passing false keeps each child's local position, rotation and scale under the new
            // parent.
            children[i].SetParent(window, false);
        }
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object at its parent's origin, with identity rotation and
        // unit scale.
        go.transform.SetParent(parent, false);
        return go;
    }

    static T Add<T>(string name) where T : Component
    {
        // Uses the static root, so it is only valid once Load has set root.
        return Add<T>(name, root);
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        // Creates a GameObject of that name under the parent and returns the component it adds.
        return Make(name, parent).AddComponent<T>();
    }
}
