/*
 * Runs the add-in's startup against Word and checks the menu it builds, then checks the WordML
 * that PictWriter produces for an image file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;
using RalriLio.Office.WordAddin.Core;
using Xunit;

namespace RalriLio.Office.WordAddin.Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartupPutsOneEvlavelPopupWithItsEntriesOnTheMenuBar()
        {
            string docx = TestDocuments.WriteDocx(TestDocuments.TempFolder(), "Brief.docx", new Dictionary<string, string>(), new[] { "Hallo" });
            var word = TestDocuments.StartWord(docx);
            // StartWord has already run startup once. This second run on the same Word must not
            // add the menu again, since exactly one popup with the tag may remain.
            new ThisAddIn(word).ThisAddIn_Startup(word, EventArgs.Empty);

            var popups = word.CommandBars.ActiveMenuBar.Controls.Cast<CommandBarControl>().Where(c => c.Tag == "EvlavelMenu").ToList();
            Assert.Single(popups);
            var popup = Assert.IsType<CommandBarPopup>(popups[0]);
            Assert.Equal("&Evlavel", popup.Caption);
            var captions = popup.Controls.Cast<CommandBarControl>().Select(c => c.Caption).ToList();
            Assert.Contains("&PDF erstellen und mailen", captions);
            Assert.Contains("Dokumentvorlage bearbeiten", captions);
        }

        [Fact]
        public void PictWriterEmbedsTheImageUnderTheNameItsImagedataUses()
        {
            string path = Path.Combine(TestDocuments.TempFolder(), "logo.png");
            using (Bitmap bmp = new Bitmap(30, 20))
                bmp.Save(path, ImageFormat.Png);

            // PictWriter's output must be well-formed XML. The binData name must match the
            // imagedata src, the shape style must give the 30 by 20 pixel size, and the base64
            // payload must decode to the file's exact bytes.
            XDocument xml = XDocument.Parse(new PictWriter(path).ToString());
            XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml";
            XNamespace v = "urn:schemas-microsoft-com:vml";
            string binName = (string)xml.Descendants(w + "binData").Single().Attribute(w + "name");
            Assert.Equal(binName, (string)xml.Descendants(v + "imagedata").Single().Attribute("src"));
            Assert.Equal("width:30px;height:20px", (string)xml.Descendants(v + "shape").Single().Attribute("style"));
            Assert.Equal(File.ReadAllBytes(path), Convert.FromBase64String(xml.Descendants(w + "binData").Single().Value));
        }
    }
}
