using System.Data;

namespace Belnevan.CommonService
{
    /// <summary>定义生成打印数据的接口。</summary>
    public interface IPrintDataHandler
    {
        /// <summary>根据模板来源，生成打印模板数据。</summary>
        /// <param name="templetSource"></param>
        /// <returns></returns>
        DataSet PrepareDataTemplet(DataSet templetSource);

        /// <summary>根据数据来源，生成打印数据。</summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        DataSet PrepareDataSource(DataSet dataSource);
    }
}
