namespace UIControlLibrary
{
    /// <summary>本库的按钮</summary>
    public class MySimpleButton : DevExpress.XtraEditors.SimpleButton
    {
    }

    /// <summary>本库的标签</summary>
    public class MyLabelControl : DevExpress.XtraEditors.LabelControl
    {
    }

    /// <summary>本库的透视表，由 ExportForm 导出</summary>
    public class MyDevPivotGridControl : DevExpress.XtraPivotGrid.PivotGridControl
    {
    }
}
