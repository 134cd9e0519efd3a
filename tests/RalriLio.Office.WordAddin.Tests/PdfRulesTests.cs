/*
 * Checks the rules of the PDF job through PdfCreator's non-public methods and through Logo,
 * PdfManipulator and Utilities directly: the mail body, the choice of receivers, logo scaling,
 * stamping background pages and cleaning file names. Files the tests write go into the folder from
 * TestDocuments.TempFolder, and the language setting is emptied before each test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using RalriLio.Office.WordAddin.Doctypes;
using RalriLio.Office.WordAddin.PDF;
using Xunit;

namespace RalriLio.Office.WordAddin.Tests
{
    /// <summary>The rules the PDF job rests on: mail body, receivers, logo size, background pages, file names.</summary>
    public class PdfRulesTests
    {
        private readonly string folder = TestDocuments.TempFolder();

        public PdfRulesTests()
        {
            // xUnit builds a new instance for every test, so the language is emptied before each
            // one, and the expected mail texts below hold for that setting.
            MainController.Instance.Settings.Sprache = "";
        }

        private static object Call(string method, params object[] args)
        {
            // Finds an instance method that is declared non-public on PdfCreator and invokes it on
            // a new PdfMSAddin. If the name is wrong, GetMethod returns null and the call throws a
            // NullReferenceException. An exception inside the method arrives wrapped in a
            // TargetInvocationException.
            return typeof(PdfCreator).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new PdfMSAddin(), args);
        }

        [Fact]
        public void EmailBodyHasOutlookBreaksAndFontAndTakesTheIntroFromDocumentOrProfile()
        {
            DocumentData data = DocumentRulesTests.Open("Dokumenttyp=4,Kunde_Anrede=Sehr geehrte Frau Muster");
            Profile profile = new Profile { EmailEngine = Constants.EmailEngine.MSOutlook, MailKommaNachAnrede = true, MailEinleitungstext = "Einleitung", MailSchlusstext = "Gruß", EmailFontName = "Arial", EmailFontSize = "10,5" };
            string nl = System.Environment.NewLine;

            data.EmailBody = null;
            // With the MSOutlook engine and a null document body, the profile intro is used. The
            // salutation gets its comma because MailKommaNachAnrede is on, each line but the last
            // ends in "<br>" plus NewLine, and the size "10,5" is written as 10.5pt inside one
            // span.
            Assert.Equal("<span style=' font-family:Arial; font-size:10.5pt;'>Sehr geehrte Frau Muster,<br>" + nl + "Einleitung<br>" + nl + "Gruß" + nl + "</span>",
                Call("CreateEmailBody", profile, data, Constants.DocReceiver.Kunde));

            profile.EmailEngine = Constants.EmailEngine.Direkt;
            data.EmailBody = "";
            // With the Direkt engine there is no span or "<br>", and receiver Allgemein puts no
            // salutation before the comma. The empty document body takes the intro's place, which
            // leaves the blank line between the comma and the closing.
            Assert.Equal(",\n" + nl + nl + "Gruß" + nl, Call("CreateEmailBody", profile, data, Constants.DocReceiver.Allgemein));
        }

        private static string Receivers(string kunde, string agentur)
        {
            DocumentData data = DocumentRulesTests.Open("Dokumenttyp=4");
            data.KundeMail = kunde;
            data.AgenturMail = agentur;
            // Joins the returned receivers with commas, so an empty list comes out as an empty
            // string.
            return string.Join(",", (List<Constants.DocReceiver>)Call("GetEmailReceivers", data));
        }

        [Fact]
        public void ReceiversAreThoseWithAnAddressElseAllgemein()
        {
            Assert.Equal("Kunde", Receivers("k@example.org", null));
            Assert.Equal("Agentur", Receivers(null, "a@example.org"));
            Assert.Equal("Allgemein", Receivers(null, null));
        }

        [Theory]
        [InlineData(true, false, DialogResult.OK, "Kunde")]
        [InlineData(false, true, DialogResult.OK, "Agentur")]
        [InlineData(false, false, DialogResult.OK, "")]
        [InlineData(true, true, DialogResult.Cancel, "")]
        public void WithBothAddressesTheDialogChooses(bool kunde, bool agentur, DialogResult result, string expected)
        {
            // Both addresses are set, so the receiver dialog comes up, and the callback ticks its
            // boxes and sets the result. Ticking neither box, or cancelling, gives an empty list
            // rather than Allgemein.
            using (new DialogAnswerer(f =>
            {
                Empfaenger dialog = (Empfaenger)f;
                dialog.checkBoxKunde.Checked = kunde;
                dialog.checkBoxAgentur.Checked = agentur;
                f.DialogResult = result;
            }))
                Assert.Equal(expected, Receivers("k@example.org", "a@example.org"));
        }

        [Fact]
        public void ScalePictKeepsTheAspectOfTheGivenSide()
        {
            string png = Path.Combine(folder, "logo.png");
            // A 400x200 bitmap gives the 2:1 aspect that the scaled sizes are checked against.
            using (Bitmap bmp = new Bitmap(400, 200))
                bmp.Save(png, ImageFormat.Png);
            string Size(float width, float height)
            {
                Core.Dimension dim = new Logo { Path = png, Width = width, Height = height }.ScalePict();
                return dim.Width + "x" + dim.Height;
            }

            // Giving 0 for both sides keeps the pixel size. A width of 100 alone gives a height of
            // 100*200/400 = 50, and a height of 50 alone gives a width of 50*400/200 = 100.
            Assert.Equal("400x200", Size(0, 0));
            Assert.Equal("100x50", Size(100, 0));
            Assert.Equal("100x50", Size(0, 50));
            // The file now holds text and can't be read as an image, so ScalePict returns null
            // instead of throwing.
            File.WriteAllText(png, "kein Bild");
            Assert.Null(new Logo { Path = png }.ScalePict());
        }

        /// <summary>
        /// Writes one page per string, each holding its text as a paragraph. The first NewPage
        /// comes while the document is still empty and adds no blank page, which the page counts
        /// below rely on.
        /// </summary>
        private string Pdf(string name, params string[] pages)
        {
            string path = Path.Combine(folder, name);
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                Document doc = new Document();
                PdfWriter.GetInstance(doc, stream);
                doc.Open();
                foreach (string text in pages)
                {
                    doc.NewPage();
                    doc.Add(new Paragraph(text));
                }
                doc.Close();
            }
            return path;
        }

        [Fact]
        public void BackgroundPagesGoInOrderThenTheLastRepeats()
        {
            string pdf = Pdf("Brief.pdf", "Seite 1", "Seite 2", "Seite 3", "Seite 4");

            new PdfManipulator(pdf).AddBackgroundToPDF(Pdf("Hintergrund.pdf", "Hintergrund 1", "Hintergrund 2"));

            PdfReader reader = new PdfReader(pdf);
            // For each page, this decodes every XObject stream in the page's resources as ASCII
            // and looks for the background text. It yields 1 or 2 for the background page placed
            // there, and 0 when there is none.
            var under = Enumerable.Range(1, reader.NumberOfPages).Select(i =>
            {
                PdfDictionary xobjects = reader.GetPageN(i).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
                string form = string.Concat(xobjects.Keys.Select(k => Encoding.ASCII.GetString(PdfReader.GetStreamBytes((PrStream)PdfReader.GetPdfObject(xobjects.Get(k))))));
                return form.Contains("Hintergrund 1") ? 1 : form.Contains("Hintergrund 2") ? 2 : 0;
            }).ToArray();
            reader.Close();
            // There are four letter pages and two background pages: pages 1 and 2 get their own
            // background, and pages 3 and 4 both reuse background page 2.
            Assert.Equal(new[] { 1, 2, 2, 2 }, under);
        }

        [Fact]
        public void ValidFileNameDropsEveryCharacterThePlatformForbids()
        {
            // Path.GetInvalidFileNameChars() is the platform's list: on Mono/Linux only '\0' and '/'.
            char[] invalid = Path.GetInvalidFileNameChars();

            // Every forbidden character appears once in a block and twice more between the digits.
            // All of them are dropped and nothing else is, so the space survives and the result is
            // "Rechnung 1001.pdf".
            Assert.Equal("Rechnung 1001.pdf", Utilities.GetValidFileName("Rech" + new string(invalid) + "nung " + invalid[0] + "10" + invalid.Last() + "01.pdf"));
        }
    }
}
