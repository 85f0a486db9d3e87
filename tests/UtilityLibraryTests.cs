/*
 * Exercises the utility controls inside real Windows Forms windows: docked tab forms and their tab
 * menu, modal child forms, the grid filter and sort conditions, the tree view menu, the checked
 * list box, the text box adapter, the file name editor, the wait cursor and the retail import
 * form's warnings. Most tests show a host and call Application.DoEvents after each action, so that
 * handles, layout and close events have run before asserting. Child controls are found by their
 * Name through Controls[...] and protected members by reflection, so a renamed child control
 * breaks its lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belnevan.UtilityLibrary;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests
{
    public class UtilityLibraryTests
    {
        /// <summary>
        /// Builds a 600 by 400 host filled by a dock panel themed with DockFormTheme. The host is
        /// shown and messages are pumped before returning, so documents added later have a created
        /// panel to dock into. The caller owns the host and must close it.
        /// </summary>
        static DockPanel DockHost(out Form host)
        {
            host = new Form { Size = new Size(600, 400) };
            DockPanel panel = new DockPanel { Dock = DockStyle.Fill, Theme = new DockFormTheme() };
            host.Controls.Add(panel);
            host.Show();
            Application.DoEvents();
            return panel;
        }

        /// <summary>
        /// Shows a DockFormBase as a document tab titled by the given text and pumps messages, so
        /// the tab exists before the caller asserts on it.
        /// </summary>
        static DockFormBase ShowDocument(DockPanel panel, string title)
        {
            DockFormBase form = new DockFormBase { Text = title };
            form.Show(panel, DockState.Document);
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void DockForms_ShowAsTabs_TabMenuClosesOneThenTheOthers()
        {
            Form host;
            DockPanel panel = DockHost(out host);
            try
            {
                DockFormBase a = ShowDocument(panel, "A");
                DockFormBase b = ShowDocument(panel, "B");
                DockFormBase c = ShowDocument(panel, "C");
                // Tab texts come from the Text set before Show, in showing order, and the form
                // shown last is the active content of the pane.
                Assert.Equal(new[] { "A", "B", "C" }, panel.Documents.Select(d => d.DockHandler.TabText).ToArray());
                Assert.Same(c, c.Pane.ActiveContent);

                b.TabPageContextMenuStrip.Items[0].PerformClick();   // 关闭
                Application.DoEvents();
                // The first tab menu item disposes the form, not just hides it, and the remaining
                // documents A and C keep their order.
                Assert.True(b.IsDisposed);
                Assert.Equal(new IDockContent[] { a, c }, panel.Documents.ToArray());

                a.TabPageContextMenuStrip.Items[1].PerformClick();   // 除此之外全部关闭
                Application.DoEvents();
                // The second item closes every document except the one whose menu was used, so of
                // A and C only A remains.
                Assert.Equal(new IDockContent[] { a }, panel.Documents.ToArray());
                Assert.True(c.IsDisposed);
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void DockFormModal_CallsBackOnceAndHandsActivationToParent()
        {
            Form host;
            DockPanel panel = DockHost(out host);
            try
            {
                DockFormBase parent = ShowDocument(panel, "Parent");
                // With no modal child, ModalFormShow returns Ignore. Once a child is assigned, it
                // returns Retry and the child becomes the active content.
                Assert.Equal(DialogResult.Ignore, parent.ModalFormShow());

                // The link is set both ways: the child knows its parent through ModalParentForm,
                // and the parent holds the child in ModalChildForm.
                DockFormModalBase child = new DockFormModalBase { Text = "Child", ModalParentForm = parent };
                parent.ModalChildForm = child;
                int calls = 0;
                child.ModalChildCallBack += (s, e) => calls++;
                bool cancelOnce = true;
                // Only the first close attempt is cancelled and later ones go through, so a
                // cancelled close and a completed close can be compared.
                child.FormClosing += (s, e) => { e.Cancel = cancelOnce; cancelOnce = false; };

                Assert.Equal(DialogResult.Retry, parent.ModalFormShow());
                Application.DoEvents();
                Assert.Same(child, parent.Pane.ActiveContent);

                child.Close();                  // cancelled: reports, stays open
                Application.DoEvents();
                Assert.Equal(1, calls);
                Assert.False(child.IsDisposed);

                child.Close();
                Application.DoEvents();
                // The count stays at 1, so the completed close does not raise ModalChildCallBack
                // again.
                Assert.Equal(1, calls);
                Assert.True(child.IsDisposed);
                // After the child closes, the parent's ModalChildForm and the static
                // NextActivatedForm are both cleared and the parent is active again in its pane.
                Assert.Null(parent.ModalChildForm);
                Assert.Null(DockFormBase.NextActivatedForm);
                Assert.Same(parent, parent.Pane.ActiveContent);
            }
            finally
            {
                host.Close();
            }
        }

        /// <summary>
        /// The filter and sort tests rely on these four rows: the codes starting with A are A1 and
        /// A4, and the quantities are 3, 5, 8 and 10.
        /// </summary>
        static DataTable SkuTable()
        {
            DataTable t = new DataTable("Sku");
            t.Columns.Add("Code", typeof(string));
            t.Columns.Add("Qty", typeof(int));
            t.Rows.Add("A1", 3);
            t.Rows.Add("B2", 5);
            t.Rows.Add("C3", 8);
            t.Rows.Add("A4", 10);
            return t;
        }

        /// <summary>
        /// Columns are added by AddTextBoxColumn, then the grid is bound to a DataSet with
        /// DataMember naming the Sku table. AllowUserToAddRows is off so that Codes sees only the
        /// four data rows, and the host is shown so the rows are created.
        /// </summary>
        static MyDataGridView SkuGrid(Form host)
        {
            MyDataGridView grid = new MyDataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            grid.AddTextBoxColumn("Code", "编码", 80);
            grid.AddTextBoxColumn("Qty", "数量", 60);
            host.Controls.Add(grid);
            DataSet ds = new DataSet();
            ds.Tables.Add(SkuTable());
            grid.DataSource = ds;
            grid.DataMember = "Sku";
            host.Show();
            Application.DoEvents();
            return grid;
        }

        /// <summary>
        /// Reads the Code cell of each grid row in display order, so the result reflects any filter
        /// or sort currently applied.
        /// </summary>
        static string[] Codes(MyDataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Code"].Value).ToArray();
        }

        /// <summary>
        /// Fills one filter condition through its named children: column and compare by
        /// SelectedValue, the value as typed text, and the operation that joins this condition to
        /// the next.
        /// </summary>
        static void Choose(Control condition, string column, string compare, string value, string operation)
        {
            ((ComboBox)condition.Controls["myCbColumn"]).SelectedValue = column;
            ((ComboBox)condition.Controls["myCbCompare"]).SelectedValue = compare;
            condition.Controls["myTextValue"].Text = value;
            ((ComboBox)condition.Controls["myCbOperation"]).SelectedValue = operation;
        }

        [Fact]
        public void FilterForm_TwoConditionsJoinedByTheirOperationFilterTheGrid_DeleteRemovesTheLast()
        {
            Form host = new Form();
            MyDataGridView grid = SkuGrid(host);
            MyDataGridFilterForm filter = new MyDataGridFilterForm(grid);
            try
            {
                filter.Show();
                Application.DoEvents();
                Control.ControlCollection conditions = filter.Controls["myFlowLayoutPanel1"].Controls;
                Assert.Single(conditions);                           // opens with one empty condition
                ((Button)filter.Controls["buttonNew"]).PerformClick();
                Application.DoEvents();
                // buttonNew appends a second condition after the first one.
                Assert.Equal(2, conditions.Count);

                // First pass, Qty > 4 and Code like A: of B2 (5), C3 (8) and A4 (10), only A4
                // matches A, so one row stays.
                Choose(conditions[0], "Qty", ">", "4", "and");
                Choose(conditions[1], "Code", "like", "A", "and");
                ((Button)filter.Controls["buttonOk"]).PerformClick();
                Assert.Equal(new[] { "A4" }, Codes(grid));

                Choose(conditions[0], "Qty", "<", "4", "or");
                Choose(conditions[1], "Code", "=", "C3", "and");    // the last operation is never used
                ((Button)filter.Controls["buttonOk"]).PerformClick();
                // The filter text puts each value in quotes, joins the two conditions by the first
                // condition's operation and ends with a space. Qty < 4 keeps A1 (3), and Code = C3
                // adds C3.
                Assert.Equal("[Qty] < '4' or [Code] = 'C3' ", grid.MyDataSource.Filter);
                Assert.Equal(new[] { "A1", "C3" }, Codes(grid));

                // One add and then two deletes remove the newest condition first and then the
                // second, leaving only the original first condition control.
                Control first = conditions[0];
                ((Button)filter.Controls["buttonNew"]).PerformClick();
                ((Button)filter.Controls["buttonDelete"]).PerformClick();
                ((Button)filter.Controls["buttonDelete"]).PerformClick();
                Assert.Equal(new[] { first }, conditions.Cast<Control>().ToArray());
            }
            finally
            {
                filter.Close();
                host.Close();
            }
        }

        [Fact]
        public void SortCondition_GivesColumnAndOrderForTheGrid()
        {
            Form host = new Form();
            MyDataGridView grid = SkuGrid(host);
            try
            {
                // Built with the grid, the sort control takes Qty and DESC, GenerateSortResult
                // succeeds, and SortResultString holds the column, the order and a trailing space,
                // which DataView.Sort accepts as given.
                SortConditionControl sort = new SortConditionControl(grid);
                host.Controls.Add(sort);
                Application.DoEvents();
                ((ComboBox)sort.Controls["myCbColumn"]).SelectedValue = "Qty";
                ((ComboBox)sort.Controls["myCbOrder"]).SelectedValue = "DESC";
                Assert.True(sort.GenerateSortResult());
                Assert.Equal("Qty DESC ", sort.SortResultString);
                grid.MyDataSource.Sort = sort.SortResultString;
                // Descending by quantity: 10, 8, 5, 3.
                Assert.Equal(new[] { "A4", "C3", "B2", "A1" }, Codes(grid));

                SortConditionControl noGrid = new SortConditionControl();
                host.Controls.Add(noGrid);
                Application.DoEvents();
                // Built without a grid, GenerateSortResult reports false.
                Assert.False(noGrid.GenerateSortResult());
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void TreeViewContextMenu_ItemsExpandAndCollapseNodesAndTree()
        {
            Form host = new Form();
            // Two roots, one with a two-level subtree, so that expanding one level, expanding all
            // below a node and expanding the whole tree give different results.
            MyTreeView tree = new MyTreeView { Dock = DockStyle.Fill };
            TreeNode root = tree.Nodes.Add("root");
            TreeNode child = root.Nodes.Add("child");
            child.Nodes.Add("leaf");
            TreeNode other = tree.Nodes.Add("other");
            other.Nodes.Add("x");
            host.Controls.Add(tree);
            host.Show();
            try
            {
                // AddContextMenu attaches a TreeViewContextMenu, whose items are used by index;
                // this test clicks indices 0, 1, 2, 4 and 5.
                MyTreeView.AddContextMenu(tree);
                ToolStripItemCollection items = tree.ContextMenuStrip.Items;
                Assert.IsType<TreeViewContextMenu>(tree.ContextMenuStrip);

                tree.SelectedNode = null;
                items[0].PerformClick();                       // no node selected: nothing happens
                Assert.False(root.IsExpanded);

                tree.SelectedNode = root;
                items[0].PerformClick();                       // 展开: one level
                Assert.True(root.IsExpanded);
                Assert.False(child.IsExpanded);
                items[2].PerformClick();                       // 全部展开选中节点
                Assert.True(child.IsExpanded);
                // Expanding everything under root leaves the other root collapsed.
                Assert.False(other.IsExpanded);
                items[1].PerformClick();                       // 收缩
                Assert.False(root.IsExpanded);

                items[4].PerformClick();                       // 全部展开树
                Assert.True(root.IsExpanded && child.IsExpanded && other.IsExpanded);
                items[5].PerformClick();                       // 全部收缩树
                Assert.False(root.IsExpanded || child.IsExpanded || other.IsExpanded);
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void CheckedListBox_KeepsValuesBesideTheShownTexts()
        {
            // Each item shows its text and keeps its value beside it. The check state is given as
            // a bool or a CheckState, and an item added without one is Unchecked.
            MyCheckedListBox box = new MyCheckedListBox();
            box.AddMyItem("仓库", "WH");
            box.AddMyItem("门店", "SHOP", true);
            box.AddMyItem("供应商", "SUP", CheckState.Indeterminate);

            Assert.Equal(new object[] { "仓库", "门店", "供应商" }, box.Items.Cast<object>().ToArray());
            Assert.Equal(new[] { CheckState.Unchecked, CheckState.Checked, CheckState.Indeterminate },
                Enumerable.Range(0, 3).Select(box.GetItemCheckState).ToArray());
            Assert.Equal("SHOP", box.GetValueByText("门店"));
            // A text that was never added gives an empty string rather than null.
            Assert.Equal(string.Empty, box.GetValueByText("客户"));
        }

        [Fact]
        public void TextBoxDisplayAdapter_TypingOrEnterOnEmptyBoxAsksForTheDropDown()
        {
            TextBoxDisplayAdapter adapter = new TextBoxDisplayAdapter();
            int dropDowns = 0;
            adapter.DropDown += (s, e) => dropDowns++;
            TextBox box = (TextBox)adapter.DisplayControl;
            // OnKeyPress is protected, so it is invoked by reflection to feed keys to the
            // adapter's TextBox without a focused window.
            MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);

            keyPress.Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            // Enter on an empty box raises DropDown, and an ordinary letter does not.
            Assert.Equal(1, dropDowns);
            keyPress.Invoke(box, new object[] { new KeyPressEventArgs('a') });
            Assert.Equal(1, dropDowns);
            box.Text = "A1";
            // Setting the text raises DropDown, while Enter on a box that already holds text does
            // not.
            Assert.Equal(2, dropDowns);
            keyPress.Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            Assert.Equal(2, dropDowns);
        }

        /// <summary>
        /// A minimal type descriptor context whose Instance is itself, so
        /// TypeDescriptor.GetProperties yields a writable FileName and a getter-only ReadOnlyName
        /// to hand to the editor.
        /// </summary>
        class EditedProperty : ITypeDescriptorContext
        {
            public string FileName { get; set; }
            public string ReadOnlyName { get { return FileName; } }
            public PropertyDescriptor Property;
            public IContainer Container { get { return null; } }
            public object Instance { get { return this; } }
            public PropertyDescriptor PropertyDescriptor { get { return Property; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void FilenameEditor_OffersItsDialogOnlyForAWritableProperty()
        {
            UIFilenameEditor editor = new UIFilenameEditor();
            EditedProperty context = new EditedProperty();
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(context);

            context.Property = props["FileName"];
            // The editor offers its modal dialog only for a writable property. A read-only
            // property or a null context gives None.
            Assert.Equal(System.Drawing.Design.UITypeEditorEditStyle.Modal, editor.GetEditStyle(context));
            context.Property = props["ReadOnlyName"];
            Assert.Equal(System.Drawing.Design.UITypeEditorEditStyle.None, editor.GetEditStyle(context));
            Assert.Equal(System.Drawing.Design.UITypeEditorEditStyle.None, editor.GetEditStyle(null));
            // With a null context and provider, the value comes back unchanged.
            Assert.Equal("a.txt", editor.EditValue(null, null, "a.txt"));
        }

        [Fact]
        public void WaitingCursor_ShowsTheWaitCursorUntilDisposed()
        {
            using (Form form = new Form())
            {
                using (new WaitingCursor(form))
                {
                    // The form shows WaitCursor only while the WaitingCursor lives; after disposal
                    // it shows Arrow. A null form is accepted by both the constructor and Dispose.
                    Assert.Equal(Cursors.WaitCursor, form.Cursor);
                }
                Assert.Equal(Cursors.Arrow, form.Cursor);
                new WaitingCursor(null).Dispose();
            }
        }

        /// <summary>
        /// Runs the click while a timer closes the first message box with the program's caption; gives its text, or
        /// null when none opened (Mono's message box keeps its text in msgbox_text).
        /// </summary>
        static string AnswerMessageBox(Action click)
        {
            string text = null;
            // Every 300 ms while the click's modal loop runs, the timer looks for a visible form
            // titled with MsgBoxHelper.Caption, and it stops once one is found.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Text == MsgBoxHelper.Caption && f.Visible)
                    {
                        timer.Stop();
                        // The private field is read through the form's runtime type, as the
                        // summary describes, then the box is closed so that click can return.
                        text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        f.Close();
                    }
                }
            };
            timer.Start();
            click();
            // If no box opened, the timer is disposed without having fired a match and null is
            // returned.
            timer.Dispose();
            return text;
        }

        [Fact]
        public void RetailImportForm_WithNoSheetRefusesAnalyseWithItsWarning()
        {
            RetailImportForm form = new RetailImportForm();
            try
            {
                form.Show();
                Application.DoEvents();
                // The grid on the first tab page reports the import form as its OwnerForm.
                Assert.Same(form, ((MyDataGridView)form.Controls["myTabControl1"].Controls[0].Controls["myDataGridView1"]).OwnerForm);

                string warning = AnswerMessageBox(((Button)form.Controls["buttonAnalyse"]).PerformClick);
                // With no sheet loaded, Analyse shows this warning, while Check opens no message
                // box at all.
                Assert.Equal("没有可转换的Excel数据。请重新选择文件或Sheet.", warning);
                Assert.Null(AnswerMessageBox(((Button)form.Controls["buttonCheck"]).PerformClick));
            }
            finally
            {
                form.Close();
            }
        }
    }
}
