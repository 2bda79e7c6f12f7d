/*
 * Port marker for Neah Bay, giving id 2, its name, an empty mission list and the spot the ship is
 * placed on arrival.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NeahBayController : MarkerController
{
    public override Port MakePort()
    {
        return new Port
        {
            id = 2,
            name = "Neah Bay",
            introText = "Neah Bay Port",
            missions = new List<GameData.Mission>(),
            x = 15.968f,
            y = -12.193f
        };
    }
}
