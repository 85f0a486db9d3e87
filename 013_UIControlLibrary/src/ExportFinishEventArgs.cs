/*
 * Carries an export dialog's result and the chosen file name to handlers; both are set once in the
 * constructor and are read-only afterwards.
 */
using System;
using System.Windows.Forms;

namespace UIControlLibrary
{
    /// <summary>
    /// 导出完成事件参数：对话结果与导出的文件名
    /// </summary>
    public class ExportFinishEventArgs : EventArgs
    {
        public ExportFinishEventArgs(DialogResult result, string fileName)
        {
            this.Result = result;
            this.FileName = fileName;
        }

        public DialogResult Result { get; private set; }

        public string FileName { get; private set; }
    }
}
