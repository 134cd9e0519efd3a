/*
 * Holds the settings for one logo placed in the PDF: image path, label, the pages it appears on,
 * and a box given by left, top, width and height. A LogoEdit control is built for the logo on
 * construction. The control is excluded from serialization, so a deserialized logo has none until
 * CreateLogoEdit is called again. ScalePict reads the image file to turn the stored width and
 * height into a final size.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using RalriLio.Office.WordAddin.Core;
using Dimension = RalriLio.Office.WordAddin.Core.Dimension;

namespace RalriLio.Office.WordAddin.PDF
{
	[Serializable]
	public class Logo : ICloneable
	{
		#region Members

		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Logo));

		/// <summary>
		/// NonSerialized, so this is null after deserialization; the Logo passes itself to the
		/// control's constructor.
		/// </summary>
		[NonSerialized]
		private LogoEdit _LogoEdit;

		private string _Bezeichnung;
        private string _Path;
		private SeitenPosition _Auftreten;
        private float _Left = 0;
        private float _Top = 0;
        private float _Width = 0;
        private float _Height = 0;

		#endregion

		#region Properties

		public bool ImageSupported { get { return _ImageSupported; } set { _ImageSupported = value; } }

		public LogoEdit LogoEdit
		{
			get { return _LogoEdit; }
			set { _LogoEdit = value; }
		}

		#endregion

		#region All versions

		/// <summary>
		/// Field initializers do not run during deserialization, so the OnDeserializing handler
		/// below supplies the value for older streams that lack this field.
		/// </summary>
		[OptionalField( VersionAdded = 3)]
		private bool _ImageSupported = true;

        #endregion



		#region Constructors

		public Logo()
		{
			Bezeichnung = "";
            Path = "";
			Auftreten = SeitenPosition.AlleSeiten;
            Left = 0;
            Top = 0;
            Width = 0;
            Height = 0;
			CreateLogoEdit();
		}

		#endregion

		#region LogoEdit

		public void CreateLogoEdit()
		{
			try
			{
				// A failure while creating or focusing the control is only logged, which can leave
				// _LogoEdit null.
				_LogoEdit = new LogoEdit(this);
                _LogoEdit.Focus();
			}
			catch(Exception ex)
			{
			    logger.Error("Fehler beim Anlegen eines neuen LogoEdit Controls", ex);
			}
		}

		#endregion

        #region Public Properties
        
        public string Bezeichnung
        {
            get{return _Bezeichnung;}
            set{_Bezeichnung = value;}

        }

        public string Path
        {
            get{return _Path;}
            set{_Path = value;}
        }

		public SeitenPosition Auftreten
		{
			get{return _Auftreten;}
			set{_Auftreten = value;}
		}

        public float Left
        {
            get{return _Left;}
            set{_Left = value;}
        }

        public float Top
        {
            get{return _Top;}
            set{_Top = value;}
        }

        public float Width
        {
            get{return _Width;}
            set{_Width = value;}
        }

        public float Height
        {
            get{return _Height;}
            set{_Height = value;}
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns null if the file cannot be loaded. A width and height of zero mean the image's
        /// own pixel size. If only one side is set, the other is scaled by the image ratio; for
        /// example, a 200x100 image with Width 50 gives Height round(50/200*100) = 25.
        /// </summary>
        public Dimension ScalePict()
		{

			Dimension dim = new Dimension() ;
			System.Drawing.Image img = null;

			try 
			{
				img = System.Drawing.Image.FromFile(Path);
			} 
			catch(Exception ex)
			{
				logger.Error("Das Bild kann nicht gelesen werden: " + Path, ex);
				return null;
			}

			double height = img.Height;
			double width = img.Width;
			img.Dispose();

			// Falls Ursprüngliche Grösse verwendet werden soll
			if (this.Width == 0 && this.Height == 0) 
			{
				// Convert.ToInt16 throws OverflowException for values above 32767.
				dim.Width = Convert.ToInt16( Math.Round(width,0)); 
				dim.Height = Convert.ToInt16( Math.Round(height));
			} 
			else	//Eine Breite oder Höhe angegeben
			{
				if (this.Width > 0) 
				{
					 dim.Width = Convert.ToInt16(Math.Round(this.Width));
					dim.Height = this.Height > 0 ? this.Height: Convert.ToInt16(Math.Round( (this.Width / width) * height,0));
				}
				else 
				{
					 dim.Height = Convert.ToInt16(Math.Round(this.Height));
					dim.Width = this.Width > 0 ? this.Width : Convert.ToInt16(Math.Round( (this.Height / height) * width));
				}
			}  

            
			return dim;

		}
        #endregion

		#region Deserialization Event Handlers
		/// <summary>
		/// Runs before stored fields are read, so only streams that carry _ImageSupported end up
		/// with their saved value; older ones keep false.
		/// </summary>
		[OnDeserializing()]
		private void SetImageSupportedDefault(StreamingContext sc)
		{
			// This optional field wasn't serialized in the previous version.
			// Execution of this method will initialize it to its new default value.
			this.ImageSupported = false;
		}
		#endregion
    
		#region ICloneable Members

		/// <summary>
		/// Shallow copy: the clone shares the same LogoEdit instance as the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		#endregion
	}
}
