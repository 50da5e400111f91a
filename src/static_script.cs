/*
 * Holds one static flag that persists across scene loads.
 */
using UnityEngine;

public static class static_script
{
    public static bool just_play;
}
