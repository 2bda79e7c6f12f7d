/*
 * Shows a game over canvas once morale or ship health reaches zero, checked every frame, and
 * restarts from the MapView scene through its restart button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverController : MonoBehaviour {

    private Canvas GameOverScreen;
    private Text GameOverDesc;

	// Use this for initialization
	void Start () {
        GameOverScreen = GameObject.Find("GameOverScreen").GetComponent<Canvas>();
        GameOverDesc = GameObject.Find("GameOverDesc").GetComponent<Text>();

        Button restartButton = GameObject.Find("RestartButton").GetComponent<Button>();
        restartButton.onClick.AddListener(RestartScene);
        this.GameOverScreen.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
		if (GameData.gameData.Morale == 0)
        {
            // Both checks run each frame, so when both values hit zero the health message is the
            // one left showing.
            TriggerGameOver("Your crew mutinies, tossing you overboard. Hope you can swim!");
        }
        if (GameData.gameData.CurrShipHealth == 0)
        {
            TriggerGameOver("The Resolution takes one final blow and then sinks below the waves");
        }
	}

    public void TriggerGameOver(string reason)
    {
        GameOverDesc.text = reason;
        this.GameOverScreen.enabled = true;
    }

    private void RestartScene()
    {
        // Destroying the persistent GameData lets the next instance to Awake pass its null check
        // and start with fresh values.
        Destroy(GameData.gameData.gameObject);
        SceneManager.LoadScene("MapView");
        this.GameOverScreen.enabled = false;
    }

}
