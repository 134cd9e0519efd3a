/*
 * Wraps a mapping type key and, through ToString, shows it as a label in the language held in
 * MainController's settings. Only the keys PPAuftragskategorie and PPAuftragsgruppe are
 * translated. Any other key displays as an empty string.
 */
using System;

namespace RalriLio.Office.WordAddin.PDF
{
	public class MappingTypeVO
	{
		#region Fields
	
        public string Text = String.Empty;
        public string Bezeichnung = String.Empty;
		
		#endregion
		
		#region Constructors
		
		public MappingTypeVO(string bezeichnung)
		{
			this.Bezeichnung = bezeichnung;
		}
		
		#endregion
		
		#region Features
	
		public override string ToString()
		{
			// The comparison is exact and case-sensitive, so a differently cased key also yields
			// an empty string.
			if(this.Bezeichnung == "PPAuftragskategorie")
			{
				return this.GetAuftragskategorie();	
			}
			else if(this.Bezeichnung == "PPAuftragsgruppe")
			{
				return this.GetAuftragsgruppe();					
			}
            else
            {
                // sollte nicht passieren können
                return String.Empty;
            }
		}
		
		#region Translation

		/// <summary>
		/// Covers the language codes de, en, cs and sl. Any other code falls back to the German key
		/// text, the same as de.
		/// </summary>
		private string GetAuftragskategorie()
		{
			string ret = string.Empty;
			switch(MainController.Instance.Settings.Sprache)
			{
				case "de":
					ret= "PPAuftragskategorie";
					break;
				case "en":
                    ret = "PP Order Category";
					break;
				case "cs":
                    ret = "PP Kategorie zakázky";
					break;
				case "sl":
                    ret = "PP Kategorija naročila";
					break;
				default:
					ret= "PPAuftragskategorie";
					break;
			}
			return ret;
		}
		private string GetAuftragsgruppe()
		{
			string ret = string.Empty;
			switch(MainController.Instance.Settings.Sprache)
			{
				case "de":
                    ret = "PPAuftragsgruppe";
					break;
				case "en":
                    ret = "PP Order Group";
					break;
				case "cs":
                    ret = "PP Skupina zakázek";
					break;
				case "sl":
                    ret = "PP Skupina naročila";
					break;
				default:
                    ret = "PPAuftragsgruppe";
					break;
			}
			return ret;
		}
		#endregion
		#endregion
		
	}
}
