/*
 * Represents one straight segment of a schematic connection as a line. Its two endpoints are
 * stored in a fixed order by Point.CompareTo, so DM_LX/DM_LY always report the lesser point and
 * DM_HX/DM_HY the greater one. The owner document is resolved on each call from the connection's
 * schematic ID and the hierarchy path, and the connection's data serves as the source object.
 */
using System;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class LineAdapter : BaseAdapter, ILine
    {
        /// <summary>
        /// This always holds exactly two points, with index 0 never greater than index 1 under
        /// Point.CompareTo.
        /// </summary>
        private readonly Point[] points;

        private readonly bool isInferredObject;

        private readonly bool isInferredFromHarness;

        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider;

        public Connection Connection { get; }

        public HierarchyPath HierarchyPath { get; }

        public LineAdapter(Layer3Id id, Connection connection, HierarchyPath hierarchyPath, Point point1, Point point2, bool isInferredObject, bool isInferredFromHarness, Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider)
            : base(id)
        {
            Connection = connection;
            HierarchyPath = hierarchyPath;
            points = new Point[2];
            // Putting the endpoints in order means two segments with the same endpoints given in
            // opposite order compare equal in Compare and print the same descriptor.
            if (point1.CompareTo(point2) < 0)
            {
                points[0] = point1;
                points[1] = point2;
            }
            else
            {
                points[0] = point2;
                points[1] = point1;
            }

            this.isInferredObject = isInferredObject;
            this.isInferredFromHarness = isInferredFromHarness;
            this.ownerDocumentProvider = ownerDocumentProvider;
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eLine;
        }

        /// <summary>
        /// Orders lines by the lesser endpoint, then the greater endpoint. Only identical geometry
        /// falls through to the owner-document comparison.
        /// </summary>
        public static int Compare(LineAdapter line1, LineAdapter line2)
        {
            int num = line1.points[0].CompareTo(line2.points[0]);
            if (num != 0) return num;
            num = line1.points[1].CompareTo(line2.points[1]);
            if (num != 0) return num;
            return BaseAdapter.CompareOwnerDocuments(line1, line2);
        }

        public override bool DM_IsInferredObject()
        {
            return isInferredObject;
        }

        public override int DM_LocationX()
        {
            // A fixed -9999 is reported for both location coordinates, whatever the endpoints are.
            // The real geometry is available only through DM_LX, DM_LY, DM_HX and DM_HY.
            return -9999;
        }

        public override int DM_LocationY()
        {
            return -9999;
        }

        public override string DM_LongDescriptorString()
        {
            // Each coordinate is formatted in the display unit system of the connection's
            // schematic, giving "(lx,ly) To (hx,hy)".
            TUnitSystem schematicDisplaySystem = Connection.GetSchematicDisplaySystem();
            return "(" + UnitConverter.CoordUnitToString(DM_LX(), schematicDisplaySystem) + "," +
                   UnitConverter.CoordUnitToString(DM_LY(), schematicDisplaySystem) + ") To (" +
                   UnitConverter.CoordUnitToString(DM_HX(), schematicDisplaySystem) + "," +
                   UnitConverter.CoordUnitToString(DM_HY(), schematicDisplaySystem) + ")";
        }

        public override IDocument DM_OwnerDocument()
        {
            return ownerDocumentProvider(Connection.GetSchematicId(), HierarchyPath);
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eSchematicConnection;
        }

        public override ISchDataObject GetSourceObject()
        {
            return Connection.SchData;
        }

        public int DM_LX()
        {
            return points[0].X;
        }

        public int DM_LY()
        {
            return points[0].Y;
        }

        public int DM_HX()
        {
            return points[1].X;
        }

        public int DM_HY()
        {
            return points[1].Y;
        }

        public bool DM_IsInferredFromHarness()
        {
            return isInferredFromHarness;
        }
    }
}
