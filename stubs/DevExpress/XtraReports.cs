// Stand-in for DevExpress.XtraReports.UI and DevExpress.XtraPrinting (DevExpress is not served by any
// registry here; the report engine is a renderer, so this is a plain stand-in that lets the code run).
// A report is its bands and their controls. A label's text shows "[Column]" as that column's value;
// a detail band repeats for each row of the data source (a DataTable, or the first table of a
// DataSet); a subreport draws its ReportSource in its bounds. One page, in hundredths of an inch.
// The layout is saved to and loaded from a stream as XML. Print hands the page on to Windows Forms
// printing; with no printer installed it writes the page to XtraReport.png in the temp folder.
// Either way PrintingSystem.EndPrint is raised once the page is out.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem
    {
        /// <summary>
        /// This is kept but never read here; DevExpress uses it to warn when the page margins lie
        /// outside the printer's printable area.
        /// </summary>
        public bool ShowMarginsWarning { get; set; }

        public event EventHandler EndPrint;

        internal void OnEndPrint(object sender)
        {
            if (EndPrint != null)
                EndPrint(sender, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XRWatermark
    {
        /// <summary>
        /// This is kept only, since no watermark is ever drawn here; DevExpress uses it to place
        /// the watermark behind or in front of the content.
        /// </summary>
        public bool ShowBehind { get; set; }
    }

    public abstract class XRControl
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        [Browsable(false)]
        public Band Parent { get; internal set; }

        /// <summary>Position in the parent band's controls.</summary>
        [Browsable(false)]
        public int Index
        {
            get { return Parent == null ? -1 : Parent.Controls.IndexOf(this); }
        }

        internal abstract void Draw(Graphics g, Rectangle bounds, DataRow row, bool design);
    }

    public class XRLabel : XRControl
    {
        internal override void Draw(Graphics g, Rectangle bounds, DataRow row, bool design)
        {
            string text = Regex.Replace(Text ?? "", @"\[([^\]]+)\]", m =>
                row != null && row.Table.Columns.Contains(m.Groups[1].Value) ? Convert.ToString(row[m.Groups[1].Value]) : m.Value);
            // The font is fixed here, whereas a DevExpress label draws in its own Font, a property
            // this class lacks.
            using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
                g.DrawString(text, font, Brushes.Black, bounds);
        }
    }

    public class XRSubreport : XRControl
    {
        [Browsable(false)]
        public XtraReport ReportSource { get; set; }

        internal override void Draw(Graphics g, Rectangle bounds, DataRow row, bool design)
        {
            if (ReportSource == null)
            {
                g.DrawString(Name, SystemFonts.DefaultFont, Brushes.Gray, bounds);
                return;
            }
            GraphicsState state = g.Save();
            g.IntersectClip(bounds);
            ReportSource.Draw(g, bounds, design);
            g.Restore(state);
        }
    }

    public class XRControlCollection : Collection<XRControl>
    {
        private readonly Band owner;

        internal XRControlCollection(Band owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, XRControl item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public abstract class Band
    {
        protected Band()
        {
            Controls = new XRControlCollection(this);
            Height = 100;
        }

        public int Height { get; set; }

        [Browsable(false)]
        public XRControlCollection Controls { get; private set; }
    }

    /// <summary>Printed once for each data row.</summary>
    public class DetailBand : Band
    {
    }

    /// <summary>Printed once, at the top.</summary>
    public class ReportHeaderBand : Band
    {
    }

    public class XtraReport
    {
        private const int PageWidth = 827, PageHeight = 1169;
        internal const int Margin = 100;

        public XtraReport()
        {
            Bands = new List<Band> { new DetailBand() };
            PrintingSystem = new PrintingSystem();
            Watermark = new XRWatermark();
            ShowPrintMarginsWarning = true;
        }

        [Browsable(false)]
        public List<Band> Bands { get; private set; }

        [Browsable(false)]
        public object DataSource { get; set; }

        /// <summary>Saved with the layout.</summary>
        [TypeConverter(typeof(StringConverter))]
        public object Tag { get; set; }

        /// <summary>
        /// Like PrintingSystem.ShowMarginsWarning, this is kept only, and no margins warning is
        /// ever shown here.
        /// </summary>
        public bool ShowPrintMarginsWarning { get; set; }

        [Browsable(false)]
        public PrintingSystem PrintingSystem { get; private set; }

        [Browsable(false)]
        public XRWatermark Watermark { get; private set; }

        public void SaveLayout(Stream stream)
        {
            // Only the Tag, the band heights and each control's name, text and bounds are written,
            // so the data source and all other settings are lost on a round trip, unlike a
            // DevExpress layout, which keeps the report's other properties.
            XElement root = new XElement("XtraReport", Tag == null ? null : new XAttribute("Tag", Tag),
                Bands.Select(band => new XElement(band.GetType().Name, new XAttribute("Height", band.Height),
                    band.Controls.Select(c => new XElement(c.GetType().Name,
                        new XAttribute("Name", c.Name ?? ""), new XAttribute("Text", c.Text ?? ""),
                        new XAttribute("Left", c.Left), new XAttribute("Top", c.Top),
                        new XAttribute("Width", c.Width), new XAttribute("Height", c.Height))))));
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                root.Save(writer);
        }

        public void LoadLayout(Stream stream)
        {
            XElement root = XElement.Load(stream);
            Tag = (string)root.Attribute("Tag");
            Bands.Clear();
            foreach (XElement b in root.Elements())
            {
                Band band = (Band)Activator.CreateInstance(Type.GetType(typeof(Band).Namespace + "." + b.Name.LocalName, true));
                band.Height = (int)b.Attribute("Height");
                foreach (XElement c in b.Elements())
                {
                    XRControl control = (XRControl)Activator.CreateInstance(Type.GetType(typeof(Band).Namespace + "." + c.Name.LocalName, true));
                    control.Name = (string)c.Attribute("Name");
                    control.Text = (string)c.Attribute("Text");
                    control.Left = (int)c.Attribute("Left");
                    control.Top = (int)c.Attribute("Top");
                    control.Width = (int)c.Attribute("Width");
                    control.Height = (int)c.Attribute("Height");
                    band.Controls.Add(control);
                }
                Bands.Add(band);
            }
        }

        public void Print()
        {
            Print(null);
        }

        public void Print(string printerName)
        {
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                using (FileStream file = File.Create(Path.Combine(Path.GetTempPath(), "XtraReport.png")))
                    ExportToImage(file, ImageFormat.Png);
                PrintingSystem.OnEndPrint(this);
                return;
            }
            using (PrintDocument document = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName))
                    document.PrinterSettings.PrinterName = printerName;
                document.PrintPage += (s, e) => Draw(e.Graphics, e.MarginBounds, false);
                document.EndPrint += (s, e) => PrintingSystem.OnEndPrint(this);
                document.Print();
            }
        }

        /// <summary>The page as an image, one pixel a hundredth of an inch.</summary>
        public void ExportToImage(Stream stream, ImageFormat format)
        {
            using (Bitmap page = CreatePage(false))
                page.Save(stream, format);
        }

        internal Bitmap CreatePage(bool design)
        {
            Bitmap page = new Bitmap(PageWidth, PageHeight);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                Draw(g, new Rectangle(Margin, Margin, PageWidth - 2 * Margin, PageHeight - 2 * Margin), design);
            }
            return page;
        }

        /// <summary>In design each band is drawn once, framed, with no data.</summary>
        internal void Draw(Graphics g, Rectangle area, bool design)
        {
            int y = area.Top;
            foreach (Band band in Bands)
            {
                foreach (DataRow row in design || !(band is DetailBand) ? new DataRow[] { null } : Rows())
                {
                    if (design)
                        g.DrawRectangle(Pens.LightGray, area.Left, y, area.Width, band.Height);
                    foreach (XRControl control in band.Controls)
                    {
                        Rectangle bounds = new Rectangle(area.Left + control.Left, y + control.Top, control.Width, control.Height);
                        control.Draw(g, bounds, row, design);
                        if (design)
                            g.DrawRectangle(Pens.Silver, bounds);
                    }
                    y += band.Height;
                }
            }
        }

        private IEnumerable<DataRow> Rows()
        {
            DataSet ds = DataSource as DataSet;
            DataTable table = ds != null ? (ds.Tables.Count > 0 ? ds.Tables[0] : null) : DataSource as DataTable;
            return table == null ? new DataRow[] { null } : table.Rows.Cast<DataRow>();
        }
    }
}
