/*
 * Port marker for Fort Rupert, giving id 4, its name, an empty mission list and the spot the ship
 * is placed on arrival.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RupertController : MarkerController
{
    public override Port MakePort()
    {

        return new Port
        {
            id = 4,
            name = "Fort Rupert",
            introText = "Fort Rupert Port",
            missions = new List<GameData.Mission>(),
            x = 12.556f,
            y = -7.998f
        };
    }
}
