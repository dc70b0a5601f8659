/*
 * Runs the title screen. It sizes the window from Settings, then loads the "Main" scene
 * asynchronously on the first Start press from gamepad or touch. Later presses are ignored through
 * _loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class MainMenu : MonoBehaviour
{
    private PlayerControls _controls;
    private bool _loading;
    public TouchControls TouchControls;

    void Start()
    {
        // Width and height are both multiplied by Scale, so the window is a whole-number multiple
        // of the base resolution.
        Screen.SetResolution(Settings.Scale * Settings.Width, Settings.Scale * Settings.Height, FullScreenMode.Windowed);
    }

    private void Awake()
    {
        _controls = new PlayerControls();
        // Both input paths lead to the same coroutine, so either one can start the load.
        _controls.Gameplay.Start.performed += Pause;
        TouchControls.StartPerformed += TPause;
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator LoadScene()
    {
        // Only the first press loads; later presses while loading start nothing.
        if (_loading)
            yield break;
        _loading = true;

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Main");

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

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
