/*
 * Width and Height give the device screen size because IsMobile always returns true.
 */
using UnityEngine;

public class Settings
{
    
    public static int Scale = 1;

    public static int Width => IsMobile ? Screen.width : 160;
    public static int Height => IsMobile ? Screen.height : 144;

    public static bool IsMobile => true;
}
