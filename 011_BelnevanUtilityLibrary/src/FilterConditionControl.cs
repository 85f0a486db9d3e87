/*
 * Lets a user build one filter condition for a MyDataGridView from a column list, a comparison
 * list, a free-text value and an and/or link to the next condition. The Load handler fills the
 * three drop-downs from ConditionListDataTable. GenerateFilterResult can only succeed after that,
 * because it reads their selected rows. It stores an expression and a link word, which callers
 * then read through ColumnFilterString and OperationString.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 一个过滤条件：列、比较符、值，以及与下一个条件的连接（并且/或者）。
    /// </summary>
    public class FilterConditionControl : UserControl
    {
        private MyComboBox myCbColumn;
        private MyComboBox myCbCompare;
        private MyTextBox myTextValue;
        private MyComboBox myCbOperation;
        /// <summary>
        /// 保存所过滤的 DataGridView对象
        /// </summary>
        public MyDataGridView myGrid = null;
        private string _columnfilter = string.Empty;
        private string _operation = string.Empty;

        public FilterConditionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid must be set before Load runs; without it the drop-downs stay unfilled, nothing
        /// is selected and GenerateFilterResult returns false.
        /// </summary>
        public FilterConditionControl(MyDataGridView inputGrid)
            : this()
        {
            myGrid = inputGrid;
        }

        private void FilterConditionControl_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;//设计模式直接返回
            if (null == myGrid) return;//为空直接返回
            // The column list is built from this grid on each load; "ValueName" is what the user
            // sees and "Value" is the column name that goes into the expression.
            myCbColumn.DataSource = ConditionListDataTable.GetGridColumnTable(myGrid);
            myCbColumn.DisplayMember = "ValueName";
            myCbColumn.ValueMember = "Value";
            // 每个下拉框用自己的表，否则选择会一起变化
            myCbCompare.DataSource = ConditionListDataTable.CompareTable.Copy();
            myCbCompare.DisplayMember = "ValueName";
            myCbCompare.ValueMember = "Value";
            myCbOperation.DataSource = ConditionListDataTable.OperationTable.Copy();
            myCbOperation.DisplayMember = "ValueName";
            myCbOperation.ValueMember = "Value";
        }

        /// <summary>
        /// 本条件的过滤表达式
        /// </summary>
        public string ColumnFilterString
        {
            get { return _columnfilter; }
        }

        /// <summary>
        /// 与下一个条件的连接：and 或 or
        /// </summary>
        public string OperationString
        {
            get { return _operation; }
        }

        /// <summary>
        /// 生成过滤表达式，没有选列或比较符时返回 false
        /// </summary>
        public bool GenerateFilterResult()
        {
            DataRowView drvColumn = (DataRowView)myCbColumn.SelectedItem;
            DataRowView drvCompare = (DataRowView)myCbCompare.SelectedItem;
            DataRowView drvOperation = (DataRowView)myCbOperation.SelectedItem;
            if (null == drvColumn || null == drvCompare || null == drvOperation)
                return false;
            // The column name is wrapped in brackets so names with spaces or symbols still parse
            // in the filter expression.
            string column = "[" + drvColumn["Value"] + "]";
            string compare = drvCompare["Value"].ToString();
            // Single quotes are doubled so the value stays one string literal, for example O'Neil
            // becomes 'O''Neil'.
            string value = myTextValue.Text.Replace("'", "''");
            // With like, the column is converted to text so numeric or date columns can be matched
            // on a substring: value 12 on column Qty gives Convert([Qty], 'System.String') like
            // '%12%', while >= gives [Qty] >= '12'.
            if (compare == "like")
                _columnfilter = "Convert(" + column + ", 'System.String') like '%" + value + "%'";
            else
                _columnfilter = column + " " + compare + " '" + value + "'";
            _operation = drvOperation["Value"].ToString();
            return true;
        }

        private void InitializeComponent()
        {
            this.myCbColumn = new Belnevan.UtilityLibrary.MyComboBox();
            this.myCbCompare = new Belnevan.UtilityLibrary.MyComboBox();
            this.myTextValue = new Belnevan.UtilityLibrary.MyTextBox();
            this.myCbOperation = new Belnevan.UtilityLibrary.MyComboBox();
            this.SuspendLayout();
            // 
            // myCbColumn
            // 
            this.myCbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myCbColumn.Location = new System.Drawing.Point(0, 3);
            this.myCbColumn.Name = "myCbColumn";
            this.myCbColumn.Size = new System.Drawing.Size(120, 20);
            this.myCbColumn.TabIndex = 0;
            // 
            // myCbCompare
            // 
            this.myCbCompare.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myCbCompare.Location = new System.Drawing.Point(124, 3);
            this.myCbCompare.Name = "myCbCompare";
            this.myCbCompare.Size = new System.Drawing.Size(80, 20);
            this.myCbCompare.TabIndex = 1;
            // 
            // myTextValue
            // 
            this.myTextValue.Location = new System.Drawing.Point(208, 3);
            this.myTextValue.Name = "myTextValue";
            this.myTextValue.Size = new System.Drawing.Size(110, 21);
            this.myTextValue.TabIndex = 2;
            // 
            // myCbOperation
            // 
            this.myCbOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myCbOperation.Location = new System.Drawing.Point(322, 3);
            this.myCbOperation.Name = "myCbOperation";
            this.myCbOperation.Size = new System.Drawing.Size(60, 20);
            this.myCbOperation.TabIndex = 3;
            // 
            // FilterConditionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myCbOperation);
            this.Controls.Add(this.myTextValue);
            this.Controls.Add(this.myCbCompare);
            this.Controls.Add(this.myCbColumn);
            this.Name = "FilterConditionControl";
            this.Size = new System.Drawing.Size(385, 26);
            this.Load += new System.EventHandler(this.FilterConditionControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
