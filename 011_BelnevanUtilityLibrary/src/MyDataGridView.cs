/*
 * Extends DataGridView so that the grid's own DataSource normally stays on an internal
 * MyBindingSource. While MyIsBindSourceUsed is true, the new DataSource and DataMember properties
 * pass through to that binding source; otherwise they go to the base grid. Each change through
 * them rebinds the grid so its columns are mapped again. The Add*Column helpers add columns bound
 * by property name.
 */
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 通过 MyDataSource（BindingSource）绑定数据的 DataGridView，过滤和排序都作用在 MyDataSource 上。
    /// </summary>
    public class MyDataGridView : DataGridView
    {
        /// <summary>
        /// 表格的数据源
        /// </summary>
        public MyBindingSource MyDataSource = new MyBindingSource();
        /// <summary>
        /// 表格所在的窗口
        /// </summary>
        public Form OwnerForm = null;
        public bool MyIsShowHeaderLine = true;
        public bool ibVirtual = false;
        public bool IsImportAllwaysShow = false;
        /// <summary>
        /// Defaults to true, which matches the constructor binding the grid to MyDataSource.
        /// </summary>
        private bool _isbindsourceused = true;

        public MyDataGridView()
        {
            base.DataSource = MyDataSource;
        }

        /// <summary>
        /// true 表示 DataSource 和 DataMember 设给 MyDataSource，表格绑定在 MyDataSource 上
        /// </summary>
        public bool MyIsBindSourceUsed
        {
            get { return _isbindsourceused; }
            set
            {
                _isbindsourceused = value;
                // Turning this off detaches the grid; anything already set on MyDataSource stays
                // there but is no longer shown, and turning it back on reattaches it.
                base.DataSource = value ? MyDataSource : null;
            }
        }

        /// <summary>
        /// Declared with new rather than override, so only code holding a MyDataGridView reference
        /// goes through this routing; a reference typed as DataGridView sets the base property
        /// directly.
        /// </summary>
        public new object DataSource
        {
            get { return MyIsBindSourceUsed ? MyDataSource.DataSource : base.DataSource; }
            set
            {
                if (MyIsBindSourceUsed)
                {
                    MyDataSource.DataSource = value;
                    // Rebinding after the assignment makes the grid pick up the columns of the new
                    // list.
                    Rebind();
                }
                else
                    base.DataSource = value;
            }
        }

        public new string DataMember
        {
            get { return MyIsBindSourceUsed ? MyDataSource.DataMember : base.DataMember; }
            set
            {
                if (MyIsBindSourceUsed)
                {
                    MyDataSource.DataMember = value;
                    Rebind();
                }
                else
                    base.DataMember = value;
            }
        }

        /// <summary>
        /// Mono's DataGridView maps its columns to the binding source's list only as its own DataSource
        /// is set, so a grid already shown (bound in a Load handler) would show empty cells.
        /// </summary>
        private void Rebind()
        {
            // Setting null first makes the following assignment a real change for the grid instead
            // of a repeat of the same source.
            base.DataSource = null;
            base.DataSource = MyDataSource;
        }

        public void AddTextBoxColumn(string dataPropertyName, string headerText, int width)
        {
            AddColumn(new DataGridViewTextBoxColumn(), dataPropertyName, headerText, width);
        }

        public void AddTextBoxHideColumn(string dataPropertyName, string headerText, int width)
        {
            AddColumn(new DataGridViewTextBoxColumn(), dataPropertyName, headerText, width).Visible = false;
        }

        public void AddCheckBoxColumn(string dataPropertyName, string headerText, int width)
        {
            AddColumn(new DataGridViewCheckBoxColumn(), dataPropertyName, headerText, width);
        }

        /// <summary>
        /// Name and DataPropertyName are both the property name, so the column can be found by that
        /// name as well as bound by it; the column is returned so callers such as
        /// AddTextBoxHideColumn can adjust it after it is added.
        /// </summary>
        private DataGridViewColumn AddColumn(DataGridViewColumn column, string dataPropertyName, string headerText, int width)
        {
            column.Name = dataPropertyName;
            column.DataPropertyName = dataPropertyName;
            column.HeaderText = headerText;
            column.Width = width;
            Columns.Add(column);
            return column;
        }
    }
}
