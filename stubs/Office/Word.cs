// Stand-in for Word (Microsoft.Office.Interop.Word): opens a .docx, keeps its custom properties,
// its text by page and the pictures placed on it, and writes it as a PDF. Only the members that
// the add-in and the example call. Not Word itself: no layout engine, a page ends only at a page
// break.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdStatistic { wdStatisticPages = 2 }
    public enum WdGoToItem { wdGoToPage = 1 }
    public enum WdGoToDirection { wdGoToFirst = 1 }
    public enum WdInformation { wdActiveEndPageNumber = 3 }
    public enum WdExportFormat { wdExportFormatPDF = 17 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0 }
    public enum WdPrintOutRange { wdPrintAllDocument = 0 }
    public enum WdPrintOutPages { wdPrintAllPages = 0 }
    public enum WdCursorType { wdCursorWait = 0, wdCursorNormal = 2 }
    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionMargin = 0, wdRelativeHorizontalPositionPage = 1 }
    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionMargin = 0, wdRelativeVerticalPositionPage = 1 }
    public enum WdWrapType { wdWrapSquare = 0, wdWrapBehind = 5 }

    public class Application
    {
        private readonly Documents documents;
        private readonly CommandBars commandBars = new CommandBars();
        private readonly System system = new System();

        public Application() { documents = new Documents(); }

        public Documents Documents { get { return documents; } }
        public CommandBars CommandBars { get { return commandBars; } }
        public System System { get { return system; } }
        public bool Visible { get; set; } = true;
        public string ActivePrinter { get; set; } = "PDF";

        /// <summary>Throws, as Word does, when no document is open.</summary>
        public Document ActiveDocument
        {
            get
            {
                if (documents.Count == 0)
                    throw new InvalidOperationException("Dieser Befehl ist nicht verfügbar, weil kein Dokument geöffnet ist.");
                return documents.Last;
            }
        }

        public Selection Selection { get { return ActiveDocument.ActiveWindow.Selection; } }

        /// <summary>
        /// Does nothing in this stub, while Word brings its window to the front.
        /// </summary>
        public void Activate() { }

        public float MillimetersToPoints(float Millimeters) { return Millimeters * 72f / 25.4f; }

        /// <summary>The PDF printer: writes the active document as "name.pdf" into the folder that
        /// the environment variable PDF_PRINTER_OUTPUT names.</summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType,
            ref object PrintToFile, ref object Collate, ref object FileName, ref object ActivePrinterMacGX,
            ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            // Every argument and ActivePrinter are ignored, so this stub always writes a PDF,
            // while Word prints to ActivePrinter with the given range, copies and other options.
            string folder = Environment.GetEnvironmentVariable("PDF_PRINTER_OUTPUT");
            if (string.IsNullOrEmpty(folder))
                throw new InvalidOperationException("PDF_PRINTER_OUTPUT names no folder for the PDF printer.");
            Document doc = ActiveDocument;
            doc.WritePdf(Path.Combine(folder, Path.GetFileNameWithoutExtension(doc.Name) + ".pdf"));
        }
    }

    public class Documents
    {
        private readonly List<Document> items = new List<Document>();

        public int Count { get { return items.Count; } }
        internal Document Last { get { return items[items.Count - 1]; } }

        /// <summary>Opens a .docx and makes it the active document.</summary>
        public Document Open(object FileName)
        {
            Document doc = new Document(this, (string)FileName);
            items.Add(doc);
            return doc;
        }

        internal void Remove(Document doc) { items.Remove(doc); }
    }

    public class Document
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly XNamespace CustomNs = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";

        private readonly Documents owner;
        private readonly DocumentProperties properties = new DocumentProperties();
        private readonly Shapes shapes;
        private readonly Window window;
        internal readonly List<List<string>> Pages = new List<List<string>>();

        internal Document(Documents owner, string path)
        {
            this.owner = owner;
            FullName = Path.GetFullPath(path);
            Name = Path.GetFileName(path);
            shapes = new Shapes(this);
            window = new Window(this);
            Pages.Add(new List<string>());
            using (ZipArchive zip = ZipFile.OpenRead(FullName))
            {
                ZipArchiveEntry custom = zip.GetEntry("docProps/custom.xml");
                if (custom != null)
                    using (Stream s = custom.Open())
                        foreach (XElement p in XDocument.Load(s).Root.Elements(CustomNs + "property"))
                        {
                            XElement value = p.Elements().FirstOrDefault();
                            bool number = value != null && (value.Name.LocalName == "i4" || value.Name.LocalName == "int");
                            properties.Add((string)p.Attribute("name"), false,
                                number ? MsoDocProperties.msoPropertyTypeNumber : MsoDocProperties.msoPropertyTypeString,
                                value == null ? "" : number ? (object)int.Parse(value.Value) : value.Value);
                        }
                using (Stream s = zip.GetEntry("word/document.xml").Open())
                    foreach (XElement p in XDocument.Load(s).Descendants(W + "p"))
                    {
                        StringBuilder text = new StringBuilder();
                        foreach (XElement e in p.Descendants())
                        {
                            if (e.Name == W + "t")
                                text.Append(e.Value);
                            else if (e.Name == W + "br" && (string)e.Attribute(W + "type") == "page")
                            {
                                if (text.Length > 0)
                                    Pages[Pages.Count - 1].Add(text.ToString());
                                text.Clear();
                                Pages.Add(new List<string>());
                            }
                        }
                        if (text.Length > 0)
                            Pages[Pages.Count - 1].Add(text.ToString());
                    }
            }
        }

        public string Name { get; private set; }
        public string FullName { get; private set; }
        public bool Saved { get; set; } = true;
        public DocumentProperties CustomDocumentProperties { get { return properties; } }
        public Shapes Shapes { get { return shapes; } }
        public Window ActiveWindow { get { return window; } }
        public Range Content { get { return new Range(this, 0); } }

        public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
        {
            // Statistic and IncludeFootnotesAndEndnotes are ignored, so this stub always gives the
            // number of page-break sections, while Word computes the asked statistic from its
            // layout.
            return Pages.Count;
        }

        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item,
            bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags,
            bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            // Only OutputFileName is used; the format, range, item and the other options are
            // ignored, where Word honours them.
            WritePdf(OutputFileName);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // SaveChanges is ignored and nothing is saved, while Word saves, discards or asks
            // according to it.
            owner.Remove(this);
        }

        /// <summary>Each page's text from the top left margin, and each picture at its place on
        /// the page of its anchor, on A4 pages.</summary>
        internal void WritePdf(string path)
        {
            iTextSharp.text.Document pdf = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(pdf, stream);
                pdf.Open();
                iTextSharp.text.pdf.BaseFont font = iTextSharp.text.pdf.BaseFont.CreateFont(
                    iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, false);
                float height = iTextSharp.text.PageSize.A4.Height;
                for (int page = 1; page <= Pages.Count; page++)
                {
                    if (page > 1)
                        pdf.NewPage();
                    writer.PageEmpty = false;
                    iTextSharp.text.pdf.PdfContentByte content = writer.DirectContent;
                    foreach (Shape shape in shapes.Where(s => s.Anchor.Page == page))
                    {
                        iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(File.ReadAllBytes(shape.LinkFormat.SourceFullName));
                        image.ScaleAbsolute(shape.Width, shape.Height);
                        image.SetAbsolutePosition(shape.Left, height - shape.Top - shape.Height);
                        content.AddImage(image);
                    }
                    content.BeginText();
                    content.SetFontAndSize(font, 11);
                    float y = height - 72;
                    foreach (string paragraph in Pages[page - 1])
                    {
                        content.SetTextMatrix(72, y);
                        content.ShowText(paragraph);
                        y -= 15;
                    }
                    content.EndText();
                }
                pdf.Close();
            }
        }

        internal string Html()
        {
            StringBuilder html = new StringBuilder("<html><body>");
            foreach (string paragraph in Pages.SelectMany(p => p))
                html.Append("<p>").Append(global::System.Net.WebUtility.HtmlEncode(paragraph)).Append("</p>");
            return html.Append("</body></html>").ToString();
        }
    }

    public class Window
    {
        private readonly Selection selection;
        internal Window(Document doc) { selection = new Selection(doc); }
        public Selection Selection { get { return selection; } }
    }

    public class Range
    {
        internal readonly Document Document;
        internal readonly int Page;

        internal Range(Document doc, int page) { Document = doc; Page = page; }

        /// <summary>The text of the range's page, or of the whole document (page 0).</summary>
        public string Text
        {
            get { return string.Join("\r", (Page == 0 ? Document.Pages.SelectMany(p => p) : Document.Pages[Page - 1]).ToArray()); }
        }

        public object get_Information(WdInformation Type)
        {
            // Type is ignored and the answer is always a page number, or the page count for the
            // whole document, while Word returns the information that Type asks for.
            return Page == 0 ? Document.Pages.Count : Page;
        }
    }

    public class Selection
    {
        private readonly Document doc;
        internal Selection(Document doc) { this.doc = doc; Range = new Range(doc, 0); }

        public Range Range { get; private set; }
        public ShapeRange ShapeRange { get; internal set; }

        public void WholeStory() { Range = new Range(doc, 0); }

        /// <summary>Goes to page Count, counted from the first page.</summary>
        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            // What, Which and Name are ignored, so this always goes to a page, while Word goes to
            // the kind of item that What names.
            int page = Math.Max(1, Math.Min(Convert.ToInt32(Count), doc.Pages.Count));
            Range = new Range(doc, page);
            return Range;
        }

        /// <summary>Puts the selected document on the clipboard as HTML.</summary>
        public void Copy()
        {
            // This stub copies the text of the whole document as HTML whatever is selected, while
            // Word copies only the selection, with its formatting.
            string html = doc.Html();
            string header = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{0:D10}\r\nEndFragment:{1:D10}\r\n";
            int start = string.Format(header, 0, 0).Length;
            string data = string.Format(header, start, start + Encoding.UTF8.GetByteCount(html)) + html;
            global::System.Windows.Forms.Clipboard.SetData(global::System.Windows.Forms.DataFormats.Html, data);
        }
    }

    public class Shapes : IEnumerable<Shape>
    {
        private readonly Document doc;
        private readonly List<Shape> items = new List<Shape>();

        internal Shapes(Document doc) { this.doc = doc; }

        /// <summary>Adds a picture anchored at Anchor's page; without Width and Height it keeps the
        /// image's own size at 96 dpi.</summary>
        public Shape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Left,
            ref object Top, ref object Width, ref object Height, ref object Anchor)
        {
            // LinkToFile and SaveWithDocument are ignored: this stub only keeps the file name and
            // reads the image again when the PDF is written, while Word can embed the picture in
            // the document.
            Range anchor = Anchor as Range ?? new Range(doc, 1);
            float width, height;
            using (global::System.Drawing.Image image = global::System.Drawing.Image.FromFile(FileName))
            {
                width = image.Width * 72f / 96f;
                height = image.Height * 72f / 96f;
            }
            Shape shape = new Shape(this, anchor.Page == 0 ? new Range(doc, 1) : anchor, FileName)
            {
                Left = Convert.ToSingle(Left),
                Top = Convert.ToSingle(Top),
                Width = Width == null || Width == Type.Missing ? width : Convert.ToSingle(Width),
                Height = Height == null || Height == Type.Missing ? height : Convert.ToSingle(Height),
            };
            items.Add(shape);
            return shape;
        }

        internal void Remove(Shape shape) { items.Remove(shape); }
        internal Document Document { get { return doc; } }

        public IEnumerator<Shape> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Shape
    {
        private readonly Shapes owner;

        internal Shape(Shapes owner, Range anchor, string file)
        {
            this.owner = owner;
            Anchor = anchor;
            LinkFormat = new LinkFormat { SourceFullName = file };
            WrapFormat = new WrapFormat();
        }

        public Range Anchor { get; private set; }
        public LinkFormat LinkFormat { get; private set; }
        public WrapFormat WrapFormat { get; private set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int LockAnchor { get; set; }
        public int LayoutInCell { get; set; }
        /// <summary>
        /// Does nothing in this stub, while Word restacks the shape.
        /// </summary>
        public void ZOrder(MsoZOrderCmd ZOrderCmd) { }
        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }

        public void Select(ref object Replace)
        {
            owner.Document.ActiveWindow.Selection.ShapeRange = new ShapeRange(this);
        }

        public void Delete() { owner.Remove(this); }
    }

    public class ShapeRange
    {
        private readonly Shape shape;
        internal ShapeRange(Shape shape) { this.shape = shape; }

        public WdRelativeHorizontalPosition RelativeHorizontalPosition
        {
            get { return shape.RelativeHorizontalPosition; }
            set { shape.RelativeHorizontalPosition = value; }
        }

        public WdRelativeVerticalPosition RelativeVerticalPosition
        {
            get { return shape.RelativeVerticalPosition; }
            set { shape.RelativeVerticalPosition = value; }
        }
    }

    public class LinkFormat
    {
        public string SourceFullName { get; set; }
    }

    public class WrapFormat
    {
        public WdWrapType Type { get; set; }
    }
}
