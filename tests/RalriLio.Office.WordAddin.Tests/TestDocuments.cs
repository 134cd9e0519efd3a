/*
 * Builds the files the tests need and drives Word with the add-in. TempFolder gives each caller a
 * fresh directory, and WriteDocx packs pages and custom properties into a minimal .docx there.
 * StartAddIn opens that file and runs the add-in's startup, and RunMenu clicks an entry of the
 * add-in's popup and waits for any PDF thread the click starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using Microsoft.Office.Core;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin.Tests
{
    /// <summary>Writes small .docx files and opens them in the Word stand-in.</summary>
    internal static class TestDocuments
    {
        public static string TempFolder()
        {
            // A GUID in N format, 32 hex digits without dashes, gives every call its own folder
            // under wordaddin-tests, so tests never share files.
            string folder = Path.Combine(Path.GetTempPath(), "wordaddin-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Pages are separated by page breaks; each page's lines are paragraphs.</summary>
        public static string WriteDocx(string folder, string name, IDictionary<string, string> properties, params string[][] pages)
        {
            string path = Path.Combine(folder, name);
            StringBuilder body = new StringBuilder();
            for (int i = 0; i < pages.Length; i++)
            {
                // The page break is a paragraph of its own placed before every page but the first,
                // so three pages give two breaks.
                if (i > 0)
                    body.Append("<w:p><w:r><w:br w:type=\"page\"/></w:r></w:p>");
                // Escape turns characters such as < and & into entities, so any line text stays
                // valid XML.
                foreach (string line in pages[i])
                    body.Append("<w:p><w:r><w:t>").Append(SecurityElement.Escape(line)).Append("</w:t></w:r></w:p>");
            }
            StringBuilder custom = new StringBuilder();
            // Property ids count up from 2 in dictionary order, so two properties get pid 2 and 3.
            int pid = 2;
            foreach (KeyValuePair<string, string> p in properties)
                custom.AppendFormat("<property fmtid=\"{{D5CDD505-2E9C-101B-9397-08002B2CF9AE}}\" pid=\"{0}\" name=\"{1}\"><vt:lpwstr>{2}</vt:lpwstr></property>",
                    pid++, SecurityElement.Escape(p.Key), SecurityElement.Escape(p.Value));
            // ZipFile.Open in Create mode fails when the file already exists, so an earlier file
            // of the same name is removed first; Delete does nothing when it is missing.
            File.Delete(path);
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Four parts make up the package: the content types, the root relationships
                // pointing at the document and the custom properties, the body, and the
                // properties.
                Add(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/><Override PartName=\"/docProps/custom.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.custom-properties+xml\"/></Types>");
                Add(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/><Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties\" Target=\"docProps/custom.xml\"/></Relationships>");
                Add(zip, "word/document.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>");
                Add(zip, "docProps/custom.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Properties xmlns=\"http://schemas.openxmlformats.org/officeDocument/2006/custom-properties\" xmlns:vt=\"http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes\">" + custom + "</Properties>");
            }
            return path;
        }

        private static void Add(ZipArchive zip, string name, string content)
        {
            // UTF8Encoding(false) writes no byte order mark, so each part starts directly with its
            // XML declaration.
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(content);
        }

        /// <summary>Opens the document in a new stand-in Word and starts the add-in on it.</summary>
        public static Word.Application StartWord(string docx)
        {
            return StartAddIn(docx).Application;
        }

        /// <summary>
        /// Unlike StartWord, this returns the add-in itself, which RunMenu needs for its MenuBar.
        /// </summary>
        public static ThisAddIn StartAddIn(string docx)
        {
            Word.Application word = new Word.Application();
            word.Documents.Open(docx);
            ThisAddIn addIn = new ThisAddIn(word);
            addIn.ThisAddIn_Startup(word, EventArgs.Empty);
            return addIn;
        }

        /// <summary>Runs the Evlavel menu's entry and waits for the PDF job it starts.</summary>
        public static void RunMenu(ThisAddIn addIn, string caption)
        {
            // The thread is compared by reference, so only a click that sets a new PdfThread is
            // waited for, up to 60 seconds. A click that starts none returns at once.
            Thread before = addIn.MenuBar.PdfThread;
            // The popup is found by its tag with a search through nested controls. Single on the
            // caption throws if no button, or more than one, carries it.
            CommandBarPopup popup = (CommandBarPopup)addIn.Application.CommandBars.ActiveMenuBar.FindControl(MsoControlType.msoControlPopup, Type.Missing, "EvlavelMenu", true, true);
            popup.Controls.Cast<CommandBarButton>().Single(c => c.Caption == caption).Execute();
            if (addIn.MenuBar.PdfThread != before)
                Assert.True(addIn.MenuBar.PdfThread.Join(60000), "the PDF job did not end");
        }
    }
}
