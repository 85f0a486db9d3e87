/*
 * A static facade that forwards queries, fills and connection tests to one shared DirectDbManger
 * instance held in a static field. ReInit swaps that instance, and DBSharedConfig calls it
 * whenever the connection string or timeout changes, so later calls go to a fresh manager. The
 * ByList methods turn a SqlSelectParameterList into a DbParameter array; when the list is null or
 * empty they call the no-parameter form or pass a null array. RunStoreProcedureTable fills
 * parameters from positional strings and runs the procedure into a new DataSet. It then appends a
 * table of the non-input parameter names and values.
 */
using System;
using System.Data;
using System.Data.Common;
using Licensing;

namespace Belnevan.DatabaseLibrary
{
    public class DirectDbHelper
    {
        /// <summary>
        /// 连接实例
        /// </summary>
        static DirectDbManger _manager = new DirectDbManger();
        /// <summary>
        /// 重新创建连接实例
        /// </summary>
        public static void ReInit()
        {
            // The old instance is only dereferenced here, not disposed. Each forwarding method
            // reads the field once, so a call already under way keeps using the instance it
            // started with.
            _manager = new DirectDbManger();
        }

        /// <summary>
        /// 执行一条非数据查询命令
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <returns>执行成功返回True</returns>
        public static bool ExecuteNonQuery(String cmdtext, CommandType cmdtype)
        {
            return _manager.ExecuteNonQuery(cmdtext, cmdtype);
        }

        /// <summary>
        /// 执行一条非数据查询命令
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="parms">命令参数</param>
        /// <returns>执行成功返回True</returns>
        public static bool ExecuteNonQuery(String cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            // A call with no parameters binds to the two-argument overload above, not to this one
            // with an empty array.
            return _manager.ExecuteNonQuery(cmdtext, cmdtype, parms);
        }

        /// <summary>
        /// 批量执行sql语句
        /// </summary>
        /// <param name="sqlList">sql语句集合</param>
        /// <returns>执行成功返回True</returns>
        public static bool ExecuteBatchNonQuery(params string[] sqlList)
        {
            // Called with no arguments, sqlList is an empty array, not null.
            return _manager.ExecuteBatchNonQuery(sqlList);
        }

        /// <summary>
        /// 执行一条命令并返回一个数据读取器
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <returns>数据读取器</returns>
        public static DbDataReader ExecuteReader(String cmdtext, CommandType cmdtype)
        {
            // Nothing here closes the returned reader; disposing it is left to the caller.
            return _manager.ExecuteReader(cmdtext, cmdtype);
        }

        /// <summary>
        /// 执行一条命令并返回一个数据读取器
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="parms">命令参数</param>
        /// <returns>数据读取器</returns>
        public static DbDataReader ExecuteReader(String cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            return _manager.ExecuteReader(cmdtext, cmdtype, parms);
        }

        /// <summary>
        /// 执行一条命令并返回一个对象数据
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <returns>返回结果集中第一行第一列的值</returns>
        public static object ExecuteScalar(String cmdtext, CommandType cmdtype)
        {
            return _manager.ExecuteScalar(cmdtext, cmdtype);
        }

        /// <summary>
        /// 执行一条命令并返回一个对象数据
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="parms">命令参数</param>
        /// <returns>返回结果集中第一行第一列的值</returns>
        public static object ExecuteScalar(String cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            return _manager.ExecuteScalar(cmdtext, cmdtype, parms);
        }

        /// <summary>
        /// 用数据填充数据表
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="data">数据表</param>
        /// <returns>数据表</returns>
        public static DataTable FillData(String cmdtext, CommandType cmdtype, DataTable table)
        {
            return _manager.FillData(cmdtext, cmdtype, table);
        }

        /// <summary>
        /// 用数据填充数据表
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="data">数据表</param>
        /// <param name="parms">命令参数</param>
        /// <returns>数据表</returns>
        public static DataTable FillData(String cmdtext, CommandType cmdtype, DataTable table, params DbParameter[] parms)
        {
            return _manager.FillData(cmdtext, cmdtype, table, parms);
        }

        /// <summary>
        /// 用数据填充数据集
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="data">数据集</param>
        /// <param name="tablename">数据表名，在数据集中的表名</param>
        /// <returns>数据集</returns>
        public static DataSet FillData(String cmdtext, CommandType cmdtype, DataSet ds, string tablename)
        {
            return _manager.FillData(cmdtext, cmdtype, ds, tablename);
        }

