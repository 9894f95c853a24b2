using System.Runtime.InteropServices;

// Host SDK helpers and BOM document types of RT_Workspace that the parts refer to; members are those the code calls.
namespace RT_Workspace
{
    /// <summary>Calls on design objects in the helper form of the host SDK.</summary>
    public static class IDMObjectHelper
    {
        public static IParameter DM_Parameters(IDMObject argObject, int argIndex) => argObject.DM_Parameters(argIndex);
    }

    public static class IProjectHelper
    {
        public static IProjectVariant DM_ProjectVariants(IProject argProject, int argIndex) => argProject.DM_ProjectVariants(argIndex);

        public static IDocument DM_LogicalDocuments(IProject argProject, int argIndex) => argProject.DM_LogicalDocuments(argIndex);

        public static IDocument DM_PhysicalDocuments(IProject argProject, int argIndex) => argProject.DM_PhysicalDocuments(argIndex);
    }

    public static class IDocumentHelper
    {
        public static INet DM_Nets(IDocument argDocument, int argIndex) => argDocument.DM_Nets(argIndex);

        public static IPart DM_Parts(IDocument argDocument, int argIndex) => argDocument.DM_Parts(argIndex);
    }

    /// <summary>A line of a BOM document (the BOM server hands these out as Melnotro.BOM.Proxy.IProxyBomComponent).</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBomComponent
    {
        IBomParameterDictionary GetParameters();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBomParameterDictionary
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStrValue([MarshalAs(UnmanagedType.BStr)] string name);
        void SetStrValue([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.BStr)] string value);
    }
}
