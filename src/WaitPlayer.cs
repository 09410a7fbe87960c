/*
 * Shows a waiting menu and freezes game time while the player count is zero, and otherwise hides
 * it and resumes time, sharing the menu and state through statics.
 */
using UnityEngine;

public class WaitPlayer : MonoBehaviour
{
    public static GameObject waitMenu;
    public GameObject _waitMenu;
    public static bool waitOn = true;

    public static WaitPlayer instance;

    public GameObject playerOneText;

    void Awake() {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // WaitForPlayers uses this static copy, so it needs Start to have run first.
        waitMenu = _waitMenu;
    }

    public void WaitForPlayers(int playerNum) {
        if(playerNum == 0) {
            playerOneText.SetActive(false);
            waitMenu.SetActive(true);
            waitOn = true;
            Time.timeScale = 0;
            Debug.Log("Pause");
        }
        else {
            waitMenu.SetActive(false);
            waitOn = false;
            Time.timeScale = 1;
            Debug.Log("Go");
        }

    }
}
