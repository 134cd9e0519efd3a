using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using RalriLio.Office.WordAddin.PDF;
using Xunit;

namespace RalriLio.Office.WordAddin.Tests
{
    /// <summary>"PDF erstellen und mailen" on each engine, from the menu on a stand-in Word.</summary>
    public class PdfJobTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this object exists before the
        /// constructor changes the settings; Dispose disposes it.
        /// </summary>
        private readonly DefaultSettings saved = new DefaultSettings();
        private const string Entry = "&PDF erstellen und mailen";

        private readonly string folder = TestDocuments.TempFolder();
        private readonly string drafts;

        public PdfJobTests()
        {
            drafts = Path.Combine(folder, "drafts");
            // The drafts folder is not created beforehand, so its absence shows that no draft was
            // written.
            Environment.SetEnvironmentVariable("OUTLOOK_DRAFTS", drafts);
            Environment.SetEnvironmentVariable("PDF_PRINTER_OUTPUT", folder);
            // APPDATA and XDG_CONFIG_HOME point here as well, so Microsoft/Signatures under this
            // folder is where the HTML-mail test puts its Outlook signature.
            Environment.SetEnvironmentVariable("APPDATA", folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            SettingsFacade settings = MainController.Instance.Settings;
            settings.PDFOutputPath = folder;
            // The printer tests switch PDFEngine to Printer themselves.
            settings.PDFEngine = (int)Constants.PDFEngine.MSPDFAddin;
            settings.SignaturTyp = (int)Constants.SignaturTyp.Eigene;
            // The own signature that the drafts and mail bodies are expected to hold.
            settings.EigeneSignatur = "Max Mustermann";
            settings.AbsenderEmail = "absender@example.org";
            settings.CurrentSelectedPrinter = "";
        }

        public void Dispose()
        {
            saved.Dispose();
        }

        /// <summary>Saves the profile as the one in use and returns it.</summary>
        private Profile SaveProfile(Action<Profile> change)
        {
            // MailKommaNachAnrede is why the salutation is expected as "Sehr geehrte Frau Muster,"
            // with a comma.
            Profile profile = new Profile { SavePath = Path.Combine(folder, "profil.ppw"), MailEinleitungstext = "Einleitung", MailSchlusstext = "Mit freundlichen Grüßen", MailKommaNachAnrede = true };
            change(profile);
            // The change runs before SaveBinary and UsedProfile names the saved file, so the
            // add-in started afterwards sees the changed profile.
            MainController.Instance.Settings.UsedProfile = profile.SavePath;
            profile.SaveBinary();
            return profile;
        }

        private string Invoice(params KeyValuePair<string, string>[] more)
        {
            var props = new Dictionary<string, string>
            {
                { "PP_Addin_Dokumenttyp", "4" }, { "PP_Addin_Dokumentbezeichnung", "Rechnung" }, { "PP_Addin_Rechnungsnummer", "1001" },
                { "PP_Addin_Kunde_Mail", "kunde@example.org" }, { "PP_Addin_Kunde_Anrede", "Sehr geehrte Frau Muster" },
            };
            // Extra pairs replace defaults of the same name or add new properties.
            foreach (var p in more)
                props[p.Key] = p.Value;
            return TestDocuments.WriteDocx(folder, "Brief.docx", props, new[] { "Seite eins" }, new[] { "Seite zwei" }, new[] { "Seite drei" });
        }

        private string Image(int width, int height)
        {
            string path = Path.Combine(folder, "logo" + width + "x" + height + ".png");
            using (Bitmap bmp = new Bitmap(width, height))
                bmp.Save(path, ImageFormat.Png);
            return path;
        }

        /// <summary>The images drawn on each page, as "width height x y" in points.</summary>
        private static List<string>[] ImagesByPage(string pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            var pages = new List<string>[reader.NumberOfPages];
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                string content = Encoding.ASCII.GetString(reader.GetPageContent(i));
                // An image is drawn by "w 0 0 h x y cm /Name Do"; its four numbers are rounded to
                // whole points, so "85.04 0 0 42.52 28.35 742.79 cm /Img1 Do" gives "85 43 28
                // 743".
                pages[i - 1] = Regex.Matches(content, @"([\d.]+) 0 0 ([\d.]+) ([\d.]+) ([\d.]+) cm\s*/\w+ Do")
                    .Cast<Match>().Select(m => string.Join(" ", m.Groups.Cast<Group>().Skip(1).Select(g => Math.Round(double.Parse(g.Value, System.Globalization.CultureInfo.InvariantCulture)).ToString()))).ToList();
            }
            reader.Close();
            return pages;
        }

