using System;

namespace RalriLio.Office.WordAddin.Core.events
{
    /// <summary>
    /// Carries the folder picked in the folder selector.
    /// </summary>
    public class FolderSelectorEventArgs : EventArgs
    {
        public string FolderSelectedPath { get; set; }

        /// <summary>
        /// EventArgs für den EventHandler eines Klick Events in der "Folder- Schaltfläche" innerhalb der FolderSelector- Komponente.
        /// </summary>
        /// <param name="folderSelectedPath"></param>
        public FolderSelectorEventArgs(string folderSelectedPath)
        {
            FolderSelectedPath = folderSelectedPath;
        }
    }
}
