using System.Collections.Generic;
using System.Reflection;
using Assets.Pixelation.Example.Scripts;
using Assets.Pixelation.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each job through the example's MapView scene and the stand-in's loop, as the program runs them.
public class ExampleTests
{
    // Seed 32 rolls no voyage event for seven rolls.
    const int QuietSeas = 32;

    /// <summary>
    /// GameData.gameData outlives scene loads, so each test must drop it to start fresh, as NewGame
    /// does.
    /// </summary>
    static GameData Data
    {
        get { return GameData.gameData; }
    }

    static void NewGame(int seed = QuietSeas)
    {
        // Seeded before Start so every random roll in the test repeats run after run.
        Random.InitState(seed);
        // A new run keeps nothing from the last one.
        if (Data) Object.Destroy(Data.gameObject);
        Host.Start();
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponentInChildren<Text>().text;
    }

    static bool Shown(string canvas)
    {
        return GameObject.Find(canvas).GetComponent<Canvas>().enabled;
    }

    /// <summary>
    /// Each click must succeed, so a hidden or switched-off button fails the test at the step that
    /// clicks it.
    /// </summary>
    static void Click(params string[] buttons)
    {
        foreach (string button in buttons)
            Assert.Equal("Clicked " + button + ".", Host.Click(button));
    }

    [Fact]
    public void ANewGameShowsTheStartingStatsAndMoraleBands()
    {
        NewGame();

        Assert.Equal("Doubloons: 100", Text("HUD_Dblns"));
        Assert.Equal("Crew: 5", Text("HUD_Crew"));
        Assert.Equal("Rations: 10 Days", Text("HUD_Rations"));
        Assert.Equal("Morale: Excellent! :D", Text("HUD_Morale"));
        Assert.Equal("Ship Health: 100/100", Text("HUD_Health"));
        Assert.Equal("Cannons: 2", Text("HUD_Cannons"));
        Assert.False(Shown("PortMenu") || Shown("TravelPopup") || Shown("GameOverScreen"));

        foreach ((uint morale, string band) in new[] { (75u, "Good :)"), (50u, "Poor :("), (25u, "Mutinous! >:(") })
        {
            Data.Morale = morale;
            // A stat set directly shows on the HUD only after a frame.
            Host.Run(Host.FrameTime);
            Assert.Equal("Morale: " + band, Text("HUD_Morale"));
        }
    }

    [Fact]
    public void HeldKeysPanTheCameraInsideTheMap()
    {
        NewGame();

        Host.Hold(KeyCode.D, 1);
        Assert.InRange(Camera.main.transform.position.x, 0.4f, 0.6f);

        // A 40 x 30 map seen 17.8 x 10 wide stops the centre at x 11.11 and y -10.
        Host.Hold(KeyCode.D, 10);
        Host.Hold(KeyCode.DownArrow, 10);
        Assert.Equal(20 - 5 * 1920 / 1080f, Camera.main.transform.position.x, 3);
        Assert.Equal(-10, Camera.main.transform.position.y, 3);
    }

    [Fact]
    public void TheCurrentPortsMarkerOpensItsMenuWithTheInn()
    {
        NewGame();
        // 50 leaves room to see the inn's +10 morale.
        Data.Morale = 50;

        Click("Victoria");
        Assert.True(Shown("PortMenu"));
        Assert.Equal("Fort Victoria", Text("PortNameText"));

        // The inn takes all 100 starting doubloons and adds 10 morale (50 to 60), then switches
        // off with nothing left to pay.
        Click("InnButton");
        Assert.Equal(60u, Data.Morale);
        Assert.Equal(0u, Data.Doubloons);
        Assert.Equal("Can't click InnButton: it is switched off.", Host.Click("InnButton"));

        Click("LeaveButton");
        Assert.False(Shown("PortMenu"));
        Assert.Equal("Can't click MarketButton: PortMenu is hidden.", Host.Click("MarketButton"));
    }

    [Fact]
    public void AnotherPortsMarkerSailsThereADayEveryThreeSeconds()
    {
        NewGame();
        Click("Langley");
        // Langley is one day out, and a day is 3 s or 96 frames.
        Host.Run(3);
        Assert.Equal("Fort Langley", Text("PortNameText"));

        // Sailing on right after arriving keeps the pace of a day every 3 s.
        Click("LeaveButton", "Rupert");
        Assert.True(Shown("TravelPopup"));
        Assert.Equal("Days Left: 5", Text("TravellingDaysLeft"));
        Host.Run(3);
        Assert.Equal("Days Left: 4", Text("TravellingDaysLeft"));
        // Rations fall 5 a day: 50 at the start, 45 at Langley, 40 a day out, 20 at Rupert.
        Assert.Equal(40u, Data.Rations);

        // Four more days of 3 s make the five to Rupert.
        Host.Run(12);
        Assert.False(Shown("TravelPopup"));
        Assert.True(Shown("PortMenu"));
        Assert.Equal("Fort Rupert", Text("PortNameText"));
        Assert.Equal(20u, Data.Rations);
        Vector3 ship = GameObject.Find("PlayerShip").transform.position;
        Assert.Equal((12.556f, -7.998f), (ship.x, ship.y));
    }

