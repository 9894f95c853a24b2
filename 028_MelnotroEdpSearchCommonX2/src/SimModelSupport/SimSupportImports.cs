/*
 * Declares one native SimSupport.dll call that returns a model file's text.
 */
using System.Runtime.InteropServices;

namespace Melnotro.Edp.Search.Common.X2.SimModelSupport
{
    public static class SimSupportImports
    {
        /// <summary>
        /// With PreserveSig false, a failing HRESULT is raised as a .NET exception and the returned
        /// BSTR becomes the string result.
        /// </summary>
        [DllImport(@"C:\Program Files\Melnotro\AD21\System\SimSupport.dll", PreserveSig = false)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string GetModelFileText([MarshalAs(UnmanagedType.BStr)] string fileName);
    }
}
