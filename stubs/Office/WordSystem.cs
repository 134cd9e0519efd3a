// Stand-in for Word's System object (Microsoft.Office.Interop.Word.System): only the cursor.
namespace Microsoft.Office.Interop.Word
{
    public class System
    {
        public WdCursorType Cursor { get; set; }
    }
}
