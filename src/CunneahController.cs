/*
 * Port marker for Cunneah's Harbour, giving id 5, its name, an empty mission list and the spot the
 * ship is placed on arrival.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CunneahController : MarkerController
{
    public override Port MakePort()
    {
        return new Port
        {
            id = 5,
            name = "Cunneah's Harbour",
            introText = "Cunneah's Harbour Port",
            missions = new List<GameData.Mission>(),
            x = 6.403f,
            y = -1.783f
        };
    }
}
