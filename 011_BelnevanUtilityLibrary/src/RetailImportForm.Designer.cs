namespace Belnevan.UtilityLibrary
{
    partial class RetailImportForm
    {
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonFile = new Belnevan.UtilityLibrary.MyButton();
            this.myLinkLabel1 = new Belnevan.UtilityLibrary.MyLinkLabel();
            this.myLabel1 = new Belnevan.UtilityLibrary.MyLabel();
            this.textFile = new Belnevan.UtilityLibrary.MyTextBox();
            this.buttonAnalyse = new Belnevan.UtilityLibrary.MyButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.myComboBox1 = new Belnevan.UtilityLibrary.MyComboBox();
            this.myTabControl1 = new Belnevan.UtilityLibrary.MyTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.myDateTimePicker1 = new Belnevan.UtilityLibrary.MyDateTimePicker();
            this.myLabel2 = new Belnevan.UtilityLibrary.MyLabel();
            this.myLabel3 = new Belnevan.UtilityLibrary.MyLabel();
            this.buttonCheck = new Belnevan.UtilityLibrary.MyButton();
            this.myStatusStrip1 = new Belnevan.UtilityLibrary.MyStatusStrip();
            this.statusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.myDataGridView1 = new Belnevan.UtilityLibrary.MyDataGridView();
            this.myTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.myStatusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonFile
            // 
            this.buttonFile.Location = new System.Drawing.Point(396, 17);
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.Size = new System.Drawing.Size(31, 23);
            this.buttonFile.TabIndex = 0;
            this.buttonFile.Text = "...";
            this.buttonFile.UseVisualStyleBackColor = true;
            this.buttonFile.Click += new System.EventHandler(this.buttonFile_Click);
            // 
            // myLinkLabel1
            // 
            this.myLinkLabel1.AutoSize = true;
            this.myLinkLabel1.Location = new System.Drawing.Point(460, 22);
            this.myLinkLabel1.Name = "myLinkLabel1";
            this.myLinkLabel1.Size = new System.Drawing.Size(77, 12);
            this.myLinkLabel1.TabIndex = 1;
            this.myLinkLabel1.TabStop = true;
            this.myLinkLabel1.Text = "获取导入模板";
            this.myLinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.myLinkLabel1_LinkClicked);
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(12, 22);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(71, 12);
            this.myLabel1.TabIndex = 2;
            this.myLabel1.Text = "Excel文件：";
            // 
            // textFile
            // 
            this.textFile.IsUsedEnterNext = false;
            this.textFile.Location = new System.Drawing.Point(89, 19);
            this.textFile.Name = "textFile";
            this.textFile.Size = new System.Drawing.Size(301, 21);
            this.textFile.TabIndex = 3;
            // 
            // buttonAnalyse
            // 
            this.buttonAnalyse.Location = new System.Drawing.Point(278, 73);
            this.buttonAnalyse.Name = "buttonAnalyse";
            this.buttonAnalyse.Size = new System.Drawing.Size(112, 24);
            this.buttonAnalyse.TabIndex = 5;
            this.buttonAnalyse.Text = "转换为系统数据";
            this.buttonAnalyse.UseVisualStyleBackColor = true;
            this.buttonAnalyse.Click += new System.EventHandler(this.buttonAnalyse_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Excel文件(.xls)|*.xls";
            // 
            // myComboBox1
            // 
            this.myComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myComboBox1.FormattingEnabled = true;
            this.myComboBox1.Location = new System.Drawing.Point(89, 46);
            this.myComboBox1.MaxDropDownItems = 16;
            this.myComboBox1.MyReadOnly = true;
            this.myComboBox1.Name = "myComboBox1";
            this.myComboBox1.Size = new System.Drawing.Size(176, 20);
            this.myComboBox1.TabIndex = 7;
            this.myComboBox1.SelectedIndexChanged += new System.EventHandler(this.myComboBox1_SelectedIndexChanged);
            // 
            // myTabControl1
            // 
            this.myTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myTabControl1.Controls.Add(this.tabPage1);
            this.myTabControl1.Location = new System.Drawing.Point(3, 103);
            this.myTabControl1.Name = "myTabControl1";
            this.myTabControl1.SelectedIndex = 0;
            this.myTabControl1.Size = new System.Drawing.Size(784, 329);
            this.myTabControl1.TabIndex = 9;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.myDataGridView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(776, 304);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Excel数据";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // myDateTimePicker1
            // 
            this.myDateTimePicker1.Location = new System.Drawing.Point(89, 74);
            this.myDateTimePicker1.Name = "myDateTimePicker1";
            this.myDateTimePicker1.Size = new System.Drawing.Size(176, 21);
            this.myDateTimePicker1.TabIndex = 10;
            // 
            // myLabel2
            // 
            this.myLabel2.AutoSize = true;
            this.myLabel2.Location = new System.Drawing.Point(12, 79);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Size = new System.Drawing.Size(65, 12);
            this.myLabel2.TabIndex = 11;
            this.myLabel2.Text = "单据日期：";
            // 
            // myLabel3
            // 
            this.myLabel3.AutoSize = true;
            this.myLabel3.Location = new System.Drawing.Point(12, 52);
            this.myLabel3.Name = "myLabel3";
            this.myLabel3.Size = new System.Drawing.Size(65, 12);
            this.myLabel3.TabIndex = 12;
            this.myLabel3.Text = "选择Sheet:";
            // 
            // buttonCheck
            // 
            this.buttonCheck.Location = new System.Drawing.Point(278, 43);
            this.buttonCheck.Name = "buttonCheck";
            this.buttonCheck.Size = new System.Drawing.Size(132, 24);
            this.buttonCheck.TabIndex = 13;
            this.buttonCheck.Text = "检查店仓条码有效性";
            this.buttonCheck.UseVisualStyleBackColor = true;
            this.buttonCheck.Click += new System.EventHandler(this.buttonCheck_Click);
            // 
            // myStatusStrip1
            // 
            this.myStatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusText});
            this.myStatusStrip1.Location = new System.Drawing.Point(0, 432);
            this.myStatusStrip1.Name = "myStatusStrip1";
            this.myStatusStrip1.Size = new System.Drawing.Size(789, 22);
            this.myStatusStrip1.TabIndex = 14;
            this.myStatusStrip1.Text = "myStatusStrip1";
            // 
            // statusText
            // 
            this.statusText.Name = "statusText";
            this.statusText.Size = new System.Drawing.Size(59, 17);
            this.statusText.Text = "程序启动.";
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Honeydew;
            this.myDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myDataGridView1.ibVirtual = false;
            this.myDataGridView1.IsImportAllwaysShow = false;
            this.myDataGridView1.Location = new System.Drawing.Point(3, 3);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.OwnerForm = null;
            this.myDataGridView1.RowHeadersWidth = 30;
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new System.Drawing.Size(770, 298);
            this.myDataGridView1.TabIndex = 0;
            // 
            // RetailImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 454);
            this.Controls.Add(this.myTabControl1);
            this.Controls.Add(this.buttonCheck);
            this.Controls.Add(this.myLabel3);
            this.Controls.Add(this.myLabel2);
            this.Controls.Add(this.myDateTimePicker1);
            this.Controls.Add(this.myComboBox1);
            this.Controls.Add(this.buttonAnalyse);
            this.Controls.Add(this.textFile);
            this.Controls.Add(this.myLabel1);
            this.Controls.Add(this.myLinkLabel1);
            this.Controls.Add(this.buttonFile);
            this.Controls.Add(this.myStatusStrip1);
            this.Name = "RetailImportForm";
            this.Text = "零售单导入";
            this.Load += new System.EventHandler(this.RetailImportForm_Load);
            this.myTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.myStatusStrip1.ResumeLayout(false);
            this.myStatusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MyButton buttonFile;
        private MyLinkLabel myLinkLabel1;
        private MyLabel myLabel1;
        private MyTextBox textFile;
        private MyButton buttonAnalyse;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private MyComboBox myComboBox1;
        private MyTabControl myTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private MyDateTimePicker myDateTimePicker1;
        private MyLabel myLabel2;
        private MyLabel myLabel3;
        private MyButton buttonCheck;
        private MyStatusStrip myStatusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusText;
        private MyDataGridView myDataGridView1;
        
    }
}
