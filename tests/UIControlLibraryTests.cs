/*
 * Works the library's message boxes and export form through modal steps: each window that opens
 * during a call gets the next step in the list. Find searches a control tree depth-first, Press
 * and Scan operate a box's buttons and input, and Choose, SaveAs and Check fill the export form
 * and its save dialog. The barcode test writes a parameter row, refreshes that cache item so the
 * box can read it, and deletes the row at the end. The export tests write their files under the
 * temp folder.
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
using CachingLibrary;
using ClientMain;
using Common.IBLL;
using DevExpress.Utils;
using UIControlLibrary;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 013's message boxes and export form, shown as modal windows that each step acts on as a user would;
    /// the barcode parameter comes from TSysParm on the running PostgreSQL through the cache item.
    /// </summary>
    public class UIControlLibraryTests
    {
        public UIControlLibraryTests()
        {
            // The returned container is not kept; the call is made for what composing it sets up.
            Program.CreateContainer();
        }

        /// <summary>Shows a modal window; each modal window that opens meanwhile gets the next step.</summary>
        static T WithDialogs<T>(Func<T> show, params Action<Form>[] steps)
        {
            // Captured by the lambda, because Modal takes an action that returns nothing.
            T result = default(T);
            PrinterToolTests.Modal(() => result = show(), steps);
            return result;
        }

        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                // Depth-first: a control matching both T and match is returned, otherwise its
                // subtree is searched before the next sibling; null when nothing matches.
                T found = c as T != null && match((T)c) ? (T)c : Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Mono's message box buttons carry no DialogResult: they are found by their text.</summary>
        static void Press(Form box, DialogResult result)
        {
            // Either test can match; for example, DialogResult.OK also matches a button whose text
            // is OK. PerformClick throws NullReferenceException if no button matches.
            Find<Button>(box, b => b.DialogResult == result || b.Text == result.ToString()).PerformClick();
        }

        /// <summary>Types text into the box's input and presses Enter, as a scanner does.</summary>
        static void Scan(Form box, string text)
        {
            Control input = box.Controls["TxtInput"];
            input.Text = text;
            // OnKeyUp is protected, so it is invoked by reflection to raise KeyUp with Enter.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(input, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        [Fact]
        public void BSMSGBox_ClosesWithOkOrTheConfiguredBarcode_AWrongCodeIsCleared_TheWidthFollowsTheText()
        {
            // The existing WD0529 row for company '*' is deleted before the insert, so the insert
            // cannot create a duplicate.
            DirectDbHelper.ExecuteBatchNonQuery("delete from tsysparm where cmpyid = '*' and parmid = 'WD0529'",
                "insert into tsysparm (cmpyid, parmid, parmvalue) values ('*', 'WD0529', 'SCAN-0529')");
            // Refreshing the item lets the box read the new value instead of one cached earlier.
            CacheInitHelper.RefreshItemByKey(CacheItem_ci_tsysparm.CacheKey);
            Assert.Equal(DialogResult.OK, WithDialogs(() => BSMSGBox.Show("短", "仓库提示"), box =>
            {
                Assert.Equal("仓库提示", box.Text);
                // A two-character text gives a box width of 116.
                Assert.Equal(116, box.Width);
                Press(box, DialogResult.OK);
            }));

            string text = "货位已满，请扫描确认码继续作业，然后再拣下一件商品。";
            Assert.Equal(DialogResult.OK, WithDialogs(() => BSMSGBox.Show(text), box =>
            {
                Assert.Equal("仓库提示", box.Text);
                Control label = box.Controls["LblText"];
                // A long text widens the box to the label plus equal margins on both sides: width
                // = label.Width + 2 × label.Left.
                Assert.Equal(label.Width + 2 * label.Left, box.Width);
                Assert.True(box.Width > 116);
                // Mono keeps the shared box's DialogResult from the last Show, so the OK press is watched.
                bool pressed = false;
                box.Controls["BtnOK"].Click += (s, e) => pressed = true;
                // A wrong code neither presses OK nor closes the box, and it clears the input for
                // the next scan.
                Scan(box, "WRONG");
                Assert.False(pressed);
                Assert.True(box.Visible);
                Assert.Equal("", box.Controls["TxtInput"].Text);
                // Surrounding spaces and lower case still match SCAN-0529.
                Scan(box, " scan-0529 ");
                Assert.True(pressed);
            }));
            // Removes the row inserted above.
            DirectDbHelper.ExecuteBatchNonQuery("delete from tsysparm where cmpyid = '*' and parmid = 'WD0529'");
        }

        [Fact]
        public void DevMsgBox_ReturnsTheButtonPressed()
        {
            // Each call must return the button that was pressed.
            Assert.Equal(DialogResult.No, WithDialogs(() => DevMsgBox.ShowQuestion("重新登录？", MessageBoxButtons.YesNo), box => Press(box, DialogResult.No)));
            Assert.Equal(DialogResult.Yes, WithDialogs(() => DevMsgBox.ShowInformation("切换账套？", MessageBoxButtons.YesNo), box => Press(box, DialogResult.Yes)));
            Assert.Equal(DialogResult.Yes, WithDialogs(() => DevMsgBox.Show("退出？", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk), box => Press(box, DialogResult.Yes)));
        }

        static MyDevPivotGridControl Grid()
        {
            var table = new DataTable();
            table.Columns.Add("仓库");
            table.Columns.Add("Sku");
            table.Rows.Add("北仓", "SKU-1");
            table.Rows.Add("南仓", "SKU-2");
            return new MyDevPivotGridControl { DataSource = table };
        }

        static Action<Form> Choose(string radio, Action<Form> more = null)
        {
            return form =>
            {
                ((RadioButton)form.Controls.Find(radio, true)[0]).Checked = true;
                if (more != null)
                    more(form);
                // After the radio choice and any extra step, OK is pressed, which opens the
                // windows taken by the later steps.
                Find<Button>(form, b => b.Name == "buttonOK").PerformClick();
            };
        }

        static Action<Form> SaveAs(string path)
        {
            return dialog =>
            {
                // The dialog's editable file name box is the combo box that is not a drop-down
                // list; the dialog's AcceptButton then saves.
                Find<ComboBox>(dialog, c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
        }

        static void Check(Form form, string name, bool value)
        {
            ((CheckBox)form.Controls.Find(name, true)[0]).Checked = value;
        }

        [Fact]
        public void ExportForm_WritesTheRowsInEachFormat_AndSetsTheChosenPrintOptionsOnTheGrid()
        {
            string dir = Path.Combine(Path.GetTempPath(), "export013");
            Directory.CreateDirectory(dir);
            MyDevPivotGridControl grid = Grid();
            foreach (var format in new[] { "radioExcel.xls", "radioHtml.html", "radioRtf.rtf", "radioTxt.txt" })
            {
                // Each entry is a radio name and an extension; for example, radioHtml.html gives
                // the radio radioHtml and the file grid.html.
                string path = Path.Combine(dir, "grid." + format.Split('.')[1]);
                File.Delete(path);
                var form = new ExportForm { CurrentGrid = grid };
                // Three windows open in turn: the export form, its save dialog, then a message box
                // answered OK.
                Assert.Equal(DialogResult.OK, WithDialogs(() => form.ShowDialog(),
                    Choose(format.Split('.')[0], f => { Check(f, "checkMergeColumnFieldValues", true); Check(f, "checkPrintVertLines", false); }),
                    SaveAs(path), box => Press(box, DialogResult.OK)));
                string content = File.ReadAllText(path);
                // Each format must keep row order, with SKU-1 before SKU-2.
                Assert.True(content.IndexOf("SKU-1") < content.IndexOf("SKU-2"), format);
            }
            // The text format separates columns with a tab.
            Assert.Contains("北仓\tSKU-1", File.ReadAllText(Path.Combine(dir, "grid.txt")));
            // The options checked in the last pass stay on the grid (merged column values on,
            // vertical lines off); the other asserts record the remaining options as the form
            // leaves them.
            Assert.True(grid.OptionsPrint.MergeColumnFieldValues);
            Assert.False(grid.OptionsPrint.MergeRowFieldValues);
            Assert.Equal(DefaultBoolean.False, grid.OptionsPrint.PrintVertLines);
            Assert.Equal(DefaultBoolean.True, grid.OptionsPrint.PrintHorzLines);
            Assert.Equal(DefaultBoolean.True, grid.OptionsPrint.PrintRowHeaders);
            Assert.Equal(DefaultBoolean.False, grid.OptionsPrint.PrintColumnHeaders);
            Assert.Equal(DefaultBoolean.False, grid.OptionsPrint.PrintDataHeaders);
        }

        [Fact]
        public void ExportForm_WithoutAGridStaysOpen_ImageModeNeedsRowHeadersThenRaisesExportFinish()
        {
            var empty = new ExportForm();
            // Without a grid, OK does not close the form; the message box it raises is answered
            // OK, and the form is then closed, so ShowDialog returns Cancel.
            Assert.Equal(DialogResult.Cancel, WithDialogs(() => empty.ShowDialog(), f =>
            {
                // Horizontal lines start unchecked when no grid is set.
                Assert.False(((CheckBox)f.Controls.Find("checkPrintHorzLines", true)[0]).Checked);
                Find<Button>(f, b => b.Name == "buttonOK").PerformClick();
                Assert.True(f.Visible);
                f.Close();
            }, box => Press(box, DialogResult.OK)));

            string path = Path.Combine(Path.GetTempPath(), "export013-image.xls"), path2 = path.Replace("image", "image2");
            File.Delete(path);
            File.Delete(path2);
            // IfShowStylePic turns on the image mode, in which row headers must be on.
            var form = new ExportForm { CurrentGrid = Grid(), IfShowStylePic = true };
            var finished = new List<ExportFinishEventArgs>();
            form.ExportFinishEvent += (s, e) => finished.Add(e);
            // The first OK, pressed with row headers off, takes the steps SaveAs(path) and the OK
            // press; no file is written and no finish event fires. The second OK, pressed from
            // Choose, takes SaveAs(path2), and its export raises the single finish event.
            Assert.Equal(DialogResult.OK, WithDialogs(() => form.ShowDialog(),
                Choose("radioExcel", f =>
                {
                    Check(f, "checkPrintRowHeaders", false);
                    Find<Button>(f, b => b.Name == "buttonOK").PerformClick();
                    Assert.True(f.Visible && !File.Exists(path));
                    Assert.Empty(finished);
                    Check(f, "checkPrintRowHeaders", true);
                }),
                SaveAs(path), box => Press(box, DialogResult.OK), SaveAs(path2)));
            Assert.Equal(path2, finished.Single().FileName);
            Assert.Equal(DialogResult.OK, finished[0].Result);
        }
    }
}
