using System.Runtime.InteropServices;

// Host types of RT_Workspace that the BOM repository refers to; members are those the code calls.
namespace RT_Workspace
{
    /// <summary>
    /// A database link document (DbLink) or database library: finds the table row of a placed part.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDatabaseLinkDocument
    {
        ITableLink LookUpValues_Comp(IComponent argComponent, IComponentVariation argVariation, [MarshalAs(UnmanagedType.I1)] ref bool argCanceled);
    }
}
