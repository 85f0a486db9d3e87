using System.Data;

namespace Belnevan.CommonService
{
    /// <summary>单据打印服务（报表类型 "0"）。</summary>
    public interface IBillPrint
    {
        /// <summary>打开单据的模板管理器。</summary>
        void ShowDesigner(DataSet ds, string dirid, string dirname);

        /// <summary>选择模板预览打印。</summary>
        bool ShowPreview(DataSet ds, string dirid);

        /// <summary>用默认模板直接打印。</summary>
        bool DirectPrint(DataSet ds, string dirid);
    }
}
