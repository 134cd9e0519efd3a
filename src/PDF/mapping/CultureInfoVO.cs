/*
 * Pairs a display text with a CultureInfo and lets ToString name that culture's language in the
 * language chosen by MainController.Instance.Settings.Sprache. ToString picks one of four lookups
 * by that setting, and each lookup matches Culture.ToString() against the codes de, en, cs and sl.
 * The shared setting is read on every call, so the same object shows a different name once the
 * setting changes.
 */
using System.Globalization;

namespace RalriLio.Office.WordAddin.PDF.mapping
{
    public class CultureInfoVO
    {
        public CultureInfoVO(string text, CultureInfo culture)
        {
            this.Text = text;
            this.Culture = culture;
        }

        public string Text { get; set; }

        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Returns an empty string when Sprache is none of de, en, cs or sl, and Text plays no part
        /// in the result; for example, Sprache de with Culture cs gives Tschechisch.
        /// </summary>
        public override string ToString()
        {
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return GetBezeichnungD();
                case "en":
                    return GetBezeichnungE();
                case "cs":
                    return GetBezeichnungCZ();
                case "sl":
                    return GetBezeichnungSLO();
            }
            return string.Empty;
        }

        private string GetBezeichnungSLO()
        {
            // Only neutral codes match: a specific culture such as de-DE gives de-DE from
            // ToString() and falls through to the default, and a null Culture throws here.
            switch (Culture.ToString())
            {
                case "de":
                    return "nemško";
                case "en":
                    return "angleško";
                case "cs":
                    return "češko";
                case "sl":
                    return "slovensko";
            }
            return "slovensko";
        }
        private string GetBezeichnungE()
        {
            switch (Culture.ToString())
            {
                case "de":
                    return "German";
                case "en":
                    return "English";
                case "cs":
                    return "Czech";
                case "sl":
                    return "Slovenian";
            }
            // An unmatched culture yields the name of the display language itself, as in the other
            // three lookups.
            return "English";
        }
        private string GetBezeichnungD()
        {
            switch (Culture.ToString())
            {
                case "de":
                    return "Deutsch";
                case "en":
                    return "Englisch";
                case "cs":
                    return "Tschechisch";
                case "sl":
                    return "Slowenisch";

            }
            return "Deutsch";
        }

        public string GetBezeichnungCZ()
        {
            switch (Culture.ToString())
            {

                case "de":
                    return "německy";
                case "en":
                    return "anglicky";
                case "cs":
                    return "čeština";
                case "sl":
                    return "slovinština";

            }
            return "čeština";
        }
    }
}
