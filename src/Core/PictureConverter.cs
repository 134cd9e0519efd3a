/*
 * Converts between .NET images or icons and COM IPictureDisp objects through AxHost's protected
 * static helpers, which only a subclass can call; icons are turned into bitmaps first.
 */
using System.Drawing;
using System.Windows.Forms;


namespace RalriLio.Office.WordAddin.Core
{
    /// <summary>
    /// Helper
    /// </summary>
    internal class PictureConverter : AxHost
    {
        private PictureConverter()
            : base(string.Empty)
        {
        }

        public static stdole.IPictureDisp ImageToPictureDisp(Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }

        public static stdole.IPictureDisp IconToPictureDisp(Icon icon)
        {
            return ImageToPictureDisp(icon.ToBitmap());
        }

        public static Image PictureDispToImage(stdole.IPictureDisp picture)
        {
            return GetPictureFromIPicture(picture);
        }
    }
}
