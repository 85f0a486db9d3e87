using System;

namespace Belnevan.UIService
{
    /// <summary>
    /// 显示提示文字
    /// </summary>
    [Flags]
    public enum PromptTextShownArea
    {
        /// <summary>
        /// Flags; combine values with bitwise or.
        /// </summary>
        None = 0,
        /// <summary>
        /// 状态条
        /// </summary>
        StatusBar = 1,
        /// <summary>
        /// 浮出边框界面
        /// </summary>
        ToolTipBubble = 2
    }
}
