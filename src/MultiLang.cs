/*
 * Looks up each text by number in a per-language table that is read from disk on first use and
 * then cached for the rest of the process, so edits to a table file take effect only in a new
 * process. A missing entry yields the caller's own text.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RalriLio.Office.WordAddin
{
    /// <summary>
    /// The add-in's texts by number in the language of Settings.Sprache: read from the table
    /// "MultiLang.{Sprache}.txt" of "id=text" lines beside the add-in when there is one, else the
    /// German text that the caller gives.
    /// </summary>
    public class MultiLang
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(MultiLang));
        public static readonly MultiLang ml = new MultiLang();

        private readonly Dictionary<string, Dictionary<int, string>> tables = new Dictionary<string, Dictionary<int, string>>();

        public string ml_string(int id, string text)
        {
            // A null language is treated as empty, which yields an empty table and so always the
            // caller's text.
            string sprache = MainController.Instance.Settings.Sprache ?? "";
            Dictionary<int, string> table;
            lock (tables)
            {
                if (!tables.TryGetValue(sprache, out table))
                {
                    table = ReadTable(sprache);
                    tables[sprache] = table;
                }
            }
            string translated;
            return table.TryGetValue(id, out translated) ? translated : text;
        }

        private static Dictionary<int, string> ReadTable(string sprache)
        {
            Dictionary<int, string> table = new Dictionary<int, string>();
            string path = Path.Combine(Path.GetDirectoryName(typeof(MultiLang).Assembly.Location), "MultiLang." + sprache + ".txt");
            // An empty result is cached like any other, so the file is not looked for again for
            // that language.
            if (sprache.Length == 0 || !File.Exists(path))
                return table;
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int separator = line.IndexOf('=');
                    int id;
                    if (separator > 0 && int.TryParse(line.Substring(0, separator), out id))
                        table[id] = line.Substring(separator + 1).Replace("\\n", "\n");
                }
            }
            catch (Exception ex)
            {
                // File.ReadAllLines reads the whole file before the loop starts, so a read failure
                // leaves the table empty, and it is cached that way.
                logger.Error("Die Sprachtabelle " + path + " konnte nicht gelesen werden", ex);
            }
            return table;
        }
    }
}
