namespace Belnevan.PrinterTool
{
    partial class DataSelectForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonOk = new Belnevan.UtilityLibrary.MyButton();
            this.buttonCancel = new Belnevan.UtilityLibrary.MyButton();
            this.ComBoxPrintDataSet = new Belnevan.UtilityLibrary.MyComboBox();
            this.myLabel1 = new Belnevan.UtilityLibrary.MyLabel();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(85, 211);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(87, 27);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "确定(&O)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(260, 211);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 27);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ComBoxPrintDataSet
            // 
            this.ComBoxPrintDataSet.FormattingEnabled = true;
            this.ComBoxPrintDataSet.Location = new System.Drawing.Point(124, 72);
            this.ComBoxPrintDataSet.MaxDropDownItems = 18;
            this.ComBoxPrintDataSet.MyReadOnly = true;
            this.ComBoxPrintDataSet.Name = "ComBoxPrintDataSet";
            this.ComBoxPrintDataSet.Size = new System.Drawing.Size(235, 22);
            this.ComBoxPrintDataSet.TabIndex = 2;
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(33, 76);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(55, 14);
            this.myLabel1.TabIndex = 3;
            this.myLabel1.Text = "数据集：";
            // 
            // DataSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(461, 327);
            this.Controls.Add(this.myLabel1);
            this.Controls.Add(this.ComBoxPrintDataSet);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "内置数据集选择";
            this.Load += new System.EventHandler(this.DataSelectForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Belnevan.UtilityLibrary.MyButton buttonOk;
        private Belnevan.UtilityLibrary.MyButton buttonCancel;
        private Belnevan.UtilityLibrary.MyComboBox ComBoxPrintDataSet;
        private Belnevan.UtilityLibrary.MyLabel myLabel1;
    }
}
