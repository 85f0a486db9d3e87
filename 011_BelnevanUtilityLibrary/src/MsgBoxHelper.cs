/*
 * Shows standard message boxes that all carry the same Caption, with a warning, error or
 * information icon, and returns the button the user pressed. The shorter ShowInformation overloads
 * chain into the full one, filling in an OK button and the first button as the default.
 */
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 消息框，标题为程序的提示标题
    /// </summary>
    public static class MsgBoxHelper
    {
        /// <summary>
        /// Changing this text changes the title of every box shown through this class.
        /// </summary>
        public const string Caption = "系统提示";

        public static DialogResult ShowWarning(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowError(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowInformation(string text)
        {
            return ShowInformation(text, MessageBoxButtons.OK);
        }

        public static DialogResult ShowInformation(string text, MessageBoxButtons buttons)
        {
            return ShowInformation(text, buttons, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowInformation(string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, Caption, buttons, MessageBoxIcon.Information, defaultButton);
        }
    }
}
