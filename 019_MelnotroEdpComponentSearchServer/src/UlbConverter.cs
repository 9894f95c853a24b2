/*
 * Converts vault proxy objects, passed in as untyped object, into their ULB interface forms by
 * casting each to the matching ALU proxy type and calling its ToUlb extension. Each method returns
 * null for null input, since a reference cast of null yields null, while an argument of any other
 * type throws InvalidCastException at the cast.
 */
using Rt_EDMS;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;


namespace Melnotro.Edp.ComponentSearch.ServerWrapper {
    public class UlbConverter :IUlbConverter {
        public IULB_ItemRevision AluRevisionToUlb(object aluItemRevision) {

            var revision = (Sdk.DxpAppServer.VaultServiceProxy.ALU_ItemRevision)aluItemRevision;
            if (revision == null) {
                return null;
            }

            return revision.ToUlb();
        }
        public IULB_ItemRevisionLink AluRevisionLinkToUlb(object aluItemRevisionLink) {

            var revision = (Sdk.DxpAppServer.VaultServiceProxy.ALU_ItemRevisionLink)aluItemRevisionLink;
            if (revision == null) {
                return null;
            }

            return revision.ToUlb();
        }

        public IULB_Folder AluFolderToUlb(object aluFolder) {

            var folder = (Sdk.DxpAppServer.VaultServiceProxy.ALU_Folder)aluFolder;
            if (folder == null) {
                return null;
            }

            return folder.ToUlb();
        }
    }
}
