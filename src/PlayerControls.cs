using UnityEngine.InputSystem;

/// <summary>
/// The wrapper that Unity generates from the project's input actions: the map Gameplay, each of
/// whose actions is bound to the gamepad. Every instance has its own actions.
/// </summary>
public class PlayerControls
{
    public GameplayActions Gameplay { get; } = new GameplayActions();

    public class GameplayActions
    {
        public InputAction Dpad { get; } = new InputAction("<Gamepad>/dpad");
        public InputAction A { get; } = new InputAction("<Gamepad>/buttonSouth");
        public InputAction B { get; } = new InputAction("<Gamepad>/buttonEast");
        public InputAction Start { get; } = new InputAction("<Gamepad>/start");

        public void Enable()
        {
            Dpad.Enable();
            A.Enable();
            B.Enable();
            Start.Enable();
        }

        public void Disable()
        {
            Dpad.Disable();
            A.Disable();
            B.Disable();
            Start.Disable();
        }
    }
}
