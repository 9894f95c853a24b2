using System;
using System.Runtime.InteropServices;

// Host types of VaultExplorer.ReleasedItemForm.Interfaces that the parts refer to; members are those the code calls.
namespace VaultExplorer.ReleasedItemForm.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("472E1C5F-DEDC-4B5F-B5E4-F6ECC5B84080")]
    public interface IReleasedItemForm
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1A587939-7722-4BDE-8F1A-29452658B9AB")]
    public interface IReleasedItemFormFactory
    {
    }

    public enum TReleasedItemFormType
    {
        eReleasedItemForm_CreateNew,
        eReleasedItemForm_Edit,
        eReleasedItemForm_CreateNewSimple,
        eReleasedItemForm_EditSimple,
    }

}
