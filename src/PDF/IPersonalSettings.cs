/*
 * Contract for a user's own settings: sender address and name, signature choice with its Outlook
 * or own text, hot-folder and output paths, and the PDF engine.
 */
namespace RalriLio.Office.WordAddin.PDF
{
public interface IPersonalSettings
{
    #region Properties

    string EMail
    {
        get;
        set;
    }

    string AbsenderName
    {
        get;
        set;
    }

    Constants.SignaturTyp Signaturtyp
    {
        get;
        set;
    }

    string OutlookSignatur
    {
        get;
        set;
    }

    string OwnSignature
    {
        get;
        set;
    }

    string HotFolderPath
    {
        get;
        set;
    }

    string OutputPath
    {
        get;
        set;
    }

    Constants.PDFEngine PDFEngine
    {
        get;
        set;
    }

    #endregion
}
}
