/*
 * Declares a read-write COM view of one model. Get_Owner leads back to its ILibraryComponent. The
 * model exposes name, description, a use-component-library flag and a model-map string, each with
 * a matching setter. Data-file entities and model parameters are read by index. Parameters can
 * also be found, changed or deleted by name. Parameters come back as Rt_MelnotroLibrary
 * IItemParameter objects or as plain strings.
 */
using System;
using System.Runtime.InteropServices;
using Rt_MelnotroLibrary;

namespace RT_IntegratedLibrary
{
    [Guid("9BFFFD4A-3539-40AA-BF7A-AB7BFAE08AF4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IModel
    {
        /// <summary>
        /// Gives the owning component, whose library reference and identifier kind locate the
        /// model's source.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibraryComponent Get_Owner();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_ModelName();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_ModelDescription();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Get_UseComponentLibrary();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_ModelMapAsString();
        /// <summary>
        /// Get_DataFileEntityCount pairs with the index taken by the entity name and location
        /// getters.
        /// </summary>
        Int32 Get_DataFileEntityCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_DataFileEntityName(Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_DataFileEntityLocation(Int32 argIndex);
        /// <summary>
        /// One index reaches a parameter in three ways: as an IItemParameter object, as its name,
        /// or as its value string.
        /// </summary>
        Int32 Get_ModelParameterCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_MelnotroLibrary.IItemParameter Get_ModelParameter(Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_ModelParameterName(Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_ModelParameterValue(Int32 argIndex);
        /// <summary>
        /// Each setter matches a getter above and takes the same marshaling, a BSTR string or a
        /// one-byte boolean.
        /// </summary>
        void Set_ModelName([MarshalAs(UnmanagedType.BStr)] String argValue);
        void Set_ModelDescription([MarshalAs(UnmanagedType.BStr)] String argValue);
        void Set_UseComponentLibrary([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void Set_ModelMapAsString([MarshalAs(UnmanagedType.BStr)] String argValue);
        /// <summary>
        /// The by-name calls let a caller work on a parameter without first searching the indexed
        /// list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_MelnotroLibrary.IItemParameter GetModelParameterByName([MarshalAs(UnmanagedType.BStr)] String argName);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetModelParameterValueByName([MarshalAs(UnmanagedType.BStr)] String argName);
        void SetModelParameterValueByName([MarshalAs(UnmanagedType.BStr)] String argName, [MarshalAs(UnmanagedType.BStr)] String argValue);
        /// <summary>
        /// Deleting by index can shift the later indices, so a loop that deletes should not keep
        /// counting upward with a fixed count.
        /// </summary>
        void DeleteModelParameter(Int32 argIndex);
        void DeleteModelParameterByName([MarshalAs(UnmanagedType.BStr)] String argName);
    }
}
