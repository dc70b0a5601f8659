/*
 * Returns from the win screen to the main menu: the gamepad Start binding or the touch start event
 * each launch a coroutine that loads MainMenu asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class WinMenu : MonoBehaviour
{
    private PlayerControls _controls;
    private bool _loading;
    public TouchControls TouchControls;

    void Awake()
    {
        _controls = new PlayerControls();

        // Both input sources end in the same coroutine, so the _loading guard covers presses from
        // either.
        _controls.Gameplay.Start.performed += Pause;
        TouchControls.StartPerformed += TPause;
    }
    
    private IEnumerator LoadScene()
    {
        // Only the first press loads; later presses while loading start nothing.
        if (_loading)
            yield break;
        _loading = true;

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("MainMenu");

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// The gamepad bindings only fire while this component is enabled.
    /// </summary>
    private void OnEnable()
    {
        _controls.Gameplay.Enable();
    }

    private void OnDisable()
    {
        _controls.Gameplay.Disable();
    }

    private void TPause(TouchControls.CallbackContext ctx)
    {
        StartCoroutine(LoadScene());
    }

    private void Pause(InputAction.CallbackContext ctx)
    {
        StartCoroutine(LoadScene());
    }
}
