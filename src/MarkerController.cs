using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//marker controller abstract class for polymorphism's shake
public abstract class MarkerController : MonoBehaviour
{
    protected MenuController MenuController;
    protected TravellingController TravellingController;
    protected GameObject PlayerShip;
    public abstract Port MakePort();
    public Port PortInfo { get; set; }

    // Use this for initialization
    void Start()
    {
        // Built in Start. MoveToPort does nothing while this is still null.
        PortInfo = MakePort(); 

        this.MenuController = GameObject.Find("MenuController").GetComponent<MenuController>();
        this.TravellingController = GameObject.Find("TravelPopup").GetComponent<TravellingController>();

        this.PlayerShip = GameObject.Find("PlayerShip");

        // Register as an OnClick event through code because theres no reason to do this on a bunch of port icons
        Button btn = this.gameObject.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        //if the port is the current port, surface menu else -> bootleg travel manager (essentially constructor)
        if (GameData.gameData.CurrPort.id == this.PortInfo.id)
        {
            ShowPortMenu();
        }
        else
        {
            MoveToPort();
        }
    }

    protected void ShowPortMenu()
    {
        // A finished delivery mission takes the place of the port menu.
        if (!CheckPlayerMissions())
            MenuController.ShowPortMenu();

    }

    protected void MoveToPort()
    {
        if (PortInfo == null) return;

        //the voyage takes one minute per unit of distance between the ship and this port
        var dist = Vector3.Distance(PlayerShip.transform.position, gameObject.transform.position);
        // One minute per whole unit of distance, at least one. For example, 4.7 gives 4, and 0.3
        // gives 1.
        var minutes = Mathf.FloorToInt(dist);
        if (minutes < 1) minutes = 1;

        //moves the travelling menu to the ~correct~ page of the popup
        TravellingController.StartVoyage((uint)minutes, GameData.gameData.CurrPort, PortInfo, this.UponArrival);
    }

    //why am i higher ordering this function
    private void UponArrival()
    {
        // LastPort must be set before CurrPort is overwritten, so it keeps the departure port.
        GameData.gameData.LastPort = GameData.gameData.CurrPort;
        GameData.gameData.CurrPort = this.PortInfo;

        // The ship goes to the stored port coordinates, not the marker's transform, with z 0.
        PlayerShip.transform.position = new Vector3(PortInfo.x, PortInfo.y);

        //shows a marker controller menu iff a delivery mission is complete else shows the marker's port menu
        if (!CheckPlayerMissions())
            MenuController.ShowPortMenu();
    }

    protected bool CheckPlayerMissions()
    {
        // Only delivery missions are checked, matched by port name against winPort. Only the first
        // match is handled per call.
        foreach (GameData.Mission mission in GameData.gameData.Missions)
        {
            switch (mission.type)
            {
                case GameData.Mission.TYPE.DELIVERY:
                    if (PortInfo != null && PortInfo.name == mission.winPort)
                    {
                        MenuController.FinishedMission(mission);
                        return true;
                    }
                    break;
            }
        }

        return false;
    }

    public class Port
    {
        public int id;
        public string name;
        public string introText;
        public float x;
        public float y;
        public List<GameData.Mission> missions;
    }

}