        [Fact]
        public void OutlookDraftHoldsThePdfWithLogosOnTheirPages()
        {
            string first = Image(40, 20), all = Image(10, 10);
            SaveProfile(p =>
            {
                p.EmailEngine = Constants.EmailEngine.MSOutlook;
                p.DeleteLogosAfterPrint = true;
                p.Logos.Add(new Logo { Bezeichnung = "Kopf", Path = first, Auftreten = SeitenPosition.ErsteSeite, Left = 10, Top = 20, Width = 30 });
                p.Logos.Add(new Logo { Bezeichnung = "Fuß", Path = all, Auftreten = SeitenPosition.FolgendeSeiten, Left = 0, Top = 0, Width = 5, Height = 5 });
            });
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());

            using (new DialogAnswerer())
                TestDocuments.RunMenu(addIn, Entry);

            string pdf = Path.Combine(folder, "Rechnung 1001.pdf");
            // 30 x 15 mm at 10, 20 mm on page 1; 5 x 5 mm at the corner on pages 2 and 3.
            var images = ImagesByPage(pdf);
            // On the 842-point A4 page: 30 mm is 85.04 pt, the 40 x 20 image keeps its ratio at 15
            // mm = 42.52 pt, Left 10 mm is 28.35 pt, and y = 842 − 56.69 (Top 20 mm) − 42.52 =
            // 742.79.
            Assert.Equal(new[] { "85 43 28 743" }, images[0]);
            // 5 mm is 14.17 pt, and at Top 0 the bottom edge sits at 842 − 14.17 = 827.83, rounded
            // to 828; the FolgendeSeiten logo is not on page 1.
            Assert.Equal(new[] { "14 14 0 828" }, images[1]);
            Assert.Equal(new[] { "14 14 0 828" }, images[2]);
            // DeleteLogosAfterPrint removes the inserted pictures once the PDF is written.
            Assert.Empty(addIn.Application.ActiveDocument.Shapes);

