/*
 * Runs the port menus as a set of canvases (port, market, food, ship, arms, tavern and a shared
 * dialog), shown and hidden by toggling each Canvas component. Start finds every canvas, text and
 * button by scene object name, wires their click handlers and hides everything. ShowPortMenu is
 * the public entry to the first screen, and FinishedMission opens the dialog from outside.
 * Navigation handlers hide the current canvas before showing the next. Trade handlers call the
 * GameData singleton, then re-run a Refresh method so labels and enabled states follow the new
 * totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    private Canvas currentShowingMenu;

    /// <summary>
    /// Port screen widgets; these and all other widget fields stay null until Start assigns them by
    /// name lookup.
    /// </summary>
    private Canvas PortMenu;
	private Text PortNameText;
	private Text PortDescText;
	private Button MarketButton;
	private Button TavernButton;
	private Button InnButton;
	private Button LeaveButton;

	private Canvas MarketMenu;
	private Button FoodButton;
	private Button ShipButton;
	private Button ArmsButton;
	private Button BackMarketButton;

	private Canvas FoodMenu;
	private Button OneDayButton;
	private Button FiveDayButton;
	private Button TenDayButton;
	private Button FiveDaySellButton;
	private Button BackFoodButton;

	private Canvas ShipMenu;
	private Button FullRepairButton;
	private Button FivePointButton;
	private Button TenPointButton;
	private Button UpHullButton;
	private Button BackShipButton;

	private Canvas ArmsMenu;
	private Button BuyArmsButton;
	private Button SellArmsButton;
	private Button UpSwordButton;
	private Button BackArmsButton;

	private Canvas TavernMenu;
	private Text TavernDesc;
	private Button LookWorkButton;
	private Button AddCrewButton;
	private Button GambleButton;
	private Button BuyBeerButton;
	private Button BackTavernButton;

	/// <summary>
	/// Shared dialog whose button labels and listeners are replaced each time it opens, by
	/// LookWorkButtonClick, FinishedMission and the dialog handlers themselves.
	/// </summary>
	private Canvas DialogMenu;
	private Text DialogTitle;
	private Text DialogDesc;
	private Button PositiveButton;
	private Button NegativeButton;

    // Start is called before the first frame update
    void Start()
    {
        // PortMenu
        PortMenu = GameObject.Find("PortMenu").GetComponent<Canvas>();
        // GameObject.Find matches only active objects and returns null otherwise, so a renamed or
        // inactive scene object makes the chained GetComponent throw here.
        PortNameText = GameObject.Find("PortNameText").GetComponent<Text>();
        PortDescText = GameObject.Find("PortDescText").GetComponent<Text>();
        MarketButton = GameObject.Find("MarketButton").GetComponent<Button>();
        // These navigation and trade listeners are added once and kept, unlike the dialog buttons,
        // which are rewired on every use.
        MarketButton.onClick.AddListener(MarketButtonClick);
        TavernButton = GameObject.Find("TavernButton").GetComponent<Button>();
        TavernButton.onClick.AddListener(TavernButtonClick);
        InnButton = GameObject.Find("InnButton").GetComponent<Button>();
        InnButton.onClick.AddListener(InnButtonClick);
        LeaveButton = GameObject.Find("LeaveButton").GetComponent<Button>();
        LeaveButton.onClick.AddListener(LeaveButtonClick);

        // MarketMenu
        MarketMenu = GameObject.Find("MarketMenu").GetComponent<Canvas>();
        FoodButton = GameObject.Find("FoodButton").GetComponent<Button>();
        FoodButton.onClick.AddListener(FoodButtonClick);
        ShipButton = GameObject.Find("ShipButton").GetComponent<Button>();
        ShipButton.onClick.AddListener(ShipButtonClick);
        ArmsButton = GameObject.Find("ArmsButton").GetComponent<Button>();
        ArmsButton.onClick.AddListener(ArmsButtonClick);
        BackMarketButton = GameObject.Find("BackMarketButton").GetComponent<Button>();
        BackMarketButton.onClick.AddListener(BackMarketButtonClick);

        // FoodMenu
        FoodMenu = GameObject.Find("FoodMenu").GetComponent<Canvas>();
        // The scene object names begin with digits, so they differ from the spelled-out field
        // names.
        OneDayButton = GameObject.Find("1DayButton").GetComponent<Button>();
        OneDayButton.onClick.AddListener(OneDayButtonClick);
        FiveDayButton = GameObject.Find("5DayButton").GetComponent<Button>();
        FiveDayButton.onClick.AddListener(FiveDayButtonClick);
        TenDayButton = GameObject.Find("10DayButton").GetComponent<Button>();
        TenDayButton.onClick.AddListener(TenDayButtonClick);
        FiveDaySellButton = GameObject.Find("5DaySellButton").GetComponent<Button>();
        FiveDaySellButton.onClick.AddListener(FiveDaySellButtonClick);
        BackFoodButton = GameObject.Find("BackFoodButton").GetComponent<Button>();
        BackFoodButton.onClick.AddListener(BackFoodButtonClick);

        // ShipMenu
        ShipMenu = GameObject.Find("ShipMenu").GetComponent<Canvas>();
        FullRepairButton = GameObject.Find("FullRepairButton").GetComponent<Button>();
        FullRepairButton.onClick.AddListener(FullRepairButtonClick);
        FivePointButton = GameObject.Find("5PointButton").GetComponent<Button>();
        FivePointButton.onClick.AddListener(FivePointButtonClick);
        TenPointButton = GameObject.Find("10PointButton").GetComponent<Button>();
        TenPointButton.onClick.AddListener(TenPointButtonClick);
        UpHullButton = GameObject.Find("UpHullButton").GetComponent<Button>();
        UpHullButton.onClick.AddListener(UpHullButtonClick);
        BackShipButton = GameObject.Find("BackShipButton").GetComponent<Button>();
        BackShipButton.onClick.AddListener(BackShipButtonClick);

        // ArmsMenu
        ArmsMenu = GameObject.Find("ArmsMenu").GetComponent<Canvas>();
        BuyArmsButton = GameObject.Find("BuyArmsButton").GetComponent<Button>();
        BuyArmsButton.onClick.AddListener(BuyArmsButtonClick);
        SellArmsButton = GameObject.Find("SellArmsButton").GetComponent<Button>();
        SellArmsButton.onClick.AddListener(SellArmsButtonClick);
        UpSwordButton = GameObject.Find("UpSwordButton").GetComponent<Button>();
        UpSwordButton.enabled = false;
        BackArmsButton = GameObject.Find("BackArmsButton").GetComponent<Button>();
        BackArmsButton.onClick.AddListener(BackArmsButtonClick);

        // TavernMenu
        TavernMenu = GameObject.Find("TavernMenu").GetComponent<Canvas>();
        TavernDesc = GameObject.Find("TavernDesc").GetComponent<Text>();
        LookWorkButton = GameObject.Find("LookWorkButton").GetComponent<Button>();
        LookWorkButton.onClick.AddListener(LookWorkButtonClick);
        AddCrewButton = GameObject.Find("AddCrewButton").GetComponent<Button>();
        AddCrewButton.onClick.AddListener(AddCrewButtonClick);
        GambleButton = GameObject.Find("GambleButton").GetComponent<Button>();
        GambleButton.onClick.AddListener(GambleButtonClick);
        BuyBeerButton = GameObject.Find("BuyBeerButton").GetComponent<Button>();
        BuyBeerButton.onClick.AddListener(BuyBeerButtonClick);
        BackTavernButton = GameObject.Find("BackTavernButton").GetComponent<Button>();
        BackTavernButton.onClick.AddListener(BackTavernButtonClick);

        // DialogMenu
        DialogMenu = GameObject.Find("DialogMenu").GetComponent<Canvas>();
        DialogTitle = GameObject.Find("DialogTitle").GetComponent<Text>();
        DialogDesc = GameObject.Find("DialogDesc").GetComponent<Text>();
        // No listeners are attached to the dialog buttons here; each caller that opens the dialog
        // installs its own first.
        PositiveButton = GameObject.Find("PositiveButton").GetComponent<Button>();
        NegativeButton = GameObject.Find("NegativeButton").GetComponent<Button>();

        // Hide all menus
        PortMenu.enabled = false;
        MarketMenu.enabled = false;
        FoodMenu.enabled = false;
        ShipMenu.enabled = false;
        ArmsMenu.enabled = false;
        TavernMenu.enabled = false;
        DialogMenu.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so Quit can be requested repeatedly;
        // Application.Quit has no effect in the editor.
        if (Input.GetKey("escape"))
		{
			Application.Quit();
		}
    }

    // PortMenu Functions ==================================

    public void ShowPortMenu()
	{
        // Disabling the Button component stops it from reacting to clicks, the pattern used for
        // every affordability check here; the inn needs at least 100 doubloons, the amount
        // InnButtonClick charges.
        InnButton.enabled = GameData.gameData.Doubloons >= 100;
        // Name and intro are re-read on every show, so returning from a submenu also replaces the
        // inn message that InnButtonClick writes into PortDescText.
        PortNameText.text = GameData.gameData.CurrPort.name;
        PortDescText.text = GameData.gameData.CurrPort.introText;
		PortMenu.enabled = true;
	}
	
	public void HidePortMenu()
	{
        PortMenu.enabled = false;
	}

    public void ShowMarketMenu()
	{
		MarketMenu.enabled = true;
	}
	
	public void HideMarketMenu()
	{
		MarketMenu.enabled = false;
	}

    public void ShowFoodMenu()
	{
        FoodMenu.enabled = true;
	}
	
	public void HideFoodMenu()
	{
		FoodMenu.enabled = false;
	}

    public void ShowShipMenu()
	{
        ShipMenu.enabled = true;
	}
	
	public void HideShipMenu()
	{
		ShipMenu.enabled = false;
	}

    public void ShowArmsMenu()
	{
        ArmsMenu.enabled = true;
	}
	
	public void HideArmsMenu()
	{
		ArmsMenu.enabled = false;
	}

    public void ShowTavernMenu()
    {
        TavernMenu.enabled = true;
    }

    public void HideTavernMenu()
    {
        TavernMenu.enabled = false;
    }

    public void ShowDialogMenu()
    {
        DialogMenu.enabled = true;
    }

    public void HideDialogMenu()
    {
        DialogMenu.enabled = false;
    }

    // Called when buttons in PortMenu are clicked

    void MarketButtonClick()
    {
        HidePortMenu();
        ShowMarketMenu();
    }

    void TavernButtonClick()
    {
        HidePortMenu();
        // Resetting the description drops any result text left from an earlier tavern visit.
        TavernDesc.text = "You stand in a dim Tavern. Haunting music plays while patrons sit at tables, nursing their drinks while speaking in low voices. The bartender nods to you as you walk in.";
        RefreshTavernButtonsText();
        // LookWork and AddCrew are re-enabled only when this tavern belongs to a different port
        // than the last one entered. Going from port A to B and back to A re-enables them, but
        // leaving and re-entering A's tavern keeps whatever state earlier clicks left.
        if(GameData.gameData.CurrPort != GameData.gameData.LastTavern)
        {
            LookWorkButton.enabled = true;
            AddCrewButton.enabled = true;
            GameData.gameData.LastTavern = GameData.gameData.CurrPort;
        }
        ShowTavernMenu();
    }

    /// <summary>
    /// Each button is enabled only when the doubloons cover its fixed stake: 1 for beer and 10 for
    /// gambling, the amounts their handlers take.
    /// </summary>
    void RefreshTavernButtonsText()
    {
        BuyBeerButton.enabled = GameData.gameData.Doubloons >= 1;
        GambleButton.enabled = GameData.gameData.Doubloons >= 10;
    }

    void InnButtonClick()
    {
        // The balance changes before the check below, so the check sees the new total: 250 becomes
        // 150 and the button stays usable, while 150 becomes 50 and it is disabled.
        GameData.gameData.ChangeMorale(10);
        GameData.gameData.ModifyDoubloons(-100);
        PortDescText.text = "After a night of jubilancy, copious alcohol, and warm beds, you and your crew wake up feeling more optimistic about the journey\n\n" + GameData.gameData.CurrPort.introText;
        if(GameData.gameData.Doubloons < 100)
        {
            InnButton.enabled = false;
        }
    }

    void LeaveButtonClick()
    {
        HidePortMenu();
    }

    // Called when buttons in MarketMenu are clicked

    void FoodButtonClick()
    {
        HideMarketMenu();
        RefreshFoodButtonsText();
        ShowFoodMenu();
    }

    void RefreshFoodButtonsText()
    {
        // Food is priced at one doubloon per crew member per day. With 12 crew the labels read 12,
        // 60 and 120, and each button is enabled only if the doubloons reach that amount.
        OneDayButton.GetComponentInChildren<Text>().text = "Buy 1 Days Worth of Rations (-" + GameData.gameData.Crew + " Dblns)";
        OneDayButton.enabled = GameData.gameData.Doubloons >= GameData.gameData.Crew;

        FiveDayButton.GetComponentInChildren<Text>().text = "Buy 5 Days Worth of Rations (-" + (GameData.gameData.Crew * 5) + " Dblns)";
        FiveDayButton.enabled = GameData.gameData.Doubloons >= GameData.gameData.Crew * 5;

        TenDayButton.GetComponentInChildren<Text>().text = "Buy 10 Days Worth of Rations (-" + (GameData.gameData.Crew * 10) + " Dblns)";
        TenDayButton.enabled = GameData.gameData.Doubloons >= GameData.gameData.Crew * 10;

        // Selling is gated on rations, not doubloons: it needs at least Crew * 5 rations (60 for
        // 12 crew), and the label promises the same number of doubloons.
        FiveDaySellButton.GetComponentInChildren<Text>().text = "Sell 5 Days Worth of Rations (+" + (GameData.gameData.Crew * 5) + " Dblns)";
        FiveDaySellButton.enabled = GameData.gameData.Rations >= GameData.gameData.Crew * 5;
    }

    void ShipButtonClick()
    {
        HideMarketMenu();
        RefreshShipButtonsText();
        ShowShipMenu();
    }

    void RefreshShipButtonsText()
    {        
        // Full repair costs 5 doubloons per missing point, so max 100 and current 80 shows 100.
        // Each repair button is disabled when health is already at or above max or the doubloons
        // fall short. The 5- and 10-point buttons use the same rate, 25 and 50.
        FullRepairButton.GetComponentInChildren<Text>().text = "Repair Ship Fully (-" + ((GameData.gameData.MaxShipHealth - GameData.gameData.CurrShipHealth) * 5) + " Dblns)";
        FullRepairButton.enabled = !(GameData.gameData.CurrShipHealth >= GameData.gameData.MaxShipHealth || GameData.gameData.Doubloons < (GameData.gameData.MaxShipHealth - GameData.gameData.CurrShipHealth) * 5);

        FivePointButton.enabled = !(GameData.gameData.CurrShipHealth >= GameData.gameData.MaxShipHealth || GameData.gameData.Doubloons < 25);

        TenPointButton.enabled = !(GameData.gameData.CurrShipHealth >= GameData.gameData.MaxShipHealth || GameData.gameData.Doubloons < 50);

        // The upgrade price is ten doubloons per point of current max health, and
        // UpHullButtonClick passes the same expression, so the label and the amount passed stay in
        // step.
        UpHullButton.GetComponentInChildren<Text>().text = "Buy Hull Upgrade (-" + (GameData.gameData.MaxShipHealth * 10) + " Dblns)";
        UpHullButton.enabled = GameData.gameData.Doubloons >= GameData.gameData.MaxShipHealth * 10;
    }

    void ArmsButtonClick()
    {
        HideMarketMenu();
        RefreshArmsButtonsText();
        ShowArmsMenu();
    }

    void RefreshArmsButtonsText()
    {
        // Buying costs 500 times the count the ship would reach, and selling returns 500 times the
        // current count. With 2 cannons, buying costs 1500 and selling returns 1000; after the buy
        // the sell price is 1500, so buying and selling back breaks even. Selling needs at least
        // one cannon.
        BuyArmsButton.GetComponentInChildren<Text>().text = "Buy a Cannon (-" + ((GameData.gameData.Cannons + 1) * 500) + " Dblns)"; 
        BuyArmsButton.enabled = GameData.gameData.Doubloons >= (GameData.gameData.Cannons + 1) * 500;

        SellArmsButton.GetComponentInChildren<Text>().text = "Sell a Cannon (+" + ((GameData.gameData.Cannons) *500) + " Dblns)";
        SellArmsButton.enabled = GameData.gameData.Cannons != 0;
    }

    void BackMarketButtonClick()
    {
        HideMarketMenu();
        ShowPortMenu();
    }

    // Called when buttons in FoodMenu are clicked

    void OneDayButtonClick()
    {
        // Each food handler calls GameData and then rebuilds the labels, because prices and
        // enabled states depend on the doubloon, ration and crew totals that the call changes.
        GameData.gameData.BuyRations(1);
        RefreshFoodButtonsText();
    }

    void FiveDayButtonClick()
    {
        GameData.gameData.BuyRations(5);
        RefreshFoodButtonsText();
    }

    void TenDayButtonClick()
    {
        GameData.gameData.BuyRations(10);
        RefreshFoodButtonsText();
    }

    void FiveDaySellButtonClick()
    {
        GameData.gameData.SellRations(5);
        RefreshFoodButtonsText();
    }

    void BackFoodButtonClick()
    {
        HideFoodMenu();
        ShowMarketMenu();
    }

    // Called when buttons in ShipMenu are clicked

    void FullRepairButtonClick()
    {
        // Passes the gap between max and current health as it stands at click time, the same gap
        // the label priced.
        GameData.gameData.RepairShip(GameData.gameData.MaxShipHealth - GameData.gameData.CurrShipHealth);
        RefreshShipButtonsText();
    }

    void FivePointButtonClick()
    {
        GameData.gameData.RepairShip(5);
        RefreshShipButtonsText();
    }

    void TenPointButtonClick()
    {
        GameData.gameData.RepairShip(10);
        RefreshShipButtonsText();
    }

    void UpHullButtonClick()
    {
        GameData.gameData.BuyHullUpgrade(25, GameData.gameData.MaxShipHealth * 10);
        RefreshShipButtonsText();
    }

    void BackShipButtonClick()
    {
        HideShipMenu();
        ShowMarketMenu();
    }

    // Called when buttons in ArmsMenu are clicked

    void BuyArmsButtonClick()
    {
        // The price is computed from the count before the purchase, matching the label shown; the
        // refresh then moves both labels to the new count.
        GameData.gameData.BuyCannons((GameData.gameData.Cannons + 1) * 500, 1);
        RefreshArmsButtonsText();
    }

    void SellArmsButtonClick()
    {
        GameData.gameData.SellCannons(1, GameData.gameData.Cannons * 500);
        RefreshArmsButtonsText();
    }

    void BackArmsButtonClick()
    {
        HideArmsMenu();
        ShowMarketMenu();
    }

    // Called when buttons in TavernMenu are clicked

    void LookWorkButtonClick()
    {
        // Missions are scanned in the port's list order, and only the first one that passes every
        // check below is offered per click.
        GameData.Mission missionToStart = null;
        if(GameData.gameData.CurrPort.missions != null && GameData.gameData.CurrPort.missions.Count > 0)
        {
            foreach(GameData.Mission m in GameData.gameData.CurrPort.missions)
            {
                // Already an accepted mission
                if(GameData.gameData.Missions.Contains(m)) continue;

                // Already completed and not repeatable
                if(!m.repeatable && GameData.gameData.CompletedMissions.Contains(m.id)) continue;

                // Repeatable missions skip the completed-list filter above, so one can be offered
                // again once its daysLeft is zero or below.
                if(m.repeatable)
                {
                    // Repeatable mission that can't be started yet
                    if(m.daysLeft > 0) continue;
                }

                // prereq id check
                bool prereqsMet = true;
                // Every prerequisite id must be in CompletedMissions, which FinishedMission fills;
                // a null or empty list counts as met.
                if(m.prereqs != null)
                {
                    foreach(int p in m.prereqs)
                    {
                        if(!GameData.gameData.CompletedMissions.Contains(p))
                        {
                            prereqsMet = false;
                            break;
                        }
                    }
                }
                if(!prereqsMet) continue;

                // Otherwise, we found a mission
                missionToStart = m;
                break;
            }
        }

        // The lambdas capture missionToStart, which is not reassigned after the loop, so the
        // listeners act on the mission shown here.
        if(missionToStart != null)
        {
            DialogTitle.text = missionToStart.name;
            DialogDesc.text = missionToStart.askText;

            PositiveButton.GetComponentInChildren<Text>().text = "Accept";
            // RemoveAllListeners clears the handlers added by code for earlier dialogs, so one
            // click fires only the current choice; listeners set in the Inspector are not
            // affected.
            PositiveButton.onClick.RemoveAllListeners();
            PositiveButton.onClick.AddListener(() => {PositiveButtonClick(missionToStart.accept, TavernMenu, missionToStart);});

            // Both the component and the object are restored because every other dialog path
            // disables the one and deactivates the other.
            NegativeButton.enabled = true;
            NegativeButton.gameObject.SetActive(true);
            NegativeButton.GetComponentInChildren<Text>().text = "Refuse";
            NegativeButton.onClick.RemoveAllListeners();
            NegativeButton.onClick.AddListener(() => {NegativeButtonClick(missionToStart.refuse, TavernMenu);});

            // Accepting takes two clicks: the first shows the accept text and records the mission,
            // the second (OK) closes the dialog and re-enables the tavern canvas.
            HideTavernMenu();
            ShowDialogMenu();
        }
        else
        {
            // Only a search that finds nothing disables the button. Otherwise it stays usable: an
            // accepted mission is skipped on the next search, while a refused one is offered
            // again.
            TavernDesc.text = "You ask around, but nobody seems to have any work for you and your crew";
            LookWorkButton.enabled = false;
        }
    }

    void AddCrewButtonClick()
    {
        // The integer Range excludes its upper bound, so 0 to 4 crew are hired. Values 2 and 3
        // share one message.
        int hiredCrew = Random.Range(0, 5);
        if(hiredCrew == 0)
        {
            TavernDesc.text = "You ask around, but are unable to find any worthy seadogs to join your crew within the Tavern";
        }
        else if(hiredCrew == 1)
        {
            TavernDesc.text = "After asking around for a while, you manage to find one strapping young lad to join your crew";
        }
        else if(hiredCrew < 4)
        {
            TavernDesc.text = "After asking around for a while, you run into a few seasoned sailors who immediately sign on to your crew";
        }
        else
        {
            TavernDesc.text = "You sit down at the bar and quickly become good friends with a group of young men. Enamored by your tales of exploration and adventure, they all quickly sign on for your next voyage";
        }

        // The cast cannot wrap, because hiredCrew is never negative.
        GameData.gameData.Crew += (uint)hiredCrew;
        // Hiring is limited to one attempt until TavernButtonClick re-enables the button in
        // another port's tavern.
        AddCrewButton.enabled = false;
    }

    void GambleButtonClick()
    {
        // The 10-doubloon stake is taken before the roll, so each payout lands on a balance
        // already reduced by 10. A roll below 60 (60 of the 100 values) loses the stake, 60–79
        // refunds it for a net 0, and 80–99 adds 25 for a net gain of 15.
        GameData.gameData.ModifyDoubloons(-10);
        int roll = Random.Range(0, 100);
        if(roll < 60)
        {
            TavernDesc.text = "Bad luck! You lose your Doubloons to a one-eyed, elderly fur trapper";
        }
        else if(roll >= 60 && roll < 80)
        {
            GameData.gameData.ModifyDoubloons(10);
            TavernDesc.text = "You manage to do just well enough to recover your hard-earned Doubloons";
        }
        else if(roll >= 80 && roll < 100)
        {
            GameData.gameData.ModifyDoubloons(25);
            TavernDesc.text = "Well done! You more than double your original bet";
        }
        else
        {
            GameData.gameData.ModifyDoubloons(50);
            TavernDesc.text = "Jackpot! You rake in 50 Doubloons while the others at the table scowl at you";
        }
        
        // Refreshing after the balance change disables gambling or beer once the player can no
        // longer cover the stake.
        RefreshTavernButtonsText();
    }

    void BuyBeerButtonClick()
    {
        GameData.gameData.ModifyDoubloons(-1);
        TavernDesc.text = "The bartender hands you a glass of dark, frothy liquid. Before you know it, your glass stands empty.";
        RefreshTavernButtonsText();
    }

    void BackTavernButtonClick()
    {
        HideTavernMenu();
        ShowPortMenu();
    }

    /// <summary>
    /// Applies each positive reward to GameData and lists it in the dialog. Rewards that are not
    /// positive are neither applied nor listed, so a mission without any shows only the Rewards
    /// heading.
    /// </summary>
    public void FinishedMission(GameData.Mission mission)
    {
        // Display dialog
        string rewards = "\n\nRewards:\n";
        if(mission.rewardDoubloons > 0)
        {
            rewards = rewards + mission.rewardDoubloons + " Doubloons\n";
            GameData.gameData.AwardDoubloons(mission.rewardDoubloons);
        }
        if(mission.rewardCannons > 0)
        {
            rewards = rewards + mission.rewardCannons + " Cannons\n";
            GameData.gameData.Cannons = GameData.gameData.Cannons + mission.rewardCannons;
        }
        if(mission.rewardRations > 0)
        {
            rewards = rewards + mission.rewardRations + " Rations\n";
            GameData.gameData.Rations = GameData.gameData.Rations + mission.rewardRations;
        }
        if(mission.rewardCrew > 0)
        {
            rewards = rewards + mission.rewardCrew + " Crew\n";
            GameData.gameData.Crew = GameData.gameData.Crew + mission.rewardCrew;
        }
        if(mission.rewardMorale > 0)
        {
            rewards = rewards + mission.rewardMorale + " Morale\n";
            // Morale is cast to int for ChangeMorale, while cannons, rations and crew are added
            // directly to the GameData totals.
            GameData.gameData.ChangeMorale((int)mission.rewardMorale);
        }

        DialogTitle.text = mission.name;
        DialogDesc.text = mission.winText + rewards;

        NegativeButton.enabled = false;
        NegativeButton.gameObject.SetActive(false);
        PositiveButton.GetComponentInChildren<Text>().text = "OK";
        PositiveButton.onClick.RemoveAllListeners();
        // Pass null as fromCanvas so no menu is shown again when done, since the player is presumably at sea
        PositiveButton.onClick.AddListener(() => {PositiveButtonReturnClick(null);});

        // Moving the mission from the active list to the completed ids makes LookWorkButtonClick
        // skip it when it is not repeatable. It also lets missions that list its id as a
        // prerequisite be offered.
        GameData.gameData.Missions.Remove(mission);
        GameData.gameData.CompletedMissions.Add(mission.id);
        
        // The dialog is shown by enabling its canvas directly; no other canvas is hidden here.
        DialogMenu.enabled = true;
    }

    // Called on button presses in the Dialog menu

    void PositiveButtonClick(string afterText, Canvas fromCanvas, GameData.Mission mission)
    {
        // Turns the open dialog into a one-button message: the choice's follow-up text, an OK
        // label and a listener that closes the dialog and re-enables fromCanvas.
        DialogDesc.text = afterText;
        NegativeButton.enabled = false;
        NegativeButton.gameObject.SetActive(false);
        PositiveButton.GetComponentInChildren<Text>().text = "OK";

        PositiveButton.onClick.RemoveAllListeners();
        PositiveButton.onClick.AddListener(() => {PositiveButtonReturnClick(fromCanvas);});

        // A null mission only shows the text; otherwise the mission joins the active list, which
        // is how acceptance is recorded.
        if(mission != null)
        {
            GameData.gameData.Missions.Add(mission);
        }
    }

    /// <summary>
    /// A null canvas only closes the dialog. Otherwise the given canvas is re-enabled without
    /// re-running any Refresh method, so its labels keep the values from before the dialog opened.
    /// </summary>
    void PositiveButtonReturnClick(Canvas canvasToReturnTo)
    {
        HideDialogMenu();

        if(canvasToReturnTo != null)
        {
            canvasToReturnTo.enabled = true;
        }
    }

    /// <summary>
    /// Works like PositiveButtonClick but records no mission, so a refused mission stays eligible
    /// for the next search.
    /// </summary>
    void NegativeButtonClick(string afterText, Canvas fromCanvas)
    {
        DialogDesc.text = afterText;
        NegativeButton.enabled = false;
        NegativeButton.gameObject.SetActive(false);
        PositiveButton.GetComponentInChildren<Text>().text = "OK";

        PositiveButton.onClick.RemoveAllListeners();
        PositiveButton.onClick.AddListener(() => {PositiveButtonReturnClick(fromCanvas);});
    }
}
