/*
 * Holds a COM-visible name and value pair for a project parameter. With no class interface
 * generated, COM clients reach it only through IProjectParameter. The getters return the last
 * strings set, marshalled as BSTRs, and both are null until set.
 */
using RT_Workspace;
using System.Runtime.InteropServices;

namespace Melnotro.Edp.Classes.Workspace
{
    /// <summary>
    /// Represents project parameter.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ProjectParameter : IProjectParameter
    {
        private string name;
        private string value;

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetName()
        {
            return name;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetValue()
        {
            return value;
        }

        public void SetName([In][MarshalAs(UnmanagedType.BStr)] string argValue)
        {
            name = argValue;
        }

        public void SetValue([In][MarshalAs(UnmanagedType.BStr)] string argValue)
        {
            value = argValue;
        }
    }
}
