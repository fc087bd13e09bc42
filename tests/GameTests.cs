using System;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Starts the game as the program does, on an empty save unless one is kept.</summary>
    static void Start(bool keepSave = false)
    {
        // Reset drops statics left by earlier tests, so PlayerPrefs are read from the file anew;
        // DeleteAll then empties that store in memory, and the file stays as it was until the next
        // Save.
        Engine.Reset();
        if (!keepSave)
            PlayerPrefs.DeleteAll();
        Scene.Build();
        // Three frames let the new scripts get Awake, Start and Updates before the scene is read.
        Frames(3);
    }

    static void Restart()
    {
        // Quit saves PlayerPrefs to the file, and the Reset inside Start then drops everything
        // else.
        Engine.Quit();
        Start(true);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    static void Click(string name)
    {
        // Listeners run directly, without checking interactable; the one frame after lets the
        // scene react.
        Scene.FindButton(name).onClick.Invoke();
        Engine.Frame();
    }

    /// <summary>
    /// Find returns null for an inactive or absent object, so reading its text then throws.
    /// </summary>
    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

    static GameObject[] Walls() => GameObject.FindGameObjectsWithTag("Wall");

    static void SteerTo(float x)
    {
        // For up to 200 frames the axis is held at the sign of the distance until within 0.06:
        // from 0 toward -4 it stays at -1, and an overshoot flips it.
        for (int i = 0; i < 200 && Math.Abs(Player.position.x - x) > 0.06f; i++)
        {
            Input.SetAxis("Horizontal", Math.Sign(x - Player.position.x));
            Engine.Frame();
        }
        // The axis holds until set again, so it is put back to rest.
        Input.SetAxis("Horizontal", 0);
    }

    /// <summary>Falls at the left edge, where every level has wall, until the run ends.</summary>
    static void LoseRun()
    {
        SteerTo(-4);
        // The run is over once ScoreNow is no longer among active objects; 500 frames bound the
        // wait.
        for (int i = 0; i < 500 && GameObject.Find("ScoreNow") != null; i++)
            Engine.Frame();
    }

    static Button ItemButton(string item)
    {
        ShopMenuScript shop = ShopMenuScript.Instance;
        // The button is the child at the item's index in ListItems, so buttons must follow list
        // order; an unknown item gives -1 and GetChild throws.
        return shop.ButtonParent.GetChild(shop.ListItems.FindIndex(x => x.name == item)).GetComponent<Button>();
    }

    static ItemStatus StatusOf(string item) => ItemButton(item).GetComponent<ShopButtonScript>().MyStatus;

    [Fact]
    public void DescentBuildsALevelPerGapAndEndsOnAWall()
    {
        Start();
        Click("Play");
        foreach (float y in new[] { -20f, -30f })
        {
            Transform[] pair = Walls().Where(w => w.transform.position.y == y).Select(w => w.transform).OrderBy(w => w.position.x).ToArray();
            Assert.Equal(2, pair.Length);
            // x is taken as a wall's left edge: a left wall at -6, 4 wide, and a right one at 0.5
            // leave a gap of 2.5, inside 1.5 to 4.
            Assert.InRange(pair[1].position.x - (pair[0].position.x + pair[0].localScale.x), 1.5f, 4f);
        }
        Assert.Equal("Score: 2", TextOf("ScoreNow"));

        Transform gap = GeneratorLevels.Instance.Trigger.transform;
        // Aim at the middle of the gap trigger and wait for the score to leave 2; the next wall
        // row, at -40, must exist by then.
        SteerTo(gap.position.x + gap.localScale.x / 2);
        for (int i = 0; i < 200 && TextOf("ScoreNow") == "Score: 2"; i++)
            Engine.Frame();
        Assert.Equal("Score: 3", TextOf("ScoreNow"));
        Assert.Contains(Walls(), w => w.transform.position.y == -40);

        LoseRun();
        int level = GeneratorLevels.Instance.Level.GetValue();
        // Final and best scores must both equal the generator's level less 2.
        Assert.Equal("Score: " + (level - 2), TextOf("Score"));
        Assert.Equal("Best: " + (level - 2), TextOf("Best"));

        Click("Restart");
        Assert.InRange(Vector3.Distance(Player.position, new Vector3(0, -3, 0)), 0, 0.01f);
        Assert.Empty(Walls());
        // The best score must come back from the saved prefs after a restart.
        Restart();
        Assert.Equal(level - 2, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void MoneyIsShownAndKeptAcrossARestart()
    {
        Start();
        Assert.Equal("0", TextOf("Money"));
        MoneyScript.Instance.AddMoney(2500);
        // 2500 less 1000 leaves 1500, shown as 1.5K.
        MoneyScript.Instance.MinusMoney(1000);
        Assert.Equal("1.5K", TextOf("Money"));
        Restart();
        Assert.Equal(1500, MoneyScript.Instance.Money.GetValue());
        Assert.Equal("1.5K", TextOf("Money"));
    }

    [Fact]
    public void FormatIntToTextWritesThousandsWithTheLanguagesK()
    {
        Start();
        MoneyScript money = MoneyScript.Instance;
        Assert.Equal("999", money.FormatIntToText(999));
        // 1000 gives 1K with no decimal, and 12345 gives 12.3K with one.
        Assert.Equal("1K", money.FormatIntToText(1000));
        Assert.Equal("12.3K", money.FormatIntToText(12345));
        Click("Language");
        Assert.Equal("1.5К", money.FormatIntToText(1500));
    }

    [Fact]
    public void SecureIntAddsAndKeepsNoPlainValue()
    {
        SecureInt sum = new SecureInt(40) + new SecureInt(2);
        Assert.Equal(42, sum.GetValue());
        Assert.Equal(-3, (new SecureInt(2) + new SecureInt(-5)).GetValue());
        // Reflection reads every private instance field of the sum; none may hold 42 itself.
        Assert.DoesNotContain(42, typeof(SecureInt).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(f => f.GetValue(sum)));
    }

    [Fact]
    public void ShopBuysAndAppliesItemsAndKeepsTheChoice()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // The save holds 1000 money before the scene is built.
        PlayerPrefs.SetString("SavedData", JsonUtility.ToJson(new SavedData { Money = 1000 }));
        Scene.Build();
        Frames(3);
        Click("Shop");
        Assert.True(ItemButton("Cap").gameObject.activeSelf);
        Assert.False(ItemButton("SkinGold").gameObject.activeSelf);

        Click("Tab0");
        ItemButton("SkinGold").onClick.Invoke();
        // SkinGold costs 1.5K, more than the 1000 held: buying must close the panel and leave it
        // unbought.
        Assert.Equal("1.5K", TextOf("Price"));
        Click("BuyButton");
        Assert.Null(GameObject.Find("BuyPanel"));
        Assert.True(ItemButton("Money250").gameObject.activeSelf);
        Assert.Equal(ItemStatus.Buy, StatusOf("SkinGold"));

        // Buying sets Select and a second click sets Selected; the four cost 650 together, leaving
        // 350 of the 1000.
        foreach (string item in new[] { "SkinWhite", "WallBrick", "BackgroundSky", "Cap" })
        {
            ItemButton(item).onClick.Invoke();
            Click("BuyButton");
            Assert.Equal(ItemStatus.Select, StatusOf(item));
            ItemButton(item).onClick.Invoke();
            Assert.Equal(ItemStatus.Selected, StatusOf(item));
        }
        Assert.Equal(350, MoneyScript.Instance.Money.GetValue());
        Assert.Equal("SkinWhite", Player.GetComponent<MeshRenderer>().material.name);
        Assert.Equal("BackgroundSky", GameObject.Find("Background").GetComponent<MeshRenderer>().material.name);
        Click("CloseShop");
        Click("Play");
        Assert.All(Walls(), w => Assert.Equal("WallBrick", w.GetComponent<MeshRenderer>().material.name));
        Frames(20);
        Assert.InRange(GameObject.FindGameObjectWithTag("Hat").transform.position.y - Player.position.y, 0.5f, 1f);

        Restart();
        Assert.Equal("SkinWhite", Player.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(ItemStatus.Selected, StatusOf("Cap"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Hat"));
        // WallBrick is expected back at Select, while the skin and cap stay chosen.
        Assert.Equal(ItemStatus.Select, StatusOf("WallBrick"));
    }

    [Fact]
    public void MoneyPacksAddMoneyOnlyWhenTheStorePays()
    {
        Start();
        Click("Shop");
        Click("Tab4");
        ItemButton("Money250").onClick.Invoke();
        Assert.Equal(0, MoneyScript.Instance.Money.GetValue());
        Store.Pays = true;
        ItemButton("Money250").onClick.Invoke();
        ItemButton("Money600").onClick.Invoke();
        // Nothing is added until Store.Pays is true; then 250 plus 600 shows as 850.
        Assert.Equal("850", TextOf("Money"));
    }

    [Fact]
    public void LanguageSwitchesEveryTextWrapsAndIsKept()
    {
        Start();
        GameObject destroyed = GameObject.Find("Tutorial0");
        string english = destroyed.GetComponent<Text>().text;
        UnityEngine.Object.Destroy(destroyed);
        Click("Language");
        // Destroyed before the switch, Tutorial0 must keep its English text.
        Assert.Equal(english, destroyed.GetComponent<Text>().text);
        Assert.Equal("Русский", Scene.FindButton("Language").GetComponentInChildren<Text>().text);
        Assert.Equal("Спуск в шахту", TextOf("Logo"));
        Assert.Equal("Музыка", TextOf("SettingsParam0"));
        Assert.Equal("Попади в проём в каждой стене", TextOf("Tutorial1"));
        Click("Play");
        Assert.Equal("Счёт: 2", TextOf("ScoreNow"));

        // The language choice outlives a restart; clicking again returns to English.
        Restart();
        Assert.Equal("Спуск в шахту", TextOf("Logo"));
        Click("Language");
        Assert.Equal("Shaft Descent", TextOf("Logo"));
        Assert.Equal("English", Scene.FindButton("Language").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void MusicAndSoundSwitchTheirSourceAndIndicatorAndAreKept()
    {
        Start();
        Click("Music");
        Click("Sound");
        // The off state is checked after the clicks and after one restart; the second Restart
        // comes before Music is clicked again.
        for (int restart = 0; restart < 2; restart++)
        {
            AudioSettings audio = GameObject.Find("AudioSettings").GetComponent<AudioSettings>();
            Assert.False(audio.Music.enabled);
            Assert.False(audio.Sound.enabled);
            Assert.True(audio.ActiveParams[0].activeSelf);
            Assert.True(audio.ActiveParams[1].activeSelf);
            Restart();
        }
        Click("Music");
        Assert.True(GameObject.Find("AudioSettings").GetComponent<AudioSettings>().Music.enabled);
        // MusicOff must no longer be found among active objects, while SoundOff still is.
        Assert.Null(GameObject.Find("MusicOff"));
        Assert.NotNull(GameObject.Find("SoundOff"));
    }

    [Fact]
    public void SettingsTogglesTheMenuAndCloseSettingsClosesIt()
    {
        Start();
        Animator panel = GameObject.Find("SettingsPanel").GetComponent<Animator>();
        Click("Settings");
        Assert.True(panel.GetBool("Active"));
        Click("Settings");
        Assert.False(panel.GetBool("Active"));
        Click("Settings");
        Click("CloseSettings");
        Assert.False(panel.GetBool("Active"));
    }

    [Fact]
    public void TouchingTheLogoKeepsTheLocalizedLogo()
    {
        Start();
        for (int i = 0; i < 20; i++)
            Click("Logo");
        Assert.Equal("Shaft Descent", TextOf("Logo"));
        Assert.Null(GameObject.Find("Fireworks"));
    }

    [Fact]
    public void GooglePlaySignsOutAndInAndGetsTheFinishedRun()
    {
        Start();
        Button leaderboard = Scene.FindButton("Leaderboard");
        Assert.True(leaderboard.interactable);
        // Each GooglePlay click flips whether the leaderboard button is interactable.
        Click("GooglePlay");
        Assert.False(leaderboard.interactable);
        Click("GooglePlay");
        Assert.True(leaderboard.interactable);

        Click("Play");
        LoseRun();
        Assert.Equal(GeneratorLevels.Instance.Level.GetValue() - 2, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID"]);
        GeneratorLevels.Instance.GetAchivment(GPServices.achievement_across_the_border);
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements[GPServices.achievement_across_the_border]);
    }

    [Fact]
    public void RaceLobbyWaitsCountsDownAndStarts()
    {
        Start();
        CustomNetworkManager network = GameObject.Find("NetworkManager").GetComponent<CustomNetworkManager>();
        Click("Race");
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Assert.StartsWith("Waiting for players(1/6)...", TextOf("WaitingText"));

        NetworkServer.connections.Add(new NetworkConnection());
        Frames(2);
        // Two players give a 60 second countdown, four give 30.
        Assert.Equal("Waiting for players(2/6)...\n60sec", TextOf("WaitingText"));
        NetworkServer.connections.Add(new NetworkConnection());
        NetworkServer.connections.Add(new NetworkConnection());
        Frames(2);
        Assert.Equal("Waiting for players(4/6)...\n30sec", TextOf("WaitingText"));
        Assert.NotNull(GameObject.Find("LoadingScreen"));

        // deltaTime is a fixed 0.02 here, so 1500 frames are 30 seconds, enough to run out the 30
        // second countdown.
        Frames(1500);
        Assert.Null(GameObject.Find("LoadingScreen"));
        Assert.Equal("RaceStarted", network.matchName);

        new NetworkMatch().CreateMatch("RaceMatch", 6, true, "", "", "", 0, 0, (success, info, match) => { });
        Click("Race");
        // With one match already made, the listing is expected to show two, of sizes 2 and 1 in
        // that order.
        new NetworkMatch().ListMatches(0, 10, "RaceMatch", true, 0, 0, (success, info, matches) => Assert.Equal(new[] { 2, 1 }, matches.Select(m => m.currentSize)));
    }
}
