/*
 * Lets the user build a row filter for a grid from a stack of FilterConditionControl rows held in
 * a flow panel. When the form loads it adds one row, New appends another, and Delete removes the
 * most recently added one. OK asks every row for its expression, joins the ones that succeed,
 * writes the result to myGrid.MyDataSource.Filter and leaves the form open; Close only closes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 过滤窗口
    /// </summary>
    public class MyDataGridFilterForm : PopupFindFormBase
    {
        /// <summary>
        /// 变量
        /// </summary>
        private MyButton buttonDelete;
        private MyButton buttonOk;
        private MyButton buttonCancel;
        private MyButton buttonNew;
        private MyFlowLayoutPanel myFlowLayoutPanel1;

        /// <summary>
        /// base.Dispose runs whether or not components was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonNew = new Belnevan.UtilityLibrary.MyButton();
            this.buttonDelete = new Belnevan.UtilityLibrary.MyButton();
            this.buttonOk = new Belnevan.UtilityLibrary.MyButton();
            this.buttonCancel = new Belnevan.UtilityLibrary.MyButton();
            this.myFlowLayoutPanel1 = new Belnevan.UtilityLibrary.MyFlowLayoutPanel();
            this.SuspendLayout();
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(414, 67);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "新增(&N)";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(414, 108);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "删除(&D)";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(414, 204);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "确定(&O)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(414, 243);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "关闭(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // myFlowLayoutPanel1
            // 
            this.myFlowLayoutPanel1.AutoScroll = true;
            this.myFlowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.myFlowLayoutPanel1.Location = new System.Drawing.Point(3, 10);
            this.myFlowLayoutPanel1.Name = "myFlowLayoutPanel1";
            this.myFlowLayoutPanel1.Size = new System.Drawing.Size(405, 255);
            this.myFlowLayoutPanel1.TabIndex = 5;
            // 
            // MyDataGridFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(494, 270);
            this.Controls.Add(this.myFlowLayoutPanel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonNew);
            this.Name = "MyDataGridFilterForm";
            this.Text = "过滤";
            this.Load += new System.EventHandler(this.MyDataGridFilterForm_Load);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MyDataGridFilterForm()
        {
            InitializeComponent();

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="inputGrid">要过滤的DataGridView</param>
        public MyDataGridFilterForm(MyDataGridView inputGrid)
            : this() 
        {
            // Without a grid the form still opens, but OK then does nothing and new rows are built
            // with a null grid.
            myGrid = inputGrid;

        }//构造函数
        /// <summary>
        /// 关闭结束过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        } // buttonCancel_Click()

        /// <summary>
        /// 新增过滤条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            // Each new row receives the same grid as the form.
            FilterConditionControl cond = new FilterConditionControl(myGrid);
            this.myFlowLayoutPanel1.Controls.Add(cond);
        } // buttonNew_Click()

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Scanning from the end and stopping at the first FilterConditionControl removes only
            // the newest row per click; other control types in the panel are skipped.
            for (int i = myFlowLayoutPanel1.Controls.Count - 1; i >= 0; i--)
            {
                Control ctl = myFlowLayoutPanel1.Controls[i];
                if (ctl is FilterConditionControl)
                {
                    myFlowLayoutPanel1.Controls.Remove(ctl);
                    // Remove only detaches the control from the panel, so it is disposed here to
                    // free its handle and children.
                    ctl.Dispose();
                    break;
                }
            }
        }

        //窗口装入时触发的过程
        private void MyDataGridFilterForm_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;//设计模式直接返回
            // Starts the form with one empty condition row, so the user need not press New first.
            buttonNew_Click(sender, e);
        }
        //确定按钮事件
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (null == myGrid) return;
            List<string> filterList = new List<string>();
            List<string> operationList = new List<string>();
            // Controls are visited in panel order, so the expression follows the order in which
            // rows were added.
            foreach (Control ctl in myFlowLayoutPanel1.Controls)
            {
                if (ctl is FilterConditionControl)
                {
                    FilterConditionControl cond = (FilterConditionControl)ctl;
                    // Rows whose GenerateFilterResult returns false are left out, and their
                    // operator is dropped with them.
                    if (cond.GenerateFilterResult())//生成过滤表达式字段
                    {
                        filterList.Add(cond.ColumnFilterString);
                        operationList.Add(cond.OperationString);
                    }
                }
            }
            string allfilterString = string.Empty;
            // Each row's operator joins it to the next row, and the last row's operator is unused:
            // rows ("A > 1", "AND") and ("B = 2", "OR") give "A > 1 AND B = 2 ". With no usable
            // rows the Filter is set to an empty string.
            for (int i = 0; i < filterList.Count; i++)
            {
                allfilterString = allfilterString + filterList[i]+" ";
                if (i < filterList.Count - 1)
                    allfilterString = allfilterString + operationList[i]+" ";
            }
            myGrid.MyDataSource.Filter = allfilterString;
        }
    }
}
