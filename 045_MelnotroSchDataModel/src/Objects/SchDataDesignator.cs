/*
 * Parameter named "Designator" that is read-only by default and never registers a handle. When
 * loaded without an owner, it attaches itself to the parent component found in the object list.
 */
using System;
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataDesignator : SchDataParameter, ISchDataDesignator
    {
        private const string DefaultName = "Designator";
        public SchDataDesignator(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
            SetName(DefaultName);
            SetReadOnlyState(TParameter_ReadOnlyState.eParameter_ReadOnly);
        }

        /// <summary>
        /// Acts only while no owner is set. An existing designator's slot in argList is set to null
        /// and its handle destroyed before this one replaces it, and then the component's field
        /// objects are re-owned.
        /// </summary>
        public override void UpdateOwner(ISchDataObjectList argList)
        {
            if (GetOwnerContainer() == null)
            {
                if (GetOwnerFromList(argList) is ISchDataComponent parentComponent)
                {
                    var existingDesignator = parentComponent.GetDesignator();
                    if (existingDesignator != null)
                    {
                        var num = argList.IndexOf(existingDesignator);
                        if (num >= 0 && num < argList.Count())
                        {
                            argList.Update(num, null);
                        }
                        existingDesignator.DestroyHandle();
                    }
                    parentComponent.SetDesignator(this);
                    parentComponent.SetOwnerContainerForFieldObjects();
                }
            }
        }

        /// <summary>
        /// With false here, AddEx, RemoveEx and SetHandle never register or unregister this object.
        /// </summary>
        public override bool HandleNeeded()
        {
            return false;
        }
    }
}
