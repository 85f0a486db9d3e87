/*
 * Sends prompt messages to the status bar, a notification form, or both, resolving each target
 * from MyAppContext.MainAppContainer on every call. The area flags pick the targets, and the
 * one-argument Show uses both. The ShowNotify variants skip the status bar and return the
 * notification service's MsgForm, so callers can keep or close it.
 */
using System;
using System.Windows.Forms;
using Belnevan.CommonService;
using Unity;

namespace Belnevan.UIService
{
    public class PromptTextHelper
    {
        public static void Show(string text)
        {
            PromptTextHelper.Show(text, PromptTextShownArea.StatusBar |
                        PromptTextShownArea.ToolTipBubble);
        }
        public static void Show(string text, PromptTextShownArea area)
        {
            // Each flag is tested on its own, so StatusBar | ToolTipBubble (value 3) reaches both
            // blocks and None (0) shows nothing.
            if ((area & PromptTextShownArea.StatusBar) > 0)
            {
#region 状态条
                IServiceContainer svcContainer = UnityContainerExtensions.Resolve<IServiceContainer>(MyAppContext.MainAppContainer);
                // Line breaks are removed only for the status bar; the bubble gets the original
                // text.
                string txt = text.Replace("\n", "");
                svcContainer.ShowPromptText(txt);
#endregion
            }

            if ((area & PromptTextShownArea.ToolTipBubble) > 0)
            {
#region 提示框
                INotifyForm frm = UnityContainerExtensions.Resolve<INotifyForm>(MyAppContext.MainAppContainer);
                frm.ShowNotify(text);
#endregion
            }
        }

        public static Form ShowNotify(string message)
        {
            INotifyForm frm = UnityContainerExtensions.Resolve<INotifyForm>(MyAppContext.MainAppContainer);
            frm.ShowNotify(message);
            return frm.MsgForm;
        }

        /// <summary>
        /// 在指定控件的右下角弹出提示信息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="control"></param>
        public static Form ShowNotify(string message, Control control)
        {
            INotifyForm frm = UnityContainerExtensions.Resolve<INotifyForm>(MyAppContext.MainAppContainer);
            frm.ShowNotify(message, control);
            return frm.MsgForm;
        }

        public static Form ShowNotify_ManualClose(string message)
        {
            INotifyForm frm = UnityContainerExtensions.Resolve<INotifyForm>(MyAppContext.MainAppContainer);
            frm.ShowNotify_ManualClose(message);
            return frm.MsgForm;
        }
    }
}
