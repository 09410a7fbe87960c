/*
 * Toggles a pause menu each time the Menu input action is performed, freezing time through
 * Time.timeScale and sharing the screen with WaitPlayer's wait menu. Pausing hides the wait menu.
 * Resuming restores timeScale 1 only when no wait is active; otherwise it shows the wait menu
 * again and leaves timeScale unchanged.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PauseGame : MonoBehaviour
{
    private bool pauseOn = false;
    public GameObject pauseMenu;

    public static PauseGame instance;

    PlayerActions pa;

    public void Awake()
    {
        instance = this;

        pa = new PlayerActions();
        pa.asset.Enable();
        pa.Player_Map.Menu.performed += Pause;
    }

    public void Pause(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            if (!pauseOn)
            {
                pauseMenu.SetActive(true);
                pauseOn = true;
                Time.timeScale = 0f;
                Debug.Log("Pause");
                if (WaitPlayer.waitOn)
                {
                    WaitPlayer.waitMenu.SetActive(false);
                }
            }
            else
            {
                if (!WaitPlayer.waitOn)
                {
                    Time.timeScale = 1f;
                }
                else WaitPlayer.waitMenu.SetActive(true);
                pauseMenu.SetActive(false);
                pauseOn = false;
                Debug.Log("Go");
            }
        }
       
    }
}
