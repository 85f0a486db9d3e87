using System;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// DockFormModalBase 关闭时交给父窗口的结果
    /// </summary>
    public class ModalCallBackEventArgs : EventArgs
    {
        /// <summary>
        /// 子窗口的结果，子类在 MakeCallbackResult 中填写
        /// </summary>
        public object Result = null;

        public void Reset()
        {
            Result = null;
        }
    }
}
