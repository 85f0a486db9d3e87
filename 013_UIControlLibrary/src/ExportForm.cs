/*
 * Lets the user export the pivot grid assigned through CurrentGrid to Excel, HTML, PDF, RTF or
 * text. On load it resets the grid's print options to fixed defaults and mirrors them into the
 * check boxes. On OK it copies the check boxes back onto the grid, asks for a file name with a
 * save dialog that matches the chosen format, and calls the grid's export method. When
 * IfShowStylePic is set, an Excel export requires row headers and reports completion through
 * ExportFinishEvent instead of a message box. CurrentGrid must be set before the form loads for
 * the defaults to apply.
 */
using System;

using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;
using System.Windows.Forms;
using Belnevan.UtilityLibrary;


namespace UIControlLibrary
{
    public class ExportForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox myGroupBox1;
        private System.Windows.Forms.RadioButton radioRtf;
        private System.Windows.Forms.RadioButton radioPdf;
        private System.Windows.Forms.RadioButton radioHtml;
        private System.Windows.Forms.RadioButton radioExcel;
        private System.Windows.Forms.RadioButton radioTxt;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox myGroupBox2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private Label label2;
        private CheckBox checkPrintVertLines;
        private CheckBox checkPrintHorzLines;
        private CheckBox checkMergeRowFieldValues;
        private CheckBox checkMergeColumnFieldValues;
        private CheckBox checkPrintColumnHeaders;
        private CheckBox checkPrintRowHeaders;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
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
            this.myGroupBox1 = new System.Windows.Forms.GroupBox();
            this.radioTxt = new System.Windows.Forms.RadioButton();
            this.radioRtf = new System.Windows.Forms.RadioButton();
            this.radioPdf = new System.Windows.Forms.RadioButton();
            this.radioHtml = new System.Windows.Forms.RadioButton();
            this.radioExcel = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.myGroupBox2 = new System.Windows.Forms.GroupBox();
            this.checkPrintColumnHeaders = new System.Windows.Forms.CheckBox();
            this.checkPrintRowHeaders = new System.Windows.Forms.CheckBox();
            this.checkPrintVertLines = new System.Windows.Forms.CheckBox();
            this.checkPrintHorzLines = new System.Windows.Forms.CheckBox();
            this.checkMergeRowFieldValues = new System.Windows.Forms.CheckBox();
            this.checkMergeColumnFieldValues = new System.Windows.Forms.CheckBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.myGroupBox1.SuspendLayout();
            this.myGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // myGroupBox1
            // 
            this.myGroupBox1.Controls.Add(this.radioTxt);
            this.myGroupBox1.Controls.Add(this.radioRtf);
            this.myGroupBox1.Controls.Add(this.radioPdf);
            this.myGroupBox1.Controls.Add(this.radioHtml);
            this.myGroupBox1.Controls.Add(this.radioExcel);
            this.myGroupBox1.Location = new System.Drawing.Point(21, 22);
            this.myGroupBox1.Name = "myGroupBox1";
            this.myGroupBox1.Size = new System.Drawing.Size(168, 204);
            this.myGroupBox1.TabIndex = 0;
            this.myGroupBox1.TabStop = false;
            this.myGroupBox1.Text = "导出类型";
            // 
            // radioTxt
            // 
            this.radioTxt.AutoSize = true;
            this.radioTxt.Location = new System.Drawing.Point(19, 133);
            this.radioTxt.Name = "radioTxt";
            this.radioTxt.Size = new System.Drawing.Size(89, 16);
            this.radioTxt.TabIndex = 4;
            this.radioTxt.TabStop = true;
            this.radioTxt.Text = "TXT文本文件";
            this.radioTxt.UseVisualStyleBackColor = true;
            // 
            // radioRtf
            // 
            this.radioRtf.AutoSize = true;
            this.radioRtf.Location = new System.Drawing.Point(19, 93);
            this.radioRtf.Name = "radioRtf";
            this.radioRtf.Size = new System.Drawing.Size(101, 16);
            this.radioRtf.TabIndex = 3;
            this.radioRtf.TabStop = true;
            this.radioRtf.Text = "RTF写字板文件";
            this.radioRtf.UseVisualStyleBackColor = true;
            // 
            // radioPdf
            // 
            this.radioPdf.AutoSize = true;
            this.radioPdf.Location = new System.Drawing.Point(19, 171);
            this.radioPdf.Name = "radioPdf";
            this.radioPdf.Size = new System.Drawing.Size(65, 16);
            this.radioPdf.TabIndex = 2;
            this.radioPdf.TabStop = true;
            this.radioPdf.Text = "PDF文件";
            this.radioPdf.UseVisualStyleBackColor = true;
            this.radioPdf.Visible = false;
            // 
            // radioHtml
            // 
            this.radioHtml.AutoSize = true;
            this.radioHtml.Location = new System.Drawing.Point(19, 54);
            this.radioHtml.Name = "radioHtml";
            this.radioHtml.Size = new System.Drawing.Size(71, 16);
            this.radioHtml.TabIndex = 1;
            this.radioHtml.TabStop = true;
            this.radioHtml.Text = "Html网页";
            this.radioHtml.UseVisualStyleBackColor = true;
            // 
            // radioExcel
            // 
            this.radioExcel.AutoSize = true;
            this.radioExcel.Location = new System.Drawing.Point(19, 20);
            this.radioExcel.Name = "radioExcel";
            this.radioExcel.Size = new System.Drawing.Size(77, 16);
            this.radioExcel.TabIndex = 0;
            this.radioExcel.TabStop = true;
            this.radioExcel.Text = "Excel文件";
            this.radioExcel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(191, 269);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(311, 269);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "关闭(&C)";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // myGroupBox2
            // 
            this.myGroupBox2.Controls.Add(this.checkPrintColumnHeaders);
            this.myGroupBox2.Controls.Add(this.checkPrintRowHeaders);
            this.myGroupBox2.Controls.Add(this.checkPrintVertLines);
            this.myGroupBox2.Controls.Add(this.checkPrintHorzLines);
            this.myGroupBox2.Controls.Add(this.checkMergeRowFieldValues);
            this.myGroupBox2.Controls.Add(this.checkMergeColumnFieldValues);
            this.myGroupBox2.Location = new System.Drawing.Point(210, 22);
            this.myGroupBox2.Name = "myGroupBox2";
            this.myGroupBox2.Size = new System.Drawing.Size(176, 204);
            this.myGroupBox2.TabIndex = 3;
            this.myGroupBox2.TabStop = false;
            this.myGroupBox2.Text = "导出选项";
            // 
            // checkPrintColumnHeaders
            // 
            this.checkPrintColumnHeaders.AutoSize = true;
            this.checkPrintColumnHeaders.Location = new System.Drawing.Point(19, 162);
            this.checkPrintColumnHeaders.Name = "checkPrintColumnHeaders";
            this.checkPrintColumnHeaders.Size = new System.Drawing.Size(84, 16);
            this.checkPrintColumnHeaders.TabIndex = 5;
            this.checkPrintColumnHeaders.Text = "显示列标题";
            this.checkPrintColumnHeaders.UseVisualStyleBackColor = true;
            // 
            // checkPrintRowHeaders
            // 
            this.checkPrintRowHeaders.AutoSize = true;
            this.checkPrintRowHeaders.Location = new System.Drawing.Point(19, 133);
            this.checkPrintRowHeaders.Name = "checkPrintRowHeaders";
            this.checkPrintRowHeaders.Size = new System.Drawing.Size(84, 16);
            this.checkPrintRowHeaders.TabIndex = 4;
            this.checkPrintRowHeaders.Text = "显示行标题";
            this.checkPrintRowHeaders.UseVisualStyleBackColor = true;
            // 
            // checkPrintVertLines
            // 
            this.checkPrintVertLines.AutoSize = true;
            this.checkPrintVertLines.Location = new System.Drawing.Point(19, 100);
            this.checkPrintVertLines.Name = "checkPrintVertLines";
            this.checkPrintVertLines.Size = new System.Drawing.Size(84, 16);
            this.checkPrintVertLines.TabIndex = 3;
            this.checkPrintVertLines.Text = "打印垂直线";
            this.checkPrintVertLines.UseVisualStyleBackColor = true;
            // 
            // checkPrintHorzLines
            // 
            this.checkPrintHorzLines.AutoSize = true;
            this.checkPrintHorzLines.Location = new System.Drawing.Point(19, 70);
            this.checkPrintHorzLines.Name = "checkPrintHorzLines";
            this.checkPrintHorzLines.Size = new System.Drawing.Size(84, 16);
            this.checkPrintHorzLines.TabIndex = 2;
            this.checkPrintHorzLines.Text = "打印水平线";
            this.checkPrintHorzLines.UseVisualStyleBackColor = true;
            // 
            // checkMergeRowFieldValues
            // 
            this.checkMergeRowFieldValues.AutoSize = true;
            this.checkMergeRowFieldValues.Location = new System.Drawing.Point(19, 45);
            this.checkMergeRowFieldValues.Name = "checkMergeRowFieldValues";
            this.checkMergeRowFieldValues.Size = new System.Drawing.Size(84, 16);
            this.checkMergeRowFieldValues.TabIndex = 1;
            this.checkMergeRowFieldValues.Text = "合并相同行";
            this.checkMergeRowFieldValues.UseVisualStyleBackColor = true;
            // 
            // checkMergeColumnFieldValues
            // 
            this.checkMergeColumnFieldValues.AutoSize = true;
            this.checkMergeColumnFieldValues.Location = new System.Drawing.Point(19, 21);
            this.checkMergeColumnFieldValues.Name = "checkMergeColumnFieldValues";
            this.checkMergeColumnFieldValues.Size = new System.Drawing.Size(84, 16);
            this.checkMergeColumnFieldValues.TabIndex = 0;
            this.checkMergeColumnFieldValues.Text = "合并相同列";
            this.checkMergeColumnFieldValues.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label2.Location = new System.Drawing.Point(19, 242);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "导出之后请重新选择格式。";
            this.label2.Visible = false;
            // 
            // ExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(417, 316);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.myGroupBox2);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.myGroupBox1);
            this.Name = "ExportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出";
            this.Load += new System.EventHandler(this.ExportForm_Load);
            this.myGroupBox1.ResumeLayout(false);
            this.myGroupBox1.PerformLayout();
            this.myGroupBox2.ResumeLayout(false);
            this.myGroupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public string filename = "";
        /// <summary>
        /// Read only in the Excel branch of buttonOK_Click; the other formats ignore it.
        /// </summary>
        public bool IfShowStylePic = false;

