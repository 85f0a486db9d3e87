/*
 * Base class for data access objects that fill DataSets through a DirectDbManger_V10 instance. The
 * constructor calls the virtual SetDbContext so that derived classes can prepare the manager. The
 * two FillDataSet overloads send either a bare command or a MyDbCommandItem with its parameters,
 * and they return the same DataSet they were given.
 */
using System.Linq;
using System.Data;

namespace Belnevan.DatabaseLibrary
{
    public class _DALBase_V10
    {
        DirectDbManger_V10 d = new DirectDbManger_V10();

        public _DALBase_V10()
        {
            // As a virtual call from the base constructor, an override runs before the derived
            // class's constructor body.
            SetDbContext();
        }

        public DirectDbManger_V10 CurDbManager
        {
            get { return d; }
        }

        protected System.Data.DataSet FillDataSet(string cmdtext, System.Data.CommandType cmdtype, System.Data.DataSet data, string tablename)
        {
            if (null == CurDbManager)
            {
                d = new DirectDbManger_V10();
            }
            d.FillData(cmdtext, cmdtype, data, tablename);

            return data;
        }

        /// <summary>
        /// 和下个重载函数是比较新的方法，用于参数化的存储过程示例，
        /// 主要用来方便地指定数据连接参数。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tablename"></param>
        /// <param name="cmdItem"></param>
        /// <returns></returns>
        protected System.Data.DataSet FillDataSet(System.Data.DataSet data, string tablename, MyDbCommandItem cmdItem)
        {
            if (null == CurDbManager)
            {
                d = new DirectDbManger_V10();
            }
            // MyListParameters is passed as an array; a null cmdItem throws before any fill.
            d.FillData(cmdItem.MyCommandText, cmdItem.MyCommandType,
                  data, tablename, cmdItem.MyListParameters.ToArray());

            return data;
        }

        protected virtual void SetDbContext()
        {
        }

    }
}
