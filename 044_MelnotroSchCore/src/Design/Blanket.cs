/*
 * A closed polygon of Section edges that also holds three lists of ids: directive objects,
 * connections and sheet symbols. Connect calls add an id only if it is absent. Single disconnects
 * remove one id, and bulk disconnects hand back the whole list and start an empty one. Point
 * queries either test closeness to any edge or test the polygon interior. MoveBy shifts the
 * location and every edge by the same delta. Rotate and Mirror transform the edges and then derive
 * the location as the minimum corner of the section start points.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design
{
    /// <summary>
    /// Associates the schematic object "in" a blanket, which are objects from the netlist that can compile with objects in other sheets that share the blanket (compile mask).
    /// Each blanket is represented by a polygon with required sections.
    /// </summary>
    public class Blanket : SchematicObject, IBoundingBox
    {
        /// <summary>
        /// Sections run in vertex order, and each start point is a vertex. The closing section
        /// returns to the first vertex.
        /// </summary>
        private readonly List<Section> sections = new();

        // id to blanket directive object record (PortNoERC, NetLabel, PowerObject, PartChoicesSymbol, SignalHarness, Port, CompileMaskConfig, ExportParamFile)
        private List<Layer2Id> directiveObjectsIds = new();
        /// <summary>
        /// Like the other id lists, this one is kept free of duplicates by its Connect method and
        /// is replaced wholesale by its bulk Disconnect method.
        /// </summary>
        private List<Layer2Id> connectionsIds = new();
        private List<Layer2Id> sheetSymbolsIds = new();

        /// <summary>
        /// Yields null when the base data record is not an ISchDataBlanket.
        /// </summary>
        public new RT_SchDataModel.ISchDataBlanket SchData => base.SchData as RT_SchDataModel.ISchDataBlanket;

        /// <summary>
        /// This constructor leaves the section list empty, so sections must be added through
        /// AddSection before BoundingBox is used.
        /// </summary>
        public Blanket(Layer2Id id) : base(id)
        {
        }

        /// <summary>
        /// Four or more vertices make as many sections. Each pair of neighbours forms a section,
        /// and a final one closes the shape. For example, corners A,B,C,D give AB, BC, CD and DA.
        /// </summary>
        public Blanket(Layer2Id id, List<Point> vertices) : base(id)
        {
            if (vertices.Count < 4)
            {
                throw new ArgumentException($"{nameof(Blanket)} can't be created without at least four {nameof(Section)}s.");
            }

            for (var i = 0; i < (vertices.Count - 1); i++)
            {
                sections.Add(new Section(Layer2Id.Create(), vertices[i], vertices[i + 1]));
            }
            sections.Add(new Section(Layer2Id.Create(), vertices[vertices.Count - 1], vertices[0]));
        }

        /// <summary>
        /// Sections are rebuilt with the Section copy constructor, and the id lists are new lists,
        /// so later connects and disconnects on either blanket do not show in the other.
        /// </summary>
        public Blanket(Blanket blanket) : base(blanket)
        {
            foreach (var section in blanket.sections)
            {
                sections.Add(new Section(section));
            }
            directiveObjectsIds.AddRange(blanket.directiveObjectsIds);
            connectionsIds.AddRange(blanket.connectionsIds);
            sheetSymbolsIds.AddRange(blanket.sheetSymbolsIds);
        }

        /// <summary>
        /// Only section start points are read, which covers every vertex of a closed chain. With no
        /// sections, the LINQ Min and Max calls throw InvalidOperationException.
        /// </summary>
        public Box2 BoundingBox()
        {
            var min = new Point(
                sections.Min(s => s.GetPoint1().X),
                sections.Min(s => s.GetPoint1().Y));

            var max = new Point(
                sections.Max(s => s.GetPoint1().X),
                sections.Max(s => s.GetPoint1().Y));

            return new Box2(min, max);
        }

        /// <summary>
        /// Returns the live list, so callers that add to it or remove from it change this blanket's
        /// shape.
        /// </summary>
        public List<Section> GetSections()
        {
            return sections;
        }

        /// <summary>
        /// The returned view is the current list object. After DisconnectDirectiveObjects swaps in
        /// a new list, a view taken earlier still shows the old ids.
        /// </summary>
        public IReadOnlyList<Layer2Id> GetDirectiveObjectsIds()
        {
            return directiveObjectsIds;
        }

        public IReadOnlyList<Layer2Id> GetConnectionsIds()
        {
            return connectionsIds;
        }

        public IReadOnlyList<Layer2Id> GetSheetSymbolsIds()
        {
            return sheetSymbolsIds;
        }

        public void AddSection(Section section)
        {
            sections.Add(section);
        }

        public void ConnectDirectiveObject(Layer2Id directiveObjectId)
        {
            if (!directiveObjectsIds.Contains(directiveObjectId))
            {
                directiveObjectsIds.Add(directiveObjectId);
            }
        }

        public bool DisconnectDirectiveObject(Layer2Id directiveObjectId)
        {
            return directiveObjectsIds.Remove(directiveObjectId);
        }

        /// <summary>
        /// The old list is returned as it is and now belongs to the caller. The blanket continues
        /// with an empty list.
        /// </summary>
        public List<Layer2Id> DisconnectDirectiveObjects()
        {
            var removedBuses = directiveObjectsIds;
            directiveObjectsIds = new List<Layer2Id>();
            return removedBuses;
        }

        public void ConnectConnection(Layer2Id connectionId)
        {
            if (!connectionsIds.Contains(connectionId))
            {
                connectionsIds.Add(connectionId);
            }
        }

        public bool DisconnectConnection(Layer2Id connectionId)
        {
            return connectionsIds.Remove(connectionId);
        }

        public List<Layer2Id> DisconnectConnections()
        {
            var removedConnections = connectionsIds;
            connectionsIds = new List<Layer2Id>();
            return removedConnections;
        }

        public void ConnectSheetSymbol(Layer2Id sheetSymbolId)
        {
            if (!sheetSymbolsIds.Contains(sheetSymbolId))
            {
                sheetSymbolsIds.Add(sheetSymbolId);
            }
        }

        public bool DisconnectSheetSymbol(Layer2Id sheetSymbolId)
        {
            return sheetSymbolsIds.Remove(sheetSymbolId);
        }

        public List<Layer2Id> DisconnectSheetSymbols()
        {
            var removedSheetSymbols = sheetSymbolsIds;
            sheetSymbolsIds = new List<Layer2Id>();
            return removedSheetSymbols;
        }
        /// <summary>
        /// Stops at the first section that reports the point within proximityDelta. Returns false
        /// when there are no sections.
        /// </summary>
        public bool DoesPointLieOnBlanketSection(Point point, int proximityDelta = 0)
        {
            foreach (var section in sections)
            {
                if (section.Contains(point, proximityDelta))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike DoesPointLieOnBlanketSection, this asks whether the point falls within the
        /// polygon that the sections enclose.
        /// </summary>
        public bool IsPointPartOfBlanket(Point point)
        {
            return MathematicalOperations.IsPointInsidePolygon(point, sections, true);
        }

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// The sections shift by the same delta as the location, so the location needs no
        /// recomputation here.
        /// </summary>
        public override void MoveBy(int dx, int dy)
        {
            base.MoveBy(dx, dy);
            foreach (var section in sections)
            {
                section.MoveBy(dx, dy);
            }
        }

        /// <summary>
        /// base.Rotate is not called. The location is instead rebuilt from the rotated sections.
        /// </summary>
        public override void Rotate(Point centerPoint, Rt_Schematic.TRotationBy90 rotation)
        {
            foreach (var section in sections)
            {
                section.Rotate(centerPoint, rotation);
            }
            UpdateLocation();
        }

        public override void Mirror(Point axis)
        {
            foreach (var section in sections)
            {
                section.Mirror(axis);
            }
            UpdateLocation();
        }

        /// <summary>
        /// The minimum X and the minimum Y are taken independently, so the result need not be a
        /// vertex. For example, vertices (0,10), (10,0) and (10,10) give (0,0). With no sections,
        /// the location is left unchanged.
        /// </summary>
        private void UpdateLocation()
        {
            if (sections.Count == 0)
            {
                return;
            }
            var initialPoint = sections[0].GetPoint1();
            var minX = initialPoint.X;
            var minY = initialPoint.Y;
            foreach (var section in sections)
            {
                minX = Math.Min(section.GetPoint1().X, minX);
                minY = Math.Min(section.GetPoint1().Y, minY);
            }
            Location = new Point(minX, minY);
        }
    }
}
