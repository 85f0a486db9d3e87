/*
 * Shows a modal prompt from one shared form instance. Each Show call sets the caption and message,
 * reads a terminating code from the cached system parameter table, and then blocks in ShowDialog.
 * While the form is open, focus stays in an input box that sits outside the visible client area.
 * Pressing Enter with text that matches the code, ignoring case, clicks OK, and Escape maps to
 * Cancel. Setting the message resizes the window to fit the label.
 */
using System;
using System.Windows.Forms;

namespace UIControlLibrary
{
    public class BSMSGBox : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Every Show call reuses this one instance, so a caption set by an earlier call stays
        /// until another two-argument call replaces it.
        /// </summary>
        private static BSMSGBox _MSGBox = new BSMSGBox();
        private static readonly int MinimumWidth = 116;
        private string fReturnBarcode = string.Empty;

        private MySimpleButton BtnOK;
        private MySimpleButton BtnCancel;
        private MyLabelControl LblText;
        private System.Windows.Forms.TextBox TxtInput;

        private System.ComponentModel.IContainer components = null;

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
            this.BtnOK = new MySimpleButton();
            this.BtnCancel = new MySimpleButton();
            this.LblText = new MyLabelControl();
            this.TxtInput = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(16, 54);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(101, 27);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "确定";
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(-28, -78);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(87, 27);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "取消";
            // 
            // LblText
            // 
            this.LblText.Appearance.Font = new System.Drawing.Font("SimSun", 9F);
            this.LblText.Location = new System.Drawing.Point(14, 24);
            this.LblText.Name = "LblText";
            this.LblText.Size = new System.Drawing.Size(48, 12);
            this.LblText.TabIndex = 3;
            this.LblText.Text = "提示消息";
            // 
            // TxtInput
            // 
            this.TxtInput.Location = new System.Drawing.Point(-59, -58);
            this.TxtInput.Name = "TxtInput";
            this.TxtInput.Size = new System.Drawing.Size(100, 22);
            this.TxtInput.TabIndex = 4;
            this.TxtInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TxtInput_KeyUp);
            // 
            // BSMSGBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(133, 90);
            this.Controls.Add(this.TxtInput);
            this.Controls.Add(this.LblText);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BSMSGBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BS2";
            this.Activated += new System.EventHandler(this.BSMSGBox_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private BSMSGBox()
        {
            InitializeComponent();
        }

        public static DialogResult Show(string text, string caption)
        {
            _MSGBox.Caption = caption;
            return Show(text);
        }

        public static DialogResult Show(string text)
        {
            _MSGBox.Msg = text;

            //得到 输入结束码
            WMS.TypedData.TD_TSysParmData tSysParmData = Belnevan.CommonService.CacheHelper.GetData<WMS.TypedData.TD_TSysParmData>("ci_tsysparm");
            WMS.TypedData.TD_TSysParmData.TSysParmRow row = tSysParmData.TSysParm.FindByCmpyIdParmId("*", "WD0529");
            string s = string.Empty;
            if (null != row)
                s = row[tSysParmData.TSysParm.ParmValueColumn.ColumnName].ToString();

            // If the parameter row is missing, the code is empty, so pressing Enter on a blank
            // input box matches and confirms.
            _MSGBox.fReturnBarcode = s;
            return _MSGBox.ShowDialog();
        }

        private void TxtInput_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (fReturnBarcode.Equals(this.TxtInput.Text.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    this.TxtInput.Text = "";
                    this.BtnOK.PerformClick();
                }
                // The text is cleared on every Enter, whether or not it matched, so the next entry
                // starts empty.
                this.TxtInput.Text = "";
            }
        }

        private void BSMSGBox_Activated(object sender, EventArgs e)
        {
            this.TxtInput.Focus();
            this.TxtInput.SelectAll();
        }

        public string Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Msg
        {
            get { return this.LblText.Text; }
            set { this.LblText.Text = value; SetWindowsWidth(); }
        }

        private void SetWindowsWidth()
        {
            // With the designer layout (label Left 14, Width 48), this gives 48 + 28 = 76, which
            // is then raised to the 116 minimum.
            int n_width = this.LblText.Width + 2 * this.LblText.Left;
            if (n_width < MinimumWidth)
                n_width = MinimumWidth;
            this.Width = n_width;
        }
    }
}
