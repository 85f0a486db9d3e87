/*
 * Thin wrappers over the WinForms message box, each returning the button pressed. ShowQuestion
 * uses MsgBoxHelper's caption with a question icon, and ShowInformation hands the whole call to
 * MsgBoxHelper.
 */
using System.Windows.Forms;
using Belnevan.UtilityLibrary;

namespace UIControlLibrary
{
    /// <summary>
    /// 消息框：返回所按的按钮
    /// </summary>
    public static class DevMsgBox
    {
        public static DialogResult Show(string text, string caption)
        {
            // One OK button and no icon.
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult ShowQuestion(string text, MessageBoxButtons buttons)
        {
            return Show(text, MsgBoxHelper.Caption, buttons, MessageBoxIcon.Question);
        }

        public static DialogResult ShowInformation(string text, MessageBoxButtons buttons)
        {
            return MsgBoxHelper.ShowInformation(text, buttons);
        }
    }
}
