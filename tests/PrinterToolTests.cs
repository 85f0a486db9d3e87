/*
 * Drives the print services end to end: real forms, real templates stored on a live database, and
 * printed pages written as images. Each test seeds templates straight into tsysprtlist and
 * tsysprtformats under a dirid unique to the process. It then refreshes the tsysprtlist cache so
 * the services see the new rows. Forms are operated by finding controls by name, and dialogs shown
 * during a call are answered by Modal. Dispose closes every open form, deletes the seeded rows and
 * refreshes the cache again. Print records are written on a separate task, so they are counted by
 * waiting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.DatabaseLibrary;
using Belnevan.PrinterTool;
using Belnevan.PrinterTool.UIReports;
using CachingLibrary;
using ClientMain;
using Common.IBLL;
using DevExpress.XtraReports.UI;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DataSelectForm shows this name for the type once the test assembly's print data sets are
    /// added.
    /// </summary>
    [PrintDataSet("测试打印数据")]
    public class TestPrintData : PrintDataBase
    {
    }

    /// <summary>
    /// 009's print services resolved from a container set up as the program's start sets it up, on the
    /// running PostgreSQL. Modal windows are answered from a timer on the UI thread.
    /// </summary>
    public class PrinterToolTests : IDisposable
    {
        /// <summary>Its own document id a run, since runs on this machine share the database.</summary>
        static readonly string Dir = "T009-" + System.Diagnostics.Process.GetCurrentProcess().Id;
        /// <summary>
        /// Direct prints write their page here. Tests delete it first and then check that it
        /// exists.
        /// </summary>
        static readonly string Page = Path.Combine(Path.GetTempPath(), "XtraReport.png");
        /// <summary>
        /// Answers a message box with Yes, which closes it.
        /// </summary>
        static readonly Action<Form> Yes = f => f.DialogResult = DialogResult.Yes;

        public PrinterToolTests()
        {
            Program.CreateContainer();
            Dispose();
        }

        public void Dispose()
        {
            // OpenForms is copied first, because closing a form removes it from that collection
            // while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            // The like pattern also removes the extra tsysdir row whose dirid is Dir followed by
            // X.
            DirectDbHelper.ExecuteBatchNonQuery("delete from tsysprtlist where dirid = '" + Dir + "'", "delete from tsysprtformats where dirid = '" + Dir + "'",
                "delete from tsysbillprintrecord where dirid = '" + Dir + "'", "delete from tsysdir where dirid like '" + Dir + "%'");
            CacheInitHelper.RefreshItemByKey(CacheItem_ci_tsysprtlist.CacheKey);
        }

        /// <summary>
        /// Resolved on every use, so each call comes from the container built for the current test.
        /// </summary>
        static IBillPrint Bill { get { return MyAppContext.MainAppContainer.Resolve<IBillPrint>(); } }
        static IPreformatPrint Preformat { get { return MyAppContext.MainAppContainer.Resolve<IPreformatPrint>(); } }

        /// <summary>A template: its list row, and its layout (empty when labels is null).</summary>
        static void Seed(string fmtName, string reportType, bool isDefault, string tag, params string[] labels)
        {
            string layout = "";
            if (labels != null)
            {
                XtraReport report = new XtraReport { Tag = tag };
                foreach (string text in labels)
                    report.Bands[0].Controls.Add(new XRLabel { Name = text, Text = text, Width = 200, Height = 25 });
                // Stores the layout as the text produced by the persistence provider, the same
                // form the print services read back.
                using (var s = new StreamReader((Stream)new DBUIReportPersistenceProvider().Encode(report)))
                    layout = s.ReadToEnd();
            }
            // Writes straight to the tables, so the services under test are not used to set up
            // their own input.
            DirectDbHelper.ExecuteBatchNonQuery(
                string.Format("insert into tsysprtlist (dirid, fmtname, reporttype, isdefault, isinternal) values ('{0}', '{1}', '{2}', {3}, 0)", Dir, fmtName, reportType, isDefault ? 1 : 0),
                string.Format("insert into tsysprtformats (dirid, fmtname, prtfilecontent) values ('{0}', '{1}', '{2}')", Dir, fmtName, layout));
            // The services read templates through the tsysprtlist cache, so it is refreshed after
            // every seed.
            CacheInitHelper.RefreshItemByKey(CacheItem_ci_tsysprtlist.CacheKey);
        }

        /// <summary>A bill: rows Code0.., and its key id in _SYS_.</summary>
        static DataSet Bill7(int rows = 7)
        {
            DataSet ds = new DataSet();
            DataTable t = ds.Tables.Add("Sku");
            t.Columns.Add("Code");
            for (int i = 0; i < rows; i++)
                t.Rows.Add("Code" + i);
            // B001 in _SYS_KEYID is the bill id that the print records are counted by.
            ds.Tables.Add("_SYS_").Columns.Add("_SYS_KEYID");
            ds.Tables["_SYS_"].Rows.Add("B001");
            return ds;
        }

        static object Scalar(string sql)
        {
            return DirectDbHelper.ExecuteScalar(sql, CommandType.Text);
        }

        static int Records()
        {
            return Convert.ToInt32(Scalar("select count(*) from tsysbillprintrecord where dirid = '" + Dir + "' and billid = 'B001'"));
        }

        /// <summary>The print log is written on a task of its own: waits for it.</summary>
        static int RecordsAfterPrint(int expected)
        {
            // Polls until the expected number of records appears or the wait runs out.
            CacheTests.PumpUntil(() => Records() >= expected, 5000);
            // Pumps a little longer before counting. A second, unexpected record would then be
            // counted and fail the equality check.
            CacheTests.PumpUntil(() => false, 100);
            return Records();
        }

        static T Open<T>() where T : Form
        {
            // Lets a form just shown without a modal loop finish opening before it is looked up.
            Application.DoEvents();
            return Application.OpenForms.OfType<T>().Single();
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls and requires exactly one match by name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        static void Click(Control parent, string button)
        {
            Find<Button>(parent, button).PerformClick();
        }

        /// <summary>
        /// Runs action; each modal window that opens meanwhile gets the next answer. Returns the texts
        /// of the message boxes shown.
        /// </summary>
        internal static List<string> Modal(Action action, params Action<Form>[] answers)
        {
            var texts = new List<string>();
            var running = new HashSet<Form>();
            int next = 0;
            Exception failed = null;
            DateTime end = DateTime.UtcNow.AddSeconds(30);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Picks the most recently opened visible modal form, which is the dialog now
                // waiting for input.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !f.IsDisposed);
                // A form already handed an answer is skipped until that answer has run.
                if (top == null || running.Contains(top))
                    return;
                // Dialogs beyond the answers, or any after 30 seconds, are closed unanswered so
                // action can return. If fewer dialogs appear than answers, the count check after
                // action fails.
                if (next == answers.Length || DateTime.UtcNow > end)
                {
                    top.Close();
                    return;
                }
                // Message boxes are recognised by this private field, and their text is collected.
                // Other forms have no such field and add nothing.
                FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                    texts.Add((string)text.GetValue(top));
                // Answered from the message queue: Mono fires no tick while a tick runs.
                Action<Form> answer = answers[next++];
                // Marked before the answer is queued, so later ticks do not answer the same form
                // twice.
                running.Add(top);
                top.BeginInvoke((Action)(() =>
                {
                    // Only the first failure is kept. It is rethrown on the test's own thread once
                    // action returns.
                    try { answer(top); }
                    catch (Exception ex) { failed = failed ?? ex; }
                    running.Remove(top);
                }));
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stops the timer even when action throws, so it cannot answer dialogs of a later
                // test.
                timer.Dispose();
            }
            if (failed != null)
                throw failed;
            Assert.Equal(answers.Length, next);
            return texts;
        }

        static string[] Names(ReportTempletManager manager)
        {
            return Find<DataGridView>(manager, "myDataGridView1").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells["FmtName"].Value + ((bool)r.Cells["IsDefault"].Value ? "*" : "")).OrderBy(n => n).ToArray();
        }

        static void Choose(ReportTempletManager manager, string fmtName)
        {
            DataGridView grid = Find<DataGridView>(manager, "myDataGridView1");
            // Makes a cell of the named row current, so the button clicked next acts on that
            // template.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["FmtName"].Value == fmtName).Cells[1];
        }

        [Fact]
        public void ShowDesigner_TemplateManagerAddsRenamesSetsDefaultDeletesAndEditsInTheDesigner()
        {
            // Seeded with no labels, so its layout is empty, then flagged as internal below.
            Seed("内置", "0", false, null, null);
            DirectDbHelper.ExecuteNonQuery("update tsysprtlist set isinternal = 1 where dirid = '" + Dir + "'", CommandType.Text);
            CacheInitHelper.RefreshItemByKey(CacheItem_ci_tsysprtlist.CacheKey);
            // The manager opens without a modal loop, so Open can find it.
            Bill.ShowDesigner(Bill7(), Dir, "测试单据");
            ReportTempletManager manager = Open<ReportTempletManager>();
            Assert.Equal(new[] { "内置" }, Names(manager));

            Action<Form> ok = f => Click(f, "BtnOk");
            // The first OK has empty fields and the second reuses an existing name; each warning
            // is answered Yes. The third name has spaces around it, and the list below shows it
            // stored trimmed.
            List<string> warnings = Modal(() => Click(manager, "buttonAdd"),
                ok, Yes,
                f => { Find<TextBox>(f, "textFmtName").Text = "内置"; ok(f); }, Yes,
                f => { Find<TextBox>(f, "textFmtName").Text = " 模板A "; ok(f); });
            Assert.Equal(new[] { "信息填写不完整.", "格式“内置”已存在." }, warnings);
            Assert.Equal(new[] { "内置", "模板A" }, Names(manager));

            Choose(manager, "模板A");
            Modal(() => Click(manager, "BtnRename"), f => { Find<TextBox>(f, "TxtNewFmtName").Text = "模板B"; Click(f, "buttonOk"); });
            Assert.Equal(new[] { "内置", "模板B" }, Names(manager));
            // A rename keeps the template's empty layout, now under the new name.
            Assert.Equal("", Scalar("select prtfilecontent from tsysprtformats where dirid = '" + Dir + "' and fmtname = '模板B'"));

            Choose(manager, "模板B");
            Modal(() => Click(manager, "buttonSetDefault"), Yes);
            Assert.Equal(new[] { "内置", "模板B*" }, Names(manager));

            Choose(manager, "内置");
            // An internal template can be neither edited nor deleted; each attempt shows one
            // message and changes nothing.
            Assert.Equal(new[] { "系统内置默认格式，不允许编辑。" }, Modal(() => Click(manager, "buttonEdt"), Yes));
            Assert.Equal(new[] { "系统内置模板，不允许删除。" }, Modal(() => Click(manager, "buttonDel"), Yes));

            Choose(manager, "模板B");
            List<string> saved = Modal(() => Click(manager, "buttonEdt"), f =>
            {
                ReportDesignForm designer = (ReportDesignForm)f;
                // The first item of the design panel's tool strip adds a label, and the first item
                // of the form's tool strip saves. The save message is then answered by the second
                // answer.
                designer.ActiveXRDesignPanel.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();   // 添加标签
                designer.ActiveXRDesignPanel.Report.Bands[0].Controls[0].Text = "[Code]";
                designer.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();                      // 保存
                designer.Close();
            }, Yes);
            Assert.Equal(new[] { "保存成功。" }, saved);
            // Reading the template back through the persistence provider shows the edited label
            // text was stored.
            XtraReport stored = PrintHelper.UIReportPersistenceProvider.FetchReport(Dir, "模板B");
            Assert.Equal("[Code]", stored.Bands[0].Controls.OfType<XRLabel>().Single().Text);

            Modal(() => Click(manager, "buttonDel"), Yes);
            Assert.Equal(new[] { "内置" }, Names(manager));
            // The delete also clears the layout row, not only the list entry shown in the manager.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from tsysprtformats where dirid = '" + Dir + "' and fmtname = '模板B'")));
        }

        [Fact]
        public void BillDirectPrint_WarnsWithoutADefault_PrintsTheDefaultAndLogsOncePerPrint()
        {
            // The only template is not the default, so a direct print has nothing to use.
            Seed("格式一", "0", false, null, "[Code]");
            bool printed = true;
            Assert.Equal(new[] { "取模板失败，请先配置并指定默认模板。" }, Modal(() => printed = Bill.DirectPrint(Bill7(), Dir), Yes));
            Assert.False(printed);

            DirectDbHelper.ExecuteNonQuery("update tsysprtlist set isdefault = 1 where dirid = '" + Dir + "'", CommandType.Text);
            CacheInitHelper.RefreshItemByKey(CacheItem_ci_tsysprtlist.CacheKey);
            // a print that fails (here the page can't be written) warns and reports false
            File.Delete(Page);
            // A directory with the page's name stops the image from being written, which makes the
            // print fail.
            Directory.CreateDirectory(Page);
            try
            {
                Assert.Single(Modal(() => printed = Bill.DirectPrint(Bill7(), Dir), Yes));
                Assert.False(printed);
            }
            finally
            {
                // Removed in finally, so the successful print below, and later runs, can write the
                // page.
                Directory.Delete(Page);
            }
            Assert.True(Bill.DirectPrint(Bill7(), Dir));
            Assert.True(File.Exists(Page));
            // Only the successful print is logged; the warned and failed attempts leave no record.
            Assert.Equal(1, RecordsAfterPrint(1));
        }

        [Fact]
        public void PostProcessReport_DealsTheFirstTableRoundRobinToSubreportsByDescendingIndex_ElseBindsTheWholeSource()
        {
            Seed("子模板", "0", false, null, "[Code]");
            XtraReport main = new XtraReport { Tag = "子模板" };
            for (int i = 0; i < 3; i++)
                main.Bands[0].Controls.Add(new XRSubreport { Name = "sub" + i });
            DataSet ds = Bill7();
            // Reached by reflection because the method is not public.
            MethodInfo post = typeof(PrintExecuter).GetMethod("PostProcessReport", BindingFlags.NonPublic | BindingFlags.Instance);
            post.Invoke(new PrintExecuter(), new object[] { Dir, main, ds });

            Func<int, string> codes = i => string.Join(",", ((DataSet)((XRSubreport)main.Bands[0].Controls[i]).ReportSource.DataSource)
                .Tables[0].Rows.Cast<DataRow>().Select(r => r["Code"]));
            // Seven rows are dealt in turn, starting from the subreport with the highest index.
            // sub2 gets rows 0, 3 and 6, sub1 gets 1 and 4, and sub0 gets 2 and 5.
            Assert.Equal("Code0,Code3,Code6", codes(2));
            Assert.Equal("Code1,Code4", codes(1));
            Assert.Equal("Code2,Code5", codes(0));
            // When subreports take the rows, the main report itself stays unbound.
            Assert.Null(main.DataSource);

            XtraReport plain = new XtraReport();
            post.Invoke(new PrintExecuter(), new object[] { Dir, plain, ds });
            // A report with no subreports is bound to the whole DataSet, the same instance that
            // was passed in.
            Assert.Same(ds, plain.DataSource);
        }

        [Fact]
        public void ShowPreview_ListsTheDocumentsTemplatesOfTheType_ShowsTheChosenOneAndPrintsIt()
        {
            // Two templates of type "0" with the second as default, plus one of type "1". The
            // preview should list only the type "0" templates.
            Seed("甲", "0", false, null, "甲 [Code]");
            Seed("乙", "0", true, null, "乙 [Code]");
            Seed("套打", "1", false, null, "[Code]");
            Assert.True(Bill.ShowPreview(Bill7(), Dir));
            PrintPreviewForm preview = Open<PrintPreviewForm>();
            ToolStripItemCollection tools = preview.Controls.OfType<ToolStrip>().Single().Items;
            ToolStripComboBox templets = tools.OfType<ToolStripComboBox>().Single();
            PictureBox page = FindPicture(preview);
            Assert.Equal(new[] { "乙", "甲" }, templets.Items.Cast<string>().OrderBy(n => n).ToArray());
            Assert.Equal("乙", templets.SelectedItem);
            Assert.NotNull(page.Image);
            System.Drawing.Image first = page.Image;

            templets.SelectedItem = "甲";
            // Choosing another template renders a new page image.
            Assert.NotSame(first, page.Image);
            File.Delete(Page);
            // The first button prints the template now shown, which writes the page file.
            tools.OfType<ToolStripButton>().First().PerformClick();
            Assert.True(File.Exists(Page));
        }

        static PictureBox FindPicture(Control parent)
        {
            // Depth-first search that returns the first PictureBox found, or null if there is
            // none.
            return parent.Controls.OfType<PictureBox>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(FindPicture).FirstOrDefault(p => p != null);
        }

        [Fact]
        public void PreformatDirectDesigner_CreatesTheMissingTemplateThenOpensTheDesigner()
        {
            Type opened = null;
            // The designer opens modally and is closed at once; its type shows which form the call
            // opened.
            Modal(() => Preformat.DirectDesigner(Bill7(), Dir, "新套打"), f => { opened = f.GetType(); f.Close(); });
            Assert.Equal(typeof(ReportDesignForm), opened);
            // The missing template is created as type "1" with an empty layout before the designer
            // opens.
            Assert.Equal("1", Scalar("select reporttype from tsysprtlist where dirid = '" + Dir + "' and fmtname = '新套打'"));
            Assert.Equal("", Scalar("select prtfilecontent from tsysprtformats where dirid = '" + Dir + "' and fmtname = '新套打'"));
        }

        [Fact]
        public void PreformatDirectPrint_NoneWarns_OnePrintsIt_SeveralPrintTheDefaultOrOpenThePreview()
        {
            bool printed = true;
            // With no type "1" template, the call warns and returns false whatever name is passed.
            Assert.Equal(new[] { "取模板失败，请配置套打模板。" }, Modal(() => printed = Preformat.DirectPrint(Bill7(), Dir, "任意", ""), Yes));
            Assert.False(printed);

            Seed("唯一", "1", false, null, "[Code]");
            Assert.True(Preformat.DirectPrint(Bill7(), Dir, "别的名字", ""));          // the one row, whatever the name
            Assert.Equal(1, RecordsAfterPrint(1));

            Seed("空白", "1", false, null, null);                                      // no layout: printing it would warn
            // Checked first so the assertion below shows this call opened the preview.
            Assert.Empty(Application.OpenForms.OfType<PrintPreviewForm>());
            Assert.True(Preformat.DirectPrint(Bill7(), Dir, "空白", ""));
            Assert.Single(Application.OpenForms.OfType<PrintPreviewForm>());            // none default: the user chooses
            // Opening the preview does not print, so the record count is still 1.
            Assert.Equal(1, Records());

            DirectDbHelper.ExecuteNonQuery("update tsysprtlist set isdefault = 1 where dirid = '" + Dir + "' and fmtname = '唯一'", CommandType.Text);
            CacheInitHelper.RefreshItemByKey(CacheItem_ci_tsysprtlist.CacheKey);
            // Once one of several templates is the default, that one is printed instead of opening
            // the preview. The empty layout named in the call is not used.
            Assert.True(Preformat.DirectPrint(Bill7(), Dir, "空白", ""));
            Assert.Equal(2, RecordsAfterPrint(2));
        }

        [Fact]
        public void SkuPrtModelForm_ListsTheSubsystemsDocumentsAndTheirOtherFormats_DataSelectFormListsPrintDataSets()
        {
            // One document is in the current subsystem and one in another. Only the first should
            // be offered in the menu.
            DirectDbHelper.ExecuteBatchNonQuery("insert into tsysdir (dirid, dirname, subsys) values ('" + Dir + "', '测试单据', '" + MyAppContext.CurSubSysId + "')",
                "insert into tsysdir (dirid, dirname, subsys) values ('" + Dir + "X', '别的子系统', 'other')");
            foreach (string fmt in new[] { "格式1", "格式2", "格式3" })
                Seed(fmt, "1", false, null, null);
            using (SkuPrtModelForm form = new SkuPrtModelForm { CurrentModel = "格式1" })
            {
                form.Show();
                Application.DoEvents();
                ComboBox menu = Find<ComboBox>(form, "comboMenu");
                string[] dirs = ((DataView)menu.DataSource).Cast<DataRowView>().Select(r => (string)r["dirid"]).ToArray();
                Assert.Contains(Dir, dirs);
                Assert.DoesNotContain(Dir + "X", dirs);
                menu.SelectedValue = Dir;
                // The form's current format, 格式1, is left out of the list of other formats.
                Assert.Equal(new[] { "格式2", "格式3" }, Find<ComboBox>(form, "CmxRptTemplet").Items.Cast<object>().Select(o => o.ToString()).OrderBy(n => n).ToArray());
                Find<ComboBox>(form, "CmxRptTemplet").SelectedItem = "格式3";
                Click(form, "buttonOK");
                Assert.Equal("格式3", form.ResultText);
            }

            // Adds this assembly's print data sets for the form below. Removing them in finally
            // keeps them from showing up in other tests.
            PrintHelper.AddListData("Tests");
            try
            {
                using (DataSelectForm form = new DataSelectForm())
                {
                    form.Show();
                    Application.DoEvents();
                    ComboBox sets = Find<ComboBox>(form, "ComBoxPrintDataSet");
                    Assert.Equal(new[] { "测试打印数据" }, sets.Items.Cast<object>().Select(o => o.ToString()).ToArray());
                    Click(form, "buttonOk");
                    // Choosing the listed name returns the type that carries the attribute.
                    Assert.Equal(typeof(TestPrintData), form.ResultType);
                }
            }
            finally
            {
                PrintHelper.RemoveListData("Tests");
            }
        }
    }
}
