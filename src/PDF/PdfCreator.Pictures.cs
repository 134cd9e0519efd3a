using Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin.PDF
{
    abstract partial class PdfCreator
    {
        /// <summary>
        /// Whether a picture of the logo's file is already anchored on that page of the active
        /// document.
        /// </summary>
        protected bool IsPictureOnPage(Logo l, int page)
        {
            foreach (Shape shape in Utilities.Application.ActiveDocument.Shapes)
            {
                if (shape.LinkFormat != null && shape.LinkFormat.SourceFullName == l.Path
                    && System.Convert.ToInt32(shape.Anchor.get_Information(WdInformation.wdActiveEndPageNumber)) == page)
                    return true;
            }
            return false;
        }
    }
}
