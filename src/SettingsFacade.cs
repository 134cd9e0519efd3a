/*
 * Exposes the user's stored settings as properties whose getters and setters pass straight through
 * to Properties.Settings.Default, with no caching or checks. Every instance therefore sees a
 * change made through any other at once, and Save is what persists the values through
 * ApplicationSettingsBase.Save.
 */
using RalriLio.Office.WordAddin.Properties;

namespace RalriLio.Office.WordAddin
{
    /// <summary>
    /// The user's settings (Properties.Settings, user scope) as the add-in reads and writes them.
    /// </summary>
    internal class SettingsFacade
    {
        public string AbsenderEmail { get { return Settings.Default.AbsenderEmail; } set { Settings.Default.AbsenderEmail = value; } }
        public string AbsenderName { get { return Settings.Default.AbsenderName; } set { Settings.Default.AbsenderName = value; } }
        public string CurrentSelectedPrinter { get { return Settings.Default.CurrentSelectedPrinter; } set { Settings.Default.CurrentSelectedPrinter = value; } }
        /// <summary>0 own text, 1 Outlook signature (the default), 2 none.</summary>
        public int SignaturTyp { get { return Settings.Default.SignaturTyp; } set { Settings.Default.SignaturTyp = value; } }
        public string OutlookSignatur { get { return Settings.Default.OutlookSignatur; } set { Settings.Default.OutlookSignatur = value; } }
        public string EigeneSignatur { get { return Settings.Default.EigeneSignatur; } set { Settings.Default.EigeneSignatur = value; } }
        /// <summary>A Constants.PDFEngine value; MSPDFAddin (1) unless set.</summary>
        public int PDFEngine { get { return Settings.Default.PDFEngine; } set { Settings.Default.PDFEngine = value; } }
        public string PDFHotfolderPath { get { return Settings.Default.PDFHotfolderPath; } set { Settings.Default.PDFHotfolderPath = value; } }
        public string PDFOutputPath { get { return Settings.Default.PDFOutputPath; } set { Settings.Default.PDFOutputPath = value; } }
        public string UsedProfile { get { return Settings.Default.UsedProfile; } set { Settings.Default.UsedProfile = value; } }
        public string Sprache { get { return Settings.Default.Sprache; } set { Settings.Default.Sprache = value; } }

        /// <summary>
        /// Until this runs, values set through the properties live only in memory and are lost when
        /// the process ends.
        /// </summary>
        public void Save()
        {
            Settings.Default.Save();
        }
    }
}