        /// <summary>
        /// Set through CurrentGrid; every export call and the option sync in ExportForm_Load act on
        /// this grid.
        /// </summary>
        private MyDevPivotGridControl _grid = null;

        public ExportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Excel is preselected each time the form loads; the PDF choice is hidden in the designer,
        /// so users cannot pick it.
        /// </summary>
        private void ExportForm_Load(object sender, EventArgs e)
        {
            // default setting
            radioExcel.Checked = true;
            // Without a grid, the check boxes keep their designer state, which is all unchecked.
            if (null != this.CurrentGrid)
            {
                // Defaults are forced onto the grid before being read back, so any options the
                // caller set earlier are overwritten: merging off, horizontal and vertical lines
                // on, row headers on, column headers off.
                this.CurrentGrid.OptionsPrint.MergeColumnFieldValues = false;
                this.CurrentGrid.OptionsPrint.MergeRowFieldValues = false;
                this.CurrentGrid.OptionsPrint.PrintHorzLines = DevExpress.Utils.DefaultBoolean.True;
                this.CurrentGrid.OptionsPrint.PrintVertLines = DevExpress.Utils.DefaultBoolean.True;
                this.CurrentGrid.OptionsPrint.PrintRowHeaders = DevExpress.Utils.DefaultBoolean.True;
                this.CurrentGrid.OptionsPrint.PrintColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
                // Reading the values back from the grid, instead of assigning constants, keeps the
                // boxes in step with what buttonOK_Click will write.
                this.checkMergeColumnFieldValues.Checked = this.CurrentGrid.OptionsPrint.MergeColumnFieldValues;
                this.checkMergeRowFieldValues.Checked = this.CurrentGrid.OptionsPrint.MergeRowFieldValues;
                this.checkPrintHorzLines.Checked = (this.CurrentGrid.OptionsPrint.PrintHorzLines == DevExpress.Utils.DefaultBoolean.True);
                this.checkPrintVertLines.Checked = (this.CurrentGrid.OptionsPrint.PrintVertLines == DevExpress.Utils.DefaultBoolean.True);
                this.checkPrintRowHeaders.Checked = (this.CurrentGrid.OptionsPrint.PrintRowHeaders == DevExpress.Utils.DefaultBoolean.True);
                this.checkPrintColumnHeaders.Checked = (this.CurrentGrid.OptionsPrint.PrintColumnHeaders == DevExpress.Utils.DefaultBoolean.True);
            }

        }

