/*
 * Declares thin subclasses of WinForms controls so forms can use one set of project types; most
 * add nothing over their base. MyTextBox can move focus on Enter, MyComboBox carries a MyReadOnly
 * flag, and MyCheckedListBoxItem pairs display text with a value.
 */
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 按钮基类
    /// </summary>
    public class MyButton : Button
    {
        public MyButton()
        {
        }
    }

    /// <summary>
    /// 标签基类
    /// </summary>
    public class MyLabel : Label
    {
        public MyLabel()
        {
        }
    }

    public class MyLinkLabel : LinkLabel
    {
        public MyLinkLabel()
        {
        }
    }

    /// <summary>
    /// 文本框基类
    /// </summary>
    public class MyTextBox : TextBox
    {
        /// <summary>
        /// 关闭输入法全角（Windows 输入法的设置，Mono 下没有输入法）
        /// </summary>
        public bool IsCloseImeFull = false;
        /// <summary>
        /// 回车跳到下一个控件
        /// </summary>
        public bool IsUsedEnterNext = false;

        public MyTextBox()
        {
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The base handler runs first so KeyDown subscribers still see Enter; the jump needs a
            // parent to search in, and marking the key handled stops further handling of that
            // Enter.
            if (IsUsedEnterNext && e.KeyCode == Keys.Enter && null != Parent)
            {
                // Arguments mean: move forward, only tab-stop controls, search inside nested
                // containers, and wrap from the last control back to the first.
                Parent.SelectNextControl(this, true, true, true, true);
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// 下拉框基类
    /// </summary>
    public class MyComboBox : ComboBox
    {
        public bool MyReadOnly = false;

        public MyComboBox()
        {
        }
    }

    public class MyGroupBox : GroupBox
    {
        public MyGroupBox()
        {
        }
    }

    public class MyDateTimePicker : DateTimePicker
    {
        public MyDateTimePicker()
        {
        }
    }

    public class MyFlowLayoutPanel : FlowLayoutPanel
    {
        public MyFlowLayoutPanel()
        {
        }
    }

    public class MyStatusStrip : StatusStrip
    {
        public MyStatusStrip()
        {
        }
    }

    public class MyTabControl : TabControl
    {
        public MyTabControl()
        {
        }
    }

    /// <summary>
    /// MyCheckedListBox 的一项：显示的文字和它的值
    /// </summary>
    public class MyCheckedListBoxItem
    {
        public string Text;
        public string Value;

        /// <summary>
        /// Both fields are stored exactly as given, null included.
        /// </summary>
        public MyCheckedListBoxItem(string text, string value)
        {
            Text = text;
            Value = value;
        }
    }
}
