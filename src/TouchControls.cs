/*
 * Lets on-screen buttons act like a gamepad. Each public On method raises a matching event: d-pad
 * presses carry a unit Vector2 for their direction, and every other event carries a null context.
 * Listeners subscribe to these events and read the direction through CallbackContext. Events fire
 * only while the component is enabled, which Enable and Disable switch.
 */
using System;
using UnityEngine;

public class TouchControls : MonoBehaviour
{
    public class CallbackContext
    {
        private object _value { get; }

        public CallbackContext(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Casts the stored object directly, so a d-pad value must be read as Vector2. Any other
        /// type throws InvalidCastException.
        /// </summary>
        public T ReadValue<T>()
        {
            return (T)_value;
        }
    }

    #region Variables
    public event Action<CallbackContext> DpadPerformed;
    public event Action<CallbackContext> DpadCanceled;

    public event Action<CallbackContext> StartPerformed;
    public event Action<CallbackContext> SelectPerformed;

    public event Action<CallbackContext> APerformed;
    public event Action<CallbackContext> BPerformed;

    #endregion

    #region Unity Events

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion

    #region Public Methods

    public void OnUp()
    {
        Invoke(DpadPerformed, new CallbackContext(new Vector2(0, 1)));
    }

    public void OnUpCanceled()
    {
        Invoke(DpadCanceled);
    }

    public void OnDown()
    {
        Invoke(DpadPerformed, new CallbackContext(new Vector2(0, -1)));
    }

    public void OnDownCanceled()
    {
        Invoke(DpadCanceled);
    }

    public void OnLeft()
    {
        Invoke(DpadPerformed, new CallbackContext(new Vector2(-1, 0)));
    }

    public void OnLeftCanceled()
    {
        Invoke(DpadCanceled);
    }

    public void OnRight()
    {
        Invoke(DpadPerformed, new CallbackContext(new Vector2(1, 0)));
    }

    public void OnRightCanceled()
    {
        Invoke(DpadCanceled);
    }

    public void OnA()
    {
        Invoke(APerformed);
    }

    public void OnB()
    {
        Invoke(BPerformed);
    }

    public void OnStart()
    {
        Invoke(StartPerformed);
    }

    public void OnSelect()
    {
        Invoke(SelectPerformed);
    }

    /// <summary>
    /// ctx defaults to null, so handlers of DpadCanceled, A, B, Start and Select get null and must
    /// not call ReadValue on it. Nothing is raised while the component is disabled or the event has
    /// no subscribers.
    /// </summary>
    public void Invoke(Action<CallbackContext> action, CallbackContext ctx = null)
    {
        if (enabled)
        {
            if (action != null)
            {
                action.Invoke(ctx);
            }
        }
    }

    public void Enable()
    {
        enabled = true;
    }
    
    public void Disable()
    {
        enabled = false;
    }
    #endregion
}
