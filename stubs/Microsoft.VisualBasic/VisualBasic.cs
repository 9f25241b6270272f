// Stand-in for the VB runtime (Microsoft.VisualBasic.dll) that Debian's Mono lacks:
// only the members that gSendMail calls.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StandardModuleAttribute : Attribute
    {
    }

    public sealed class ProjectData
    {
        internal static Exception Error;

        public static void SetProjectError(Exception ex)
        {
            Error = ex;
        }

        public static void ClearProjectError()
        {
            Error = null;
        }
    }
}

namespace Microsoft.VisualBasic
{
    public sealed class ErrObject
    {
        public int Number
        {
            // This returns the stored exception's HResult unchanged and throws when no error is
            // set, whereas the real Err.Number maps exceptions to Visual Basic error numbers and
            // gives 0 without one.
            get { return CompilerServices.ProjectData.Error.HResult; }
        }

        public string Description
        {
            get { return CompilerServices.ProjectData.Error.Message; }
        }
    }

    public sealed class Information
    {
        public static ErrObject Err()
        {
            return new ErrObject();
        }
    }

    public sealed class Strings
    {
        public static string[] Split(string Expression, string Delimiter)
        {
            return Expression.Split(new[] { Delimiter }, StringSplitOptions.None);
        }
    }

    public sealed class Interaction
    {
        public static void MsgBox(object Prompt)
        {
            MessageBox.Show(Convert.ToString(Prompt), Assembly.GetEntryAssembly().GetName().Name);
        }
    }
}

namespace Microsoft.VisualBasic.Devices
{
    public class Computer
    {
    }
}
