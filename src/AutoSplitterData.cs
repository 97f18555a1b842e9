/*
 * Holds static auto-splitter values: a fixed long constant, in-game time, and running, level and
 * loading flags.
 */
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential)]
internal static class AutoSplitterData
{
    public static long magicNumber = 0x1337133713371337;
    public static float inGameTime = 0f;
    public static int isRunning = 0;
    public static int levelID = 0;
    public static int isLoading = 0;
}
