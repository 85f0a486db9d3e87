/*
 * Base for the visible part of a picker: subclasses supply the control to show, call
 * RaiseDropDownEvent when the list should open, and react to the list closing in
 * Adjust4CloseDropDown.
 */
using System;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 选择器的显示部分：显示控件，并在需要时请求打开下拉
    /// </summary>
    public abstract class PickerDisplayAdapterBase
    {
        public event EventHandler DropDown;

        protected void RaiseDropDownEvent()
        {
            if (null != DropDown)
            {
                DropDown(this, EventArgs.Empty);
            }
        }

        public abstract Control DisplayControl { get; }

        public abstract void Adjust4CloseDropDown();
    }
}
