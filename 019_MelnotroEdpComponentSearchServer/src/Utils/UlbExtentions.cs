/*
 * Converts vault service proxy objects (item revisions, revision links, folders and lifecycle
 * states) into ULB objects created by the EDesignData factory, copying each field and parameter
 * across. The VaultItemRevisionLink and VaultFolder overloads first cast their input into the
 * matching ALU form and then reuse the ALU converter. The ALU converters return null when the
 * factory is unavailable or the input is null.
 */
using Melnotro.Sdk.DxpAppServer;
using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Rt_EDesignData;
using Rt_EDMS;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
	/// <summary>
	///     Extension functions for ULBs.
	/// </summary>
	internal static class UlbExtentions
	{
		/// <summary>
		/// Resolved once, when the class is first used; the 'as' cast yields null if the global
		/// EDesignData object does not implement the factory interface, and then every ALU
		/// converter returns null.
		/// </summary>
		private static readonly IEDesignData_EDMSFactory edesignDataServer = DXP.GlobalVars.EDesignData as IEDesignData_EDMSFactory;
    
        /// <summary>
        ///     Converts <see cref="VaultServiceProxy.ALU_ItemRevision" /> to <see cref="IULB_ItemRevision" />.
        /// </summary>
        /// <param name="aluRevision">ALU item revision.</param>
        /// <returns>Created revision object.</returns>
        public static IULB_ItemRevision ToUlb(this VaultServiceProxy.ALU_ItemRevision aluRevision)
        {
	        if (edesignDataServer == null || aluRevision == null)
	        {
		        return null;
	        }
	
	        // Each call creates a new ULB object, and the fields below are copied one to one from
	        // the proxy.
	        var ulb = edesignDataServer.CreateItemRevision();

	        ulb.SetGUID(aluRevision.GUID);
	        ulb.SetHRID(aluRevision.HRID);
	        ulb.SetCreatedByGUID(aluRevision.CreatedByGUID);
	        ulb.SetCreatedByName(aluRevision.CreatedByName);
	        ulb.SetComment(aluRevision.Comment);
	        ulb.SetAncestorRevisionGUID(aluRevision.AncestorItemRevisionGUID);
	        ulb.SetContentTypeGUID(aluRevision.ContentTypeGUID);
	        ulb.SetLifeCycleStateGUID(aluRevision.LifeCycleStateGUID);
	        ulb.SetDescription(aluRevision.Description);
	        ulb.SetFolderGUID(aluRevision.FolderGUID);
	        ulb.SetItemGUID(aluRevision.ItemGUID);
	        ulb.SetItemHRID(aluRevision.ItemHRID);
	        // Clearing first guarantees that the result holds exactly the proxy's parameters,
	        // whatever the factory object starts with.
	        ulb.ClearParameters();
	
	        foreach (VaultServiceProxy.ALU_ItemRevisionParameter parameter in aluRevision.RevisionParameters)
	        {
		        // A parameter whose real value parses as a number is stored with that number and
		        // its type GUID. A comma is read as the decimal point under invariant culture, so
		        // "4,7" gives 4.7. Empty or unparseable real values fall back to the plain text
		        // setter.
		        if (Utils.TryParseDouble(parameter.ParameterRealValue, out var realValue))
		        {
			        ulb.SetParameterWithRealValue(parameter.HRID, parameter.ParameterValue, parameter.ParameterTypeGUID, realValue);
		        }
		        else
		        {
			        ulb.SetParameter(parameter.HRID, parameter.ParameterValue);
		        }
	        }

	        return ulb;
        }

        /// <summary>
        ///     Converts <see cref="VaultServiceProxy.ALU_ItemRevisionLink" /> to <see cref="IULB_ItemRevisionLink" />.
        /// </summary>
        /// <param name="aluRevisionLink">ALU item revision link.</param>
        /// <returns>Created revision link object.</returns>
        public static IULB_ItemRevisionLink ToUlb(this VaultServiceProxy.ALU_ItemRevisionLink aluRevisionLink)
        {
	        if (edesignDataServer == null || aluRevisionLink == null)
	        {
		        return null;
	        }
	
	        var ulb = edesignDataServer.CreateItemRevisionLink();

	        // The link records its parent and child revisions together with the vault each one
	        // belongs to.
	        ulb.SetGUID(aluRevisionLink.GUID);
	        ulb.SetHRID(aluRevisionLink.HRID);
	        ulb.SetChildItemRevisionGUID(aluRevisionLink.ChildItemRevisionGUID);
	        ulb.SetParentItemRevisionGUID(aluRevisionLink.ParentItemRevisionGUID);
	        ulb.SetChildVaultGUID(aluRevisionLink.ChildVaultGUID);
	        ulb.SetParentVaultGUID(aluRevisionLink.ParentVaultGUID);
	        ulb.SetLinkTypeGUID(aluRevisionLink.LinkTypeGUID);
	        ulb.SetData(aluRevisionLink.Data);
	        ulb.SetCreatedByGUID(aluRevisionLink.CreatedByGUID);
	        ulb.SetCreatedByName(aluRevisionLink.CreatedByName);
	        // Link parameters carry only their text value; unlike revision parameters, no real
	        // value is parsed.
	        ulb.ClearParameters();

	        foreach (VaultServiceProxy.ALU_ItemRevisionLinkParameter parameter in aluRevisionLink.LinkParameters)
	        {
		        ulb.SetParameter(parameter.HRID, parameter.ParameterValue);
	        }

	        return ulb;
        }

        /// <summary>
        ///     Converts <see cref="VaultItemRevisionLink" /> to <see cref="IULB_ItemRevisionLink" />.
        /// </summary>
        /// <param name="vaultItemRevisionLink">ALU item revision link.</param>
        /// <returns>Created revision link object.</returns>
        public static IULB_ItemRevisionLink ToUlb(this VaultItemRevisionLink vaultItemRevisionLink)
        {
	        // Declared as the base ALU_Object because CastToALU fills a reference of that type.
	        // The 'as' cast narrows it back; if the result is not an ALU_ItemRevisionLink, null
	        // reaches the ALU converter, which returns null.
	        VaultServiceProxy.ALU_Object aluRevisionLink = new VaultServiceProxy.ALU_ItemRevisionLink();
	        vaultItemRevisionLink.CastToALU(ref aluRevisionLink);
	        return (aluRevisionLink as VaultServiceProxy.ALU_ItemRevisionLink).ToUlb();
        }

        /// <summary>
        ///     Converts <see cref="VaultServiceProxy.ALU_Folder" />  to <see cref="IULB_Folder" />.
        /// </summary>
        /// <param name="infoAluFolder">ALU folder.</param>
        /// <returns>Created folder object.</returns>
        public static IULB_Folder ToUlb(this VaultServiceProxy.ALU_Folder infoAluFolder)
        {
	        if (edesignDataServer == null || infoAluFolder == null)
	        {
		        return null;
	        }

	        var ulbFolder = edesignDataServer.CreateFolder();

	        ulbFolder.SetGUID(infoAluFolder.GUID);
	        ulbFolder.SetHRID(infoAluFolder.HRID);
	        ulbFolder.SetCreatedByGUID(infoAluFolder.CreatedByGUID);
	        ulbFolder.SetCreatedByName(infoAluFolder.CreatedByName);
	        ulbFolder.SetDescription(infoAluFolder.Description);
	        ulbFolder.SetParentFolderGUID(infoAluFolder.ParentFolderGUID);
	        ulbFolder.SetFolderTypeGUID(infoAluFolder.FolderTypeGUID);
	        ulbFolder.SetIsShared(infoAluFolder.IsShared);
	        // Parameters are removed first so that the folder holds only those copied from the
	        // proxy.
	        ulbFolder.RemoveAllParameters();

	        foreach (VaultServiceProxy.ALU_FolderParameter infoAluFolderParameter in infoAluFolder.FolderParameters)
	        {
		        // Each folder parameter becomes its own factory object, which is filled and then
		        // attached to the folder.
		        var ulbFolderParameter = edesignDataServer.CreateFolderParameter();
		        ulbFolderParameter.SetFolderGUID(infoAluFolderParameter.FolderGUID);
		        ulbFolderParameter.SetGUID(infoAluFolderParameter.GUID);
		        ulbFolderParameter.SetHRID(infoAluFolderParameter.HRID);
		        ulbFolderParameter.SetCreatedByGUID(infoAluFolderParameter.CreatedByGUID);
		        ulbFolderParameter.SetCreatedByName(infoAluFolderParameter.CreatedByName);
		        ulbFolderParameter.SetDefaultValue(infoAluFolderParameter.DefaultValue);
		        ulbFolder.AddFolderParameter(ulbFolderParameter);
	        }

	        return ulbFolder;
        }

        /// <summary>
        ///     Converts <see cref="VaultServiceProxy.ALU_LifeCycleState" /> to <see cref="IULB_LifeCycleState" />.
        /// </summary>
        /// <param name="lifeCycleState">ALU lifecycle state.</param>
        /// <returns>Created lifecycle state object.</returns>
        public static IULB_LifeCycleState ToUlb(this VaultServiceProxy.ALU_LifeCycleState lifeCycleState)
        {
	        if (edesignDataServer == null || lifeCycleState == null)
	        {
		        return null;
	        }
	
	        // Lifecycle states have no parameter list, so only the scalar fields are copied.
	        var ulb = edesignDataServer.CreateLifeCycleState();

	        ulb.SetGUID(lifeCycleState.GUID);
	        ulb.SetHRID(lifeCycleState.HRID);
	        ulb.SetCreatedByGUID(lifeCycleState.CreatedByGUID);
	        ulb.SetCreatedByName(lifeCycleState.CreatedByName);
	        ulb.SetDescription(lifeCycleState.Description);
	        ulb.SetColor(lifeCycleState.Color);
	        ulb.SetTextColor(lifeCycleState.TextColor);
	        ulb.SetDefinitionGUID(lifeCycleState.LifeCycleDefinitionGUID);
	        ulb.SetStageGUID(lifeCycleState.LifeCycleStageGUID);
	        ulb.SetIsApplicable(lifeCycleState.IsApplicable);
	        ulb.SetIsInitialState(lifeCycleState.IsInitialState);

	        return ulb;
        }

        /// <summary>
        ///     Converts <see cref="VaultFolder" /> to <see cref="IULB_Folder" />.
        /// </summary>
        /// <param name="vaultFolder">ALU folder.</param>
        /// <returns>Created folder object.</returns>
        public static IULB_Folder ToUlb(this VaultFolder vaultFolder)
        {
	        // Same pattern as the revision-link overload: the input is cast into an ALU_Folder and
	        // then passed to the ALU converter, which returns null if the cast yields something
	        // else.
	        VaultServiceProxy.ALU_Object aluFolder = new VaultServiceProxy.ALU_Folder();
	        vaultFolder.CastToALU(ref aluFolder);
	        return (aluFolder as VaultServiceProxy.ALU_Folder).ToUlb();
        }
	}
}
