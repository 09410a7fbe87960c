using UnityEngine.InputSystem;

// The game's test input actions, which Unity generates from its actions asset; written by hand here.
public class TestActions
{
    public InputActionAsset asset = new InputActionAsset();
    public TestMapActions TestMap;

    public TestActions()
    {
        TestMap = new TestMapActions(asset);
    }

    public class TestMapActions : InputActionMap
    {
        public InputAction MeteorTest;

        public TestMapActions(InputActionAsset asset) : base(asset)
        {
            MeteorTest = AddAction("<Keyboard>/t", "<Gamepad>/buttonNorth");
        }
    }
}