        public MyDevPivotGridControl CurrentGrid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel and makes it the CancelButton,
        /// so Escape closes the form the same way.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Runs the whole export on the UI thread; the button stays disabled and the wait cursor
        /// shows until the export and any message box return.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A missing grid leaves the form open with the button still enabled, since nothing has
            // been disabled yet.
            if (null == CurrentGrid)
            {
                MsgBoxHelper.ShowInformation("Grid值为null，请重试.");
                return;
            }

            this.buttonOK.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            #region 设置导出选项
            // Options are written before the format branch, so every export uses the current check
            // box state.
            this.CurrentGrid.OptionsPrint.MergeColumnFieldValues = this.checkMergeColumnFieldValues.Checked;
            this.CurrentGrid.OptionsPrint.MergeRowFieldValues = this.checkMergeRowFieldValues.Checked;
            this.CurrentGrid.OptionsPrint.PrintHorzLines = this.checkPrintHorzLines.Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            this.CurrentGrid.OptionsPrint.PrintVertLines = this.checkPrintVertLines.Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            this.CurrentGrid.OptionsPrint.PrintRowHeaders = this.checkPrintRowHeaders.Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            this.CurrentGrid.OptionsPrint.PrintColumnHeaders = this.checkPrintColumnHeaders.Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            // Data headers, filter headers and unused filter fields are always left out, whatever
            // the check boxes say.
            this.CurrentGrid.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.CurrentGrid.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.CurrentGrid.OptionsPrint.PrintUnusedFilterFields = false;
            #endregion

