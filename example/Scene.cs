// Unity's part: builds in code what the game's scene and assets hold, with every inspector field the
// scripts read, and wires the buttons as the scene does. Art is left blank: sprites and materials
// are empty placeholders that carry only a name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Builds the prefabs first, then the managers, then the canvas, because the buttons' listeners
    /// are bound to manager objects created before them.
    /// </summary>
    public static void Build()
    {
        // Prefabs, under an inactive object so that they never run.
        GameObject assets = Make("Assets", null);
        assets.SetActive(false);
        GameObject player = Make("Player", assets);
        player.tag = "Player";
        player.transform.position = new Vector3(0, -3, 0);
        player.AddComponent<MeshRenderer>().material = new Material { name = "Player" };
        // Gravity starts off, so the player hangs at y -3 until PlayerController.StartGame turns
        // it on.
        player.AddComponent<Rigidbody>().useGravity = false;
        // The player is the only object given a Rigidbody, and Physics.Step checks overlaps only
        // from Rigidbody objects, so every enter message here involves the player.
        player.AddComponent<BoxCollider>();
        player.AddComponent<PlayerController>();
        Material wallSkin = new Material { name = "Wall" };
        GameObject wall = Block("Wall", assets, false);
        // The Wall tag is what PlayerController.OnCollisionEnter checks to stop the game; the
        // Trigger block is a trigger, so touching it sends OnTriggerEnter instead.
        wall.tag = "Wall";
        wall.AddComponent<MeshRenderer>().material = wallSkin;
        // The trigger gets no renderer, so PrintScreen never lists it.
        GameObject trigger = Block("Trigger", assets, true);
        GameObject cap = Make("Cap", assets);
        cap.tag = "Hat";
        cap.transform.position = new Vector3(0, -2.4f, 0);
        cap.AddComponent<MeshRenderer>().material = new Material { name = "Cap" };
        Set(cap.AddComponent<HatScript>(), "AttachToPlayer", true);
        // A template for one shop item, with an Image, a Button and a ShopButtonScript, plus an
        // Icon image and a Label text as children; the shop receives it as ItemButtonEx below.
        GameObject itemButton = Make("ItemButton", assets);
        itemButton.AddComponent<Image>();
        itemButton.AddComponent<Button>();
        itemButton.AddComponent<ShopButtonScript>();
        Make("Icon", itemButton).AddComponent<Image>();
        Make("Label", itemButton).AddComponent<Text>();

        GameObject camera = Make("Main Camera", null);
        GameObject background = Make("Background", null);
        background.tag = "Background";
        background.AddComponent<MeshRenderer>().material = new Material { name = "Background" };
        PoolSpawner pools = Make("PoolSpawner", null).AddComponent<PoolSpawner>();
        // Each Tag is the key later passed to PoolSpawner.SpawnFromPool, separate from the
        // GameObject tag; at most ten walls and five triggers exist at once, after which copies
        // are reused.
        pools.Pools = new List<PoolSpawner.Pool>
        {
            new PoolSpawner.Pool { Tag = "Wall", Prefab = wall, Size = 10 },
            new PoolSpawner.Pool { Tag = "Trigger", Prefab = trigger, Size = 5 },
        };
        GameObject game = Make("GeneratorLevels", null);
        GeneratorLevels generator = game.AddComponent<GeneratorLevels>();
        // This AudioSource, on the generator's object, is the one AudioSettings receives as Sound;
        // music plays from a separate child source.
        AudioSource sound = game.AddComponent<AudioSource>();
        generator.Cam = camera;
        generator.WallSkin = wallSkin;
        GameObject audio = Make("AudioSettings", null);
        AudioSettings audioSettings = audio.AddComponent<AudioSettings>();
        audioSettings.Music = Make("MusicSource", audio).AddComponent<AudioSource>();
        audioSettings.Sound = sound;
        MoneyScript money = Make("MoneyScript", null).AddComponent<MoneyScript>();
        LangManager languages = Make("LangManager", null).AddComponent<LangManager>();
        languages.Languages = new List<string> { "English", "Russian" };
        Make("PurchaseManager", null).AddComponent<PurchaseManager>();
        CustomNetworkManager network = Make("NetworkManager", null).AddComponent<CustomNetworkManager>();
        // The network manager instantiates this prefab for the local player when a client starts.
        network.playerPrefab = player;

        GameObject canvas = Make("Canvas", null);
        GameObject menu = Make("Menu", canvas);
        generator.MenuAnimator = menu.AddComponent<Animator>();
        GameObject logo = Make("Logo", menu);
        // The logo carries a Text for EasterEgg and, below, a Button of its own, so "click Logo"
        // reaches EasterEgg.TouchButton.
        EasterEgg easterEgg = logo.AddComponent<EasterEgg>();
        easterEgg.MainLogo = logo.AddComponent<Text>();
        easterEgg.Fireworks = Label("Fireworks", logo, "Fireworks!").gameObject;
        easterEgg.Fireworks.SetActive(false);
        logo.AddComponent<Button>().onClick.AddListener(easterEgg.TouchButton);
        // A fourth argument adds a LangText whose TextType is set to it; these labels start with
        // empty text.
        Label("Tutorial0", menu, "", "Tutorial0");
        Label("Tutorial1", menu, "", "Tutorial1");
        money.MoneyText = Label("Money", menu, "");
        Press("Play", menu, generator.StartGame);
        Press("Race", menu, network.StartRace);

        GameObject settings = Make("SettingsPanel", canvas);
        settings.AddComponent<Animator>();
        SettingsAnimation settingsAnimation = settings.AddComponent<SettingsAnimation>();
        // Both buttons drive the same SettingsAnimation method, with 0 from the menu and 2 from
        // the panel.
        Press("Settings", menu, () => settingsAnimation.SetStatusSettingsMenu(0));
        Press("CloseSettings", settings, () => settingsAnimation.SetStatusSettingsMenu(2));
        for (int i = 0; i < 4; i++)
            Label("SettingsParam" + i, settings, "", "SettingsParam" + i);
        Press("Music", settings, audioSettings.SwitchMusic);
        Press("Sound", settings, audioSettings.SwitchSound);
        audioSettings.ActiveParams = new[] { Label("MusicOff", settings, "off").gameObject, Label("SoundOff", settings, "off").gameObject };
        // Press returns the new button, whose object gets a child text named Label that carries
        // the Language LangText.
        Label("Label", Press("Language", settings, languages.SwitchLanguage).gameObject, "", "Language");
        Press("Discord", settings, audioSettings.Discord);
        Press("GooglePlay", settings, generator.GooglePlayConnect);
        generator.LBButton = Press("Leaderboard", settings, generator.OpenLeaderboard);

        generator.ScoreNowText = Label("ScoreNow", canvas, "");
        generator.GGMenu = Make("GGMenu", canvas);
        generator.GGMenu.AddComponent<Animator>();
        Label("Score", generator.GGMenu, "");
        Label("Best", generator.GGMenu, "");
        Press("Restart", generator.GGMenu, generator.RestartGame);

        GameObject shopPanel = Make("Shop", canvas);
        ShopMenuScript shop = shopPanel.AddComponent<ShopMenuScript>();
        // Two objects are named Shop: this button and the panel. FindButton skips the panel
        // because it has no Button, so "click Shop" opens the panel.
        Press("Shop", menu, () => shopPanel.SetActive(true));
        Press("CloseShop", shopPanel, () => shopPanel.SetActive(false));
        Image[] tabs = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            // Each lambda captures its own copy of the index; capturing i would leave every tab
            // calling ChangeList(5), the value i holds after the loop.
            int index = i;
            tabs[i] = Press("Tab" + i, shopPanel, () => shop.ChangeList(index)).GetComponent<Image>();
        }
        shop.ButtonParent = Make("Items", shopPanel).transform;
        GameObject buyPanel = Make("BuyPanel", shopPanel);
        buyPanel.SetActive(false);
        Text price = Label("Price", buyPanel, "");
        // Passing null adds no listener to the buy button; the shop receives it as BuyButton.
        Button buy = Press("BuyButton", buyPanel, null);
        Label("Label", buy.gameObject, "Buy", "Buy");
        Press("CloseBuy", buyPanel, () => buyPanel.SetActive(false));
        // These fields are set through reflection, so a name that matches no instance field makes
        // GetField return null and Set throw.
        Set(shop, "ItemButtonEx", itemButton);
        Set(shop, "BuyPanel", buyPanel);
        Set(shop, "PriceBuyText", price);
        Set(shop, "BuyButton", buy);
        Set(shop, "SelectButtons", tabs.ToList());
        Set(shop, "ActiveImage", new Sprite { name = "Active" });
        Set(shop, "DeactiveImage", new Sprite { name = "Deactive" });
        // Each kind lists a free item first; the two money packs cost no game money and carry ids
        // 0 and 1, the positions of money_add_250 and money_add_600 in
        // PurchaseManager.ConsumableIds.
        shop.ListItems = new List<ShopElements>
        {
            Item("SkinWhite", ShopItemType.PlayerMaterial, 0),
            Item("SkinGold", ShopItemType.PlayerMaterial, 1500),
            Item("WallGray", ShopItemType.WallMaterial, 0),
            Item("WallBrick", ShopItemType.WallMaterial, 200),
            Item("BackgroundDark", ShopItemType.BackgroundMaterial, 0),
            Item("BackgroundSky", ShopItemType.BackgroundMaterial, 300),
            Item("NoHat", ShopItemType.PlayerHat, 0),
            Item("Cap", ShopItemType.PlayerHat, 150, 0, cap),
            Item("Money250", ShopItemType.MoneyDonation, 0, 0),
            Item("Money600", ShopItemType.MoneyDonation, 0, 1),
        };

        GameObject loading = Make("LoadingScreen", canvas);
        network.WaitingText = Label("WaitingText", loading, "");
    }

    /// <summary>The n-th active button of that name, counted from 1, or null.</summary>
    public static Button FindButton(string name, int n = 1)
    {
        // Names are matched first, objects without a Button are dropped, and then the n-th is
        // kept; an n of 0 or less, or one past the count, gives null through ElementAtOrDefault.
        return Engine.Active().Where(g => g.name == name).Select(g => g.GetComponent<Button>()).Where(b => b != null).ElementAtOrDefault(n - 1);
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object at the root.
        if (parent != null)
            obj.transform.SetParent(parent.transform);
        return obj;
    }

    static GameObject Block(string name, GameObject parent, bool isTrigger)
    {
        GameObject block = Make(name, parent);
        BoxCollider box = block.AddComponent<BoxCollider>();
        // With the default size and scale of one, the box spans x 0 to 1 and y -0.5 to 0.5 from
        // the object's position, so a block extends rightward from where it is placed and grows
        // with localScale.
        box.center = new Vector3(0.5f, 0, 0);
        box.isTrigger = isTrigger;
        return block;
    }

    static Text Label(string name, GameObject parent, string text, string langType = null)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        if (langType != null)
            Set(label.gameObject.AddComponent<LangText>(), "TextType", langType);
        return label;
    }

    static Button Press(string name, GameObject parent, Action onClick)
    {
        GameObject obj = Make(name, parent);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    static ShopElements Item(string name, ShopItemType type, int cost, int id = 0, GameObject prefab = null)
    {
        ShopElements item = ScriptableObject.CreateInstance<ShopElements>();
        item.name = name;
        Set(item, "itemType", type);
        Set(item, "cost", cost);
        Set(item, "id", id);
        // Each item gets its own empty sprite and material, named after the item.
        Set(item, "shopIcon", new Sprite { name = name });
        Set(item, "prefab", prefab);
        Set(item, "skinMaterial", new Material { name = name });
        return item;
    }

    /// <summary>Sets a serialized field, private ones too, as Unity's loader does.</summary>
    static void Set(object target, string field, object value)
    {
        // With these flags, GetField finds public and private instance fields declared on the type
        // and inherited public ones, but not private fields of a base class; SetValue throws
        // ArgumentException when the value's type does not fit the field.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
