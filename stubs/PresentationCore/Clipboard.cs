// Stand-in for WPF's System.Windows.Clipboard (PresentationCore), which Mono does not have.
// It holds the members CalriZa calls and hands them on to the WinForms clipboard.
namespace System.Windows
{
    public static class Clipboard
    {
        public static string GetText()
        {
            return System.Windows.Forms.Clipboard.GetText();
        }

        public static System.Windows.Forms.IDataObject GetDataObject()
        {
            return System.Windows.Forms.Clipboard.GetDataObject();
        }
    }
}
