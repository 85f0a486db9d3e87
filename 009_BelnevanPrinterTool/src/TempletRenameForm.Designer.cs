namespace Belnevan.PrinterTool
{
    partial class TempletRenameForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.TxtNewFmtName = new Belnevan.UtilityLibrary.MyTextBox();
            this.myLabel1 = new Belnevan.UtilityLibrary.MyLabel();
            this.buttonClose = new Belnevan.UtilityLibrary.MyButton();
            this.buttonOk = new Belnevan.UtilityLibrary.MyButton();
            this.SuspendLayout();
            // 
            // TxtNewFmtName
            // 
            this.TxtNewFmtName.IsCloseImeFull = true;
            this.TxtNewFmtName.IsUsedEnterNext = true;
            this.TxtNewFmtName.Location = new System.Drawing.Point(118, 25);
            this.TxtNewFmtName.Name = "TxtNewFmtName";
            this.TxtNewFmtName.Size = new System.Drawing.Size(167, 22);
            this.TxtNewFmtName.TabIndex = 0;
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(45, 28);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(67, 14);
            this.myLabel1.TabIndex = 1;
            this.myLabel1.Text = "模板名称：";
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(199, 82);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(87, 27);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "关闭(&C)";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(88, 82);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(87, 27);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "确定(&O)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // TempletRenameForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(374, 135);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.myLabel1);
            this.Controls.Add(this.TxtNewFmtName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "TempletRenameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "模板名称修改";
            this.Load += new System.EventHandler(this.EditPrtNameForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Belnevan.UtilityLibrary.MyTextBox TxtNewFmtName;
        private Belnevan.UtilityLibrary.MyLabel myLabel1;
        private Belnevan.UtilityLibrary.MyButton buttonClose;
        private Belnevan.UtilityLibrary.MyButton buttonOk;
    }
}
