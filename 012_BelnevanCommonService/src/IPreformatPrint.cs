using System.Data;

namespace Belnevan.CommonService
{
    /// <summary>预格式（套打）打印服务（报表类型 "1"）。</summary>
    public interface IPreformatPrint
    {
        /// <summary>打开单据的模板管理器。</summary>
        void ShowDesigner(DataSet ds, string dirid, string dirname);

        /// <summary>打开指定模板的设计器，模板不存在时先新建。</summary>
        void DirectDesigner(DataSet ds, string dirid, string dirname);

        /// <summary>选择模板预览打印。</summary>
        bool ShowPreview(DataSet ds, string dirid);

        /// <summary>用指定模板直接打印到指定打印机。</summary>
        bool DirectPrint(DataSet ds, string dirid, string dirname, string printerName);
    }
}