        /// <summary>
        /// 用数据填充数据集
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="data">数据集</param>
        /// <param name="tablename">数据表名，在数据集中的表名</param>
        /// <param name="parms">命令参数</param>
        /// <returns>数据集</returns>
        public static DataSet FillData(String cmdtext, CommandType cmdtype, DataSet ds, string tablename, params DbParameter[] parms)
        {
            return _manager.FillData(cmdtext, cmdtype, ds, tablename, parms);
        }

        /// <summary>
        /// 用数据填充数据集，默认表名为空
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="data">数据集</param>
        /// <param name="parms">命令参数</param>
        /// <returns>数据集</returns>
        public static DataSet FillData(String cmdtext, CommandType cmdtype, DataSet ds, params DbParameter[] parms)
        {
            return _manager.FillData(cmdtext, cmdtype, ds, parms);
        }

        /// <summary>
        /// 用查询出的表数据(某范围)填充DataSet
        /// (需要用户自己判断数据集中是否已经存在指定同名表，不存在自己新建)
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="data">数据集</param>
        /// <param name="istart">从结果集第几条开始</param>
        /// <param name="icount">查询数据条数</param>
        /// <param name="tblname">表名</param>
        /// <param name="parms">命令参数</param>
        /// <returns>数据集</returns>
        public static DataSet FillData(String cmdtext, CommandType cmdtype, DataSet ds, int istart, int icount, string tblname, params DbParameter[] parms)
        {
            // istart and icount are forwarded untouched. No range check happens here, so negative
            // or oversized values reach the manager as given.
            return _manager.FillData(cmdtext, cmdtype, ds, istart, icount, tblname, parms);
        }

        /// <summary>
        /// 测试数据库连接字符串
        /// </summary>
        /// <param name="inputConnectionString"></param>
        /// <returns></returns>
        public static bool TestConnection(string inputConnectionString)
        {
            // The string is only handed to the manager for the test; nothing here assigns
            // CurrentDbString or the parsed DBSharedConfig values.
            return _manager.TestConnection(inputConnectionString);
        }

        /// <summary>
        /// 测试数据库连接默认的连接字符串
        /// </summary>
        /// <returns></returns>
        public static bool TestConnection()
        {
            // Tests the default connection of whichever manager instance is current, which after a
            // ReInit is the replacement.
            return _manager.TestConnection();
        }

        /// <summary>
        /// 通过传入的参数列表执行查询取第一行第一列
        /// </summary>
        /// <param name="cmdtext">执行语句</param>
        /// <param name="cmdtype">执行类型</param>
        /// <param name="parmlist">参数列表</param>
        /// <returns></returns>
        public static object ExecuteScalarByList(String cmdtext, CommandType cmdtype, SqlSelectParameterList parmlist)
        {
            // A null list and an empty list are treated alike.
            if (null == parmlist || parmlist.ParmCount == 0)
            {
                // The cast passes null as the array itself, so the manager receives a null array
                // rather than an array holding one null parameter.
                return _manager.ExecuteScalar(cmdtext, cmdtype, (DbParameter[])null);
            }

            // GetParmArray is only reached for a non-null list with at least one parameter.
            DbParameter[] pmarr = parmlist.GetParmArray();

            return _manager.ExecuteScalar(cmdtext, cmdtype, pmarr);
        }

        /// <summary>
        /// 通过传入的参数列表执行非查询语句
        /// </summary>
        /// <param name="cmdtext">执行语句</param>
        /// <param name="cmdtype">执行类型</param>
        /// <param name="parmlist">参数列表</param>
        /// <returns></returns>
        public static object ExecuteNonQueryByList(String cmdtext, CommandType cmdtype, SqlSelectParameterList parmlist)
        {
            // The bool from the manager comes back boxed as object, so callers have to cast or
            // unbox it.
            if(null == parmlist || parmlist.ParmCount == 0)
            {
                // Unlike ExecuteScalarByList, the empty case here calls the overload without
                // parameters instead of passing a null array.
                return _manager.ExecuteNonQuery(cmdtext, cmdtype);
            }

            DbParameter[] pmarr = parmlist.GetParmArray();

            return _manager.ExecuteNonQuery(cmdtext, cmdtype, pmarr);
        }

