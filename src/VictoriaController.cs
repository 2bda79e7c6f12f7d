/*
 * Port marker for Fort Victoria, the starting port: both MakePort and GameData's Awake take its
 * Port from the static GetDefaultPort, which also carries the first delivery mission.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VictoriaController : MarkerController
{

    //for the tutorial :D :D :D
    public override Port MakePort()
    {
        return GetDefaultPort();
    }

    //i hate it :(
    public static Port GetDefaultPort()
    {
        // Built fresh on each call, so every caller gets its own mission list and Port object;
        // ports are told apart by id, not by reference.
        List<GameData.Mission> missions = new List<GameData.Mission>();
        missions.Add(new GameData.Mission
        {
            type = GameData.Mission.TYPE.DELIVERY,
            id = 0,

            winText = "As you arrive in port, you see an equally shady figure at the dock there to greet you. They take the package from you and wordlessly hand you your reward.",
            winPort = "Fort Langley",

            askText = "As you sip at your drink, a man beckons at you from the shadows in one corner of the Tavern. As you near him, you hear him say in a hushed whisper, \"I hear you're a sailor? Well, regardless of whether you are or not, I'll pay a tidy sum to anyone who will bring this...special cargo to Fort Langley.\"",
            accept = "You see the man smile ever so slightly. As he places the package in your hand, he seems to meld back into the shadows.",
            refuse = "You see an annoyed look flicker across the man's face before he stuffs the package back in his jacket and slinks back into the shadows.",

            name = "Crown Jewels",
            rewardDoubloons = 250,
            rewardMorale = 10
        });

        return new Port
        {
            id = 0,
            name = "Fort Victoria",
            introText = "This is a test",
            missions = missions,
            x = 17.07f,
            y = -12.002f
        };

    }
}
