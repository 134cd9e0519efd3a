/*
 * Provides one shared controller that holds the settings facade and the active profile, and picks
 * that profile for each Word document. ChooseProfile first loads the profile the settings name,
 * then reads the document's group and category custom properties. When that profile has mapping
 * active, the first mapping whose keyword equals either value replaces it. If loading the mapped
 * profile throws, the error is logged and shown, the search stops, and the settings profile stays
 * active.
 */
using System;
using System.Windows.Forms;
using log4net;
using RalriLio.Office.WordAddin.PDF;
using RalriLio.Office.WordAddin.PDF.mapping;
using Word = Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin
{
    internal sealed class MainController
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(MainController));
        private SettingsFacade facade;

        public static MainController Instance { get { return Nested.instance; } }
        public Profile ActProfile { get; set; }

        public SettingsFacade Settings { get { return facade; } }

        private MainController()
        {
            facade = new SettingsFacade();
        }

        /// <summary>
        /// Makes the profile in use, or the one its mappings name for the document's group or
        /// category, the active profile.
        /// </summary>
        public void ChooseProfile(Word.Document doc)
        {
            // This load happens before the mapping check, so there is an active profile even when
            // mapping is off or no keyword matches.
            MainController.Instance.ActProfile = Profile.LoadBinaryProfile(MainController.Instance.Settings.UsedProfile);
            string docGroup = Utilities.GetPropValue("PP_Addin_Mapping_Aukopf_Gruppe", doc);
            string docCategory = Utilities.GetPropValue("PP_Addin_Mapping_Aukopf_Kategorie", doc);
            // Mappings count only while mapping is active.
            if (!MainController.Instance.ActProfile.MappingActive)
                return;
            foreach (ProfileMapping mapping in MainController.Instance.ActProfile.ProfileMappings)
            {
                if (mapping.Keyword.Equals(docGroup) || mapping.Keyword.Equals(docCategory))
                {
                    logger.Debug("Mapping gefunden, es wird das folgende Profil verwendet: " + mapping.FilePath);
                    try
                    {
                        MainController.Instance.ActProfile = Profile.LoadBinaryProfile(mapping.FilePath);
                        // The loop stops at the first match, so earlier mappings win over later
                        // ones with the same keyword.
                        break;
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Fehler beim Laden des Profils für das Mapping: ", ex);
                        MessageBox.Show(MultiLang.ml.ml_string(96, "Fehler beim Laden des zugeordneten Profils. Die Fehlermeldung lautet: ") + ex.Message);
                        break;
                    }
                }
            }
        }

        class Nested
        {
            /// <summary>
            /// The empty static constructor makes the runtime initialize the instance only when
            /// Nested is first used, which is on the first read of Instance.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly MainController instance = new MainController();
        }
    }
}
