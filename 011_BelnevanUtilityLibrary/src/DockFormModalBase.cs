/*
 * Implements a pseudo-modal child that reports back to ModalParentForm when it closes. The first
 * FormClosing runs FormClosingPre, lets MakeCallbackResult fill CallBackArgs, and raises
 * ModalChildCallBack on the UI thread. Focus then returns to the parent through the static
 * NextActivatedForm. After the close, MethodFormClosed clears the parent's ModalChildForm link,
 * which stops the parent forwarding activation to this form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Belnevan.UtilityLibrary
{
    public class DockFormModalBase : DockFormBase
    {
        private System.ComponentModel.IContainer components = null;

        public DockFormModalBase()
        {
            InitializeComponent();
        }

        public DockFormBase ModalParentForm = null;
        public bool IsNeedCallBack = true;

        public BillOperationState CurrentState = BillOperationState.View;
        /// <summary>
        /// Ensures the callback fires on the first FormClosing only. A later closing pass, such as
        /// a retry after a cancelled close, skips it.
        /// </summary>
        private bool IfFirstRun = true;

        private void DockFormModalBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormClosingPre();
            if (IfFirstRun)
            {
                MakeCallbackResult();
                Raise_ModalChildCallBack(CallBackArgs);
                IfFirstRun = false;
            }
            // ActivateNextForm consumes the value, so the call in MethodFormClosed does nothing
            // unless something reassigns NextActivatedForm in between.
            DockFormBase.NextActivatedForm = ModalParentForm;
            DockFormBase.ActivateNextForm();
        }
        protected virtual void FormClosingPre()
        {

        }

        private void DockFormModalBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            MethodFormClosed();
        }

        /// <summary>
        /// A single instance reused for each callback; MakeCallbackResult resets it before it is
        /// filled.
        /// </summary>
        private ModalCallBackEventArgs _callbackargs = new ModalCallBackEventArgs();
        public ModalCallBackEventArgs CallBackArgs
        {
            get
            {
                return _callbackargs;
            }
        }

        public event EventHandler<ModalCallBackEventArgs> ModalChildCallBack;

        protected void Raise_ModalChildCallBack(ModalCallBackEventArgs e)
        {
            if (null == ModalChildCallBack)
            {
                return;
            }
            // Marshals the raise through Invoke when closing happens off the UI thread, so
            // handlers can touch controls.
            if (this.InvokeRequired)
            {
                this.Invoke(ModalChildCallBack, this, e);
            }
            else
            {
                ModalChildCallBack(this, e);
            }
        }

        /// <summary>
        /// Subclasses override this to put their result into CallBackArgs, calling base to reset it
        /// first.
        /// </summary>
        protected virtual void MakeCallbackResult()
        {
            CallBackArgs.Reset();
        }

        protected virtual void MethodFormClosed()
        {
            if (null != ModalParentForm)
            {
                ModalParentForm.ModalChildForm = null;
                DockFormBase.ActivateNextForm();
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
            this.SuspendLayout();
            // 
            // DockFormModalBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "DockFormModalBase";
            this.TabText = "Form2";
            this.Text = "Form2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DockFormModalBase_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DockFormModalBase_FormClosing);
            this.ResumeLayout(false);
        }


    }
}
