/*
 * One entry of an implementation map: a designator interface name with a list of implementation
 * designators. On load it adds itself to its owning map through AddMapDefiner, so it is dropped if
 * that map already has a definer for the same interface, ignoring case.
 */
using RT_SchDataModel;

using Rt_Schematic;

using Melnotro.Sch.DataModel.Objects.Types;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataMapDefiner : SchDataContainer, ISchDataMapDefiner
    {
        private string designatorInterface;
        private ISchDataImplementationDesignatorList implementationDesignatorList;

        public SchDataMapDefiner(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            // The designator list exists from construction and is never replaced; copies assign
            // into it.
            this.implementationDesignatorList = new SchDataImplementationDesignatorList();
        }

        public string GetDesignatorInterface()
        {
            return this.designatorInterface;
        }

        public ISchDataImplementationDesignatorList GetImplementationDesignatorList()
        {
            return this.implementationDesignatorList;
        }

        public void SetDesignatorInterface(string argValue)
        {
            this.designatorInterface = argValue;
        }

        public override void UpdateOwner(ISchDataObjectList argList)
        {
            (this.GetOwnerFromList(argList) as ISchDataImplementationMap)?.AddMapDefiner(this);
        }

        /// <summary>
        /// The interface name is copied, and the designator list contents are assigned into the
        /// target's own list instead of sharing this list.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            ISchDataMapDefiner definer = argDataObject as ISchDataMapDefiner;
            if (definer == null)
            {
                return;
            }
            definer.SetDesignatorInterface(this.designatorInterface);
            definer.GetImplementationDesignatorList().Assign(this.implementationDesignatorList);
        }
    }
}
