/*
 * Holds a type and a display text for one printable item; ToString returns the text, so a list
 * control that shows these objects displays their ItemText.
 */
using System;
using DevExpress.XtraReports.UI;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 打印用的类
    /// </summary>
    public class PrintItemObject
    {
        public PrintItemObject()
        {
        }

        private Type _ItemType;
        /// <summary>
        /// 对象类型
        /// </summary>
        public Type ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        private string _ItemText;
        /// <summary>
        /// 对象文字
        /// </summary>
        public string ItemText
        {
            get { return _ItemText; }
            set { _ItemText = value; }
        }

        /// <summary>
        /// Returns null when ItemText was never set.
        /// </summary>
        public override string ToString()
        {
            return _ItemText;
        }
    }
}
