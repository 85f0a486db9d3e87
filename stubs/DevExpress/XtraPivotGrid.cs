// Stand-in for DevExpress.XtraPivotGrid (DevExpress is not served by any registry here): the pivot grid as a
// plain read-only table of its data source (a DataTable or DataView), keeping its print options. Each ExportTo*
// writes a line of column captions and then the rows to the file in that format; the options are kept, not drawn.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid
{
    public class PivotGridOptionsPrint
    {
        public bool MergeColumnFieldValues { get; set; }
        public bool MergeRowFieldValues { get; set; }
        public DefaultBoolean PrintHorzLines { get; set; }
        public DefaultBoolean PrintVertLines { get; set; }
        public DefaultBoolean PrintRowHeaders { get; set; }
        public DefaultBoolean PrintColumnHeaders { get; set; }
        public DefaultBoolean PrintDataHeaders { get; set; }
        public DefaultBoolean PrintFilterHeaders { get; set; }
        public bool PrintUnusedFilterFields { get; set; }
    }

    /// <summary>
    /// This is a plain read-only grid of the rows, whereas the DevExpress pivot grid groups and
    /// sums the data by its row, column and data fields, which this class lacks.
    /// </summary>
    public class PivotGridControl : DataGridView
    {
        private readonly PivotGridOptionsPrint optionsPrint = new PivotGridOptionsPrint();

        public PivotGridControl()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
        }

        public PivotGridOptionsPrint OptionsPrint
        {
            get { return optionsPrint; }
        }

        /// <summary>The captions, then each row of the data source in its view's order, as text.</summary>
        private List<string[]> Lines()
        {
            // Only a DataView or a DataTable works here; any other data source, or none, ends in
            // an exception, whereas the DevExpress pivot grid also binds other list sources.
            DataView view = DataSource as DataView ?? ((DataTable)DataSource).DefaultView;
            var lines = new List<string[]> { view.Table.Columns.Cast<DataColumn>().Select(c => c.Caption).ToArray() };
            foreach (DataRowView row in view)
                lines.Add(row.Row.ItemArray.Select(v => Convert.ToString(v)).ToArray());
            return lines;
        }

        private void Write(string filePath, string head, string lineFormat, string separator, Func<string, string> escape, string tail)
        {
            var sb = new StringBuilder(head);
            foreach (string[] line in Lines())
                sb.AppendFormat(lineFormat, string.Join(separator, line.Select(escape)));
            File.WriteAllText(filePath, sb.Append(tail).ToString(), new UTF8Encoding(false));
        }

        public void ExportToText(string filePath)
        {
            Write(filePath, "", "{0}\r\n", "\t", v => v, "");
        }

        public void ExportToHtml(string filePath)
        {
            Write(filePath, "<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">\r\n", "<tr><td>{0}</td></tr>\r\n",
                "</td><td>", SecurityElement.Escape, "</table></body></html>\r\n");
        }

        /// <summary>An Excel XML spreadsheet (one worksheet).</summary>
        public void ExportToXls(string filePath)
        {
            // DevExpress writes its XLS export as a binary Excel 97-2003 workbook, while this one
            // writes XML text under whatever file name it is given.
            Write(filePath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" "
                + "xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Sheet1\"><Table>\r\n",
                "<Row><Cell><Data ss:Type=\"String\">{0}</Data></Cell></Row>\r\n", "</Data></Cell><Cell><Data ss:Type=\"String\">",
                SecurityElement.Escape, "</Table></Worksheet></Workbook>\r\n");
        }

        public void ExportToRtf(string filePath)
        {
            Write(filePath, "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 SimSun;}}\r\n", "{0}\\par\r\n", "\\tab ",
                v => string.Concat(v.Select(ch => ch > 127 ? "\\u" + (short)ch + "?" : ch == '\\' || ch == '{' || ch == '}' ? "\\" + ch : ch.ToString())), "}\r\n");
        }

        /// <summary>Pages of 60 lines in Helvetica; characters it lacks print as '?'.</summary>
        public void ExportToPdf(string filePath)
        {
            List<string[]> lines = Lines();
            int pages = Math.Max(1, (lines.Count + 59) / 60);
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(0, pages).Select(p => (4 + 2 * p) + " 0 R")) + "] /Count " + pages + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            for (int p = 0; p < pages; p++)
            {
                var text = new StringBuilder("BT /F1 9 Tf 11 TL 30 810 Td\n");
                foreach (string[] line in lines.Skip(p * 60).Take(60))
                    text.Append("(" + string.Concat(string.Join("    ", line).Select(ch => ch > 255 ? "?" : ch == '(' || ch == ')' || ch == '\\' ? "\\" + ch : ch.ToString())) + ") '\n");
                text.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            Encoding latin1 = Encoding.GetEncoding(28591);
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllBytes(filePath, latin1.GetBytes(pdf.ToString()));
        }
    }
}
