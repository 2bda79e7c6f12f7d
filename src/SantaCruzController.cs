/*
 * Port marker for Santa Cruz de Nootka, giving id 3, its name, an empty mission list and the spot
 * the ship is placed on arrival.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SantaCruzController : MarkerController
{
    public override Port MakePort()
    {
        return new Port
        {
            id = 3,
            name = "Santa Cruz de Nootka",
            introText = "Santa Cruz de Nootka Port",
            missions = new List<GameData.Mission>(),
            x=13.591f,
            y=-10.045f
        };
    }
}
