/*
 * Declares the COM interface for a component definition. It holds the shared item members, then
 * item and revision identifiers, a part choice, part choice data, a reservation status and a
 * template-defaults call. Part choice data is held twice, as a current list and an original list,
 * and each list has its own one-byte flag.
 */
using System.Runtime.InteropServices;
using Rt_EDMS;

namespace Rt_ComponentLibrary
{

[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("56CB770D-C682-4B30-B9E5-B2F9C438D6D2")]
    public interface IComponentDefinition : IAbstractItem, IGloballyIdentifiedObject, IAbstractObject
    {
        /// <summary>
        /// Repeats IAbstractItem's thirteen members in the same order, so the first vtable slots
        /// match that interface.
        /// </summary>
        new System.IntPtr I_ObjectAddress();

        new string GetGUID();

        new void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new string GetID();

        new void SetID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new IAbstractGroup GetParentGroup();

        new void SetParentGroup([MarshalAs(UnmanagedType.Interface)] IAbstractGroup argValue);

        new IModelChoiceList ModelChoices();

        new IParameterList Parameters();

        new IComponentType ComponentTypes();

        new IParameter FindParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argName);

        new int GetStateIndex();

        new void SetStateIndex(int argValue);

        string GetItemHRID();

        void SetItemHRID([MarshalAs(UnmanagedType.BStr)] string argValue);

        string GetRevisionId();

        void SetRevisionId([MarshalAs(UnmanagedType.BStr)] string argValue);

        string GetRevisionGUID();

        void SetRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Unlike IAbstractGroup, this interface has no setter for the naming scheme, and the
        /// folder GUID below is also read-only.
        /// </summary>
        string GetItemNamingScheme();

        IPartChoiceListChoice GetPartChoiceListChoice();

        void SetPartChoiceListChoice([MarshalAs(UnmanagedType.Interface)] IPartChoiceListChoice argValue);

        string GetFolderGUID();

        IPartChoiceDataList GetPartChoiceDatas();

        void SetPartChoiceDatas([MarshalAs(UnmanagedType.Interface)] IPartChoiceDataList argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetPartChoiceListChanged();

        void SetPartChoiceListChanged([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetDefaultValueFromTemplate();

        /// <summary>
        /// TReservationStatus comes from Rt_EDMS, which is imported at the top of the file.
        /// </summary>
        TReservationStatus GetReservationResult();

        void SetReservationResult(TReservationStatus argValue);

        IPartChoiceDataList GetOriginalPartChoiceDatas();

        void SetOriginalPartChoiceDatas([MarshalAs(UnmanagedType.Interface)] IPartChoiceDataList argValue);

        /// <summary>
        /// Marshaled as one byte, like the changed flag above, and the setter uses the same form.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetOriginalPartChoiceListLoaded();

        void SetOriginalPartChoiceListLoaded([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
