using System;
using System.Runtime.InteropServices;

// Host types of VaultExplorer.ModalActions.Interfaces that the parts refer to; members are those the code calls.
namespace VaultExplorer.ModalActions.Interfaces
{
    public enum TModalActionResult
    {
        mar_None,
        mar_Ok,
        mar_Cancel,
    }

    public enum TFolderModalActionType
    {
    }

}
