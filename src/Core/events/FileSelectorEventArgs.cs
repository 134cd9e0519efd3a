using System;

namespace RalriLio.Office.WordAddin.Core.events
{
    /// <summary>
    /// Carries the path picked in the file selector.
    /// </summary>
    public class FileSelectorEventArgs : EventArgs
    {
        public string FilePath { get; set; }

        /// <summary>
        /// EventArgs für den EventHandler eines Klick Events in der "File- Schaltfläche" innerhalb der FileSelector- Komponente.
        /// </summary>
        /// <param name="filePath"></param>
        public FileSelectorEventArgs(string filePath)
        {
            FilePath = filePath;
        }
    }
}
