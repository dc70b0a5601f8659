/*
 * In Awake, it turns its GameObject on only when Settings.IsMobile is true and off otherwise.
 */
using UnityEngine;

public class MobileOnly : MonoBehaviour
{
    private void Awake()
    {
        if (Settings.IsMobile)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
