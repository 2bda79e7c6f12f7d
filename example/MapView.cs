using System;
using Assets.Pixelation.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the MapView scene's objects in code, named as the scripts look them up. The map's art is
/// missing, so the map is a blank sprite.
/// </summary>
public static class MapView
{
    public static void Build()
    {
        new GameObject("GameData", typeof(GameData));

        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(Rigidbody), typeof(CameraController), typeof(Pixelation));
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<Camera>().orthographicSize = 5;
        camera.GetComponent<Pixelation>().shader = new Shader();

        // The 40 x 30 bounds are what the camera pans within: at orthographicSize 5 on the tests'
        // 1920 x 1080 screen the view is 17.8 x 10, so the centre stops at x 20 - 8.89 = 11.11 and
        // y -15 + 5 = -10.
        new GameObject("MapBG", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(40, 30) } };

        // The ship starts on Victoria's port, so clicking that marker opens the port menu at once
        // instead of sailing.
        MarkerController.Port home = VictoriaController.GetDefaultPort();
        new GameObject("PlayerShip", typeof(PlayerController)).transform.position = new Vector3(home.x, home.y);

        GameObject map = Canvas("Map", null);
        Marker<VictoriaController>("Victoria", map);
        Marker<LangleyController>("Langley", map);
        Marker<NeahBayController>("NeahBay", map);
        Marker<SantaCruzController>("SantaCruz", map);
        Marker<RupertController>("Rupert", map);
        Marker<CunneahController>("Cunneah", map);

        Canvas("HUD", null, typeof(HUDController), "HUD_Dblns", "HUD_Crew", "HUD_Rations", "HUD_Morale", "HUD_Health", "HUD_Cannons");

        GameObject menus = new GameObject("MenuController", typeof(MenuController));
        // Labels are only the starting text; the menu scripts rewrite some, as 10DayButton shows
        // its price once the food menu opens.
        Canvas("PortMenu", menus, null, "PortNameText", "PortDescText", "MarketButton=Market", "TavernButton=Tavern", "InnButton=Inn (-100 Dblns)", "LeaveButton=Leave");
        Canvas("MarketMenu", menus, null, "FoodButton=Food", "ShipButton=Ship", "ArmsButton=Arms", "BackMarketButton=Back");
        Canvas("FoodMenu", menus, null, "1DayButton=Buy 1 Day", "5DayButton=Buy 5 Days", "10DayButton=Buy 10 Days", "5DaySellButton=Sell 5 Days", "BackFoodButton=Back");
        Canvas("ShipMenu", menus, null, "FullRepairButton=Repair Fully", "5PointButton=Repair 5 Points (-25 Dblns)", "10PointButton=Repair 10 Points (-50 Dblns)", "UpHullButton=Hull Upgrade", "BackShipButton=Back");
        Canvas("ArmsMenu", menus, null, "BuyArmsButton=Buy a Cannon", "SellArmsButton=Sell a Cannon", "UpSwordButton=Upgrade Swords", "BackArmsButton=Back");
        Canvas("TavernMenu", menus, null, "TavernDesc", "LookWorkButton=Look for Work", "AddCrewButton=Hire Crew", "GambleButton=Gamble (-10 Dblns)", "BuyBeerButton=Buy a Beer (-1 Dblns)", "BackTavernButton=Back");
        Canvas("DialogMenu", menus, null, "DialogTitle", "DialogDesc", "PositiveButton=OK", "NegativeButton=Refuse");

        Canvas("TravelPopup", null, typeof(TravellingController), "TravellingTitle", "TravellingDesc", "TravellingDaysLeft");
        Canvas("GameOverScreen", null, typeof(GameOverController), "GameOverDesc", "RestartButton=Restart");
    }

    // A canvas with a Text for each plain name and a Button for each "Name=Label".
    static GameObject Canvas(string name, GameObject parent, Type controller = null, params string[] children)
    {
        // The controller is added, and so woken, before any of the canvas's texts and buttons
        // exist.
        GameObject canvas = Child(new GameObject(name, typeof(Canvas)), parent);
        if (controller != null) canvas.AddComponent(controller);
        foreach (string child in children)
        {
            // A label must not contain '=': only the part between the first and second '=' is
            // kept.
            string[] parts = child.Split('=');
            if (parts.Length == 1)
                Child(new GameObject(child, typeof(Text)), canvas);
            else
                Button(new GameObject(parts[0], typeof(Button)), canvas, parts[1]);
        }
        return canvas;
    }

    static void Marker<T>(string name, GameObject map) where T : MarkerController
    {
        GameObject marker = new GameObject(name, typeof(Button), typeof(T));
        // MakePort gives the marker both its position and its label.
        MarkerController.Port port = marker.GetComponent<T>().MakePort();
        marker.transform.position = new Vector3(port.x, port.y);
        Button(marker, map, port.name);
    }

    static void Button(GameObject button, GameObject parent, string label)
    {
        Child(button, parent);
        // Labels sit on a child named Text, which is where GetComponentInChildren<Text> in the
        // host and the tests reads them.
        Child(new GameObject("Text", typeof(Text)), button).GetComponent<Text>().text = label;
    }

    static GameObject Child(GameObject child, GameObject parent)
    {
        child.transform.parent = parent?.transform;
        return child;
    }
}
