/*
 * Copies GameData values into named text objects found once in Start, refreshing them on every
 * OnGUI call.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDController : MonoBehaviour
{
    Text HUD_Dblns;
    Text HUD_Crew;
    Text HUD_Rations;
    Text HUD_Morale;
    Text HUD_Health;
    Text HUD_Cannons;

    // Use this for initialization
    void Start()
    {

        HUD_Dblns = GameObject.Find("HUD_Dblns").GetComponent<Text>();
        HUD_Crew = GameObject.Find("HUD_Crew").GetComponent<Text>();
        HUD_Rations = GameObject.Find("HUD_Rations").GetComponent<Text>();
        HUD_Morale = GameObject.Find("HUD_Morale").GetComponent<Text>();
        HUD_Health = GameObject.Find("HUD_Health").GetComponent<Text>();
        HUD_Cannons = GameObject.Find("HUD_Cannons").GetComponent<Text>();
    }

    // OnGUI is called for rendering and handling GUI events
    void OnGUI()
    {

        // Reads through the static GameData instance, so a GameData must have woken before the
        // first GUI pass.
        HUD_Dblns.text = "Doubloons: " + GameData.gameData.Doubloons;
        HUD_Crew.text = "Crew: " + GameData.gameData.Crew;

        //converting the total ration count to ration days so its more accurate
        HUD_Rations.text = "Rations: " + (GameData.gameData.Rations / GameData.gameData.Crew) + " Days";

        HUD_Health.text = "Ship Health: " + GameData.gameData.CurrShipHealth + "/" + GameData.gameData.MaxShipHealth;
        HUD_Cannons.text = "Cannons: " + GameData.gameData.Cannons;

        // Morale is shown as a band rather than a number: 76–100 Excellent, 51–75 Good, 26–50
        // Poor, 0–25 Mutinous.
        if (GameData.gameData.Morale > 75)
                HUD_Morale.text = "Morale: Excellent! :D";
        else if (GameData.gameData.Morale > 50)
                HUD_Morale.text = "Morale: Good :)";
        else if (GameData.gameData.Morale > 25)
            HUD_Morale.text = "Morale: Poor :(";
        else
            HUD_Morale.text = "Morale: Mutinous! >:(";
    }
}
