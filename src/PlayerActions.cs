/*
 * Builds one action map on its own asset; the map registers itself with the asset, so asset.Enable
 * turns on Movement, Menu and SwitchBuilding together.
 */
using UnityEngine.InputSystem;

// The game's input actions, which Unity generates from its actions asset; written by hand here.
public class PlayerActions
{
    public InputActionAsset asset = new InputActionAsset();
    public Player_MapActions Player_Map;

    public PlayerActions()
    {
        Player_Map = new Player_MapActions(asset);
    }

    public class Player_MapActions : InputActionMap
    {
        public InputAction Movement;
        public InputAction Menu;
        public InputAction SwitchBuilding;

        public Player_MapActions(InputActionAsset asset) : base(asset)
        {
            // Four keys form a 2D vector: w up, s down, a left, d right.
            Movement = AddAction("<Keyboard>/w,<Keyboard>/s,<Keyboard>/a,<Keyboard>/d", "<Gamepad>/leftStick");
            Menu = AddAction("<Keyboard>/escape", "<Gamepad>/start");
            // Two keys form a 1D axis, q negative and e positive, and the shoulders likewise.
            SwitchBuilding = AddAction("<Keyboard>/q,<Keyboard>/e", "<Gamepad>/leftShoulder,<Gamepad>/rightShoulder");
        }
    }
}
