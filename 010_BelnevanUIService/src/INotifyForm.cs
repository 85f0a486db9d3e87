using System.Windows.Forms;

namespace Belnevan.UIService
{
    /// <summary>
    /// 浮出提示框: the pop-up notice that PromptTextHelper resolves from the main container.
    /// </summary>
    public interface INotifyForm
    {
        /// <summary>
        /// The form that shows the notice.
        /// </summary>
        Form MsgForm { get; }

        /// <summary>
        /// Shows the text; the notice closes by itself.
        /// </summary>
        void ShowNotify(string message);

        /// <summary>
        /// Shows the text at the lower right corner of the control.
        /// </summary>
        void ShowNotify(string message, Control control);

        /// <summary>
        /// Shows the text until the user closes the notice.
        /// </summary>
        void ShowNotify_ManualClose(string message);
    }
}
