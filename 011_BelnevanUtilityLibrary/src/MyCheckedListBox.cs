/*
 * MyFontDialog and MyColorDialog subclass the standard dialogs and add no behaviour.
 * MyCheckedListBox keeps MyItems, a list of text and value pairs, beside the control's own Items.
 * Items holds only the text with its check state. Each AddMyItem overload appends to both lists
 * together; that is how a value is later found from a displayed text. Items added or removed
 * through Items directly are not reflected in MyItems.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    public class MyFontDialog : FontDialog
    {
        public MyFontDialog()
        {
            
        }

    }
    public class MyColorDialog : ColorDialog
    {
        public MyColorDialog()
        {
        }
    }


    /// <summary>
    /// 在CheckedListBox组件中添加更多的属性支持
    /// </summary>
    public class MyCheckedListBox : CheckedListBox
    {
        public List<MyCheckedListBoxItem> MyItems = new List<MyCheckedListBoxItem>();

        private System.ComponentModel.IContainer components = null;

        public MyCheckedListBox()
        {
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

        }
        /// <summary>
        /// The string overloads wrap the text and value in a new item, then forward to the matching
        /// item overload.
        /// </summary>
        public void AddMyItem(string mytext, string myvalue)
        {
            AddMyItem(new MyCheckedListBoxItem(mytext, myvalue));
        }
        public void AddMyItem(string mytext, string myvalue, bool mychecked)
        {
            AddMyItem(new MyCheckedListBoxItem(mytext, myvalue), mychecked);
        }
        public void AddMyItem(string mytext, string myvalue, CheckState mycheckstate)
        {
            AddMyItem(new MyCheckedListBoxItem(mytext, myvalue), mycheckstate);
        }
        /// <summary>
        /// The check state decides whether the row starts checked, unchecked or indeterminate.
        /// </summary>
        public void AddMyItem(MyCheckedListBoxItem item, CheckState mycheckstate)
        {
            MyItems.Add(item);
            Items.Add(item.Text, mycheckstate);
        }
        public void AddMyItem(MyCheckedListBoxItem item, bool mychecked)
        {
            MyItems.Add(item);
            Items.Add(item.Text, mychecked);
        }
        public void AddMyItem(MyCheckedListBoxItem item)
        {
            MyItems.Add(item);
            Items.Add(item.Text);
        }

        /// <summary>
        /// 通过Text的值得到Value的值
        /// </summary>
        /// <param name="mytext"></param>
        /// <returns></returns>
        public string GetValueByText(string mytext)
        {
            // Returns an empty string when no item has the text. With duplicate texts the first
            // one added wins: given ("A","1") then ("A","2"), "A" yields "1".
            string s = string.Empty;
            foreach (MyCheckedListBoxItem item in this.MyItems)
            {
                if (item.Text == mytext)
                {
                    s = item.Value;
                    break;
                }
            }
            return s;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
