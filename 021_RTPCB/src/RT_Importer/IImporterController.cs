/*
 * Declares the COM-visible interface an importer exposes. It covers string name and description
 * queries, an indexed list of supported document kinds, file checks and import by path, dialog
 * sizing and display, and the creation and release of importer objects. Because the interface is
 * IUnknown-based, its method order defines the native vtable. Reordering members, or inserting one
 * between existing members, breaks binary callers.
 */
namespace RT_Importer
{
    using System.Runtime.InteropServices;
    using RT_PCB;
    using Basic;

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("F0ED52A1-FBF5-4710-80FB-BCA592EBE30D")]
    public interface IImporterController
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string Get_Name();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string Get_Description();

        /// <summary>
        /// Gives the count that pairs with the two index-taking getters below; the declarations
        /// themselves put no bound on argIndex.
        /// </summary>
        System.Int32 Get_SupportedDocKindCount();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string Get_SupportedDocKindName(System.Int32 argIndex);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string Get_SupportedDocKindDesc(System.Int32 argIndex);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string GetDocKindForDocument(
            [System.Runtime.InteropServices.In()] 
            [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argFilePath);

        /// <summary>
        /// Bool results use one-byte I1 marshaling rather than the interop default, so a native
        /// implementation must return a single byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool CanImportFile(
            [System.Runtime.InteropServices.In()] 
            [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argFilePath);

        void ImportFile(
            [System.Runtime.InteropServices.In()] 
            [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argFilePath);

        /// <summary>
        /// Both sizes come back through out parameters, so a managed implementation must assign
        /// each one before returning.
        /// </summary>
        void GetMinimumSizeForDialog(out System.Int32 argWidth, out System.Int32 argHeight);

        void DisplayDialog(
            [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)] 
            bool argShowIntro, System.Int32 argX, System.Int32 argY, System.Int32 argWidth, System.Int32 argHeight);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Interface)]

        IImporterFile CreateImporterFile(
            [System.Runtime.InteropServices.In()]
            [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argFilePath);

        /// <summary>
        /// The object is passed by ref, so an implementation can replace or clear the caller's
        /// reference.
        /// </summary>
        void DestroyObject([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Interface)] 
            ref IImporterObject argObject);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool IsEnabled();
    }
}
