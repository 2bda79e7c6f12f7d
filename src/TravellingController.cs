/*
 * Runs a timed voyage screen and applies random daily events to the shared game state. StartVoyage
 * stores the day count and a completion callback, shows the canvas and starts a coroutine that
 * advances a dot animation once per real-time second. The coroutine rolls for an event when it
 * begins, and one animation step in each cycle ends a day. Each ended day consumes rations and
 * either finishes the voyage or rolls for another event. Events change the values in
 * GameData.gameData, keeping them from going below zero, and show their text. Start must run
 * before StartVoyage, because it looks up the text and canvas objects by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TravellingController : MonoBehaviour
{
    /// <summary>
    /// One possible event. Each Diff is a signed amount added to a game value, where zero means the
    /// value is left alone and not listed in the award text.
    /// </summary>
    private class DayEvent
    {
        public int id;
        public string text;
        public int cannonsDiff;
        public int doubloonsDiff;
        public int rationsDiff;
        public int crewDiff;
        public int moraleDiff;
        public int shipHealthDiff;
        public int daysDiff;
    }

    /// <summary>
    /// Unsigned day count; FinishDay ends the voyage when it reaches zero.
    /// </summary>
    private uint daysLeft;

    private MarkerController.Port StartPort;
    private MarkerController.Port DestPort;
    /// <summary>
    /// Invoked by FinishVoyage without a null check, so it must be non-null.
    /// </summary>
    private System.Action Callback;

    private GameObject PlayerShip;
    private GameOverController GameOverController;

    private Canvas RootMenu;
    private Text TravellingTitle;
    private Text TravellingDesc;
    private Text TravellingDaysLeft;

    /// <summary>
    /// Position in the four-step dot cycle read by StartDots.
    /// </summary>
    private int currentDots = 1;
    private bool drawDotsLoop = true;
    /// <summary>
    /// Holds the running enumerator so StopDots can stop that exact coroutine instance.
    /// </summary>
    private IEnumerator dots;

    /// <summary>
    /// Entry positions matter: CheckForEvent treats index 10 as the game-over event by its
    /// position, not by reading id.
    /// </summary>
    private static List<DayEvent> eventsList = new List<DayEvent>
    {
        new DayEvent{id = 0, text="As the cannons are being cleaned, one becomes loose and slides right off the ship, into the ocean", cannonsDiff=-1, moraleDiff=-10},
        new DayEvent{id = 1, text="You happen across the wreck of a recently destroyed ship in the middle of the ocean", doubloonsDiff=100, moraleDiff=10, crewDiff=1},
        new DayEvent{id = 2, text="You stumble across a small island. Upon exploring it, you find a worn-down hut in the middle of the island, containing a skeleton slumped over a large chest of Doubloons", doubloonsDiff=1000, moraleDiff=20},
        new DayEvent{id = 3, text="Several of your crew become very sick and succumb to their illness", crewDiff=-3, moraleDiff=-10},
        new DayEvent{id = 4, text="The fair weather lifts the spirits of you and your men", moraleDiff=15},
        new DayEvent{id = 5, text="The poor weather puts a damper on the spirits of you and your men", moraleDiff=-15},
        new DayEvent{id = 6, text="Rats get into your food supplies", rationsDiff=-3, moraleDiff=-5},
        new DayEvent{id = 7, text="A sudden bump and scraping noise alerts you to the fact that you have accidentally collided with a large rock in the middle of the sea", shipHealthDiff=-10, moraleDiff=-5},
        new DayEvent{id = 8, text="You are graced with favourable winds, shaving a day off of your voyage", daysDiff=-1, moraleDiff=10},
        new DayEvent{id = 9, text="You are cursed with poor seas, adding a day to your voyage", daysDiff=1, moraleDiff=-10},
        new DayEvent{id = 10, text="You die of dysentery"},
    };

    /// <summary>
    /// GameObject.Find returns null for a missing name, so the GetComponent calls throw if any
    /// named object is absent. The canvas stays hidden until a voyage starts.
    /// </summary>
    void Start()
    {
        PlayerShip = GameObject.Find("PlayerShip");
        TravellingTitle = GameObject.Find("TravellingTitle").GetComponent<Text>();
        TravellingDesc = GameObject.Find("TravellingDesc").GetComponent<Text>();
        TravellingDaysLeft = GameObject.Find("TravellingDaysLeft").GetComponent<Text>();
        GameOverController = GameObject.Find("GameOverScreen").GetComponent<GameOverController>();
        RootMenu = GetComponent<Canvas>();
        RootMenu.enabled = false;
    }

    public void StartVoyage(uint days, MarkerController.Port startPort, MarkerController.Port destPort, System.Action callback)
    {
        // With either port null it returns quietly: nothing is shown and the callback is never
        // run.
        if (startPort == null || destPort == null) return;
        daysLeft = days;
        StartPort = startPort;
        DestPort = destPort;
        Callback = callback;
        TravellingDesc.text = "The trip is uneventful...so far...";
        TravellingDaysLeft.text = "Days Left: " + daysLeft;
        dots = StartDots();
        StartCoroutine(dots);
        RootMenu.enabled = true;
    }

    /// <summary>
    /// The loop is stopped before the callback runs, so the callback can start a new voyage without
    /// the old coroutine still ticking.
    /// </summary>
    private void FinishVoyage()
    {
        StopDots();
        Callback();
        RootMenu.enabled = false;
    }

    /// <summary>
    /// Each case waits one real second, so game pauses that use timeScale do not slow it. Case 1
    /// runs only on the first pass, because case 4 resets to 1 and the increment then moves it to
    /// 2. After that the cycle is 2, 3, 4, so a day lasts three seconds. The roll at case 1 covers
    /// the first day, and FinishDay handles the rolls for later days.
    /// </summary>
    private IEnumerator StartDots()
    {
        currentDots = 1;
        drawDotsLoop = true;
        while (drawDotsLoop)
        {
            switch (currentDots)
            {
                case 1:
                    TravellingTitle.text = "Travelling.";
                    CheckForEvent();
                    break;
                case 2:
                    TravellingTitle.text = "Travelling. .";
                    break;
                case 3:
                    TravellingTitle.text = "Travelling. . .";
                    break;
                case 4:
                    TravellingTitle.text = "Travelling.";
                    currentDots = 1;
                    FinishDay();
                    break;
            }
            currentDots += 1;
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    /// <summary>
    /// Clearing the flag also ends the while loop in case the coroutine resumes anyway.
    /// </summary>
    private void StopDots()
    {
        drawDotsLoop = false;
        // Stops the running loop itself, so that a voyage begun within a second of arriving does
        // not run a second loop beside its own.
        StopCoroutine(dots);
    }

    /// <summary>
    /// GameData consumes rations before the count drops. When the count hits zero, no event is
    /// rolled for that final day.
    /// </summary>
    private void FinishDay()
    {
        GameData.gameData.ConsumeRations();
        daysLeft -= 1;
        TravellingDaysLeft.text = "Days Left: " + daysLeft;
        if (daysLeft <= 0)
        {
            FinishVoyage();
        }
        else
        {
            CheckForEvent();
        }
    }

    private void CheckForEvent()
    {
        var randomNum = Random.Range(0, 100);
        // Random.Range with int bounds excludes the upper bound, so randomNum is 0 to 99. Values
        // 76 to 99 pass, which is 24 out of 100, or a 24% chance per roll.
        if (randomNum > 75)
        {
            // This gives an index from 0 to 10 across 11 entries, each equally likely. Index 10
            // ends the game and applies no changes.
            int eventIndex = Random.Range(0, eventsList.Count);

            if (eventIndex == 10) // Special case for dysentery. Death screen
            {
                GameOverController.TriggerGameOver("You died of Dysentery");
            }
            else
            {
                DayEvent selectedEvent = eventsList[eventIndex];

                string awardText = "\n\nAwarded:\n";
                if (selectedEvent.cannonsDiff != 0)
                {
                    awardText += "Cannons: " + selectedEvent.cannonsDiff + "\n";
                    // A negative diff cast to uint wraps and the addition wraps back. For example,
                    // 3 cannons with a diff of -1 gives 3 + 4294967295, which wraps to 2. Results
                    // at or below zero are set to 0 directly.
                    if ((int)GameData.gameData.Cannons + selectedEvent.cannonsDiff <= 0)
                        GameData.gameData.Cannons = 0;
                    else
                        GameData.gameData.Cannons += (uint)selectedEvent.cannonsDiff;
                }
                if (selectedEvent.doubloonsDiff != 0)
                {
                    awardText += "Doubloons: " + selectedEvent.doubloonsDiff + "\n";
                    if ((int)GameData.gameData.Doubloons + selectedEvent.doubloonsDiff <= 0)
                        GameData.gameData.Doubloons = 0;
                    else
                        GameData.gameData.Doubloons += (uint)selectedEvent.doubloonsDiff;
                }
                if (selectedEvent.rationsDiff != 0)
                {
                    awardText += "Rations: " + selectedEvent.rationsDiff + " Days Worth\n";
                    // Scale number of rations lost based on crew size
                    int multipliedRations = selectedEvent.rationsDiff * (int)GameData.gameData.Crew;
                    // The loss scales with crew size. For example, a diff of -3 with 10 crew
                    // removes 30 rations, and 25 rations would drop to 0. The text still shows -3
                    // days worth.
                    if ((int)GameData.gameData.Rations + multipliedRations <= 0)
                        GameData.gameData.Rations = 0;
                    else
                        GameData.gameData.Rations += (uint)multipliedRations;
                }
                if (selectedEvent.crewDiff != 0)
                {
                    awardText += "Crew: " + selectedEvent.crewDiff + "\n";
                    if ((int)GameData.gameData.Crew + selectedEvent.crewDiff <= 0)
                        GameData.gameData.Crew = 0;
                    else
                        GameData.gameData.Crew += (uint)selectedEvent.crewDiff;
                }
                if (selectedEvent.moraleDiff != 0)
                {
                    awardText += "Morale: " + selectedEvent.moraleDiff + "\n";
                    GameData.gameData.ChangeMorale(selectedEvent.moraleDiff);
                }
                if (selectedEvent.shipHealthDiff != 0)
                {
                    awardText += "Ship Health: " + selectedEvent.shipHealthDiff + "\n";
                    // Clamped between 0 and MaxShipHealth. For example, a health of 5 with a diff
                    // of -10 becomes 0.
                    GameData.gameData.CurrShipHealth = (uint)Mathf.Clamp(GameData.gameData.CurrShipHealth + selectedEvent.shipHealthDiff, 0, GameData.gameData.MaxShipHealth);
                }
                if (selectedEvent.daysDiff != 0)
                {
                    awardText += "Travel Days: " + selectedEvent.daysDiff + "\n";
                    // The count never drops below 1 here. For example, 1 day left with a diff of
                    // -1 stays at 1, so an event cannot end the voyage. Only FinishDay can finish
                    // it.
                    if ((int)daysLeft + selectedEvent.daysDiff <= 0)
                        daysLeft = 1;
                    else
                        daysLeft = (uint)((int)daysLeft + selectedEvent.daysDiff);
                }

                TravellingDesc.text = selectedEvent.text + awardText;
                TravellingDaysLeft.text = "Days Left: " + daysLeft;
            }
        }
    }
}
