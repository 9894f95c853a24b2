using System.Linq;
using Melnotro.Edp.Search.Common.Interfaces.Dto.ServerObjects;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
    public static class RevisionDtoExtensions
    {
        /// <summary>
        /// The revision as plain strings, for a caller that replaces a component by it.
        /// </summary>
        public static Revision ToDto(this ALU_ItemRevision revision)
        {
            if (revision == null)
            {
                return null;
            }

            return new Revision
            {
                GUID = revision.GUID,
                HRID = revision.HRID,
                CreatedByGUID = revision.CreatedByGUID,
                CreatedByName = revision.CreatedByName,
                Comment = revision.Comment,
                AncestorItemRevisionGUID = revision.AncestorItemRevisionGUID,
                ContentTypeGUID = revision.ContentTypeGUID,
                LifeCycleStateGUID = revision.LifeCycleStateGUID,
                Description = revision.Description,
                FolderGUID = revision.FolderGUID,
                ItemGUID = revision.ItemGUID,
                ItemHRID = revision.ItemHRID,
                RevisionParameters = revision.RevisionParameters
                    .Select(p => new RevisionParameter { HRID = p.HRID, ParameterValue = p.ParameterValue })
                    .ToList()
            };
        }
    }
}
