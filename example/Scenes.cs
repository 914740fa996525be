/*
 * Builds each scene's objects in code. Register's list order fixes the load indices: MainMenu 0,
 * GameOver 1, MainScene 2, DropdownSample 3. SceneManager.Load calls one build method and wakes
 * active objects only after it returns, so every field wired here is set before any Awake or
 * Start. Helpers create named objects, attach components and add button listeners, mostly closures
 * over components. Object names matter, because the console finds buttons, fields and dropdowns by
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scenes in code, as Unity would load them from scene files
/// (shared/scenes.md), and gives them to SceneManager as the build list.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.buildList = new List<(string, System.Action)>
        {
            ("MainMenu", MainMenu), ("GameOver", GameOver), ("MainScene", MainScene), ("DropdownSample", DropdownSample)
        };
    }

    /// <summary>
    /// SetActive runs first, so an object made inactive is inactive from creation and Load gives it
    /// no Awake. A parent is optional; top-level objects stay unparented.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        var t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Listeners are added in argument order, and UnityEvent.Invoke calls them in that order.
    /// CloseShop therefore closes the shop first and then deactivates the shopkeeper.
    /// </summary>
    static void Button(string name, GameObject parent, params UnityAction[] clicks)
    {
        var button = Add<Button>(name, parent);
        foreach (UnityAction click in clicks) button.onClick.AddListener(click);
    }

    static TMP_InputField Field(string name, GameObject parent, UnityAction change)
    {
        var field = Add<TMP_InputField>(name, parent);
        field.onValueChanged.AddListener(change);
        return field;
    }

    static T Asset<T>(string name) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// Sprites("wheat", 4) gives wheat0 to wheat3. Look prints sprite names, so these are the names
    /// that appear on its map.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    static void MainMenu()
    {
        var script = Add<MainMenuScript>("MainMenuScript");
        script.menu = Obj("Menu");
        // Each loop pass captures its own name, so Play, Credits and Quit each pass their own
        // label to onButtonClick.
        foreach (string name in new[] { "Play", "Credits", "Quit" })
            Button(name, script.menu, () => script.onButtonClick(name));
        // Starts inactive, so look and the console's finds skip it while it stays that way.
        script.credits = Add<Image>("CreditsPanel", null, false);
        Text("CreditsText", script.credits.gameObject, "A farming game by its developers. Thanks for playing!");
        Button("Back", script.credits.gameObject, () => script.onButtonClick("Back"));
    }

    static void GameOver()
    {
        Text("Message", null, "The village starved.");
        var change = Add<SceneChange>("SceneChange");
        // Indices 0 and 2 follow Register's order: Menu reopens MainMenu, and Retry rebuilds
        // MainScene from scratch because Load marks every old object destroyed first.
        Button("Menu", null, () => change.SceneChangeFunktion(0));
        Button("Retry", null, () => change.SceneChangeFunktion(2));
        Button("Quit", null, change.QuitGame);
    }

    static void DropdownSample()
    {
        var sample = Add<DropdownSample>("DropdownSample");
        var placeholder = Add<TMP_Dropdown>("PlaceholderDropdown");
        // The strings in the loop below must name DropdownSample's private fields exactly; a
        // mismatch makes GetField return null and the load throw.
        placeholder.value = -1;
        // Private serialized fields, set by name as Unity's loader sets them.
        foreach (var (field, value) in new (string, object)[] { ("text", Text("Result", null)),
            ("dropdownWithoutPlaceholder", Add<TMP_Dropdown>("Dropdown")), ("dropdownWithPlaceholder", placeholder) })
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        Button("Submit", null, sample.OnButtonClick);
    }

    // In a method of its own, so that the menu's closure holds only this prefab's building.
    static GameObject WindmillPrefab(BakerySO bread)
    {
        // The root's SpriteRenderer has no sprite yet, and look's map leaves out renderers without
        // one.
        var windmill = Obj("Windmill");
        windmill.AddComponent<SpriteRenderer>();
        var building = windmill.AddComponent<BuildingInstance>();
        building.habJetztKeinBockMehr = Obj("WindmillMenu", windmill, false);
        // The closure captures building and bread. UnityEvent.Copy clones a closure target and
        // passes it to Object.Remap with the copy's map, which is how a copied windmill's button
        // can reach its own BuildingInstance.
        Button("BakeBread", building.habJetztKeinBockMehr, () => building.TryStartCooking(bread));
        return windmill.AsPrefab();
    }

    static void MainScene()
    {
        var gridSO = Asset<GridSO>("GridSO");
        // This gives 10 by 10 cells of size 1, the same 0 to 10 range CamMove's boundaries use
        // below.
        gridSO.width = gridSO.height = 10;
        gridSO.cellSize = 1;
        var tiles = new List<TiledSO>();
        // The list order is Grass, DryDirt, WetDirt. The sprite names grass, dry and wet are what
        // look would print for these floor sprites.
        foreach (var (name, sprite) in new[] { ("Grass", "grass"), ("DryDirt", "dry"), ("WetDirt", "wet") })
        {
            var tiled = Asset<TiledSO>(name);
            tiled.tileName = name;
            tiled.floorSprite = new Sprite(sprite);
            tiles.Add(tiled);
        }
        var wheat = Asset<Crops>("Wheat");
        // Each crop gets growLength + 1 sprites: wheat has 3 and wheat0 to wheat3, oat has 4 and
        // oat0 to oat4.
        wheat.growLength = 3;
        wheat.growthSprites = Sprites("wheat", 4);
        var oat = Asset<Crops>("Oat");
        oat.growLength = 4;
        oat.growthSprites = Sprites("oat", 5);
        var bread = Asset<BakerySO>("Bread");
        bread.buildingName = "Bread";
        // One bread takes 3 wheat. Bread is also added to the shop's items below with worth 25.
        bread.ingredients = new List<Ingredient> { new Ingredient { cropSO = wheat, amount = 3 } };
        bread.bakingTime = 1;
        var windmill = Asset<BuildingsSO>("Windmill");
        windmill.costToBuild = 30;
        windmill.buildingSprites = new[] { new Sprite("windmill") };
        windmill.prefab = WindmillPrefab(bread);

        var tilePrefab = Obj("Tile");
        tilePrefab.AddComponent<SpriteRenderer>();
        tilePrefab.AddComponent<TileInstance>();
        tilePrefab.AsPrefab();
        var grown = Obj("Grown");
        grown.AddComponent<SpriteRenderer>().sprite = new Sprite("grown");
        var cropPrefab = Obj("Crop");
        cropPrefab.AddComponent<SpriteRenderer>();
        cropPrefab.AddComponent<CropInstance>().grownEffect = grown.AsPrefab();
        cropPrefab.AsPrefab();

        var audio = Add<AudioManager>("AudioManager");
        // Each Source call adds a new AudioSource to the same object, and tuple elements are
        // evaluated left to right. So sfx, music, bird, rain and wind get the first to fifth
        // sources. Look prints the clip names of playing, looping sources, so names such as rain
        // or birds are what its sound line shows.
        AudioSource Source() => audio.gameObject.AddComponent<AudioSource>();
        (audio.sfxSource, audio.musicSource, audio.birdSource, audio.rainSource, audio.windSource) = (Source(), Source(), Source(), Source(), Source());
        (audio.clickSound, audio.hoeSound, audio.waterSound, audio.plantSound, audio.harvestSound, audio.soldSound, audio.boughtSound, audio.hoverButton,
            audio.clickButton, audio.openUI, audio.robotOneSound, audio.robotTwoSound, audio.rainWeather, audio.windWeather, audio.birdWeather) =
            (new AudioClip("click"), new AudioClip("hoe"), new AudioClip("water"), new AudioClip("plant"), new AudioClip("harvest"), new AudioClip("sold"),
            new AudioClip("bought"), new AudioClip("hover"), new AudioClip("clickbutton"), new AudioClip("openui"), new AudioClip("robot1"),
            new AudioClip("robot2"), new AudioClip("rain"), new AudioClip("wind"), new AudioClip("birds"));

        Add<CropsManager>("CropsManager").crops = new List<Crops> { wheat, oat };
        var grid = Add<GridSystem>("GridSystem");
        grid.tileParentContainer = Obj("Tiles", grid.gameObject);
        grid.cropParentContainer = Obj("Crops", grid.gameObject);
        grid.buildingParentContainer = Obj("Buildings", grid.gameObject);
        // GridManager links the grid, the grid asset, the tile types and both prefabs. Its toolbar
        // and shop links are set further down, still before Load wakes anything.
        var manager = Add<GridManager>("GridManager");
        (manager.gridSystem, manager.gridSO, manager.tilesSO, manager.tile, manager.crop) = (grid, gridSO, tiles, tilePrefab, cropPrefab);
        var points = Add<ActionPoints>("ActionPoints");
        points.currentPoints = points.maxPoints = 10;
        var turn = Add<TurnSystem>("TurnSystem");
        var weather = Add<Weather>("Weather");
        // Weather.Start calls NewDay, which needs gridSystem at once. Start comes in the first
        // frame after Load has woken every active object.
        weather.gridSystem = grid;
        // Seasons turn every 3 days. Day / 3 % 4 makes days 0 to 2 Spring, 3 to 5 Summer, 6 to 8
        // Autumn, 9 to 11 Winter, and day 12 Spring again.
        weather.daysPerSeason = 3;
        var mission = Add<Mission>("Mission");
        mission.currentMissionNumber = 1;
        // Mission numbers start at 1, matching currentMissionNumber. The reqItemID values match
        // the shop item ids Wheat and Oat.
        mission.missions = new List<Mission.Missions>
        {
            new Mission.Missions { missionNumber = 1, text = "Send wheat to the village", amountReq = 4, reqItemID = "Wheat", timeLeft = 7 },
            new Mission.Missions { missionNumber = 2, text = "Send oat to the village", amountReq = 5, reqItemID = "Oat", timeLeft = 10 },
        };
        var tutorial = Add<Tutorial>("Tutorial");

        var player = Obj("Player");
        // Frame adds linearVelocity × 0.02 to this body's position each frame.
        player.AddComponent<Rigidbody2D>();
        var input = player.AddComponent<PlayerInput>();
        // These names must match Program's key table and its Scroll command; an action missing
        // here makes that command throw KeyNotFoundException.
        foreach (string action in new[] { "Move", "Scroll", "SunTzu" }) input.actions[action] = new InputAction();
        var cam = player.AddComponent<CamMove>();
        (cam.moveSpeed, cam.minOrthographicSize, cam.maxOrthographicSize) = (1, 3, 10);
        (cam.xBoundries, cam.yBoundries) = (new Vector2(0, 10), new Vector2(0, 10));
        Add<Camera>("Camera", player).orthographicSize = 5;

        var shop = Add<ShopScript>("ShopScript");
        var shopManager = shop.gameObject.AddComponent<ShopManager>();
        var hud = Obj("HUD");
        turn.dayText = Text("Day", hud);
        points.pointsText = Text("Points", hud, "10");
        shop.coinsText = Text("Coins", hud, "50");
        mission.missionText = Text("Mission", hud);
        mission.timer = Text("Timer", hud);
        mission.completed = Add<Image>("Completed", hud, false);
        tutorial.talkingText = Text("Tutorial", hud);
        weather.weatherText = Text("Weather", hud);
        turn._weather = weather;
        (turn.nightBreak, turn.dayBreak) = (new UnityEvent(), new UnityEvent());
        // Listeners run in the order added: PlantGrowth before NightChange at night, then newDay,
        // ChangeDayText and checkMission at daybreak.
        turn.nightBreak.AddListener(grid.PlantGrowth);
        turn.nightBreak.AddListener(weather.NightChange);
        turn.dayBreak.AddListener(points.newDay);
        turn.dayBreak.AddListener(turn.ChangeDayText);
        turn.dayBreak.AddListener(mission.checkMission);
        var storage = Obj("FoodStorage");
        Button("Night", hud, turn.StartNight);
        Button("Deliver", hud, mission.addRessource);
        Button("Shop", hud, () => shop.openShop(true));
        Button("Storage", hud, () => shopManager.ChangeState(storage));

        var seedBag = Obj("SeedBag");
        var toolbar = manager.playerToolBar = Add<PlayerToolBar>("Toolbar");
        var panels = new Dictionary<string, GameObject>();
        // Each pass makes a hidden panel, an opener on the toolbar and a Close button inside the
        // panel, both capturing that pass's panel. For example, Tools gives ToolsPanel, Tools and
        // CloseTools.
        foreach (string name in new[] { "Tools", "Seeds", "Buildings" })
        {
            var panel = panels[name] = Obj(name + "Panel", toolbar.gameObject, false);
            Button(name, toolbar.gameObject, () => toolbar.OpenPanel(panel));
            Button("Close" + name, panel, () => toolbar.ClosePanel(panel));
        }
        Button("None", panels["Tools"], toolbar.SelectNone);
        Button("Hoe", panels["Tools"], toolbar.SelectHoe);
        Button("Water", panels["Tools"], toolbar.SelectWater);
        Button("Harvest", panels["Tools"], toolbar.SelectHarvest);
        Button("WheatSeed", panels["Seeds"], () => toolbar.SelectSeed(wheat));
        Button("OatSeed", panels["Seeds"], () => toolbar.SelectSeed(oat));
        Button("BuildWindmill", panels["Buildings"], () => toolbar.SelectBuilding(windmill));

        var shopkeeper = cam.maoZedong = Add<Image>("Shopkeeper", null, false).gameObject;
        var shopPanel = shop.shopToggle = cam.shanghaiStockExchange = Obj("Shop", null, false);
        Button("CropsTab", shopPanel, () => shop.changeTab("Crops"));
        Button("UpgradesTab", shopPanel, () => shop.changeTab("Upgrades"));
        Button("SellTab", shopPanel, () => shop.changeTab("Sell"));
        Button("CloseShop", shopPanel, () => shop.openShop(false), () => shopManager.Deactivate(shopkeeper));
        shop.cropShop = Add<Image>("CropShop", shopPanel);
        shop.upgradeShop = Add<Image>("UpgradeShop", shopPanel, false);
        shop.sellShop = Add<Image>("SellShop", shopPanel, false);
        GameObject buy = shop.cropShop.gameObject, upgrade = shop.upgradeShop.gameObject, sell = shop.sellShop.gameObject;

        shop.coins = 50;
        shop.items = new List<ShopScript.ShopItem>();
        // For each crop, its buy and sell fields, their price texts and its seed and food counters
        // are created and stored on one ShopItem. The id each closure captures ties the buttons
        // and fields back to that item.
        foreach (var (id, price, worth, crop) in new[] { ("Wheat", 2, 5, wheat), ("Oat", 3, 8, oat) })
        {
            shop.items.Add(new ShopScript.ShopItem
            {
                id = id, price = price, worth = worth, cropSO = crop,
                input = Field(id + "Amount", buy, () => shop.UpdatePrice(id)),
                finalPriceText = Text(id + "Price", buy, "$0"),
                inputSell = Field(id + "Sell", sell, () => shop.UpdatePrice2(id)),
                finalPriceTextSell = Text(id + "SellPrice", sell, "$0"),
                amountText = Text(id + "Seeds", seedBag, "0"),
                amountFoodText = Text(id + "Food", storage, "0"),
            });
            Button("Buy" + id, buy, () => shop.BuyItem(id));
            Button("Sell" + id, sell, () => shop.SellItem(id));
        }
        shop.items.Add(new ShopScript.ShopItem { id = "Bread", worth = 25, cookedSO = bread });

        shop.upgrades = new List<ShopScript.Upgrades>();
        // Each upgrade's effect is a listener on its own upgrade event. Water and Hoe call
        // ReduceCost with their id, and Energy adds 2 points.
        foreach (var (id, price, maxLevel, effect) in new (string, int, int, UnityAction)[] { ("Water", 10, 2, () => manager.ReduceCost("Water")),
            ("Hoe", 10, 2, () => manager.ReduceCost("Hoe")), ("Energy", 15, 3, () => points.IncreasePoints(2)) })
        {
            var item = new ShopScript.Upgrades { id = id, price = price, maxLevel = maxLevel };
            item.upgrade.AddListener(effect);
            Button("Upgrade" + id, upgrade, () => shop.BuyUpgrade(id));
            item.showLevelText = Text(id + "Level", upgrade, "Level 0");
            item.priceText = Text(id + "Cost", upgrade, "$" + price);
            shop.upgrades.Add(item);
        }
        manager.shopscript = shop;
    }
}
