/*
 * Supplies a COM-visible modal action factory whose folder actions are move-item actions, plus a
 * base class that answers service-name queries. The interop-typed overload casts its arguments to
 * plain ints and objects and forwards them to the virtual overload, which derived classes can
 * override.
 */
using RT_ClientServerInterface;
using rt_basic;
using Rt_EDMS;
using System.Runtime.InteropServices;
using System.ComponentModel;
using VaultExplorer.ModalActions.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ModalActionFactory : SupportService, IModalActionFactory
    {
        [DispId(3780)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IFolderModalAction CreateFolderModalAction(TFolderModalActionType argActionType, IEDMS_Vault argVault, string argOriginalFolderGUID, IInterfaceList argList)
        {
            return CreateFolderModalAction((int)argActionType, (object)argVault, argOriginalFolderGUID, (object)argList) as IFolderModalAction;
        }
        // there seems to be a problem with the interops, name argument argOriginalFolderGUID as ...GUID doesn't work anymore in project built using .NET Framework
        public virtual object CreateFolderModalAction(int argActionType, object argVault, string argOriginalFolderGuid, object argList)
        {
            // The action type is not consulted here; the vault and list are cast back with as, so
            // an argument of another type reaches the action as null.
            return new ModalActionMoveItem(argVault as IEDMS_Vault, argOriginalFolderGuid, argList as IInterfaceList);
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            // Names are compared case-sensitively; this factory answers true for both
            // "SupportService" and "ModalActionFactory".
            return base.SupportsServiceImpl(argServiceName) || argServiceName == "ModalActionFactory";
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public abstract class SupportService : RT_ClientServerInterface.ISupportService
    {
        [DispId(1023)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool SupportsService(string argServiceName)
        {
            return SupportsServiceImpl(argServiceName);
        }

        protected virtual bool SupportsServiceImpl(string argServiceName)
        {
            return argServiceName == "SupportService";
        }
    }
}