            // Single fails unless exactly one draft file was written.
            string draft = File.ReadAllText(Directory.GetFiles(drafts, "*.txt").Single());
            Assert.Contains("To: kunde@example.org", draft);
            Assert.Contains("Subject: Rechnung 1001", draft);
            Assert.Contains("Rechnung 1001.pdf", draft);
            Assert.Contains("Sehr geehrte Frau Muster,", draft);
            Assert.Contains("Einleitung", draft);
            Assert.Contains("Mit freundlichen Grüßen", draft);
            Assert.Contains("Max Mustermann", draft);
        }
    
        [Fact]
        public void ExportThatFailsRemovesTheLogosAndMailsNothing()
        {
            SaveProfile(p =>
            {
                p.EmailEngine = Constants.EmailEngine.MSOutlook;
                p.Logos.Add(new Logo { Bezeichnung = "Kopf", Path = Image(40, 20), Auftreten = SeitenPosition.AlleSeiten, Width = 30 });
            });
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());
            string oldPdf = Path.Combine(folder, "Rechnung 1001.pdf");
            // A stale PDF under the name the job will write.
            File.WriteAllText(oldPdf, "%PDF alt");

            // The last PDF is still open in a viewer, so Word cannot write it.
            using (File.Open(oldPdf, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                TestDocuments.RunMenu(addIn, Entry);
                // Seen records each dialog as "caption: text", so this error is the only dialog;
                // the export's FileMode.Create cannot open a file that another handle shares only
                // for reading.
                Assert.Equal(new[] { "Fehler: Das PDF konnte nicht erstellt werden:\nFehler beim Export in Word." }, answerer.Seen);
            }
            // The logos inserted for the export are gone although it failed, and the missing
            // drafts folder shows that no mail was started.
            Assert.Empty(addIn.Application.ActiveDocument.Shapes);
            Assert.False(Directory.Exists(drafts));
        }

        /// <summary>Receives one mail on 127.0.0.1:25 and returns its data.</summary>
        internal static Thread SmtpServer(StringBuilder received)
        {
            // The listener starts before the thread, so the add-in cannot connect before anyone
            // listens; port 25 must be free on the machine.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 25);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                // Accepts a single connection; the listener stops once that session ends with QUIT
                // or a closed connection.
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 localhost");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            // Message lines up to the lone "." are collected as sent, without
                            // undoing SMTP dot-stuffing.
                            while ((line = reader.ReadLine()) != ".")
                                received.AppendLine(line);
                            writer.WriteLine("250 ok");
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 ok");
                    }
                }
                listener.Stop();
            });
            thread.Start();
            return thread;
        }

        [Fact]
        public void DirektSendsEachMailOfASessionWithItsPdfOverSmtp()
        {
            SaveProfile(p => { p.EmailEngine = Constants.EmailEngine.Direkt; p.CustomMailServer = "127.0.0.1"; });
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());
            StringBuilder received = new StringBuilder();
            Thread server = SmtpServer(received);

            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                TestDocuments.RunMenu(addIn, Entry);
                // Join gives false if the session has not ended within 10 seconds.
                Assert.True(server.Join(10000));
                Assert.Contains("Ihre Nachricht wurde erfolgreich gesendet!", answerer.All);
            }
            string mail = received.ToString();
            // Takes the base64 lines after the blank line that follows the text/plain part's
            // headers and decodes them as UTF-8.
            string body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Match(mail, @"text/plain.*\n.*base64\n\n([\w+/=\n]+)").Groups[1].Value));
            Assert.Contains("To: kunde@example.org", mail);
            Assert.Contains("From: absender@example.org", mail);
            Assert.Contains("Subject: Rechnung 1001", mail);
            Assert.Contains("application/pdf; name=\"Rechnung 1001.pdf\"", mail);
            // Salutation with comma, intro, closing text and own signature, separated by blank
            // lines.
            Assert.Equal("Sehr geehrte Frau Muster,\n\nEinleitung\n\nMit freundlichen Grüßen\nMax Mustermann\n", body);

            // The same document mailed again: the first mail has let go of its PDF.
            received.Clear();
            // A new server, since the last one stopped its listener after its one session.
            server = SmtpServer(received);
            using (new DialogAnswerer())
            {
                TestDocuments.RunMenu(addIn, Entry);
                Assert.True(server.Join(10000));
            }
            string attachment = Regex.Match(received.ToString(), @"application/pdf.*\n(?:.+\n)*\n([\w+/=\n]+)").Groups[1].Value;
            Assert.Contains("(Seite eins)", Encoding.ASCII.GetString(new PdfReader(Convert.FromBase64String(attachment)).GetPageContent(1)));
        }

        [Fact]
        public void DirektWithoutSenderEndsInTheErrorMessage()
        {
            // With no sender address the job is expected to end in the error dialog, which WaitFor
            // awaits for up to 30 seconds while pumping messages.
            MainController.Instance.Settings.AbsenderEmail = "";
            SaveProfile(p => { p.EmailEngine = Constants.EmailEngine.Direkt; p.CustomMailServer = "127.0.0.1"; });
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());

            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                TestDocuments.RunMenu(addIn, Entry);
                DialogAnswerer.WaitFor(() => answerer.All.Contains("Fehler beim Versenden der E-Mail"));
            }
        }

        [Fact]
        public void PrinterWritesThePdfThatTheWatcherMailsAndTheThreadEnds()
        {
            MainController.Instance.Settings.PDFEngine = (int)Constants.PDFEngine.Printer;
            SaveProfile(p => p.EmailEngine = Constants.EmailEngine.MSOutlook);
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());

            using (new DialogAnswerer())
                TestDocuments.RunMenu(addIn, Entry);

            // The thread that waits for the printer's PDF has ended by the time the menu job
            // returns.
            Assert.False(addIn.MenuBar.PdfThread.IsAlive);
            string draft = File.ReadAllText(Directory.GetFiles(drafts, "*.txt").Single());
            Assert.Contains("Subject: Rechnung 1001", draft);
            Assert.Contains("Brief.pdf", draft);
            Assert.True(File.Exists(Path.Combine(folder, "Brief.pdf")));
        }

        [Fact]
        public void PrinterMailsThePdfOnceWrittenToTheEndAndGivesUpWhenNoneComes()
        {
            MainController.Instance.Settings.PDFEngine = (int)Constants.PDFEngine.Printer;
            SaveProfile(p => p.EmailEngine = Constants.EmailEngine.MSOutlook);
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());
            // This printer writes its PDF elsewhere; the test writes one into the output folder in two parts.
            Environment.SetEnvironmentVariable("PDF_PRINTER_OUTPUT", TestDocuments.TempFolder());
            Thread printer = new Thread(() =>
            {
                Thread.Sleep(1000);
                // FileShare.Read lets the add-in see and read the file while it is still being
                // written.
                using (FileStream pdf = new FileStream(Path.Combine(folder, "Ausdruck.pdf"), FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    // 9 bytes now and the 6 bytes "%%EOF\n" two seconds later, so a copy taken
                    // after the first write would lack the end.
                    pdf.Write(Encoding.ASCII.GetBytes("%PDF-1.4\n"), 0, 9);
                    pdf.Flush();
                    Thread.Sleep(2000);
                    pdf.Write(Encoding.ASCII.GetBytes("%%EOF\n"), 0, 6);
                }
            });
            printer.Start();

            using (new DialogAnswerer())
                TestDocuments.RunMenu(addIn, Entry);
            printer.Join();
            // The draft's copy of the attachment, ending in Ausdruck.pdf, must hold both parts.
            Assert.Equal("%PDF-1.4\n%%EOF\n", File.ReadAllText(Directory.GetFiles(drafts, "*Ausdruck.pdf").Single()));

            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                TestDocuments.RunMenu(addIn, Entry);
                Assert.Contains("Der PDF-Drucker hat kein PDF in den Ausgabepfad geschrieben.", answerer.All);
            }
            // Still only the draft of the first run.
            Assert.Single(Directory.GetFiles(drafts, "*.txt"));
        }
    
        /// <summary>
        /// Returns the profile so the caller can set the engine in the same expression.
        /// </summary>
        private Profile FaxProfile(Profile p)
        {
            p.CustomMailServer = "127.0.0.1";
            p.FaxEmpfaengerPrefix = "fax+";
            p.FaxEmpfaengerFaxnummer = true;
            p.FaxEmpfaengerSuffix = "@fax.example.org";
            p.FaxBetreffPrefix = "Fax ";
            p.FaxBetreffBetreff = true;
            p.FaxBetreffSuffix = " #";
            return p;
        }

        [Fact]
        public void FaxGoesToTheGatewayAddressWithTheFaxSubject()
        {
            SaveProfile(p => FaxProfile(p).EmailEngine = Constants.EmailEngine.Direkt);
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice(new KeyValuePair<string, string>("PP_Addin_Kunde_Fax", "0301234")));
            StringBuilder received = new StringBuilder();
            Thread server = SmtpServer(received);

            using (new DialogAnswerer())
            {
                TestDocuments.RunMenu(addIn, "PDF erstellen und faxen");
                Assert.True(server.Join(10000));
            }
            // Gateway address "fax+" + "0301234" + "@fax.example.org"; FaxBetreffFaxnummer is not
            // set, so the subject is "Fax " + "Rechnung 1001" + " #" without the address.
            Assert.Contains("To: fax+0301234@fax.example.org", received.ToString());
            Assert.Contains("Subject: Fax Rechnung 1001 #", received.ToString());
        }

        [Fact]
        public void FaxWithOutlookIsRefused()
        {
            SaveProfile(p => FaxProfile(p).EmailEngine = Constants.EmailEngine.MSOutlook);
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());

            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                TestDocuments.RunMenu(addIn, "PDF erstellen und faxen");
                // The refusal comes before any PDF or draft is made.
                Assert.Contains("Faxe können nicht", answerer.All);
            }
            Assert.False(File.Exists(Path.Combine(folder, "Rechnung 1001.pdf")));
            // The drafts folder may not exist at all, hence the Exists check before listing it.
            Assert.False(Directory.Exists(drafts) && Directory.GetFiles(drafts).Any());
        }

        /// <summary>Runs "Als HTML-Mail senden" on the invoice with the Outlook engine and returns the draft.</summary>
        private string HtmlMailDraft()
        {
            SaveProfile(p => p.EmailEngine = Constants.EmailEngine.MSOutlook);
            ThisAddIn addIn = TestDocuments.StartAddIn(Invoice());

            using (new DialogAnswerer())
                TestDocuments.RunMenu(addIn, "Als HTML-Mail senden");

            return File.ReadAllText(Directory.GetFiles(drafts, "*.txt").Single());
        }

        [Fact]
        public void HtmlMailDraftHoldsTheDocumentAndTheSignature()
        {
            // The Outlook signature "Büro" is read from Microsoft/Signatures/Büro.htm under
            // APPDATA, which the constructor set to the test folder.
            MainController.Instance.Settings.SignaturTyp = (int)Constants.SignaturTyp.Outlook;
            MainController.Instance.Settings.OutlookSignatur = "Büro";
            Directory.CreateDirectory(Path.Combine(folder, "Microsoft", "Signatures"));
            File.WriteAllText(Path.Combine(folder, "Microsoft", "Signatures", "Büro.htm"), "<p>Gruß aus dem Büro</p>");

            string draft = HtmlMailDraft();
            Assert.Contains("To: kunde@example.org", draft);
            Assert.Contains("Subject: Rechnung 1001", draft);
            Assert.Matches("<body><p class=MsoNormal>Sehr geehrte Frau Muster,.*Einleitung.*Mit freundlichen Grüßen.*</p><html><body><p>Seite eins</p><p>Seite zwei</p><p>Seite drei</p></body></html></body>.*Gruß aus dem Büro", draft);
        }

        [Fact]
        public void HtmlMailBodyHoldsTheMailTextAndTheOwnSignatureBeforeTheDocument()
        {
            string draft = HtmlMailDraft();
            // With the own signature, the constructor's default, the signature sits inside the
            // mail-text paragraph, before the document.
            Assert.Matches("<body><p class=MsoNormal>Sehr geehrte Frau Muster,.*Einleitung.*Mit freundlichen Grüßen.*Max Mustermann</p><html><body><p>Seite eins</p>", draft);
        }

        [Fact]
        public void HtmlMailTakesTheFirstMatchingMappingElseTheDefaultProfile()
        {
            Profile first = new Profile { SavePath = Path.Combine(folder, "erstes.ppw") };
            Profile second = new Profile { SavePath = Path.Combine(folder, "zweites.ppw") };
            // Mappings pick a profile file by keyword.
            Profile used = SaveProfile(p =>
            {
                p.MappingActive = true;
                p.ProfileMappings.Add(new PDF.mapping.ProfileMapping { Keyword = "Gruppe A", FilePath = first.SavePath });
                p.ProfileMappings.Add(new PDF.mapping.ProfileMapping { Keyword = "Kategorie B", FilePath = second.SavePath });
            });
            // Each profile file also stores the profile in use, which loading it sets.
            first.SaveBinary();
            second.SaveBinary();

            // One answerer closes the dialogs of all three runs.
            using (new DialogAnswerer())
            {
                // Gruppe A and Kategorie B both match, and the first mapping in the list wins.
                ThisAddIn addIn = TestDocuments.StartAddIn(Invoice(new KeyValuePair<string, string>("PP_Addin_Mapping_Aukopf_Gruppe", "Gruppe A"), new KeyValuePair<string, string>("PP_Addin_Mapping_Aukopf_Kategorie", "Kategorie B")));
                TestDocuments.RunMenu(addIn, "Als HTML-Mail senden");
                Assert.Equal(first.SavePath, MainController.Instance.ActProfile.SavePath);

                // Kategorie C matches no keyword, so the default profile stays in use.
                addIn = TestDocuments.StartAddIn(Invoice(new KeyValuePair<string, string>("PP_Addin_Mapping_Aukopf_Kategorie", "Kategorie C")));
                TestDocuments.RunMenu(addIn, "Als HTML-Mail senden");
                Assert.Equal(used.SavePath, MainController.Instance.ActProfile.SavePath);

                // Switched off, the mappings stay in the profile and none is used.
                used.MappingActive = false;
                used.SaveBinary();
                addIn = TestDocuments.StartAddIn(Invoice(new KeyValuePair<string, string>("PP_Addin_Mapping_Aukopf_Gruppe", "Gruppe A")));
                TestDocuments.RunMenu(addIn, "Als HTML-Mail senden");
                Assert.Equal(used.SavePath, MainController.Instance.ActProfile.SavePath);
                // Both mappings are still in the loaded profile.
                Assert.Equal(2, MainController.Instance.ActProfile.ProfileMappings.Count);
            }
        }
    }
}
