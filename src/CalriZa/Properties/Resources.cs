using System.Drawing;
using System.Reflection;

namespace CalriZa.Properties
{
    /// <summary>
    /// The program's resources, embedded in the assembly (CalriZa.csproj names them). Icon_rev2.ico
    /// is a blank placeholder for the window icon.
    /// </summary>
    internal static class Resources
    {
        static Icon __Icon_rev2;

        internal static Icon Icon_rev2
        {
            get
            {
                if (__Icon_rev2 == null)
                {
                    using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("CalriZa.Properties.Icon_rev2.ico"))
                        __Icon_rev2 = new Icon(s);
                }
                return __Icon_rev2;
            }
        }
    }
}
