/*
 * Two value objects whose ToString yields a label in the current application language, read from
 * MainController.Instance.Settings.Sprache on every call. SeitenPositionVO turns its
 * SeitenPosition value into a label through one helper per language. SignaturTypVO turns a fixed
 * German key in Bezeichnung into a label. Because nothing is cached, a language change shows in
 * the next ToString call without rebuilding the objects.
 */
namespace RalriLio.Office.WordAddin.PDF {
    public class SeitenPositionVO {
        public SeitenPositionVO(string text, SeitenPosition seitenPosition) {
            Text = text;
            SeitenPosition = seitenPosition;
        }

        public string Text { get; set; }

        public SeitenPosition SeitenPosition { get; set; }

        /// <summary>
        /// Only the codes "de", "en", "cs" and "sl" are recognized. Any other code, including an
        /// empty one, yields an empty string here, whereas SignaturTypVO falls back to German.
        /// </summary>
        public override string ToString()
        {
            switch (MainController.Instance.Settings.Sprache) {
                case "de":
                    return GetBezeichnungD();
                case "en":
                    return GetBezeichnungE();
                case "cs":
                    return GetBezeichnungCZ();
                case "sl":
                    return GetBezeichnungSLO();
                default:
                    return string.Empty;
            }
        }

        private string GetBezeichnungSLO() {
            // The enum value is matched by its name, comparing ToString against nameof. For
            // example, ErsteSeite gives "ErsteSeite", which selects "Prva stran". An enum value
            // without a case here, or an undefined numeric value, falls through to the empty
            // string.
            switch (SeitenPosition.ToString()) {
                case nameof(SeitenPosition.AlleSeiten):
                    return "Vse strani";
                case nameof(SeitenPosition.ErsteSeite):
                    return "Prva stran";
                case nameof(SeitenPosition.FolgendeSeiten):
                    return "Naslednjih strani";
            }
            return string.Empty;
        }

        private string GetBezeichnungCZ() {
            switch (SeitenPosition.ToString()) {
                case nameof(SeitenPosition.AlleSeiten):
                    return "Vše stránky";
                case nameof(SeitenPosition.ErsteSeite):
                    return "První strana";
                case nameof(SeitenPosition.FolgendeSeiten):
                    return "Následující strana";
            }
            return string.Empty;
        }

        private string GetBezeichnungE() {
            // These English labels are kept parallel to the other three helpers. A new
            // SeitenPosition member needs a case in all four helpers, or it shows as blank.
            switch (SeitenPosition.ToString()) {
                case nameof(SeitenPosition.AlleSeiten):
                    return "All pages";
                case nameof(SeitenPosition.ErsteSeite):
                    return "First page";
                case nameof(SeitenPosition.FolgendeSeiten):
                    return "Following pages";
            }
            return string.Empty;
        }

        private string GetBezeichnungD() {
            switch (SeitenPosition.ToString()) {
                case nameof(SeitenPosition.AlleSeiten):
                    return "Alle Seiten";
                case nameof(SeitenPosition.ErsteSeite):
                    return "Erste Seite";
                case nameof(SeitenPosition.FolgendeSeiten):
                    return "Folgende Seiten";
            }
            return string.Empty;
        }
    }

    public class SignaturTypVO {
        public string Text = string.Empty;
        public string Bezeichnung = string.Empty;

        public SignaturTypVO(string bezeichnung) {
            Bezeichnung = bezeichnung;
        }

        /// <summary>
        /// Bezeichnung is compared exactly and case-sensitively against the three keys. "Outlook"
        /// is returned unchanged in every language, and any other key gives an empty string.
        /// </summary>
        public override string ToString() {
            if (Bezeichnung == "Keine") {
                return GetKeine();
            }
            if (Bezeichnung == "Outlook") {
                return "Outlook";
            }
            if (Bezeichnung == "Eigene") {
                return GetEigene();
            }
            return string.Empty;
        }

        private string GetEigene() {
            string s = string.Empty;

            // Unlike SeitenPositionVO, an unrecognized language code falls back to the German
            // label "Eigene" rather than to an empty string.
            switch (MainController.Instance.Settings.Sprache) {
                case "de":
                    s = "Eigene";
                    break;
                case "en":
                    s = "Own";
                    break;
                case "cs":
                    s = "Vlastní";
                    break;
                case "sl":
                    s = "Lastni";
                    break;
                default:
                    s = "Eigene";
                    break;
            }
            return s;
        }

        private string GetKeine() {
            string s = string.Empty;

            // Same language fallback as GetEigene: unknown codes give "Keine".
            switch (MainController.Instance.Settings.Sprache) {
                case "de":
                    s = "Keine";
                    break;
                case "en":
                    s = "None";
                    break;
                case "cs":
                    s = "Žádné";
                    break;
                case "sl":
                    s = "Nič";
                    break;
                default:
                    s = "Keine";
                    break;
            }
            return s;
        }
    }
}
