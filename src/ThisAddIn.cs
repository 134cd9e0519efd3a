using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin
{
    /// <summary>
    /// The add-in as Word loads it: Word hands in its Application and runs the startup, which puts
    /// the menu on Word's menu bar.
    /// </summary>
    public partial class ThisAddIn
    {
        /// <summary>
        /// The logos placed on the active document, so that they can be deleted after the PDF.
        /// </summary>
        public static List<Word.Shape> Shapes = new List<Word.Shape>();

        internal MenuBar MenuBar { get; private set; }

        public ThisAddIn(Word.Application application)
        {
            Application = application;
        }

        public Word.Application Application { get; private set; }

        public void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Utilities.Application = Application;
            MenuBar = new MenuBar(this);
        }
    }
}
