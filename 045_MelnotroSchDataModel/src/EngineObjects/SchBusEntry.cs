/*
 * Bus entry line that finds the wire it touches inside its container. Through that wire it reads
 * or sets the colour of that wire's net in the owner project, and the get side applies only when
 * the net colour override preference is on.
 */
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchBusEntry : SchLine, ISch_BusEntry, IBusEntry
    {
        private SchDataBusEntry DataObject { get; }

        protected SchBusEntry(SchDataBusEntry dataObject) : base(dataObject) =>
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataBusEntry;

        [ExcludeFromCodeCoverage]
        public static SchBusEntry Create(SchDataBusEntry dataObject)
        {
            var result = new SchBusEntry(dataObject);
            result.Init();
            return result;
        }

        public override TObjectId GetState_ObjectId() =>
            TObjectId.eBusEntry;

        #region CR-686004
        /// <summary>
        /// Scans the wires among the container's direct children and returns the first one with a
        /// segment through either end of this entry, its location or its corner. It returns null
        /// when there is no container or no such wire.
        /// </summary>
        private IGraphicalObject GetConnectedObject()
        {
            if (Container == null)
                return null;

            foreach (var wire in SchIterator.GetObjects<IWire>((ISchDataObject)((SchContainedObject)Container).DataObject,
                         TLookupDepth.eSimpleChildren, TObjectId.eWire))
            {
                int vertCount = wire.GetState_VerticesCount();
                for (int i = 1; i < vertCount; i++)
                {
                    var loc1 = wire.GetState_Vertex(i);
                    var loc2 = wire.GetState_Vertex(i + 1);
                    if (GeometryUtils.LocationOnLine(loc1, loc2, DataObject.GetLocation())
                        || GeometryUtils.LocationOnLine(loc1, loc2, DataObject.GetCorner()))
                    {
                        return wire;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the project colour of the connected wire's net. It returns 0 when the override
        /// preference is off, no wire touches the entry, the net has no name, or the project or net
        /// is missing.
        /// </summary>
        public uint GetState_UnderlineColorForDrawing()
        {
            if (SchDataPreferences.Instance.GetNetColorOverride())
            {
                var connectedObject = GetConnectedObject();
                if (connectedObject != null)
                {
                    string objectNetName =
                        SchDataModel.Instance.Helper.GetNetNameForObject((ISch_GraphicalObject)connectedObject);
                    if (!string.IsNullOrEmpty(objectNetName))
                    {
                        var project = this.Sch_GetOwnerProject();
                        return project?.DM_NetInfoByName(objectNetName)?.GetNetColor() ?? 0;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Unlike the getter, this does not check the override preference. After the colour is
        /// stored, all documents' net colour caches are reset so that every sheet picks up the
        /// change.
        /// </summary>
        public void SetState_UnderlineColorForDrawing(uint value)
        {
            var connectedObject = GetConnectedObject();
            if (connectedObject != null)
            {
                string objectNetName = SchDataModel.Instance.Helper.GetNetNameForObject((ISch_GraphicalObject)connectedObject);
                if (!string.IsNullOrEmpty(objectNetName))
                {
                    var project = this.Sch_GetOwnerProject();
                    if (project != null)
                    {
                        project.DM_SetNetColorByName(objectNetName, value);
                        SchDataModel.Instance.Helper.ResetAllDocumentsNetColorsCache(project);
                    }
                }
            }
        }
        #endregion

        public override bool Import_FromUser() =>
            throw new NotImplementedException(GetType().Name + '.' +
                                              MethodBase.GetCurrentMethod().Name);

        /// <summary>
        /// Allows wires attached to this entry to be dragged along with it.
        /// </summary>
        public override bool CanDragWires() => true;
    }
}
