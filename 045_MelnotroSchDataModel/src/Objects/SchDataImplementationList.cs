/*
 * Groups implementations: the constructor sets the owner part id and sheet save index to 0, and
 * the empty UpdateOwner never attaches it to an owner.
 */
using RT_SchDataModel;

using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataImplementationList : SchDataGraphicalObject, ISchDataImplementationList
    {
        public SchDataImplementationList(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            this.SetOwnerPartId(0);
            this.SetIndexInSheetForSave(0);
        }

        public override void UpdateOwner(ISchDataObjectList argList)
        {
        }
    }
}