            // The radio buttons share one group box, so at most one branch runs; each sets its own
            // extension and filter on the shared save dialog before showing it.
            if (this.radioExcel.Checked)
            {
                saveFileDialog1.DefaultExt = "xls";
                saveFileDialog1.Filter = "Excel(*.xls)|*.xls";
                // Cancelling the save dialog skips the export but still reaches the end of the
                // method, which closes the form with DialogResult.OK.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                        string filename = saveFileDialog1.FileName;
                        // This check runs before ExportToXls, so a refused file is not written.
                        // Returning here keeps the dialog open for another try.
                        if (IfShowStylePic && !checkPrintRowHeaders.Checked)
                        {
                            DevMsgBox.Show("导出图片Execl必须显示行标题!", "系统提示");
                            this.Cursor = Cursors.Default;
                            this.buttonOK.Enabled = true;
                            return;
                        }
                        this.CurrentGrid.ExportToXls(filename);
                        // With IfShowStylePic set, the subscriber receives the saved path and no
                        // completion message box is shown.
                        if (IfShowStylePic)
                        {
                            Rasie_ExportFinishEvent(new ExportFinishEventArgs(DialogResult.OK, filename));
                        }
                        else
                        {
                            MsgBoxHelper.ShowInformation("导出完成.");
                        }
                }
            }
            else if (this.radioHtml.Checked)
            {
                saveFileDialog1.DefaultExt = "html";
                saveFileDialog1.Filter = "html(*.html)|*.html";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string filename = saveFileDialog1.FileName;
                    this.CurrentGrid.ExportToHtml(filename);
                    MsgBoxHelper.ShowInformation("导出完成.");
                }

            }
            else if (this.radioPdf.Checked)
            {
                saveFileDialog1.DefaultExt = "pdf";
                saveFileDialog1.Filter = "PDF(*.pdf)|*.pdf";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string filename = saveFileDialog1.FileName;
                    this.CurrentGrid.ExportToPdf(filename);
                    MsgBoxHelper.ShowInformation("导出完成.");
                }
            }
            else if (this.radioRtf.Checked)
            {
                saveFileDialog1.DefaultExt = "rtf";
                saveFileDialog1.Filter = "写字板(*.rtf)|*.rtf";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string filename = saveFileDialog1.FileName;
                    this.CurrentGrid.ExportToRtf(filename);
                    MsgBoxHelper.ShowInformation("导出完成.");
                }
            }
            else if (this.radioTxt.Checked)
            {
                saveFileDialog1.DefaultExt = "txt";
                saveFileDialog1.Filter = "记事本文件(*.txt)|*.txt";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string filename = saveFileDialog1.FileName;
                    this.CurrentGrid.ExportToText(filename);
                    MsgBoxHelper.ShowInformation("导出完成.");
                }
            }
            // Reached after every format branch, whether or not a file was written.
            this.Cursor = Cursors.Default;
            this.buttonOK.Enabled = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Raised only after a successful Excel export with IfShowStylePic set; the arguments carry
        /// DialogResult.OK and the file path.
        /// </summary>
        public event EventHandler<ExportFinishEventArgs> ExportFinishEvent;

        private void Rasie_ExportFinishEvent(ExportFinishEventArgs e)
        {
            if (null == ExportFinishEvent) return;
            // When called off the UI thread, the handlers run through Invoke, which blocks until
            // they finish on the form's thread.
            if (this.InvokeRequired)
                this.Invoke(ExportFinishEvent, this, e);
            else
                ExportFinishEvent(this, e);
        }
    }
}
