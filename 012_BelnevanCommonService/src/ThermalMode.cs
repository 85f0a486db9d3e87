/*
 * Flags enum for the thermal print mode, so Normal and Custom can combine into 3.
 */
using System;

namespace Belnevan.CommonService
{
    /// <summary>设置热感打印的模式。</summary>
    [Flags]
    public enum ThermalMode
    {
        /// <summary>
        /// Blank means no mode flag is set.
        /// </summary>
        Blank = 0,
        /// <summary>Normal：调用打印机，默认方式</summary>
        Normal = 1,
        /// <summary>Custom：调用打印机，为了调整行距，使用的设置方式。</summary>
        Custom = 2
    }
}
