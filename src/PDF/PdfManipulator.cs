using System;
using System.Linq;
using System.IO;
using iTextSharp.text.pdf;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Manipulates a given PDF-file
    /// </summary>
    public class PdfManipulator
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(PdfManipulator));
        private string originalPDFPath;

        /// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="originalPDFPath">the path to the PDF</param>
        public PdfManipulator(string originalPDFPath)
        {
            this.originalPDFPath = originalPDFPath;
        }

        /// <summary>
        /// Adds the watermarks PDF-file to the given PDF-file. If the watermark PDF has only 
        /// one page, each page in tnbe PDF-file will be watermarked with this page.
        /// If the watermark PDF has more than one page, the first X pages in the PDF-file 
        /// will be watermarked page by page, where X is the pagenumber in the watermark pdf-file. The rest
        /// of the PDF-file will be watermarked with the last page of the watermark pdf-file.
        /// Returns false, after logging why, when the background could not be laid.
        /// </summary>
        public bool AddBackgroundToPDF(string backgroundPDFPath)
        {
            FileStream stream = null;
            try
            {
                //Create readers for both documents
                PdfReader hintergrundReader = new PdfReader(backgroundPDFPath);
                PdfReader originalPDFReader = new PdfReader(this.originalPDFPath);

                //Stream for how the new pdf should look
                MemoryStream ms = new MemoryStream();
                //Create a stamper which adds the hintergrund pages under the original pdf pages
                PdfStamper stamper = new PdfStamper(originalPDFReader, ms);

                int originalPageCount = originalPDFReader.NumberOfPages;
                int hintergrundPageCount = hintergrundReader.NumberOfPages;

                if (hintergrundPageCount >= 1)
                {
                    int hintergrundPage = 1;

                    // Pages take background pages in order, then the last background page repeats:
                    // 2 background pages on a 4-page letter give 1, 2, 2, 2.
                    for (int page = 1; page <= originalPageCount; page++)
                    {
                        stamper.GetUnderContent(page).AddTemplate(stamper.GetImportedPage(hintergrundReader, hintergrundPage), 0, 0);
                        hintergrundPage = hintergrundPage + 1 <= hintergrundPageCount ? hintergrundPage + 1 : hintergrundPage;
                    }
                }

                //Close the stamper
                stamper.Close();
                hintergrundReader.Close();
                originalPDFReader.Close();

                //Convert the stream to a byte array and write it to the destination
                byte[] bytes = ms.ToArray();
                // FileMode.Create truncates the file, so the whole stamped output replaces it.
                stream = new FileStream(this.originalPDFPath, FileMode.Create, FileAccess.ReadWrite);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                return true;
            }
            catch (IOException ex)
            {
                logger.Error("Das PDF mit dem Hintergrund konnte nicht gespeichert werden", ex);
            }
            catch (Exception ex)
            {
                logger.Error("Fehler beim Hinzufügen des Hintergrund-PDFs", ex);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
    }
}
