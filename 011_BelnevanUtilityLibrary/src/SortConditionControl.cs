/*
 * Shows one sort key as two drop-down lists, one for a column of myGrid and one for a sort order,
 * and turns the pair into a "column order " fragment. The lists are filled on Load from
 * ConditionListDataTable. GenerateSortResult therefore gives a result only after the control has
 * loaded with a grid, and the caller reads the fragment from SortResultString.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 排序表达式设置窗口。
    /// </summary>
    public class SortConditionControl : UserControl
    {
        private MyComboBox myCbColumn;
        private MyComboBox myCbOrder;
        /// <summary>
        /// 变量
        /// </summary>
        public MyDataGridView myGrid = null;//保存所过滤的 DataGridView对象
        private string _sortresult = string.Empty;  
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SortConditionControl ()
        {
            InitializeComponent ();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="inputGrid">要排序的DataGridView</param>
        public SortConditionControl(MyDataGridView inputGrid)
            : this()
        {
            myGrid = inputGrid;
        }
        /// <summary>
        /// 装入时的过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SortConditionControl_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;//设计模式直接返回
            // With no grid the lists stay unbound and empty, so GenerateSortResult later returns
            // false.
            if (null == myGrid) return;//为空直接返回
            myCbColumn.DataSource = ConditionListDataTable.GetGridColumnTable(myGrid);
            myCbColumn.DisplayMember = "ValueName";
            myCbColumn.ValueMember = "Value";
            // Copy gives this list its own table instead of binding it to the shared OrderTable
            // instance.
            myCbOrder.DataSource = ConditionListDataTable.OrderTable.Copy();
            myCbOrder.DisplayMember = "ValueName";
            myCbOrder.ValueMember = "Value";
        }
        /// <summary>
        /// 排序结果
        /// </summary>
        public string SortResultString
        {
            get { return _sortresult; }
            set { _sortresult = value; }
        }
        /// <summary>
        /// 进行排序
        /// </summary>
        /// <returns></returns>
        public bool GenerateSortResult()
        {
            // Each item is a DataRowView because both lists are bound to DataTables; SelectedItem
            // is null when a list is empty.
            DataRowView drvColumn = (DataRowView)myCbColumn.SelectedItem;
            DataRowView drvOrder = (DataRowView )myCbOrder.SelectedItem;
            if (null == drvColumn || null == drvOrder)
                return false;
            // Joins the two Value fields, so for example "Age" and "DESC" give "Age DESC " with a
            // trailing space; when false is returned, SortResultString keeps its earlier value.
            SortResultString = drvColumn["Value"] + " " + drvOrder["Value"]+" ";
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.myCbColumn = new Belnevan.UtilityLibrary.MyComboBox();
            this.myCbOrder = new Belnevan.UtilityLibrary.MyComboBox();
            this.SuspendLayout();
            // 
            // myCbColumn
            // 
            this.myCbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myCbColumn.FormattingEnabled = true;
            this.myCbColumn.Location = new System.Drawing.Point(0, 3);
            this.myCbColumn.Name = "myCbColumn";
            this.myCbColumn.Size = new System.Drawing.Size(159, 20);
            this.myCbColumn.TabIndex = 0;
            // 
            // myCbOrder
            // 
            this.myCbOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myCbOrder.FormattingEnabled = true;
            this.myCbOrder.Location = new System.Drawing.Point(168, 3);
            this.myCbOrder.Name = "myCbOrder";
            this.myCbOrder.Size = new System.Drawing.Size(72, 20);
            this.myCbOrder.TabIndex = 1;
            // 
            // SortConditionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myCbOrder);
            this.Controls.Add(this.myCbColumn);
            this.Name = "SortConditionControl";
            this.Size = new System.Drawing.Size(247, 24);
            this.Load += new System.EventHandler(this.SortConditionControl_Load);
            this.ResumeLayout(false);

        }


        #endregion
    }
}
