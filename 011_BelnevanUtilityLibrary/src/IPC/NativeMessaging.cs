/*
 * Exposes the Win32 EnumWindows call from user32 and its callback type, so callers can walk the
 * top-level windows on Windows.
 */
using System;
using System.Runtime.InteropServices;

namespace Belnevan.UtilityLibrary.IPC
{
    /// <summary>
    /// user32 的窗口枚举（Windows 才有）
    /// </summary>
    internal static class NativeMessaging
    {
        public delegate int EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
    }
}
