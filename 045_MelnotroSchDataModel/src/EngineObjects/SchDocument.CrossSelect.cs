using System;
using System.Collections.Generic;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchDocument
    {
        /// <summary>
        /// Logical counterpart of FastCrossSelectPhysical: parts are matched by the designator shown
        /// on this sheet, pins by "designator-pin", nets by the net name of each wire. Listed items
        /// that are unselected are deselected; the result is true when the selection changed.
        /// </summary>
        public bool FastCrossSelectLogical(ISCHCrossSelectList list, ref bool itemsSelected, bool clearExisting)
        {
            itemsSelected = false;
            bool changed = false;

            if (clearExisting)
            {
                DocumentUtils.DeSelectAll(this);
            }

            if (list.GetTotalCount() < 1)
            {
                return false;
            }

            var itemsToSelect = new List<object>();

            void Apply(IGraphicalObject obj, string objectType, string designator)
            {
                if (!list.DesignatorExists(objectType, designator))
                {
                    return;
                }
                if (list.ItemSelected(objectType, designator))
                {
                    itemsToSelect.Add(obj);
                }
                else if (obj.GetState_Selection())
                {
                    obj.SetState_Selection(false);
                    changed = true;
                }
            }

            if (list.GetPartCount() > 0 || list.GetPinCount() > 0)
            {
                foreach (SchComponent schComponent in DataObject.GetObjects<SchComponent>(TLookupDepth.eAnyChild, TObjectId.eComponent))
                {
                    string designator = schComponent.GetState_Designator().GetState_Text();
                    Apply(schComponent, "Part", designator);
                    if (list.GetPinCount() > 0)
                    {
                        foreach (ISchPin pin in schComponent.DataObject.GetObjects<ISchPin>(TLookupDepth.eAnyChild, TObjectId.ePin))
                        {
                            Apply(pin, "Pin", $"{designator}-{pin.GetState_Designator()}");
                        }
                    }
                }
            }

            if (list.GetNetCount() > 0 && SchDataModel.Instance.Helper != null)
            {
                foreach (IWire wire in DataObject.GetObjects<IWire>(TLookupDepth.eAnyChild, TObjectId.eWire))
                {
                    Apply(wire, "Net", SchDataModel.Instance.Helper.GetNetNameForObject(wire as ISch_GraphicalObject));
                }
            }

            if (itemsToSelect.Count != 0)
            {
                Navigate_HighlightObjectList(new SafeInterfaceList(itemsToSelect), GetCrossSelectHightlightMethods(null), false);
                itemsSelected = true;
                changed = true;
            }
            else if (clearExisting)
            {
                Mask_Selected();
            }

            return changed;
        }
    }
}
