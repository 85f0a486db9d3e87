using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belnevan.UtilityLibrary;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests
{
    public class UtilityLibraryTests
    {
        static DockPanel DockHost(out Form host)
        {
            host = new Form { Size = new Size(600, 400) };
            DockPanel panel = new DockPanel { Dock = DockStyle.Fill, Theme = new DockFormTheme() };
            host.Controls.Add(panel);
            host.Show();
            Application.DoEvents();
            return panel;
        }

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
                Assert.Equal(new[] { "A", "B", "C" }, panel.Documents.Select(d => d.DockHandler.TabText).ToArray());
                Assert.Same(c, c.Pane.ActiveContent);

                b.TabPageContextMenuStrip.Items[0].PerformClick();   // 关闭
                Application.DoEvents();
                Assert.True(b.IsDisposed);
                Assert.Equal(new IDockContent[] { a, c }, panel.Documents.ToArray());

                a.TabPageContextMenuStrip.Items[1].PerformClick();   // 除此之外全部关闭
                Application.DoEvents();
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
                Assert.Equal(DialogResult.Ignore, parent.ModalFormShow());

                DockFormModalBase child = new DockFormModalBase { Text = "Child", ModalParentForm = parent };
                parent.ModalChildForm = child;
                int calls = 0;
                child.ModalChildCallBack += (s, e) => calls++;
                bool cancelOnce = true;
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
                Assert.Equal(1, calls);
                Assert.True(child.IsDisposed);
                Assert.Null(parent.ModalChildForm);
                Assert.Null(DockFormBase.NextActivatedForm);
                Assert.Same(parent, parent.Pane.ActiveContent);
            }
            finally
            {
                host.Close();
            }
        }
    }
}