    [Fact]
    public void TheMarketPricesItsGoodsAndSwitchesOffWhatCantBePaid()
    {
        NewGame();

        Click("Victoria", "MarketButton", "FoodButton");
        Assert.Equal("Buy 10 Days Worth of Rations (-50 Dblns)", Text("10DayButton"));
        Click("10DayButton", "10DayButton");
        // Two buys of 10 days at 50 each: 100 - 100 = 0 doubloons, 50 + 2 x 50 = 150 rations;
        // selling 5 days then gives back 25 for 25.
        Assert.Equal((0u, 150u), (Data.Doubloons, Data.Rations));
        Assert.False(GameObject.Find("1DayButton").GetComponent<Button>().enabled);
        Click("5DaySellButton");
        Assert.Equal((25u, 125u), (Data.Doubloons, Data.Rations));

        Click("BackFoodButton", "ShipButton");
        Assert.False(GameObject.Find("FullRepairButton").GetComponent<Button>().enabled);
        Assert.Equal("Buy Hull Upgrade (-1000 Dblns)", Text("UpHullButton"));

        Click("BackShipButton", "ArmsButton", "SellArmsButton");
        // A cannon sells and buys for 1000: 25 + 1000 = 1025, then back to 25.
        Assert.Equal((1u, 1025u), (Data.Cannons, Data.Doubloons));
        Assert.Equal("Buy a Cannon (-1000 Dblns)", Text("BuyArmsButton"));
        Click("BuyArmsButton");
        Assert.Equal((2u, 25u), (Data.Cannons, Data.Doubloons));
        Assert.Equal("Can't click UpSwordButton: it is switched off.", Host.Click("UpSwordButton"));
    }

    [Fact]
    public void TheTavernOffersWorkCrewGamblingAndBeer()
    {
        NewGame();

        Click("Victoria", "TavernButton", "LookWorkButton");
        Assert.Equal("Crown Jewels", Text("DialogTitle"));
        Click("NegativeButton", "PositiveButton", "LookWorkButton", "PositiveButton");
        Assert.Equal("Crown Jewels", Assert.Single(Data.Missions).name);
        Click("PositiveButton");
        Assert.True(Shown("TavernMenu"));

        Click("AddCrewButton");
        Assert.InRange(Data.Crew, 5u, 9u);
        Assert.False(GameObject.Find("AddCrewButton").GetComponent<Button>().enabled);

        Click("GambleButton");
        // From 100 the gamble loses its 10, breaks even or wins 15.
        Assert.Contains(Data.Doubloons, new[] { 90u, 100u, 115u });
        uint purse = Data.Doubloons;
        Click("BuyBeerButton");
        Assert.Equal(purse - 1, Data.Doubloons);
    }

    [Fact]
    public void DeliveringToFortLangleyPaysTheRewards()
    {
        NewGame();
        Click("Victoria", "TavernButton", "LookWorkButton", "PositiveButton", "PositiveButton", "BackTavernButton", "LeaveButton");
        Data.Morale = 50;

        Click("Langley");
        Host.Run(3);

        Assert.True(Shown("DialogMenu"));
        Assert.Contains("250 Doubloons\n10 Morale", Text("DialogDesc"));
        // Doubloons: 100 + 250 = 350.
        Assert.Equal((350u, 67u), (Data.Doubloons, Data.Morale));
        Assert.Equal(new[] { 0 }, Data.CompletedMissions);
        // Find skips inactive objects, so null means the reward dialog deactivates its refuse
        // button.
        Assert.Null(GameObject.Find("NegativeButton"));
        Click("PositiveButton");
        Assert.False(Shown("DialogMenu") || Shown("PortMenu"));
    }

    [Theory]
    [InlineData("morale", "Your crew mutinies, tossing you overboard. Hope you can swim!")]
    [InlineData("hull", "The Resolution takes one final blow and then sinks below the waves")]
    [InlineData("dysentery", "You died of Dysentery")]
    public void TheGameEndsAtZeroMoraleOrHullOrByDysentery(string cause, string reason)
    {
        // Seed 4 rolls dysentery on the first day at sea.
        NewGame(cause == "dysentery" ? 4 : QuietSeas);

        if (cause == "morale") Data.Morale = 0;
        if (cause == "hull") Data.CurrShipHealth = 0;
        Click("NeahBay");

        Assert.True(Shown("GameOverScreen"));
        Assert.Equal(reason, Text("GameOverDesc"));
    }

