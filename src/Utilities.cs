using Microsoft.Office.Core;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using Word = Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin
{
  /// <summary>
  /// Mit der Klasse Utilities werden verschiedene Hilfsfunktionen zur Verfügung gestellt.
  /// </summary>
  public static class Utilities
  {
    private static readonly ILog logger = LogManager.GetLogger(typeof (Utilities));
    private static readonly ArrayList InstalledPrinters;
    private static readonly List<Constants.PDFEngine> InstalledPDFEngines;
    private static Word.Application _Application;

    public static Word.Application Application
    {
      get { return _Application; }
      set { _Application = value; }
    }

    static Utilities()
    {
      InstalledPDFEngines = new List<Constants.PDFEngine>();
      InstalledPrinters = new ArrayList();
    }

    public static void setApp(Word.Application app)
    {
      _Application = app;
    }

    /// <summary>
    ///   Schreibt die installierten Drucker in eine ArrayList.
    /// </summary>
    /// <returns>ArrayList</returns>
    public static ArrayList getInstalledPrinters()
    {
      ArrayList arrayList = new ArrayList();
      try
      {
        for (int index = 0; index < PrinterSettings.InstalledPrinters.Count; ++index)
          arrayList.Add(PrinterSettings.InstalledPrinters[index]);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
      return arrayList;
    }

    /// <summary>
    ///   Erzeugt die Liste der installierten Druckertreiber.
    /// </summary>
    public static List<Constants.PDFEngine> getInstalledPDFEngines()
    {
      InstalledPDFEngines.Clear();
      if (Utilities.getInstalledPrinters().Count > 0)
        InstalledPDFEngines.Add(Constants.PDFEngine.Printer);

      InstalledPDFEngines.Add(Constants.PDFEngine.MSPDFAddin);
      InstalledPDFEngines.Add(Constants.PDFEngine.HotFolder);
      return InstalledPDFEngines;
    }

    /// <summary>
    ///   Gets the prop value.
    ///   Returnwert String: Inhalt der PropertyValue
    /// </summary>
    /// <param name="CustomProperty">String: Name des CustomProperty.</param>
    /// <returns></returns>
    public static String GetPropValue(String CustomProperty, Microsoft.Office.Interop.Word.Document doc)
    {
      String propValue = null;

      lock (Application)
      {
        try
        {
          foreach (Microsoft.Office.Core.DocumentProperty c in doc.CustomDocumentProperties)
          {
            if (c.Name == CustomProperty)
            {
              if (Convert.ToString(c.Value).Trim().Length > 0)
              {
                propValue = Convert.ToString(c.Value);
              }
            }
          }
        }
        catch (Exception _exp)
        {
          logger.Error("Fehler in den Utilities", _exp);
        }

        return propValue;
      }
    }

    /// <summary>
    ///   Sets the prop value.
    /// </summary>
    /// <param name="CustomProperty">String: Name der Property</param>
    /// <param name="PropertyType">MsoDocProperties: Typ der Property (Bool, Datum, Text, Zahl)</param>
    /// <param name="Value">String: Wert zum Eintragen der Property</param>
    public static void SetPropValue(Word.Document doc, String CustomProperty, MsoDocProperties PropertyType, string Value)
    {
      DocumentProperties objDocPrs = doc.CustomDocumentProperties;
      bool PropertyExist = false; //holt Rückmeldung, ob die Eigenschaft schon vorhanden ist

      //alle CustomDocumentProperties durchgehen
      //wird die Eigenschaft gefunden, Wert ändern
      foreach (Microsoft.Office.Core.DocumentProperty property in objDocPrs)
      {
        if (property.Name == CustomProperty)
        {
          property.Value = Value;
          PropertyExist = true;
        }
      }
      //falls Eigenschaft nicht gefunden wird, diese hinzufügen
      if (!PropertyExist)
      {
        objDocPrs.Add(CustomProperty, false, PropertyType, Value);
      }
    }

    /// <summary>
    ///   Shortenes the name.
    /// </summary>
    /// <param name="longString">The long string.</param>
    /// <param name="length">The length.</param>
    /// <returns></returns>
    public static String DoShortString(String longString, int length)
    {
      if (longString.Length <= length)
        return longString;
      string str1 = longString.Substring(0, length/2);
      string str2 = longString.Substring(longString.Length - length/2);
      return str1 + "..." + str2;
    }

    /// <summary>
    ///   Gets the valid file name.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <returns></returns>
    public static String GetValidFileName(String path)
    {
      String validFileName = path;
      int invalidIndex = validFileName.IndexOfAny(Path.GetInvalidFileNameChars());
      if (invalidIndex >= 0)
      {
        validFileName = validFileName.Remove(invalidIndex, 1);
        validFileName = GetValidFileName(validFileName);
      }
      return validFileName;
    }

    /// <summary>
    ///   MD5-Hash für einen String erstellen (Passwortverschlüsselung)
    /// </summary>
    /// <param name="password">The value.</param>
    /// <returns></returns>
    public static String MD5(String password)
    {
      byte[] bytData = System.Text.Encoding.Default.GetBytes(password);
      StringBuilder result = new StringBuilder();

      try
      {
        var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] data = md5.ComputeHash(bytData);

        for (int i = 0; i < data.Length; i++)
          result.AppendFormat("{0:x2}", data[i]);
      }
      catch (Exception _exp)
      {
        logger.Error("Fehler in den Utilities", _exp);
      }
      return result.ToString();
    }
  }
}
