/*
 * Plain data shapes for a server item revision: GUID and HRID identifiers, author, comment,
 * ancestor, content type, lifecycle state, folder and owning item, plus parameter HRID/value
 * pairs. Every member is publicly settable without checks, so any may be null.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.Search.Common.Interfaces.Dto.ServerObjects
{
    public class Revision
    {
        public string GUID { get; set; }

        public string HRID { get; set; }

        public string CreatedByGUID { get; set; }

        public string CreatedByName { get; set; }

        public string Comment { get; set; }

        public string AncestorItemRevisionGUID { get; set; }

        public string ContentTypeGUID { get; set; }

        public string LifeCycleStateGUID { get; set; }

        public string Description { get; set; }

        public string FolderGUID { get; set; }

        public string ItemGUID { get; set; }

        public string ItemHRID { get; set; }

        public List<RevisionParameter> RevisionParameters { get; set; }
    }

    public class RevisionParameter
    {
        public string HRID { get; set; }

        public string ParameterValue { get; set; }
    }
}
