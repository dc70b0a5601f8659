/*
 * Runs the lose screen. Pressing Start on the gamepad or the touch controls resets PlayerData and
 * loads its LastScene asynchronously. The _loading flag lets only the first press start a load.
 * Gamepad input works only while the component is enabled, through the Gameplay map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class LoseMenu : MonoBehaviour
{
    private PlayerControls _controls;
    private bool _loading;
    public TouchControls TouchControls;

    private void Awake()
    {
        _controls = new PlayerControls();
        _controls.Gameplay.Start.performed += Pause;
        TouchControls.StartPerformed += TPause;
    }

    IEnumerator LoadScene()
    {
        // Only the first press loads; later presses while loading start nothing.
        if (_loading)
            yield break;
        _loading = true;

        // Reset runs first, so the LastScene read on the next line is the value left after the
        // reset.
        PlayerData.Instance.Value.Reset();

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(PlayerData.Instance.Value.LastScene);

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
