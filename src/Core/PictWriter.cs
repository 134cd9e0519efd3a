using System.Linq;
using System.Text;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Collections.Specialized;

namespace RalriLio.Office.WordAddin.Core
{
    public class PictWriter
    {
        #region Constants

        private const string WordMLNS = "http://schemas.microsoft.com/office/word/2003/wordml";
        private const string VMLNS = "urn:schemas-microsoft-com:vml";
        private const string OfficeNS = "urn:schemas-microsoft-com:office:office";

        #endregion

        #region Members
        
        /// <summary>
        /// Prefix-to-URI pairs that are declared as xmlns attributes on the root. Namespaces hands
        /// out this live collection, so entries added before ToString are declared too.
        /// </summary>
        private NameValueCollection _namespaces;

        private int _width;
        private int _height;
        private byte[] _data;
        private string _title;
        private string _name;
        private string _extension;
        #endregion

        #region Constructors
        /// <summary>
        /// Every public constructor chains here, so the w, v and o prefixes that WritePict writes
        /// with are always registered.
        /// </summary>
        protected PictWriter()
        {
            _namespaces = new NameValueCollection();
            _namespaces.Add("w", WordMLNS);
            _namespaces.Add("v", VMLNS);
            _namespaces.Add("o", OfficeNS);
        }

        public PictWriter(string path, string title)
            : this()
        {
            _name = Path.GetFileName(path);
            _title = title;

            // The file's bytes are kept unchanged for embedding; the Bitmap below only supplies
            // the pixel size and the format.
            FileStream stm = File.OpenRead(path);
            int length = (int)stm.Length;
            _data = new byte[length];
            stm.Read(_data, 0, length);
            stm.Close();

            Bitmap bmp = new Bitmap(path);
            _width = bmp.Size.Width;
            _height = bmp.Size.Height;
            SetExtension(bmp.RawFormat);
            bmp.Dispose();
        }

        /// <summary>
        /// The title defaults to the file name without its extension, e.g. C:\img\logo.gif gives
        /// name logo.gif and title logo.
        /// </summary>
        public PictWriter(string path)
            : this(path, Path.GetFileNameWithoutExtension(path))
        {
        }

        public PictWriter(System.Drawing.Image img, string title, string name)
            : this()
        {
            _title = title;
            _name = name;
            _width = img.Size.Width;
            _height = img.Size.Height;

            // The image is encoded again in its own RawFormat, so the embedded bytes are in the
            // format SetExtension names.
            MemoryStream stm = new MemoryStream();
            img.Save(stm, img.RawFormat);
            _data = stm.ToArray();
            stm.Close();
            SetExtension(img.RawFormat);
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        #endregion

        private void SetExtension(System.Drawing.Imaging.ImageFormat fmt)
        {
            if (fmt.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
            {
                _extension = ".jpg";
                return;
            }

            if (fmt.Equals(System.Drawing.Imaging.ImageFormat.Gif))
            {
                _extension = ".gif";
                return;
            }

            _extension = "";
        }

        public NameValueCollection Namespaces
        {
            get { return _namespaces; }
        }

        /// <summary>
        /// The mso-application processing instruction marks the XML as a Word document; the body
        /// then holds only what WritePict writes.
        /// </summary>
        protected void WriteDoc(XmlTextWriter wtr)
        {
            wtr.WriteStartDocument();
            wtr.WriteProcessingInstruction("mso-application", "progid=\"Word.Document\"");

            wtr.WriteStartElement("w", "wordDocument", WordMLNS);
            foreach (string ns in _namespaces.AllKeys)
                wtr.WriteAttributeString("xmlns", ns, null, _namespaces[ns]);

            wtr.WriteStartElement("body", WordMLNS);
            WritePict(wtr);
            wtr.WriteEndElement();

            wtr.WriteEndElement();
            wtr.WriteEndDocument();
        }

        protected void WritePict(XmlTextWriter wtr)
        {
            // Without data nothing is written, leaving an empty body.
            if (_data == null)
                return;

            wtr.WriteStartElement("pict", WordMLNS);

            wtr.WriteStartElement("binData", WordMLNS);
            wtr.WriteAttributeString("name", WordMLNS, string.Format("wordml://{0}{1}", _name, _extension));
            wtr.WriteBase64(_data, 0, _data.Length);
            wtr.WriteEndElement();

            wtr.WriteStartElement("shape", VMLNS);
            wtr.WriteAttributeString("id", "_x0000_" + _name);
            // The pixel size taken from the picture, e.g. width:120px;height:80px.
            wtr.WriteAttributeString("style", string.Format("width:{0}px;height:{1}px", _width, _height));

            wtr.WriteStartElement("imagedata", VMLNS);
            wtr.WriteAttributeString("src", string.Format("wordml://{0}{1}", _name, _extension));
            wtr.WriteAttributeString("title", OfficeNS, _title);
            wtr.WriteEndElement();

            wtr.WriteEndElement();

            wtr.WriteEndElement();
        }

        public override string ToString()
        {
            MemoryStream memStm = new MemoryStream();
            XmlTextWriter xmlwtr = null;
            try
            {
                xmlwtr = new XmlTextWriter(memStm, Encoding.ASCII);
                WriteDoc(xmlwtr);
            }
            finally
            {
                // Closing the writer flushes it. MemoryStream.ToArray still works after Close, so
                // the bytes are read afterwards.
                xmlwtr.Close();
                memStm.Close();
            }

            return Encoding.ASCII.GetString(memStm.ToArray());
        }
    }
}
