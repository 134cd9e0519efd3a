/*
 * Holds the settings of one mail, fax and PDF profile and moves them between memory and disk.
 * SaveBinary asks for a path when none is known and then writes an XML document through CreateXML.
 * That document also carries several values from MainController.Instance.Settings.
 * LoadBinaryProfile reads only the first line of a file to pick the format: a line equal to the
 * XML declaration goes to ReadXML, anything else goes to BinaryFormatter, which rebuilds the
 * object through the ISerializable constructor under a binder that limits which types may be
 * created. ReadXML also writes the file's shared settings back into
 * MainController.Instance.Settings, so loading a profile changes add-in-wide state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Xml.Linq;
using log4net;
using RalriLio.Office.WordAddin.PDF.mapping;
using static RalriLio.Office.WordAddin.PDF.mapping.ProfileMapping;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Because the class implements ISerializable, BinaryFormatter reads and writes only the keys
    /// handled by the custom constructor and GetObjectData. The OptionalField attributes on the
    /// fields below apply only to default field-by-field serialization, which this class does not
    /// use.
    /// </summary>
    [Serializable()]
    public class Profile : IProfile, ISerializable
    {
        /// <summary>
        /// Holds Logo objects. CreateXML reads the list with Cast&lt;Logo&gt;(), so any other kind
        /// of entry makes saving throw InvalidCastException, which SaveBinary shows in a message
        /// box.
        /// </summary>
        private ArrayList _Logos = new ArrayList();
        [OptionalField(VersionAdded = 2)]
        private List<ProfileMapping> _ProfileMappings = new List<ProfileMapping>();
        [OptionalField(VersionAdded = 2)]
        private bool _MappingActive = false;
        /// <summary>
        /// Written unchanged into both file formats, as the Password element or key. NeedsPassword
        /// is a separate flag, and nothing in this class checks one against the other.
        /// </summary>
        private string _Password;
        private bool _NeedsPassword = false;
        /// <summary>
        /// Dirty flag. Only the setters that assign Changed = true raise it (auto-close, mail
        /// texts, fax parts, Sprache). Logos, mappings, EmailEngine, Password, fonts and the PDF
        /// background change without touching it. The flag is itself saved and loaded, and nothing
        /// here resets it after a save.
        /// </summary>
        private bool _Changed = false;
        /// <summary>
        /// Null means the profile has no file yet, and SaveBinary then asks for one. Both load
        /// paths overwrite it with the path actually opened, so a profile moved to another folder
        /// is saved back to where it was loaded from.
        /// </summary>
        private String _SavePath = null;
        private bool _AllgemeinDocumentAutoClose = false;
        private bool _MailKommaNachAnrede = false;
        private bool _MailLeerzeileAmAnfangDesMailtextes = false;
        private bool _FaxEmpfaengerFaxnummer = false;
        private bool _FaxBetreffFaxnummer = false;
        private bool _FaxBetreffBetreff = false;
        /// <summary>
        /// Defaults to true for a new profile, but ReadXML falls back to "false" when the element
        /// is missing, so an XML file without DeleteLogosAfterPrint loads as false.
        /// </summary>
        private bool _DeleteLogosAfterPrint = true;
        /// <summary>
        /// CreateXML writes the enum member name, and ReadXML parses it back with Enum.Parse. A
        /// missing element becomes MSOutlook there too.
        /// </summary>
        private Constants.EmailEngine _EmailEngine = Constants.EmailEngine.MSOutlook;
        private string _MailEinleitungstext = "";
        private string _MailSchlusstext = "";
        private string _FaxEmpfaengerPrefix = "";
        private string _FaxEmpfaengerSuffix = "";
        private string _FaxBetreffPrefix = "";
        private string _FaxBetreffSuffix = "";
        /// <summary>
        /// Unlike the other strings it starts as null. After an XML round trip it comes back as "",
        /// because a null value is saved as an empty element and reading an empty element yields
        /// "".
        /// </summary>
        private string _CustomMailServer;
        /// <summary>
        /// ReadXML fills both this field and MainController.Instance.Settings.Sprache from the same
        /// Sprache element, but CreateXML writes only this profile value.
        /// </summary>
        private string _Sprache = "";

        // new properties
        [OptionalField(VersionAdded = 3)]
        private bool hasPdfBackground = false;
        [OptionalField(VersionAdded = 3)]
        private string pdfBackgroundPath;

        /// <summary>
        /// The setter does not raise Changed.
        /// </summary>
        public bool HasPdfBackground
        {
            get
            {
                return this.hasPdfBackground;
            }
            set
            {
                this.hasPdfBackground = value;
            }
        }

        public string PdfBackgroundPath
        {
            get
            {
                return this.pdfBackgroundPath;
            }
            set
            {
                this.pdfBackgroundPath = value;
            }
        }

        /// <summary>
        /// Shared by all instances and by the static load methods.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(Profile));

        /// <summary>
        /// Replacing the list through the setter also bypasses Changed.
        /// </summary>
        public ArrayList Logos
        {
            get { return _Logos; }
            set { _Logos = value; }
        }

        public List<ProfileMapping> ProfileMappings
        {
            get { return _ProfileMappings; }
            set { _ProfileMappings = value; }
        }

        public bool MappingActive
        {
            get { return _MappingActive; }
            set { _MappingActive = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public bool NeedsPassword
        {
            get { return _NeedsPassword; }
            set { _NeedsPassword = value; }
        }

        public bool Changed
        {
            get { return _Changed; }
            set { _Changed = value; }
        }

        public String SavePath
        {
            get { return _SavePath; }
            set { _SavePath = value; }
        }

        /// <summary>
        /// Like most of the mail and fax properties below, the setter raises Changed before storing
        /// the value, even when the new value equals the old one.
        /// </summary>
        public bool AllgemeinDocumentAutoClose
        {
            get { return _AllgemeinDocumentAutoClose; }
            set
            {
                Changed = true;
                _AllgemeinDocumentAutoClose = value;
            }
        }

        /// <summary>
        /// The setter does not raise Changed.
        /// </summary>
        public bool DeleteLogosAfterPrint
        {
            get { return _DeleteLogosAfterPrint; }
            set { _DeleteLogosAfterPrint = value; }
        }

        public bool MailKommaNachAnrede
        {
            get { return _MailKommaNachAnrede; }
            set
            {
                Changed = true;
                _MailKommaNachAnrede = value;
            }
        }

        /// <summary>
        /// Not tracked by Changed.
        /// </summary>
        public Constants.EmailEngine EmailEngine
        {
            get { return _EmailEngine; }
            set { _EmailEngine = value; }
        }

        public bool MailLeerzeileAmAnfangDesMailtextes
        {
            get { return _MailLeerzeileAmAnfangDesMailtextes; }
            set
            {
                Changed = true;
                _MailLeerzeileAmAnfangDesMailtextes = value;
            }
        }

        public string MailEinleitungstext
        {
            get { return _MailEinleitungstext; }
            set
            {
                Changed = true;
                _MailEinleitungstext = value;
            }
        }

        public string MailSchlusstext
        {
            get { return _MailSchlusstext; }
            set
            {
                Changed = true;
                _MailSchlusstext = value;
            }
        }

        public string FaxEmpfaengerPrefix
        {
            get { return _FaxEmpfaengerPrefix; }
            set
            {
                Changed = true;
                _FaxEmpfaengerPrefix = value;
            }
        }

        public bool FaxEmpfaengerFaxnummer
        {
            get { return _FaxEmpfaengerFaxnummer; }
            set
            {
                Changed = true;
                _FaxEmpfaengerFaxnummer = value;
            }
        }

        public string FaxEmpfaengerSuffix
        {
            get { return _FaxEmpfaengerSuffix; }
            set
            {
                Changed = true;
                _FaxEmpfaengerSuffix = value;
            }
        }

        public string FaxBetreffPrefix
        {
            get { return _FaxBetreffPrefix; }
            set
            {
                Changed = true;
                _FaxBetreffPrefix = value;
            }
        }

        public bool FaxBetreffFaxnummer
        {
            get { return _FaxBetreffFaxnummer; }
            set
            {
                Changed = true;
                _FaxBetreffFaxnummer = value;
            }
        }

        public bool FaxBetreffBetreff
        {
            get { return _FaxBetreffBetreff; }
            set
            {
                Changed = true;
                _FaxBetreffBetreff = value;
            }
        }

        public string FaxBetreffSuffix
        {
            get { return _FaxBetreffSuffix; }
            set
            {
                Changed = true;
                _FaxBetreffSuffix = value;
            }
        }

        /// <summary>
        /// Not tracked by Changed. Null until assigned; see the field above.
        /// </summary>
        public string CustomMailServer
        {
            get { return _CustomMailServer; }
            set { _CustomMailServer = value; }
        }

        /// <summary>
        /// Raises Changed. ReadXML sets this after the shared Settings.Sprache, which the mapping
        /// labels depend on.
        /// </summary>
        public string Sprache
        {
            get { return _Sprache; }
            set
            {
                Changed = true;
                _Sprache = value;
            }
        }

        /// <summary>
        /// Not among the keys of GetObjectData, so only the XML format carries it. A profile loaded
        /// from the binary format keeps null here.
        /// </summary>
        private string _EmailFontName;

        public string EmailFontName
        {
            get { return _EmailFontName; }
            set { _EmailFontName = value; }
        }

        /// <summary>
        /// Kept as the text read from or written to XML, with no numeric parsing in this class.
        /// Like the font name, it is absent from the binary keys.
        /// </summary>
        private string _EmailFontSize;

        public string EmailFontSize
        {
            get { return _EmailFontSize; }
            set { _EmailFontSize = value; }
        }



        /// <summary>
        /// Needed next to the serialization constructor. ReadXML and the fallback in
        /// LoadBinaryProfileOrCreateNew build empty profiles with it, taking the field initializer
        /// defaults.
        /// </summary>
        public Profile()
        { }

        /// <summary>
        /// Called by the binary formatter. The keys must match GetObjectData exactly, including the
        /// lowercase "c" in "AllgemeinDocumentAutoclose". The keys of the fields marked
        /// OptionalField are read only where an older file has them; otherwise the field keeps its
        /// default.
        /// </summary>
        public Profile(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo.GetValue throws SerializationException for a missing key, so the
            // names present are collected first. Only the four keys checked below may be absent. A
            // missing key among the others aborts loading, which LoadBinaryProfile turns into
            // message 119.
            HashSet<string> keys = new HashSet<string>();
            foreach (SerializationEntry entry in info)
                keys.Add(entry.Name);
            _AllgemeinDocumentAutoClose = (bool)info.GetValue("AllgemeinDocumentAutoclose", typeof(bool));
            _Changed = (bool)info.GetValue("Changed", typeof(bool));
            _CustomMailServer = (string)info.GetValue("CustomMailServer", typeof(string));
            _DeleteLogosAfterPrint = (bool)info.GetValue("DeleteLogosAfterPrint", typeof(bool));
            _EmailEngine = (Constants.EmailEngine)info.GetValue("EmailEngine", typeof(Constants.EmailEngine));
            _FaxBetreffBetreff = (bool)info.GetValue("FaxBetreffBetreff", typeof(bool));
            _FaxBetreffFaxnummer = (bool)info.GetValue("FaxBetreffFaxnummer", typeof(bool));
            _FaxBetreffPrefix = (string)info.GetValue("FaxBetreffPrefix", typeof(string));
            _FaxBetreffSuffix = (string)info.GetValue("FaxBetreffSuffix", typeof(string));
            _FaxEmpfaengerFaxnummer = (bool)info.GetValue("FaxEmpfaengerFaxnummer", typeof(bool));
            _FaxEmpfaengerPrefix = (string)info.GetValue("FaxEmpfaengerPrefix", typeof(string));
            _FaxEmpfaengerSuffix = (string)info.GetValue("FaxEmpfaengerSuffix", typeof(string));
            // The list elements are whatever the binder admitted, so Logos may hold any type from
            // this assembly, not only Logo.
            _Logos = (ArrayList)info.GetValue("Logos", typeof(ArrayList));
            _MailEinleitungstext = (string)info.GetValue("MailEinleitungstext", typeof(string));
            _MailKommaNachAnrede = (bool)info.GetValue("MailKommaNachAnrede", typeof(bool));
            _MailLeerzeileAmAnfangDesMailtextes = (bool)info.GetValue("MailLeerzeileAmAnfangDesMailtextes", typeof(bool));
            _MailSchlusstext = (string)info.GetValue("MailSchlusstext", typeof(string));
            if (keys.Contains("MappingActive"))
                _MappingActive = (bool)info.GetValue("MappingActive", typeof(bool));
            _NeedsPassword = (bool)info.GetValue("NeedsPassword", typeof(bool));
            _Password = (string)info.GetValue("Password", typeof(string));
            if (keys.Contains("ProfileMappings"))
                _ProfileMappings = (List<ProfileMapping>)info.GetValue("ProfileMappings", typeof(List<ProfileMapping>));
            _SavePath = (string)info.GetValue("SavePath", typeof(string));
            if (keys.Contains("HasPdfBackground"))
                this.HasPdfBackground = info.GetBoolean("HasPdfBackground");
            if (keys.Contains("PdfBackgroundPath"))
                this.PdfBackgroundPath = info.GetString("PdfBackgroundPath");
        }

        /// <summary>
        /// BinaryFormatter calls this when serializing. Every key here must match a read in the
        /// serialization constructor, and Logos and ProfileMappings go in as whole object graphs
        /// whose element types have to pass IsPermittedType when read back. Sprache, EmailFontName
        /// and EmailFontSize have no key.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("AllgemeinDocumentAutoclose", _AllgemeinDocumentAutoClose);
            info.AddValue("Changed", _Changed);
            info.AddValue("CustomMailServer", _CustomMailServer);
            info.AddValue("DeleteLogosAfterPrint", _DeleteLogosAfterPrint);
            info.AddValue("EmailEngine", _EmailEngine);
            info.AddValue("FaxBetreffBetreff", _FaxBetreffBetreff);
            info.AddValue("FaxBetreffFaxnummer", _FaxBetreffFaxnummer);
            info.AddValue("FaxBetreffPrefix", _FaxBetreffPrefix);
            info.AddValue("FaxBetreffSuffix", _FaxBetreffSuffix);
            info.AddValue("FaxEmpfaengerFaxnummer", _FaxEmpfaengerFaxnummer);
            info.AddValue("FaxEmpfaengerPrefix", _FaxEmpfaengerPrefix);
            info.AddValue("FaxEmpfaengerSuffix", _FaxEmpfaengerSuffix);
            info.AddValue("Logos", _Logos);
            info.AddValue("MailEinleitungstext", _MailEinleitungstext);
            info.AddValue("MailKommaNachAnrede", _MailKommaNachAnrede);
            info.AddValue("MailLeerzeileAmAnfangDesMailtextes", _MailLeerzeileAmAnfangDesMailtextes);
            info.AddValue("MailSchlusstext", _MailSchlusstext);
            info.AddValue("MappingActive", _MappingActive);
            info.AddValue("NeedsPassword", _NeedsPassword);
            info.AddValue("Password", _Password);
            info.AddValue("ProfileMappings", _ProfileMappings);
            info.AddValue("SavePath", _SavePath);
            info.AddValue("HasPdfBackground", this.HasPdfBackground);
            info.AddValue("PdfBackgroundPath", this.PdfBackgroundPath);
        }

        /// <summary>
        /// The true argument of Obsolete turns any call into a compile error. The body writes the
        /// SOAP format and, unlike SaveBinary, leaves Environment.CurrentDirectory unchanged.
        /// </summary>
        [Obsolete("Das Profil wird jetzt binär gespeichert", true)]
        public void Save()
        {
            try
            {
                Stream stream;

                if (SavePath == null)
                {
                    String originalPath = Environment.CurrentDirectory;
                    SaveFileDialog save = new SaveFileDialog();

                    save.Filter = "XML (*.XML) | *.xml";
                    save.Title = MultiLang.ml.ml_string(118, "Bitte geben Sie einen Speicherort für dieses Profil an!");
                    save.AddExtension = true;
                    save.DefaultExt = "xml";
                    save.RestoreDirectory = false;
                    save.InitialDirectory = originalPath;
                    if (save.ShowDialog() == DialogResult.OK)
                    {
                        SavePath = save.FileName;
                        MainController.Instance.Settings.UsedProfile = SavePath;
                        MainController.Instance.Settings.Save();
                    }
                    else
                    {
                        // A cancelled dialog ends the save silently: nothing is written and
                        // SavePath stays null.
                        return;
                    }
                }

                stream = File.Create(SavePath);
                SoapFormatter bf = new SoapFormatter();
                bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                bf.Serialize(stream, this);
                stream.Close();
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei der Serialisierung [Save]", ex);
                MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the XML format through CreateXML. It asks for a target only while SavePath is
        /// null, so after the first save later calls overwrite the same file without a dialog.
        /// </summary>
        public void SaveBinary()
        {
            try
            {
                if (SavePath == null)
                {
                    SaveFileDialog save = new SaveFileDialog();

                    save.Filter = "PPW (*.PPW) | *.ppw";
                    save.Title = MultiLang.ml.ml_string(118, "Bitte geben Sie einen Speicherort für dieses Profil an!");
                    save.AddExtension = true;
                    save.DefaultExt = "ppw";
                    save.RestoreDirectory = false;
                    save.InitialDirectory = Environment.CurrentDirectory;
                    if (save.ShowDialog() == DialogResult.OK)
                    {
                        // Moves the process's current directory to the chosen folder, so the next
                        // dialog, which starts at Environment.CurrentDirectory, opens there.
                        Environment.CurrentDirectory = Path.GetDirectoryName(save.FileName);
                        SavePath = save.FileName;

                        // The settings are updated and saved before the profile file is written,
                        // so if CreateXML then fails, UsedProfile already names the new path.
                        MainController.Instance.Settings.UsedProfile = SavePath;
                        MainController.Instance.Settings.Save();
                    }
                    else
                    {
                        // Cancelling returns without a message and without writing.
                        return;
                    }
                }

                CreateXML(this);
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user but not rethrown, so a caller cannot
                // tell from this method whether the file was written.
                logger.Error("Fehler bei der Serialisierung [Save]", ex);
                MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds one document holding the shared settings, the profile values, the logos and the
        /// mappings, and saves it to SavePath. ReadXML finds every value by element name, so the
        /// order of elements here does not matter for loading.
        /// </summary>
        private void CreateXML(Profile profile)
        {
            // Float coordinates are written through XmlConvert, so they use a decimal point in
            // every culture; this matches the float.Parse with InvariantCulture in ReadXML. For
            // example, a Left of 12.5 is written and read back as "12.5".
            XElement logosXML = new XElement("Logos",
                   from l in profile.Logos.Cast<Logo>()
                   select new XElement("Logo",
                          new XElement("LogoBezeichnung", l.Bezeichnung),
                          new XElement("LogoPfad", l.Path),
                          new XElement("LogoAuftretten", l.Auftreten),
                          new XElement("LogoLinks", l.Left),
                          new XElement("LogoOben", l.Top),
                          new XElement("LogoBreite", l.Width),
                          new XElement("LogoHöhe", l.Height)
                   )
            );

            // Only Keyword, FilePath and Type are written. The display Text is rebuilt on load
            // from the current language.
            XElement mappingXML = new XElement("Mappings",
                   from p in profile.ProfileMappings
                   select new XElement("Mapping",
                          new XElement("MappingMapping", p.Keyword),
                          new XElement("MappingProfil", p.FilePath),
                          new XElement("MappingMappingart", p.Type)
                   )
            );

            // The declaration built here must produce exactly the first line that
            // LoadBinaryProfile compares against. Changing the version, encoding or standalone
            // value would send saved files to the BinaryFormatter branch, where they fail to load.
            XDocument xdoc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                   new XComment("Evlavel Word Add-in"),
                   new XElement("PPWordAddIn",
                          new XElement("AbsenderEmail", MainController.Instance.Settings.AbsenderEmail),
                          new XElement("AbsenderName", MainController.Instance.Settings.AbsenderName),
                          new XElement("CurrentSelectedPrinter", MainController.Instance.Settings.CurrentSelectedPrinter),
                          new XElement("SignaturTyp", MainController.Instance.Settings.SignaturTyp),
                          new XElement("OutlookSignatur", MainController.Instance.Settings.OutlookSignatur),
                          new XElement("EigeneSignatur", MainController.Instance.Settings.EigeneSignatur),
                          new XElement("PDFEngine", MainController.Instance.Settings.PDFEngine),
                          new XElement("PDFHotfolderPath", MainController.Instance.Settings.PDFHotfolderPath),
                          new XElement("PDFOutputPath", MainController.Instance.Settings.PDFOutputPath),
                          new XElement("UsedProfile", MainController.Instance.Settings.UsedProfile),
                          new XElement("AllgemeinDocumentAutoClose", profile.AllgemeinDocumentAutoClose),
                          new XElement("Changed", profile.Changed),
                          new XElement("CustomMailServer", profile.CustomMailServer),
                          new XElement("DeleteLogosAfterPrint", profile.DeleteLogosAfterPrint),
                          new XElement("EmailEngine", profile.EmailEngine),
                          new XElement("FaxBetreffBetreff", profile.FaxBetreffBetreff),
                          new XElement("FaxBetreffFaxnummer", profile.FaxBetreffFaxnummer),
                          new XElement("FaxBetreffPrefix", profile.FaxBetreffPrefix),
                          new XElement("FaxBetreffSuffix", profile.FaxBetreffSuffix),
                          new XElement("FaxEmpfaengerFaxnummer", profile.FaxEmpfaengerFaxnummer),
                          new XElement("FaxEmpfaengerPrefix", profile.FaxEmpfaengerPrefix),
                          new XElement("FaxEmpfaengerSuffix", profile.FaxEmpfaengerSuffix),
                          new XElement("HasPdfBackground", profile.HasPdfBackground),
                          new XElement("MailEinleitungstext", profile.MailEinleitungstext),
                          new XElement("MailKommaNachAnrede", profile.MailKommaNachAnrede),
                          new XElement("MailLeerzeileAmAnfangDesMailtextes", profile.MailLeerzeileAmAnfangDesMailtextes),
                          new XElement("MailSchlusstext", profile.MailSchlusstext),
                          new XElement("MappingActive", profile.MappingActive),
                          new XElement("NeedsPassword", profile.NeedsPassword),
                          new XElement("Password", profile.Password),
                          new XElement("PdfBackgroundPath", profile.PdfBackgroundPath),
                          new XElement("SavePath", profile.SavePath),
                          new XElement("EmailFontName", profile.EmailFontName),
                          new XElement("EmailFontSize", profile.EmailFontSize),
                          new XElement("Sprache", profile.Sprache),
                          logosXML,
                          mappingXML)
                   );
            // Overwrites any existing file at SavePath without asking.
            xdoc.Save(profile.SavePath);
        }

        /// <summary>
        /// A call is a compile error. For a non-empty name it returns null, since only the empty
        /// case creates a profile.
        /// </summary>
        [Obsolete("Das Profil wird jetzt binär geladen", true)]
        public static Profile LoadProfileOrCreateNew(String ProfileName)
        {
            Profile profile = null;
            try
            {
                if (String.IsNullOrEmpty(ProfileName))
                {
                    profile = new Profile();
                }

            }
            catch (Exception ex)
            {
                logger.Error("Fehler beim Laden des Profils [LoadProfileOrCreateNew]", ex);
            }
            return profile;
        }

        /// <summary>
        /// Never hands a load failure to the caller. An empty name, or any exception from
        /// LoadBinaryProfile, yields a fresh Profile whose SavePath is null, so the next SaveBinary
        /// asks for a location. For example, a profile that no longer exists on disk is logged and
        /// replaced by defaults.
        /// </summary>
        public static IProfile LoadBinaryProfileOrCreateNew(String ProfileName)
        {
            Profile profile = null;
            try
            {
                if (String.IsNullOrEmpty(ProfileName))
                {
                    logger.Info("Der ProfileName des zu ladenden Profils ist leer, es wird ein neues Profil angelegt");
                    profile = new Profile();
                }
                else
                {
                    try
                    {
                        profile = LoadBinaryProfile(ProfileName);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Das Profil " + ProfileName + "konnte nicht geladen werden, es wird ein neues Profil angelegt [LoadProfileOrCreateNew]", ex);
                        profile = new Profile();
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error("Fehler beim Laden des Profils [LoadProfileOrCreateNew]", ex);
            }
            return profile;
        }

        /// <summary>
        /// A call is a compile error. It reads the SOAP format and maps errors to the same messages
        /// as LoadBinaryProfile, but names Settings.UsedProfile rather than the path it was given.
        /// </summary>
        [Obsolete("Das Profil wird jetzt binär geladen", true)]
        public static Profile LoadProfile(String ProfileName)
        {
            Profile profile = null;

            Stream stream = null;
            try
            {
                stream = File.OpenRead(ProfileName);
                SoapFormatter bf = new SoapFormatter();
                profile = (Profile)bf.Deserialize(stream);
                profile.SavePath = ProfileName;

                stream.Close();
            }
            catch (SerializationException ex)
            {
                logger.Error("Fehler beim Deserialisieren des Profils [LoadProfile]", ex);
                throw new Exception(MultiLang.ml.ml_string(119, "Das gewählte Profil hat ein falsches Format und kann nicht verwendet werden, bitte legen Sie ein neues Profil an, indem Sie die \"Optionen\" aufrufen"));
            }
            catch (System.Xml.XmlException ex)
            {
                logger.Error("Das XML-Format für das Profil ist nicht korrekt [LoadProfile]", ex);
                throw new Exception(MultiLang.ml.ml_string(119, "Das gewählte Profil hat ein falsches Format und kann nicht verwendet werden, bitte legen Sie ein neues Profil an, indem Sie die \"Optionen\" aufrufen"));
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei [LoadProfile]", ex);
                throw new Exception(String.Format(MultiLang.ml.ml_string(121, "Das Profil: {0} konnte nicht geladen werden, bitte legen Sie ein neues Profil an, indem Sie die \"Optionen\" aufrufen"), MainController.Instance.Settings.UsedProfile));
            }
            finally
            {
                if (stream != null)
                { stream.Close(); }
            }
            return profile;
        }

        /// <summary>
        /// Callers receive either a Profile or a plain Exception whose message is user-facing text.
        /// Format problems give message 119, and everything else gives message 121 with the path.
        /// </summary>
        public static Profile LoadBinaryProfile(String ProfilePath)
        {
            Profile profile = null;
            Stream stream = null;

            logger.Info("Das zu ladende Profil ist: " + ProfilePath);

            try
            {
                if (File.ReadAllLines(ProfilePath)[0] != "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>")
                {
                    stream = File.Open(ProfilePath, FileMode.Open);
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                    // The binder adjusts version numbers and rejects types outside the allowed
                    // set. A rejected type raises SerializationException, which maps to message
                    // 119.
                    bf.Binder = new SimpleDeserializationBinder();
                    // Resets the position to the start of the freshly opened stream before
                    // deserializing.
                    stream.Position = 0;
                    profile = (Profile)bf.Deserialize(stream);
                    // Overrides the SavePath stored in the file with the path actually read.
                    profile._SavePath = ProfilePath;
                    stream.Close();
                }
                else
                {
                    profile = ReadXML(ProfilePath);
                }
            }
            catch (SerializationException ex)
            {
                logger.Error("Fehler beim Deserialisieren des Profils [LoadProfile]", ex);
                throw new Exception(MultiLang.ml.ml_string(119, "Das gewählte Profil hat ein falsches Format und kann nicht verwendet werden, bitte legen Sie ein neues Profil an, indem Sie die \"Optionen\" aufrufen"));
            }
            catch (System.Xml.XmlException ex)
            {
                logger.Error("Das XML-Format für das Profil ist nicht korrekt [LoadProfile]", ex);
                throw new Exception(MultiLang.ml.ml_string(119, "Das gewählte Profil hat ein falsches Format und kann nicht verwendet werden, bitte legen Sie ein neues Profil an, indem Sie die \"Optionen\" aufrufen"));
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei [LoadProfile]", ex);
                throw new Exception(String.Format(MultiLang.ml.ml_string(121, "Das Profil: {0} konnte nicht geladen werden, bitte legen Sie ein neues Profil an, indem Sie die \"Optionen\" aufrufen"), ProfilePath));
            }
            finally
            {
                if (stream != null)
                { stream.Close(); }
            }
            return profile;
        }

        /// <summary>
        /// A missing element casts to a null string, so each ?? supplies the default. Malformed
        /// numbers, booleans or enum names throw instead, and LoadBinaryProfile reports that as
        /// message 121. With more than one PPWordAddIn element, the last one wins for every scalar
        /// value.
        /// </summary>
        private static Profile ReadXML(String path)
        {
            Profile profile = new Profile();

            String strInhalt = "";
            ArrayList logos = new ArrayList();
            List<ProfileMapping> lstMappings = new List<ProfileMapping>();

            XDocument xdoc = XDocument.Load(path);
            foreach (var l in xdoc.Descendants("PPWordAddIn"))
            {
                // These assignments change the add-in-wide settings, not just this profile.
                MainController.Instance.Settings.AbsenderEmail = (string)l.Element("AbsenderEmail") ?? "";
                MainController.Instance.Settings.AbsenderName = (string)l.Element("AbsenderName") ?? "";
                MainController.Instance.Settings.CurrentSelectedPrinter = (string)l.Element("CurrentSelectedPrinter") ?? "";
                MainController.Instance.Settings.EigeneSignatur = (string)l.Element("EigeneSignatur") ?? "";
                MainController.Instance.Settings.OutlookSignatur = (string)l.Element("OutlookSignatur") ?? "";
                MainController.Instance.Settings.Sprache = (string)l.Element("Sprache") ?? "";

                // A missing element gives 1, but a non-numeric one throws FormatException.
                MainController.Instance.Settings.PDFEngine = Convert.ToInt32((string)l.Element("PDFEngine") ?? "1");

                MainController.Instance.Settings.PDFHotfolderPath = (string)l.Element("PDFHotfolderPath") ?? "";
                // Falls back to the folder of the profile file when the element is missing or
                // names a folder that does not exist. For example, loading D:\profiles\a.ppw with
                // an unknown output folder sets PDFOutputPath to D:\profiles.
                if (!Directory.Exists((string)l.Element("PDFOutputPath") ?? ""))
                {
                    MainController.Instance.Settings.PDFOutputPath = Path.GetDirectoryName(path);
                }
                else
                {MainController.Instance.Settings.PDFOutputPath = l.Element("PDFOutputPath").Value;
                }
                MainController.Instance.Settings.SignaturTyp = Convert.ToInt32((string)l.Element("SignaturTyp") ?? "1");
                MainController.Instance.Settings.UsedProfile = (string)l.Element("UsedProfile") ?? "";

                // Properties from here on go through setters that set Changed to true, so the
                // Changed value read from the file is set after the last of them.
                profile.AllgemeinDocumentAutoClose = Convert.ToBoolean((string)l.Element("AllgemeinDocumentAutoClose") ?? "false");
                profile.CustomMailServer = (string)l.Element("CustomMailServer") ?? "";
                profile.DeleteLogosAfterPrint = Convert.ToBoolean((string)l.Element("DeleteLogosAfterPrint") ?? "false");
                // Enum.Parse accepts a member name or a number. An unknown name throws
                // ArgumentException.
                strInhalt = (string)l.Element("EmailEngine") ?? "MSOutlook";
                profile.EmailEngine = (Constants.EmailEngine)Enum.Parse(typeof(Constants.EmailEngine), strInhalt);
                profile.FaxBetreffBetreff = Convert.ToBoolean((string)l.Element("FaxBetreffBetreff") ?? "false");
                profile.FaxBetreffFaxnummer = Convert.ToBoolean((string)l.Element("FaxBetreffFaxnummer") ?? "false");
                profile.FaxBetreffPrefix = (string)l.Element("FaxBetreffPrefix") ?? "";
                profile.FaxBetreffSuffix = (string)l.Element("FaxBetreffSuffix") ?? "";
                profile.FaxEmpfaengerFaxnummer = Convert.ToBoolean((string)l.Element("FaxEmpfaengerFaxnummer") ?? "false");
                profile.FaxEmpfaengerPrefix = (string)l.Element("FaxEmpfaengerPrefix") ?? "";
                profile.FaxEmpfaengerSuffix = (string)l.Element("FaxEmpfaengerSuffix") ?? "";
                profile.HasPdfBackground = Convert.ToBoolean((string)l.Element("HasPdfBackground") ?? "false");
                profile.MailEinleitungstext = (string)l.Element("MailEinleitungstext") ?? "";
                profile.MailKommaNachAnrede = Convert.ToBoolean((string)l.Element("MailKommaNachAnrede") ?? "false");
                profile.MailLeerzeileAmAnfangDesMailtextes = Convert.ToBoolean((string)l.Element("MailLeerzeileAmAnfangDesMailtextes") ?? "false");
                profile.MailSchlusstext = (string)l.Element("MailSchlusstext") ?? "";
                profile.MappingActive = Convert.ToBoolean((string)l.Element("MappingActive") ?? "false");
                profile.NeedsPassword = Convert.ToBoolean((string)l.Element("NeedsPassword") ?? "false");
                profile.Password = (string)l.Element("Password") ?? "";
                profile.PdfBackgroundPath = (string)l.Element("PdfBackgroundPath") ?? "";
                profile.SavePath = path;
                profile.EmailFontName = (string)l.Element("EmailFontName") ?? "";
                profile.EmailFontSize = (string)l.Element("EmailFontSize") ?? "";
                profile.Sprache = (string)l.Element("Sprache") ?? "";
                profile.Changed = Convert.ToBoolean((string)l.Element("Changed") ?? "false");
            }

            // Descendants searches the whole document, so Logo elements are collected wherever
            // they appear, not only under Logos.
            foreach (var l in xdoc.Descendants("Logo"))
            {
                Logo logo = new Logo();
                logo.Bezeichnung = (string)l.Element("LogoBezeichnung") ?? "";
                logo.Path = (string)l.Element("LogoPfad") ?? "";
                // A missing placement defaults to AlleSeiten.
                strInhalt = (string)l.Element("LogoAuftretten") ?? SeitenPosition.AlleSeiten.ToString();
                logo.Auftreten = (SeitenPosition)Enum.Parse(typeof(SeitenPosition), strInhalt);
                // Expects a decimal point, as CreateXML writes it. A missing value gives 0.
                logo.Left = float.Parse((string)l.Element("LogoLinks") ?? "0", CultureInfo.InvariantCulture);
                logo.Top = float.Parse((string)l.Element("LogoOben") ?? "0", CultureInfo.InvariantCulture);
                logo.Width = float.Parse((string)l.Element("LogoBreite") ?? "0", CultureInfo.InvariantCulture);
                logo.Height = float.Parse((string)l.Element("LogoHöhe") ?? "0", CultureInfo.InvariantCulture);

                logos.Add(logo.Clone() as Logo);
            }

            // Appends to the list the new Profile created above, which starts empty.
            profile.Logos.AddRange(logos);
            logos.Clear();

            // Mappings are read whether MappingActive is on or off, so a save keeps them; the
            // flag decides only whether ChooseProfile uses them.
            foreach (var l in xdoc.Descendants("Mapping"))
            {
                ProfileMapping map = new ProfileMapping();
                map.Keyword = (string)l.Element("MappingMapping") ?? "";
                map.FilePath = (string)l.Element("MappingProfil") ?? "";
                // A missing type defaults to PPAuftragskategorie.
                strInhalt = (string)l.Element("MappingMappingart") ?? "PPAuftragskategorie";
                map.Type = (MappingType)Enum.Parse(typeof(MappingType), strInhalt);

                // The label depends on Settings.Sprache, which the first loop has already set from
                // this file. Moving the mapping loop before it would label mappings in the
                // previous language. Types other than these two leave Text unset.
                if (map.Type == MappingType.PPAuftragsgruppe)
                {
                    map.Text = GetAuftragsgruppe();
                }
                else if (map.Type == MappingType.PPAuftragskategorie)
                {
                    map.Text = GetAuftragskategorie();
                }

                lstMappings.Add(map.Clone() as ProfileMapping);
            }
            profile.ProfileMappings.AddRange(lstMappings);
            lstMappings.Clear();

            return profile;
        }

        /// <summary>
        /// Returns the display label for the order category in the current add-in language. An
        /// empty or unlisted code falls to the German label, the same as "de". For example, "en"
        /// gives "PP Order Category".
        /// </summary>
        private static string GetAuftragskategorie()
        {
            string strResult = string.Empty;

            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    strResult = "PPAuftragskategorie";
                    break;
                case "en":
                    strResult = "PP Order Category";
                    break;
                case "cs":
                    strResult = "PP Kategorie zakázky";
                    break;
                case "sl":
                    strResult = "PP Kategorija naročila";
                    break;
                default:
                    strResult = "PPAuftragskategorie";
                    break;
            }

            return strResult;
        }

        /// <summary>
        /// Same scheme as GetAuftragskategorie, but for the order group label. For example, "cs"
        /// gives "PP Skupina zakázek", and any unknown code gives "PPAuftragsgruppe".
        /// </summary>
        private static string GetAuftragsgruppe()
        {
            string strResult = string.Empty;

            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    strResult = "PPAuftragsgruppe";
                    break;
                case "en":
                    strResult = "PP Order Group";
                    break;
                case "cs":
                    strResult = "PP Skupina zakázek";
                    break;
                case "sl":
                    strResult = "PP Skupina naročila";
                    break;
                default:
                    strResult = "PPAuftragsgruppe";
                    break;
            }

            return strResult;
        }

        /// <summary>
        /// Lets a file written by another build of this assembly load. It rewrites the version in
        /// the stored names to the running assembly's version, then admits only types that
        /// IsPermittedType allows.
        /// </summary>
        private sealed class SimpleDeserializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                // The search key is the running assembly's simple name followed by ", Version=".
                // It matches only names from this same assembly, so names from other assemblies
                // keep their version.
                String assemblyToCompare = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ", Version=";

                int nameCompareLength = assemblyToCompare.Length;

                int namePosition = assemblyName.IndexOf(assemblyToCompare);

                if (namePosition != -1)
                {
                    int endOfAssemblyVersion = assemblyName.Substring(nameCompareLength + namePosition).IndexOf(",");

                    // String.Replace swaps every occurrence of the old version text in the name,
                    // not just the one that was found.
                    assemblyName = assemblyName.Replace(assemblyName.Substring(nameCompareLength + namePosition, endOfAssemblyVersion), ver.ToString());
                }

                // Generic type names embed the assembly-qualified names of their type arguments,
                // such as the ProfileMapping in List<ProfileMapping>. They get the same version
                // rewrite.
                namePosition = typeName.IndexOf(assemblyToCompare);

                if (namePosition != -1)
                {
                    int endOfAssemblyVersion = typeName.Substring(nameCompareLength + namePosition).IndexOf(",");

                    typeName = typeName.Replace(typeName.Substring(nameCompareLength + namePosition, endOfAssemblyVersion), ver.ToString());
                }

                // This overload of Type.GetType returns null rather than throwing when the type
                // cannot be resolved. The null check below turns that into a
                // SerializationException.
                Type type = Type.GetType(String.Format("{0}, {1}",
                    typeName, assemblyName));

                if (type == null || !IsPermittedType(type))
                {
                    throw new SerializationException(String.Format("Der Typ {0}, {1} ist in einem Profil nicht zulässig", typeName, assemblyName));
                }

                return type;
            }

            /// <summary>
            /// Checks recursively. Arrays are judged by their element type, generic types only as
            /// List&lt;T&gt; with permitted arguments, and anything else must come from this
            /// assembly or be a primitive, string or ArrayList. For example,
            /// List&lt;ProfileMapping&gt; passes, while Dictionary&lt;string,string&gt;, DateTime
            /// and decimal are rejected, since the last two are not primitives.
            /// </summary>
            private static bool IsPermittedType(Type type)
            {
                if (type.IsArray)
                {
                    return IsPermittedType(type.GetElementType());
                }

                if (type.IsGenericType)
                {
                    return type.GetGenericTypeDefinition() == typeof(List<>)
                        && type.GetGenericArguments().All(IsPermittedType);
                }

                return type.Assembly == typeof(Profile).Assembly
                    || type.IsPrimitive
                    || type == typeof(string)
                    || type == typeof(ArrayList);
            }
        }
    }
}
