/*
 * Holds a float width and height, both 0 until set, and accepts any value without checking it.
 */
namespace RalriLio.Office.WordAddin.Core
{
    public class Dimension
    {
        private float _Width;

        public float Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        private float _Height;

        public float Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
    }
}
