/*
 * Declares the base COM interface whose object kind, owning document and parameter list the other
 * data model interfaces redeclare at the top of their vtables.
 */
using System.Runtime.InteropServices;
using RT_MBA.Types;

namespace RT_MBA.DataModel
{
    [ComVisible(true)]
    [Guid("1295F54F-2865-4DD2-9FF1-FB8E5A36A0AE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_CoreObjectDataModel
    {

        // IMBA_CoreObjectDataModel Property Get Methods

        TMBAObjectKind GetObjectKind();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_DocumentDataModel GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_ParameterList GetParameters();
    }
}
