using DevExpress.XtraEditors;
namespace Belnevan.PrinterTool
{
    partial class SkuPrtModelForm : XtraForm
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
            this.CmxRptTemplet = new Belnevan.UtilityLibrary.MyComboBox();
            this.buttonOK = new Belnevan.UtilityLibrary.MyButton();
            this.buttonClose = new Belnevan.UtilityLibrary.MyButton();
            this.myGroupBox1 = new Belnevan.UtilityLibrary.MyGroupBox();
            this.myLabel2 = new Belnevan.UtilityLibrary.MyLabel();
            this.comboMenu = new Belnevan.UtilityLibrary.MyComboBox();
            this.myGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(40, 111);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(91, 14);
            this.myLabel1.TabIndex = 0;
            this.myLabel1.Text = "选择内嵌模板：";
            // 
            // CmxRptTemplet
            // 
            this.CmxRptTemplet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmxRptTemplet.FormattingEnabled = true;
            this.CmxRptTemplet.Location = new System.Drawing.Point(173, 111);
            this.CmxRptTemplet.MaxDropDownItems = 16;
            this.CmxRptTemplet.MyReadOnly = true;
            this.CmxRptTemplet.Name = "CmxRptTemplet";
            this.CmxRptTemplet.Size = new System.Drawing.Size(222, 22);
            this.CmxRptTemplet.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(120, 248);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 27);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(258, 248);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(87, 27);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "关闭(&C)";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // myGroupBox1
            // 
            this.myGroupBox1.Controls.Add(this.myLabel2);
            this.myGroupBox1.Controls.Add(this.comboMenu);
            this.myGroupBox1.Controls.Add(this.myLabel1);
            this.myGroupBox1.Controls.Add(this.CmxRptTemplet);
            this.myGroupBox1.Location = new System.Drawing.Point(14, 28);
            this.myGroupBox1.Name = "myGroupBox1";
            this.myGroupBox1.Size = new System.Drawing.Size(450, 175);
            this.myGroupBox1.TabIndex = 4;
            this.myGroupBox1.TabStop = false;
            this.myGroupBox1.Text = "内嵌模板选择";
            // 
            // myLabel2
            // 
            this.myLabel2.AutoSize = true;
            this.myLabel2.Location = new System.Drawing.Point(40, 38);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Size = new System.Drawing.Size(67, 14);
            this.myLabel2.TabIndex = 2;
            this.myLabel2.Text = "菜单名称：";
            // 
            // comboMenu
            // 
            this.comboMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMenu.FormattingEnabled = true;
            this.comboMenu.Location = new System.Drawing.Point(173, 38);
            this.comboMenu.MaxDropDownItems = 16;
            this.comboMenu.MyReadOnly = true;
            this.comboMenu.Name = "comboMenu";
            this.comboMenu.Size = new System.Drawing.Size(222, 22);
            this.comboMenu.TabIndex = 3;
            this.comboMenu.SelectedIndexChanged += new System.EventHandler(this.comboMenu_SelectedIndexChanged);
            // 
            // SkuPrtModelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(478, 320);
            this.Controls.Add(this.myGroupBox1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Name = "SkuPrtModelForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "条码打印内嵌模板";
            this.Load += new System.EventHandler(this.SkuPrtModelForm_Load);
            this.myGroupBox1.ResumeLayout(false);
            this.myGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Belnevan.UtilityLibrary.MyLabel myLabel1;
        private Belnevan.UtilityLibrary.MyComboBox CmxRptTemplet;
        private Belnevan.UtilityLibrary.MyButton buttonOK;
        private Belnevan.UtilityLibrary.MyButton buttonClose;
        private Belnevan.UtilityLibrary.MyGroupBox myGroupBox1;
        private Belnevan.UtilityLibrary.MyLabel myLabel2;
        private Belnevan.UtilityLibrary.MyComboBox comboMenu;


    }
}
