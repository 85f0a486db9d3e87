/*
 * Provides a base document window for the WeifenLuo DockPanel, limited to the document area and
 * shown as a tab whose caption follows Text. Its tab context menu offers Close and a hidden Close
 * Others, which closes the panel's other documents. A minimize system command is swallowed and
 * raised as the FormMinizing callback instead. A form can hold a ModalChildForm, which
 * ModalFormShow docks into the same panel and which takes focus whenever this form is activated.
 * The static NextActivatedForm together with ActivateNextForm hands focus to one pending form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace Belnevan.UtilityLibrary
{
    public class DockFormBase : DockContent
    {
        /// <summary>
        /// Win32 system-command message and wParam codes; WndProc compares the wParam against
        /// SC_MINIMIZE.
        /// </summary>
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_CLOSE = 0xF060;
        const int SC_MINIMIZE = 0xF020;
        const int SC_MAXIMIZE = 0xF030;

        private MyContextMenuStrip myContextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuClose;
        private System.Windows.Forms.ToolStripMenuItem menuCloseOthers;
        private System.ComponentModel.IContainer components = null;

        bool _issingle = true;//true表示Docking当中只能存在一个该form；false表示可以多个

        public bool IsAlwaysShow = false;
        /// <summary>
        /// Shared by all instances. ActivateNextForm activates it once and then clears it, so each
        /// assignment yields at most one activation.
        /// </summary>
        public static DockFormBase NextActivatedForm;
        /// <summary>
        /// While this is set, every activation of this form is forwarded to the child.
        /// </summary>
        public DockFormBase ModalChildForm = null;

        public EventHandler FormMinizing;

        public static void ActivateNextForm()
        {
            if (null != NextActivatedForm)
            {
                NextActivatedForm.Activate();
                NextActivatedForm = null;
            }
        }


        public DockFormBase()
        {
            InitializeComponent();
            if (DesignMode)
            {
                return;
            }
            // Lets the form dock only as a document tab, never as a side panel or floating window.
            DockAreas = DockAreas.Document;
            TabPageContextMenuStrip = myContextMenuStrip1;
            // Close Others starts hidden, so by default the tab menu shows only Close.
            menuCloseOthers.Visible = false;
        }
        public bool IsSingle
        {
            get { return _issingle; }
            set { _issingle = value; }
        }
        /// <summary>
        /// The setter copies the new caption into TabText, so the document tab always shows the
        /// same text as the window title.
        /// </summary>
        public override string Text //子类继承和重写中间属性时应如此写
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                base.TabText = Text;
            }
        }
        /// <summary>
        /// Returns Ignore when there is no child. Otherwise it docks the child as a document in
        /// this form's panel and returns Retry at once, without waiting for the child to close.
        /// </summary>
        public DialogResult ModalFormShow()
        {
            if (null == ModalChildForm)
            {
                return DialogResult.Ignore;
            }
            ModalChildForm.Show(DockPanel, DockState.Document);
            return DialogResult.Retry;
        }
        /// <summary>
        /// Keeps a pending child in front: clicking the parent's tab moves focus straight on to the
        /// child.
        /// </summary>
        private void DockFormBase_Activated(object sender, EventArgs e)
        {
            if (null != ModalChildForm)
            {
                ModalChildForm.Activate();
            }
        }
        private void DockFormBase_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        private void RaiseFormMinizing()
        {
            if (null != FormMinizing)
            {
                FormMinizing(this, new EventArgs());
            }
        }
        protected override void WndProc(ref Message m)
        {
            //拦截窗口最小化  
            if (m.Msg == WM_SYSCOMMAND)
            {
                // Returning without calling base.WndProc cancels the minimize, so the window stays
                // as it is and FormMinizing subscribers choose the response.
                if (m.WParam.ToInt32() == SC_MINIMIZE)
                {
                    RaiseFormMinizing();

                    return;
                }
            }

            //继续传递给框架

            base.WndProc(ref m);
        }

        private void menuClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        void menuCloseOthers_Click(object sender, System.EventArgs e)
        {
            if (null != DockPanel)
            {
                // 关闭文档会改变 Documents，所以先取一份副本再逐个关闭
                IEnumerator<IDockContent> ie = new List<IDockContent>(DockPanel.Documents).GetEnumerator();
                while (ie.MoveNext())
                {
                    if (ie.Current == this)
                    {
                        continue;
                    }
                    //右键弹出菜单出来，如果当前窗口是“锁定的文档”就不关闭

                    if (ie.Current.DockHandler.DockAreas == DockAreas.Document)
                    {
                        ie.Current.DockHandler.Close();
                    }

                }
            }
        }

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
            this.myContextMenuStrip1 = new MyContextMenuStrip();
            this.menuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCloseOthers = new System.Windows.Forms.ToolStripMenuItem();
            this.myContextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myContextMenuStrip1
            // 
            this.myContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuClose,
            this.menuCloseOthers});
            this.myContextMenuStrip1.Name = "myContextMenuStrip1";
            this.myContextMenuStrip1.Size = new System.Drawing.Size(185, 70);
            // 
            // menuClose
            // 
            this.menuClose.Name = "menuClose";
            this.menuClose.Size = new System.Drawing.Size(184, 22);
            this.menuClose.Text = "关闭(&C)";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuCloseOthers
            // 
            this.menuCloseOthers.Name = "menuCloseOthers";
            this.menuCloseOthers.Size = new System.Drawing.Size(184, 22);
            this.menuCloseOthers.Text = "除此之外全部关闭(&A)";
            this.menuCloseOthers.Click += new System.EventHandler(this.menuCloseOthers_Click);
            // 
            // DockFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "DockFormBase";
            this.TabText = "DockFormBase";
            this.Text = "DockFormBase";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DockFormBase_FormClosed);
            this.Activated += new System.EventHandler(this.DockFormBase_Activated);
            this.myContextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
