/*
 * Serves as the abstract base for data model event handlers. Subclasses implement HandleEvent and
 * call the protected helpers: one creates a data object from a binary code, one clears an object
 * being destroyed, one rebuilds a component's display-mode mask after import, and one collects
 * automatic junction locations. The provideStatus flag is fixed at construction and read by the
 * status methods.
 */
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.Types;
using Melnotro.Sch.DataModel.Modules.Documents.Sheets;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.Interfaces;
using Melnotro.Sch.Base.Collections;

namespace Melnotro.Sch.DataModel.ImportExport.EventHandlers
{
    public abstract class SchDataModelEventHandlerBase : RT_SchDataModel.IDataModelEventHandler
    {
        #region Private Variables
        private readonly bool provideStatus;
        #endregion

        public abstract bool HandleEvent(int argCode, RT_SchDataModel.ISchDataEvent argEvent);

        public SchDataModelEventHandlerBase(bool provideStatus)
        {
            this.provideStatus = provideStatus;
        }

        #region IDataModelEventHandler Members
        public void InitializeStatus(string argInfo, int argTotalCount)
        {
            if (!provideStatus) { return; }
        }

        public void UpdateStatus(int argIncrement)
        {
            if (!provideStatus) { return; }
        }

        public void FinalizeStatus()
        {
            if (!provideStatus) { return; }
        }
        #endregion

        /// <summary>
        /// The factory builds an engine object from the event's binary code, and that object's data
        /// object is handed back to the event. The cast requires the factory to return a
        /// SchBasicContainer. A null event returns false.
        /// </summary>
        protected bool HandleDataObjectCreatingEvent(RT_SchDataModel.ISchDataDataObjectCreatingEvent creatingEvent)
        {
            if (creatingEvent != null)
            {
                SchBasicContainer dataObject = (SchBasicContainer)ObjectsFactory.Instance.CreateObjectByBinaryFileCode(creatingEvent.GetBinCode());
                creatingEvent.SetDataObject((RT_SchDataModel.ISchDataObject) dataObject.GetDataObject());
                return true;
            }
            return false;
        }

        /// <summary>
        /// The event's data object is cleared in every case. The method returns true only if the
        /// event held an object before clearing, and false for a null event.
        /// </summary>
        protected bool HandleDataObjectDestroyingEvent(RT_SchDataModel.ISchDataDataObjectDestroyingEvent destroyingEvent)
        {
            if (destroyingEvent != null)
            {
                bool result = destroyingEvent.GetDataObject() != null;
                destroyingEvent.SetDataObject(null);
                return result;
            }
            return false;
        }

        /// <summary>
        /// PurgeUnusedDisplayModes fills the bit set. General field 2 is then rebuilt from zero as
        /// a mask with bit i set for each set mode i, so modes 0 and 2 give 1 | 4 = 5. The ushort
        /// cast keeps only the low 16 bits, which means modes at index 16 or higher are not
        /// recorded. The long general field 2 is reset to zero.
        /// </summary>
        protected void HandleComponentDataObjectAfterImportEvent(SCHInterfaces.ISchComponent schComponent)
        {
            Bits displayModes = new Bits();
            schComponent.PurgeUnusedDisplayModes(displayModes);
            schComponent.SetState_LongGeneralField2(0);
            schComponent.SetState_GeneralField2(0);
            for (int i = 0; i < displayModes.GetSize(); i++)
            {
                if (displayModes.GetBit(i))
                {
                    schComponent.SetState_GeneralField2((ushort)(schComponent.GetState_GeneralField2() | 1 << i));
                }
            }
        }

        /// <summary>
        /// Returns false if the event, its sheet object or its list is null, or if the sheet
        /// object's owner is not an ISheet. Otherwise every wire connection that is not a manual
        /// junction and joins more than two objects adds its location to the list. For example,
        /// three wires meeting at one point qualify. The method returns true even when nothing was
        /// added.
        /// </summary>
        protected bool HandleFillAutoJunctionListEvent(RT_SchDataModel.ISchDataFillAutoJunctionListEvent autoJunctionEvent)
        {
            if (autoJunctionEvent?.GetSheetObject() != null && autoJunctionEvent.GetList() != null)
            {
                SCHInterfaces.ISheet sheetObj = autoJunctionEvent.GetSheetObject()?.GetOwner() as SCHInterfaces.ISheet;
                if(sheetObj != null)
                {
                    for (int i = 0; i < sheetObj.GetState_WireConnections().GetState_ConnectionsCount(); i++)
                    {
                        Rt_Schematic.IConnection connection = sheetObj.GetState_WireConnections().GetState_Connection(i);
                        
                        if (!connection.GetState_IsManualJunction() && connection.GetState_ObjectsCount() > 2)
                        {
                            autoJunctionEvent.GetList().Add(connection.GetState_Location());
                        }
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
