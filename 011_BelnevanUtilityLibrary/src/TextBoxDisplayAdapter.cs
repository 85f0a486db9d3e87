/*
 * Supplies a plain TextBox as a picker's display control. Any change to its text, or Enter pressed
 * while it is empty, raises the drop-down event and then returns focus to the box.
 */
using System;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    public class TextBoxDisplayAdapter : PickerDisplayAdapterBase
    {
        private TextBox displayControl;
        public TextBoxDisplayAdapter()
        {
            displayControl = new TextBox();
            displayControl.TextChanged += new EventHandler(displayControl_TextChanged);
            displayControl.KeyPress += new KeyPressEventHandler(displayControl_KeyPress);
        }

        void displayControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter matters only when the box is empty, since any typed text already raised the
            // drop-down through TextChanged.
            if (displayControl.Text.Length == 0)
            {
                if (e.KeyChar == '\r')
                {
                    RaiseDropDownEvent();
                    displayControl.Focus();
                }
            }
        }
       

        void displayControl_TextChanged(object sender, EventArgs e)
        {
            RaiseDropDownEvent();
            // Focus goes back to the text box so further keystrokes keep reaching it after the
            // drop-down is raised.
            displayControl.Focus();
        }
       

        public override Control DisplayControl
        {
            get { return displayControl; }
        }
      
        public override void Adjust4CloseDropDown()
        {
            
        }
    }
}
