/*
 * Holds the player's resources, ship state, port history and missions in one object that survives
 * scene loads, reached through the static gameData field. Awake keeps the first instance and sets
 * starting values, while later copies destroy themselves. Morale is clamped to 0–100 through
 * ChangeMorale and ship health to 0–MaxShipHealth. Rations count per crew member per day, so
 * buying or selling N days moves N times Crew rations.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameData : MonoBehaviour {

    //boys this is a singleton if i've ever seen one
    public static GameData gameData;

    public uint Cannons;
    public uint Doubloons;
    public uint Rations;
    public uint Crew;
    public uint Morale;
    public uint MaxShipHealth;
    public uint CurrShipHealth;

    public MarkerController.Port CurrPort;
    public MarkerController.Port LastPort;
    public MarkerController.Port LastTavern;

    public List<Mission> Missions;
    public List<int> CompletedMissions;

    void Awake()
    {
        //MAKE GAMEDATA PERSIST D:
        if (gameData == null)
        {
            DontDestroyOnLoad(gameObject);
            gameData = this;

            //Start of Game Data
            this.Cannons = 2;
            this.Doubloons = 100;
            this.Rations = 50;
            this.Crew = 5;
            this.Morale = 100;
            this.MaxShipHealth = 100;
            this.CurrShipHealth = 100;
            // GetDefaultPort builds a new Port each call, so CurrPort and LastPort start as
            // separate objects with the same id.
            this.CurrPort = VictoriaController.GetDefaultPort();
            this.LastPort = VictoriaController.GetDefaultPort();

            this.Missions = new List<Mission>();
            this.CompletedMissions = new List<int>();
        }
        else if (gameData != this)
        {
            // A later copy, such as one in a reloaded scene, removes itself so the persisted
            // values are kept.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Fixed mission text and rewards plus runtime state; for delivery missions, winPort is
    /// compared against a port's name.
    /// </summary>
    public class Mission
    {
        //what follow are enums for the type and its conditions or days until expiry if there is one.
        public enum TYPE { DELIVERY, FETCH, BATTLE };

        //values populated at game start
        public TYPE type;
        public List<int> prereqs;
        public int id;
        public string name, askText, accept, refuse;
        public bool hasExpiryDate;
        public uint daysToExpire;

        public string winText, winPort, winItem, winEnemy;

        public uint rewardDoubloons, rewardCannons, rewardRations, rewardCrew, rewardMorale;

        //values populated at runtime - will be over-ridden by the Port Controller
        public bool repeatable;
        public uint daysLeft;
    }

    public void BuyRations(uint daysOfRations)
    {
        // One doubloon per ration: 3 days for 5 crew adds 15 rations and costs 15 doubloons.
        Rations += daysOfRations * Crew;
        Doubloons -= daysOfRations * Crew;
    }

    public void ConsumeRations()
    {
        // When food runs short, each unfed crew member costs one morale: 5 crew with 2 rations
        // leaves 0 rations and lowers morale by 3. Otherwise the day's rations are eaten and
        // morale rises by 5.
        if (this.Crew > this.Rations)
        {
            int unfedCrew = (int)(this.Crew - this.Rations);
            this.Rations = 0;
            ChangeMorale(-unfedCrew);
        }
        else
        {
            this.Rations -= Crew;
            //effort mora boost for a day well done
            ChangeMorale(5);
        }
    }

    public void SellRations(uint daysOfSoldRations)
    {
        Rations -= daysOfSoldRations * Crew;
        Doubloons += daysOfSoldRations * Crew;
    }

    public void AwardDoubloons(uint gotDoubloons)
    {
        Doubloons += gotDoubloons;
        // Morale rises by one per whole 100 doubloons, so 250 gives 2.
        ChangeMorale((int)(gotDoubloons / 100));
    }

    public void ModifyDoubloons(int changeInDoubloons)
    {
        // A loss larger than the balance floors at zero: with 30 doubloons, -50 gives 0 and -20
        // gives 10.
        if (changeInDoubloons < 0 && Mathf.Abs(changeInDoubloons) > Doubloons)
            this.Doubloons = 0;
        else
            this.Doubloons = (uint)(this.Doubloons + changeInDoubloons);
    }

    public void RobDoubloons(uint lostDoubloons)
    {
        if (lostDoubloons > Doubloons)
            Doubloons = 0;
        else
            Doubloons -= lostDoubloons;
        ChangeMorale((int)(-lostDoubloons / 100));
    }

    public void BuyCannons(uint spentDoubloons, uint gotCannons)
    {
        this.Doubloons -= spentDoubloons;
        this.Cannons += gotCannons;
    }

    public void SellCannons(uint soldCannons, uint gotDoubloons)
    {
        Doubloons += gotDoubloons;
        Cannons -= soldCannons;
    }

    public void BreakCannon()
    {
        Cannons--;
        ChangeMorale(-5);
    }

    public void BuyHullUpgrade(uint upgrade, uint spentDoubloons)
    {
        MaxShipHealth += upgrade;
        this.Doubloons -= spentDoubloons;
    }

    public void TakeShipDamage(uint damage)
    {
        // Subtracting as a float lets the result go negative before clamping: 10 health taking 30
        // damage ends at 0 instead of wrapping.
        this.CurrShipHealth = (uint)Mathf.Clamp((float)CurrShipHealth - damage, 0, MaxShipHealth);
    }

    public void RepairShip(uint amountRepaired)
    {
        this.CurrShipHealth = (uint)Mathf.Clamp(CurrShipHealth + amountRepaired, 0, MaxShipHealth);
        // The cost is 5 doubloons per requested point, even when the clamp to MaxShipHealth
        // repairs fewer.
        this.Doubloons -= (amountRepaired * 5);
    }

    public void ChangeMorale(int moraleDiff)
    {
        // Adding a uint and an int widens to long before clamping, so 3 morale with -5 gives 0.
        Morale = (uint)Mathf.Clamp((this.Morale + moraleDiff), 0, 100);
    }
}
