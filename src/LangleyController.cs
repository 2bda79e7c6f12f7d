/*
 * Port marker for Fort Langley with id 1; its name must equal the winPort of missions delivered
 * here, such as the starting one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LangleyController : MarkerController
{
    public override Port MakePort()
    {
        return new Port
        {
            id = 1,
            name = "Fort Langley",
            introText = "Steam Clocks for dayssssssssss",
            missions = new List<GameData.Mission>(),
            x = 17.404f,
            y = -10.599f
        };
    }
}
