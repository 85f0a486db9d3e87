/*
 * Collects top-level window handles through the native EnumWindows callback, with an optional
 * delegate that can veto each handle.
 */
using System;
using System.Collections.Generic;

namespace Belnevan.UtilityLibrary.IPC
{
    //窗口枚举类
    internal sealed class WindowsEnum
    {
        List<IntPtr> winEnumList;
        //过滤器
        WindowFilterHandler filterHandler;

        public WindowsEnum()
        {
            
        }
        public WindowsEnum(WindowFilterHandler filterHandler):this()
        {
            this.filterHandler = filterHandler;
        }
        public List<IntPtr> Enumerate()
        {
            // The list is rebuilt on every call, so each result holds only that enumeration's
            // handles.
            winEnumList = new List<IntPtr>();
            NativeMessaging.EnumWindows(new NativeMessaging.EnumWindowsProc(OnWindowEnum), IntPtr.Zero);
            return winEnumList;
        }
        public delegate void WindowFilterHandler(IntPtr hWnd, ref bool include);
        private int OnWindowEnum(IntPtr hWnd, IntPtr lParam)
        {
            bool include = true;

            // 可通过委托过滤不合符条件的枚举窗口
            if (filterHandler != null)
            {
                filterHandler(hWnd, ref include);
            }

            // 把合格的窗口保存起来
            if (include)
            {
                winEnumList.Add(hWnd);
            }

            // A nonzero return tells EnumWindows to continue with the next window, so every
            // top-level window is visited.
            return 1;
        }
        
    }
}