    [Fact]
    public void RestartAfterGameOverBeginsANewGame()
    {
        NewGame();
        // A scene load keeps the game's data; only a restart drops it.
        GameData kept = Data;
        SceneManager.LoadScene("MapView");
        Host.Run(Host.FrameTime);
        // Same object and not destroyed: the implicit bool is false for a destroyed GameData.
        Assert.True(Data == kept && Data);

        Data.Morale = 0;
        Host.Run(Host.FrameTime);
        Assert.True(Shown("GameOverScreen"));

        Click("RestartButton");

        Assert.False(Shown("GameOverScreen"));
        Assert.Equal("Morale: Excellent! :D", Text("HUD_Morale"));
        Assert.Equal("Rations: 10 Days", Text("HUD_Rations"));
        Click("Victoria");
        Assert.Equal("Fort Victoria", Text("PortNameText"));
    }

    [Fact]
    public void EscapeQuits()
    {
        NewGame();

        // Lower-case key names parse; 0.1 s runs 3 frames.
        Host.Command("hold escape 0.1");

        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PixelationSetsItsBlocksAndDrawsExcludedLayersWithASecondCamera()
    {
        NewGame();
        Pixelation pixelation = Camera.main.GetComponent<Pixelation>();
        // material is non-public, so it is read by reflection.
        Material material = (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pixelation);

        Assert.Equal((128f, 72f), (material.GetVector("BlockCount").x, material.GetVector("BlockCount").y));
        // BlockSize is the reciprocal of BlockCount: 1/128 by 1/72.
        Assert.Equal((1 / 128f, 1 / 72f), (material.GetVector("BlockSize").x, material.GetVector("BlockSize").y));
        Assert.Null(GameObject.Find("_Main Camera_PixelationTmpCam"));

        // 1 << 5 is 32; the second camera culls to just that layer and stays disabled.
        pixelation.excludeLayers = 1 << 5;
        Host.Run(Host.FrameTime);
        Camera layers = GameObject.Find("_Main Camera_PixelationTmpCam").GetComponent<Camera>();
        Assert.Equal((32, false), (layers.cullingMask, layers.enabled));
    }

    // Looking for work offers the first mission in the port's list that can start.
    [Theory]
    [InlineData("unmet prerequisite", "Crown Jewels")]
    [InlineData("met prerequisite", "Map Fragment")]
    [InlineData("taken", null)]
    [InlineData("done", null)]
    [InlineData("done, repeatable", "Crown Jewels")]
    [InlineData("repeatable, waiting", null)]
    public void LookingForWorkPicksTheFirstMissionThatCanStart(string setup, string offered)
    {
        NewGame();
        List<GameData.Mission> missions = Data.CurrPort.missions;
        GameData.Mission jewels = missions[0];
        // Put ahead of Crown Jewels so list order decides the offer; it needs mission 5 done
        // first.
        missions.Insert(0, new GameData.Mission { id = 1, name = "Map Fragment", prereqs = new List<int> { 5 } });
        if (setup == "met prerequisite") Data.CompletedMissions.Add(5);
        if (setup == "taken") Data.Missions.Add(jewels);
        if (setup.StartsWith("done")) Data.CompletedMissions.Add(0);
        jewels.repeatable = setup.Contains("repeatable");
        if (setup.Contains("waiting")) jewels.daysLeft = 2;

        Click("Victoria", "TavernButton", "LookWorkButton");

        if (offered == null)
        {
            Assert.Equal("You ask around, but nobody seems to have any work for you and your crew", Text("TavernDesc"));
            Assert.False(GameObject.Find("LookWorkButton").GetComponent<Button>().enabled);
        }
        else
        {
            Assert.True(Shown("DialogMenu"));
            Assert.Equal(offered, Text("DialogTitle"));
        }
    }

    // A voyage event that takes more than there is leaves the stat at 0; each seed rolls its
    // event on the first day.
    [Theory]
    [InlineData(52, "Cannons")]
    [InlineData(6, "Rations")]
    [InlineData(54, "Ship Health")]
    public void VoyageEventsHoldStatsAtZero(int seed, string stat)
    {
        NewGame(seed);
        // The stats are uint, so each must stop at 0 rather than wrap; these values are below what
        // the events take.
        Data.Cannons = 0;
        Data.Rations = 7;
        Data.CurrShipHealth = 5;

        Click("NeahBay");

        Assert.Contains(stat + ": -", Text("TravellingDesc"));
        uint left = stat == "Cannons" ? Data.Cannons : stat == "Rations" ? Data.Rations : Data.CurrShipHealth;
        Assert.Equal(0u, left);
    }
}
