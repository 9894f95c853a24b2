/*
 * Declares the COM factory that clients use to create a document builder, a mesh builder, or a
 * data model object selected by its interface ID.
 */
using System;
using System.Runtime.InteropServices;
using RT_Mesh3D;

namespace RT_MBA.DataModel
{
    [ComVisible(true)]
    [Guid("66842EFE-40EB-449C-80BE-5F81B226FEBC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_DataModelFactory
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_DocumentDataModelBuilder CreateDocumentDataModelBuilder();

        [return: MarshalAs(UnmanagedType.Interface)]
        Object CreateDataModel([In] Guid argIID);

        [return: MarshalAs(UnmanagedType.Interface)]
        IMesh3DBuilder CreateMesh3DBuilder();
    }
}