        /// <summary>
        /// 通过传入的参数列表执行填充数据集的结果
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="tablename">表名，在数据集中的表名</param>
        /// <returns>数据集</returns>
        public static DataSet FillDataByList(String cmdtext, CommandType cmdtype, DataSet ds, string tablename, SqlSelectParameterList parmlist)
        {
            if (null == parmlist || parmlist.ParmCount == 0)
            {
                // Routing through this class's own FillData overload still reaches the current
                // manager, so the result matches a direct FillData call.
                return FillData(cmdtext, cmdtype, ds, tablename, (DbParameter[])null);
            }

            DbParameter[] pmarr = parmlist.GetParmArray();

            return FillData(cmdtext, cmdtype, ds, tablename, pmarr);
        }

        /// <summary>
        /// 通过传入的参数列表执行填充数据集的结果
        /// </summary>
        /// <param name="cmdtext">命令文本</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="data">数据集</param>
        /// <param name="istart">从结果集第几条开始</param>
        /// <param name="icount">查询数据条数</param>
        /// <param name="tblname">表名</param>
        /// <returns>数据集</returns>
        public static DataSet FillDataByList(String cmdtext, CommandType cmdtype, DataSet ds, int istart, int icount, string tblname, SqlSelectParameterList parmlist)
        {
            if (null == parmlist || parmlist.ParmCount == 0)
            {
                // Same null-or-empty rule as above; the paging values pass through unchanged.
                return FillData(cmdtext, cmdtype, ds, istart, icount, tblname, (DbParameter[])null);
            }

            DbParameter[] pmarr = parmlist.GetParmArray();

            return FillData(cmdtext, cmdtype, ds, istart, icount, tblname, pmarr);
        }

        /// <summary>
        /// 执行存储过程并填充数据集
        /// </summary>
        /// <param name="ProcName">存储过程名</param>
        /// <param name="Param_Value">参数组</param>
        /// <returns>数据集<变量名,变量值></returns>
        public static DataSet RunStoreProcedureTable(string ProcName, params string[] Param_Value)
        {
            //参数
            DbParameter[] parms = null;

            //取得参数
            DirectDbRun.MakeProcParams(ProcName, out parms);

            // If parms comes back null, no values are assigned and no output rows are produced.
            // Values are matched by position. With three procedure parameters and two strings, the
            // first two parameters get the strings and the third keeps whatever MakeProcParams
            // gave it. Surplus strings are ignored, every value is assigned as a string whatever
            // the parameter's type, and an explicit null Param_Value throws NullReferenceException
            // at the length check when parms is non-empty.
            if (parms != null)
            {
                for (int i = 0; i < parms.Length; i++)
                {
                    if (i < Param_Value.Length)
                        parms[i].Value = Param_Value[i];
                }
            }

            // retDS is filled in place under a fixed table name, and the return value of that
            // FillData call is not used.
            DataSet retDS = new DataSet();

            //查询表赋值
            DirectDbHelper.FillData(ProcName, CommandType.StoredProcedure, retDS, LicenseLock.DecodeBase64Unicode("UwBlAGwAZQBjAHQA"), parms);

            //输出表
            DataTable dtOutput = new DataTable();
            // The output table has two string columns: column 0 takes a parameter name and column
            // 1 its value after execution.
            dtOutput.TableName = LicenseLock.DecodeBase64Unicode("TwB1AHQAcAB1AHQA");
            dtOutput.Columns.Add(LicenseLock.DecodeBase64Unicode("UABhAHIAYQBtAE4AYQBtAGUA"), typeof(string));
            dtOutput.Columns.Add(LicenseLock.DecodeBase64Unicode("UABhAHIAYQBtAFYAYQBsAHUAZQA="), typeof(string));
            if (parms != null)
            {
                for (int i = 0; i < parms.Length; i++)
                {
                    // Every direction other than Input yields a row, so Output, InputOutput and
                    // ReturnValue parameters are all listed. For example, one input and two output
                    // parameters give two rows.
                    if (parms[i].Direction != ParameterDirection.Input)
                    {
                        DataRow newRow = dtOutput.NewRow();
                        newRow[0] = parms[i].ParameterName;
                        newRow[1] = parms[i].Value;
                        dtOutput.Rows.Add(newRow);
                    }
                }
            }
            // The output table is added after the fill, so it comes after the tables the fill
            // created.
            retDS.Tables.Add(dtOutput);
            return retDS;
        }
    }
}
