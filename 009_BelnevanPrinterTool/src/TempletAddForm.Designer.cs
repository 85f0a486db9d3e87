using DevExpress.XtraEditors;
namespace Belnevan.PrinterTool
{
    partial class TempletAddForm : XtraForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.myLabel1 = new Belnevan.UtilityLibrary.MyLabel();
            this.textFmtName = new Belnevan.UtilityLibrary.MyTextBox();
            this.BtnOk = new Belnevan.UtilityLibrary.MyButton();
            this.BtnCancel = new Belnevan.UtilityLibrary.MyButton();
            this.SuspendLayout();
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(31, 25);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(67, 14);
            this.myLabel1.TabIndex = 0;
            this.myLabel1.Text = "模板名称：";
            // 
            // textFmtName
            // 
            this.textFmtName.IsCloseImeFull = false;
            this.textFmtName.IsUsedEnterNext = false;
            this.textFmtName.Location = new System.Drawing.Point(104, 22);
            this.textFmtName.Name = "textFmtName";
            this.textFmtName.Size = new System.Drawing.Size(191, 22);
            this.textFmtName.TabIndex = 0;
            // 
            // BtnOk
            // 
            this.BtnOk.Location = new System.Drawing.Point(88, 82);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(87, 27);
            this.BtnOk.TabIndex = 2;
            this.BtnOk.Text = "确定(&O)";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(199, 82);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(87, 27);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.Text = "取消(&C)";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // TempletAddForm
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(374, 135);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.textFmtName);
            this.Controls.Add(this.myLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TempletAddForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "请选择模板";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Belnevan.UtilityLibrary.MyLabel myLabel1;
        private Belnevan.UtilityLibrary.MyTextBox textFmtName;
        private Belnevan.UtilityLibrary.MyButton BtnOk;
        private Belnevan.UtilityLibrary.MyButton BtnCancel;
    }
}
