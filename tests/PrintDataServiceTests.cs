/*
 * Calls the print-template and print-record services on a live database through
 * InvokerWrapper.SharedInvoke, using the same registrations the program builds at start-up. Every
 * row the tests write uses dirid T011, and the constructor and Dispose both delete those rows, so
 * each test starts and ends with none. Tests switch between DataInvokeMode values to show that
 * Web, Local, WCFRemoteInvoke and Http calls all read and write the same tables while online.
 * Dispose also puts back the network modes, because the finder test changes them on the shared
 * MyAppContext.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Belnevan.CommonService;
using Belnevan.DatabaseLibrary;
using ClientMain;
using Common.IBLL;
using Common.TypedData;
using Unity;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The print data services (issue 11) on the running PostgreSQL, called through InvokerWrapper
    /// as 009 calls them, with the registrations that the program's start makes. The SQL is 009's.
    /// </summary>
    public class PrintDataServiceTests : IDisposable
    {
        /// <summary>
        /// Used as the dirid of every row written here, so the deletes in Dispose remove them all.
        /// </summary>
        const string Dir = "T011";

        public PrintDataServiceTests()
        {
            // xUnit builds a new instance for each test, so every test gets a fresh container.
            // This matters because the finder test replaces MyAppContext.MainAppContainer.
            Program.CreateContainer();
            // Clearing first removes rows left behind by a run that stopped before its Dispose.
            Dispose();
        }

        public void Dispose()
        {
            // Undoes the mode changes made in the finder test, so later tests resolve the online
            // registrations again.
            MyAppContext.CurStatusMode = NetworkStatusMode.OnLine;
            MyAppContext.CurAccessMode = NetworkAccessMode.RemoteAddLocalDb;
            // Uses DirectDbHelper rather than the services under test, so the cleanup does not
            // depend on them working.
            DirectDbHelper.ExecuteBatchNonQuery("delete from tsysprtlist where dirid = 'T011'", "delete from tsysprtformats where dirid = 'T011'",
                "delete from tsysbillprintrecord where dirid = 'T011'");
        }

        /// <summary>As CacheItem_ci_tsysprtlist.Refresh: the whole list, merged into a new typed set.</summary>
        static TD_TSysPrtListData Refresh()
        {
            var response = InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Http).GetDataAll_TSysPrtList();
            var typedData = new TD_TSysPrtListData();
            // Rows merged this way come back Unchanged, which the first test checks.
            typedData.MyMerge(typedData.TSysPrtList.TableName, response);
            return typedData;
        }

        static string Templates()
        {
            // Sorting by FmtName makes the text independent of row order. For example, rows B and
            // A with A as the default give "A*;B".
            return string.Join(";", Refresh().TSysPrtList.Where(r => r.DirId == Dir).OrderBy(r => r.FmtName)
                .Select(r => r.FmtName + (r.IsDefault ? "*" : "")));
        }

        static bool Add(string fmtName, string formatName)
        {
            TD_TSysPrtListData dataObj = new TD_TSysPrtListData();
            // Writes one list row and one format row, with ReportType "1" and both flags false.
            // Both rows go to the server in a single save.
            dataObj.TSysPrtList.AddTSysPrtListRow(Dir, fmtName, "", "1", false, false);
            dataObj.TSysPrtFormats.AddTSysPrtFormatsRow(Dir, formatName, "");
            // The result is false when the save fails. The duplicate cases below show that neither
            // table keeps a row when that happens.
            return InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Web).SaveData_TSysPrtList_TSysPrtFormats(dataObj);
        }

        static bool Batch(DataInvokeMode mode, params string[] sql)
        {
            // Sends all statements as one batch. The last test shows that a false result leaves no
            // statement applied.
            return InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(mode).ExecuteBatchNonQuery(sql);
        }

        [Fact]
        public void Templates_AddedListedRenamedMadeDefaultAndDeleted()
        {
            Assert.True(Add("A", "A"));
            Assert.True(Add("B", "B"));
            Assert.Equal("A;B", Templates());
            TD_TSysPrtListData cached = Refresh();
            // The ReportType written by Add comes back unchanged.
            Assert.Equal("1", cached.TSysPrtList.FindByDirIdFmtName(Dir, "A").ReportType);
            Assert.Equal(DataRowState.Unchanged, cached.TSysPrtList.FindByDirIdFmtName(Dir, "B").RowState);
            // This count goes through Local mode, yet it sees the two rows saved through Web mode.
            Assert.Equal(2L, Convert.ToInt64(InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Local)
                .ExecuteScalar("select count(*) from tsysprtformats where dirid = 'T011'", CommandType.Text)));

            // a save whose second table fails leaves no list row behind; a duplicate is refused
            Assert.False(Add("C", "A"));
            // This time the duplicate is in the list table: A was already added.
            Assert.False(Add("A", "D"));
            Assert.Equal("A;B", Templates());

            // TempletRenameForm
            Assert.True(Batch(DataInvokeMode.Local, "update TSysPrtList set fmtname = 'A2' where dirid = 'T011' and fmtname = 'A'",
                "update TSysPrtFormats set fmtname = 'A2' where dirid = 'T011' and fmtname = 'A'"));
            // The rename was done through Local mode, and here it is read back through
            // WCFRemoteInvoke. The filter on ReportType '1' still matches both rows.
            DataSet tempdata = InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.WCFRemoteInvoke)
                .GetDataBySql_TSysPrtList("select * from TSysPrtList where dirid ='T011' and ReportType ='1'");
            TD_TSysPrtListData data = new TD_TSysPrtListData();
            // The same merge as the extension call in Refresh, written as a static call.
            _Extender.MyMerge(data, data.TSysPrtList.TableName, tempdata);
            Assert.Equal("A2,B", string.Join(",", data.TSysPrtList.Select(r => r.FmtName).OrderBy(n => n)));

            // ReportTempletManager: set default (clear first), then delete
            Assert.True(Batch(DataInvokeMode.WCFRemoteInvoke, "update tsysprtlist set isdefault = 0 where dirid ='T011' and ReportType ='1'",
                "update tsysprtlist set isdefault = 1 where dirid ='T011' and fmtname = 'B' and ReportType ='1'"));
            // Moving the default from B to A2 clears every default first, so only A2 keeps the
            // flag.
            Assert.True(Batch(DataInvokeMode.WCFRemoteInvoke, "update tsysprtlist set isdefault = 0 where dirid ='T011' and ReportType ='1'",
                "update tsysprtlist set isdefault = 1 where dirid ='T011' and fmtname = 'A2' and ReportType ='1'"));
            Assert.Equal("A2*;B", Templates());
            // Both tables are cleaned, so B's stored layout goes too, not only its list entry.
            Assert.True(Batch(DataInvokeMode.WCFRemoteInvoke, "delete from TSysPrtList where DirId = 'T011' and FmtName = 'B'",
                "delete from TSysPrtFormats where DirId = 'T011' and FmtName = 'B'"));
            Assert.Equal("A2*", Templates());

            // a failing batch changes nothing
            Assert.False(Batch(DataInvokeMode.WCFRemoteInvoke, "delete from TSysPrtList where DirId = 'T011' and FmtName = 'A2'",
                "delete from TSysPrtFormatsX where DirId = 'T011'"));
            // The second statement names a table that does not exist. A2 is still listed, so its
            // list-row delete was undone along with the failed statement.
            Assert.Equal("A2*", Templates());
        }

        [Fact]
        public void Layout_SavedToAndReadBackFromTSysPrtFormats()
        {
            Assert.True(Add("L", "L"));
            // The non-ASCII text checks that the layout survives the UTF-8 round trip unchanged.
            string layout = "<report name='L'>数据</report>";

            // DBUIReportPersistenceProvider.SaveReport: the row is turned into an update
            TD_TSysPrtListData data = new TD_TSysPrtListData();
            // Converts the layout to bytes, wraps them in a stream, reads it back and decodes it
            // again before storing it.
            data.TSysPrtFormats.AddTSysPrtFormatsRow(Dir, "L", Encoding.UTF8.GetString(new MemoryStream(Encoding.UTF8.GetBytes(layout)).ReadFully()));
            // SetModified is only allowed on an Unchanged row, so the Added row is accepted first.
            // The save then sends an update for the row Add already stored.
            data.TSysPrtFormats.AcceptChanges();
            data.TSysPrtFormats[0].SetModified();
            Assert.True(InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Local).SaveData_TSysPrtFormats(data));

            // GetReport
            Assert.Equal(layout, InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Local)
                .ExecuteScalar("select PrtFileContent from TSysPrtFormats where DirId ='T011' and FmtName='L'", CommandType.Text));

            // an update of a template that is not stored fails
            data.TSysPrtFormats[0].AcceptChanges();
            data.TSysPrtFormats[0].FmtName = "none";
            // Accepting after the rename makes "none" the row's original key. The update therefore
            // matches no stored row, and the save returns false.
            data.TSysPrtFormats.AcceptChanges();
            data.TSysPrtFormats[0].SetModified();
            Assert.False(InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Local).SaveData_TSysPrtFormats(data));
        }

        [Fact]
        public void PrintRecord_SavedWithItsDefaults()
        {
            // PrintLogProcessor.Do
            TD_TSysBillPrintRecordData dataObj = new TD_TSysBillPrintRecordData();
            TD_TSysBillPrintRecordData.TSysBillPrintRecordRow row = dataObj.TSysBillPrintRecord.NewTSysBillPrintRecordRow();
            // Fills the columns the test does not set. The assertions below show the result:
            // printmode 0, empty printemp and memo, and printtime set to the current time.
            DataRowProcessHelper.SetDefaultValueOfRow(row);
            row.DirId = Dir;
            row.BillId = "B1";
            row.PrintType = 2;
            dataObj.TSysBillPrintRecord.AddTSysBillPrintRecordRow(row);
            Assert.True(InvokerWrapper.SharedInvoke<IBLL_TD_TSysBillPrintRecordData>(DataInvokeMode.Web).SaveData_TSysBillPrintRecord(dataObj));

            DataSet ds = InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Web).FillData(
                "select * from tsysbillprintrecord where dirid = 'T011'", CommandType.Text, new DataSet(), "temp");
            DataRow saved = ds.Tables["temp"].Rows.Cast<DataRow>().Single();
            // Joining the columns checks all of them in one assertion. Empty parts show the
            // defaults were stored as empty text.
            Assert.Equal("B1|0|2||", saved["billid"] + "|" + saved["printmode"] + "|" + saved["printtype"] + "|" + saved["printemp"] + "|" + saved["memo"]);
            // Allows a minute either way between when the defaults were set and when the row was
            // read back.
            Assert.InRange((DateTime)saved["printtime"], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void Finder_ResolvesTheRegistrationThatTheNetworkModeNames()
        {
            // Two separate instances, so Assert.Same can tell which registered name was resolved.
            BLL_SQLHelper offline = new BLL_SQLHelper(), remote = new BLL_SQLHelper();
            MyAppContext.MainAppContainer.RegisterInstance<IBLL_SQLHelper>("SQLITELOCAL", offline);
            MyAppContext.MainAppContainer.RegisterInstance<IBLL_SQLHelper>("WCFSERVICE", remote);

            // LANDriectDB resolves the "WCFSERVICE" registration whatever the network state.
            Assert.Same(remote, InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.LANDriectDB));
            // Web mode while online does not go to "WCFSERVICE".
            Assert.NotSame(remote, InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Web));
            MyAppContext.CurStatusMode = NetworkStatusMode.OffLine;
            // Going offline sends Web mode to the "SQLITELOCAL" registration.
            Assert.Same(offline, InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Web));
            MyAppContext.CurStatusMode = NetworkStatusMode.OnLine;
            MyAppContext.CurAccessMode = NetworkAccessMode.RemoteOnly;
            // With RemoteOnly access, even Local mode resolves "WCFSERVICE".
            Assert.Same(remote, InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Local));

            // An empty container has no registration to resolve, so SharedInvoke throws. The next
            // test's constructor builds the container again.
            MyAppContext.MainAppContainer = new UnityContainer();
            Assert.ThrowsAny<Exception>(() => InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Local));
        }
    }
}
