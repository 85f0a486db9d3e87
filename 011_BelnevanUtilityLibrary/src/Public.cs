/*
 * BillOperationStateText supplies the display caption for each BillOperationState. The array is
 * indexed by the enum's numeric value and holds one entry per member. WaitingCursor shows the wait
 * cursor on a form from construction until Dispose or finalization, which sets the arrow cursor
 * once.
 */
using System;
using System.Windows.Forms;


namespace Belnevan.UtilityLibrary
{
    public class BillState
    {
        public BillState()
        {
        }

        /// <summary>
        /// Index with the cast enum: (int)BillOperationState.Audit is 4, which gives "审核". A new
        /// enum member needs a caption at the same position.
        /// </summary>
        public static string[] BillOperationStateText = new string[] {
            "",  "查看",  "新增",  "编辑",
            "审核",  "取消审核",  "拣货",  "出库记账",
            "取消出库",  "验收入库",  "取消验收",  "删除"
            ,"打印预览"
        };
    }

    /// <summary>
    /// 单据操作状态，顺序与 BillState.BillOperationStateText 一致
    /// </summary>
    public enum BillOperationState
    {
        None,
        View,
        New,
        Edit,
        Audit,
        CancelAudit,
        Pick,
        OutStockPost,
        CancelOutStock,
        InStockAccept,
        CancelAccept,
        Delete,
        PrintPreview
    }

    public class WaitingCursor : IDisposable
    {
        Form frm = null;
        public WaitingCursor(Form inputForm)
        {
            frm = inputForm;
            if (null != frm)
            {
                frm.Cursor = Cursors.WaitCursor;
            }
        }
        ~WaitingCursor()
        {
            DisposeFunction();
        }
        private bool disposed = false;
        public void Dispose()
        {
            DisposeFunction();
            GC.SuppressFinalize(true);
        }

        private void DisposeFunction()
        {
            if (!disposed)
            {
                if (null != frm)
                {
                    // Sets the Arrow cursor rather than whatever cursor the form had before.
                    frm.Cursor = Cursors.Arrow;
                }
            }
            // Set after the first call, so any further Dispose or finalizer call changes nothing.
            disposed = true;
        }
    }
}
