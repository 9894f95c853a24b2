/*
 * Declares the COM contract through which component library commands are invoked and queried;
 * callers reach it through IUnknown and bind by vtable position. Most commands take a single
 * wide-string parameter buffer, but a few take a component set, a generator object or an item GUID
 * string instead. Each command from Add through Clone, except Refresh, has a matching GetState_
 * method. That method receives the same parameter buffer and reports enabled, checked and visible
 * flags plus caption and image text through in/out arguments. GetSelectedComponents returns the
 * current selection as an IComponentDefinitionList.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rt_ComponentLibrary
{
  /// <summary>
  /// The GUID is this interface's COM identity, so changing it makes QueryInterface requests for
  /// the existing identifier fail. InterfaceIsIUnknown means callers call methods by vtable
  /// position rather than by name, so the declaration order below is part of the binary contract.
  /// </summary>
  [Guid("31EABBDE-9266-45FC-A453-FA1979F2AB5F")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IComponentLibraryCommandHandler
  {
    /// <summary>
    /// Takes the component set as a COM interface pointer rather than a parameter string; it is the
    /// only member here with an IComponentSet argument.
    /// </summary>
    void HandleSetComponentSet([MarshalAs(UnmanagedType.Interface)] IComponentSet argComponentSet);

    /// <summary>
    /// A StringBuilder marked LPWStr is marshaled as a null-terminated UTF-16 buffer in both
    /// directions by default. The implementation can therefore read the parameters and write text
    /// back up to the buffer's capacity, and this holds for every command below that takes
    /// argParameters.
    /// </summary>
    void Add([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void ClearContents([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Copy([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Cut([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void CopyComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void CutComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Delete([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Disable([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Enable([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    /// <summary>
    /// Unlike the other commands, the argument is an untyped object passed as a COM interface
    /// pointer, and [In] limits it to caller-to-callee direction.
    /// </summary>
    void GenerateComponents([MarshalAs(UnmanagedType.Interface), In] object argComponentGenerator);

    /// <summary>
    /// Has no parameters and sits at zero-based position 11 among this interface's methods. Because
    /// callers reach methods by position, removing it would shift every later member down one slot
    /// and route calls to the wrong method.
    /// </summary>
    void DoNotUse_Insert_11();

    void EditPinMapping([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Paste([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void PasteComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Redo([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    /// <summary>
    /// Refresh is the only command in the Add-to-Clone run with no GetState_ counterpart below.
    /// </summary>
    void Refresh([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void LinkToVault([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void ReleaseToVault([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Undo([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void ClearTargetItems([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void ChangeTargetItem([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void ShowInVaultExplorer([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void BatchRenameByTemplate([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    void Clone([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    /// <summary>
    /// Identifies the item by a GUID string marshaled as an input-only BSTR, instead of the
    /// StringBuilder buffer used by the neighbouring commands.
    /// </summary>
    void UpdateItemToLatestRevision([MarshalAs(UnmanagedType.BStr), In] string argItemGUID);

    /// <summary>
    /// Returns the selection through the list interface in IComponentDefinitionList.cs, whose Get
    /// yields each entry as an IComponentDefinition.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IComponentDefinitionList GetSelectedComponents();

    /// <summary>
    /// Sits at zero-based position 27, between GetSelectedComponents and the GetState_ block;
    /// inserting anything above it would move it and every GetState_ method to a new slot.
    /// </summary>
    void RefreshModelLink([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

    /// <summary>
    /// All GetState_ methods follow this pattern: argParameters carries the same text the matching
    /// command receives, and the three ref bools are marshaled as 4-byte Win32 BOOL values the
    /// callee may overwrite. argCaption and argImage are caller-allocated buffers the callee can
    /// fill, so the caller must give them enough capacity for the returned text.
    /// </summary>
    void GetState_Add([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_ClearContents([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Copy([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Cut([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_CopyComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_CutComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Delete([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Disable([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Enable([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    /// <summary>
    /// Receives a parameter string even though GenerateComponents itself takes a generator object,
    /// so state is queried without that object.
    /// </summary>
    void GetState_GenerateComponents([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    /// <summary>
    /// Placeholder like DoNotUse_Insert_11, at zero-based position 38. With IUnknown's three
    /// methods ahead of this interface, that is vtable slot 41, and it keeps the following
    /// GetState_ methods at their positions.
    /// </summary>
    void DoNotUse_GetState_Insert_38();

    void GetState_EditPinMapping([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Paste([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_PasteComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Redo([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_LinkToVault([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_ReleaseToVault([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_Undo([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_ClearTargetItems([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_ChangeTargetItem([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_ShowInVaultExplorer([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    void GetState_BatchRenameByTemplate([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);

    /// <summary>
    /// Last member, so appending new methods after it leaves every existing slot unchanged;
    /// GetState_DocumentOptions is declared in the separate IComponentLibraryCommandHandler2
    /// interface instead.
    /// </summary>
    void GetState_Clone([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);
  }
}
