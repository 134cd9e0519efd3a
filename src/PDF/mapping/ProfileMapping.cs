/*
 * Holds a file path, keyword, mapping type and free text, and serializes itself through custom
 * ISerializable methods. GetObjectData writes only FilePath, Keyword and Type, and the
 * serialization constructor reads those back, so Text is null after a round trip. Clone copies
 * every field shallowly.
 */
using System;
using System.Runtime.Serialization;

namespace RalriLio.Office.WordAddin.PDF.mapping
{
    [Serializable()]
    public class ProfileMapping : ISerializable, ICloneable
    {
        public enum MappingType { PPAuftragskategorie, PPAuftragsgruppe };

        private string _filePath = null;
        private string _keyword = null;
        [OptionalField()]
        private MappingType _type = MappingType.PPAuftragskategorie;
        private string _text = null;

        public string FilePath
        {
            get { return this._filePath; }
            set { this._filePath = value; }
        }


        public string Keyword
        {
            get { return this._keyword; }
            set { this._keyword = value; }
        }

        public MappingType Type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        public string Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public ProfileMapping()
        {
        }

        #region Serializable

        /// <summary>
        /// The formatter calls this instead of the parameterless constructor; FilePath and Keyword
        /// must be present, since GetValue throws SerializationException for a missing name.
        /// </summary>
        public ProfileMapping(SerializationInfo info, StreamingContext context)
        {
            _filePath = (string)info.GetValue("FilePath", typeof(string));
            _keyword = (string)info.GetValue("Keyword", typeof(string));
            // Data stored before the type existed has no "Type" entry and keeps the default.
            foreach (SerializationEntry entry in info)
                if (entry.Name == "Type")
                    _type = (MappingType)info.GetValue("Type", typeof(MappingType));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("FilePath", _filePath);
            info.AddValue("Keyword", _keyword);
            info.AddValue("Type", _type);
        }

        #endregion

        
        #region ICloneable Members

        /// <summary>
        /// The copy gets the same four field values, and because strings are immutable, setting a
        /// property on the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
