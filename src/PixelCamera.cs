/*
 * Camera helper. On mobile it keeps active only the camera marked IsForMobile. It sets the window
 * resolution from Settings, and Shake jitters the camera around its starting position for
 * ShakeTime seconds.
 */
using UnityEngine;

public class PixelCamera : MonoBehaviour
{
    public float ShakeTime = 0.2f;
    private float _shakeTime;
    private Vector3 _originalPosition;
    private System.Random _random;

    public bool IsForMobile;

    private void Awake()
    {
        // When IsMobile is false, the active state is left as it is.
        if (Settings.IsMobile)
        {
            gameObject.SetActive(IsForMobile);
        }
        _originalPosition = gameObject.transform.position;
        _random = new System.Random();
        Screen.SetResolution(Settings.Scale * Settings.Width, Settings.Scale * Settings.Height, false);
    }

    public void Shake()
    {
        _shakeTime = ShakeTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (_shakeTime > 0)
        {
            // Next(3) - 1 gives -1, 0 or 1, so each axis moves by about 0.033 units or not at all.
            var shakeX = (_random.Next(3) - 1) / 30f;
            var shakeY = (_random.Next(3) - 1) / 30f;

            gameObject.transform.position = _originalPosition + new Vector3(shakeX, shakeY, 0);
        }
        else
        {
            gameObject.transform.position = _originalPosition;
        }
        // The timer counts down every frame and goes negative when idle. The next Shake simply
        // sets it back to ShakeTime.
        _shakeTime -= Time.deltaTime;
    }
}
