using System.Collections.Generic;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;

namespace Sch.Tests
{
    /// <summary>
    /// A small schematic built in memory through the data model: one part (a body rectangle and
    /// two pins), a wire leaving pin 1, a net label on the wire and a port at its end.
    /// Coordinates are schematic units (100000 = 10 mil).
    /// </summary>
    public sealed class SchematicFixture
    {
        public const int Grid = 1000000;

        public ISchDataSheet Sheet { get; }
        public SchDataComponent Part { get; }
        public SchDataPin Pin1 { get; }
        public SchDataPin Pin2 { get; }
        public ISchDataRectangle Body { get; }
        public ISchDataWire Wire { get; }
        public ISchDataNetLabel Label { get; }
        public ISchDataPort Port { get; }

        /// <summary>The engine objects wrapping the data objects, the sheet first.</summary>
        public List<ISch_BasicContainer> EngineObjects { get; } = new List<ISch_BasicContainer>();

        public SchematicFixture(bool wrapInEngineObjects = false, bool withNoErc = false)
        {
            var model = SchDataModel.Instance;
            Sheet = (ISchDataSheet)model.CreateDataModelObject(null, TObjectId.eSheet);

            Part = (SchDataComponent)model.CreateDataModelObject(null, TObjectId.eSchComponent);
            Part.SetLibReference("RES");
            Part.SetLocation(Loc(2, 2));
            Sheet.AddEx(Part);

            Body = (ISchDataRectangle)model.CreateDataModelObject(null, TObjectId.eRectangle);
            Body.SetLocation(Loc(2, 2));
            Body.SetCorner(Loc(4, 3));
            Part.AddEx(Body);

            Pin1 = NewPin(model, "1", "A", Loc(2, 2), TRotationBy90.eRotate180);
            Pin2 = NewPin(model, "2", "B", Loc(4, 2), TRotationBy90.eRotate0);

            Wire = (ISchDataWire)model.CreateDataModelObject(null, TObjectId.eWire);
            Wire.GetVertices().Add(Loc(1, 2));
            Wire.GetVertices().Add(Loc(0, 2));
            Wire.GetVertices().Add(Loc(0, 5));
            Sheet.AddEx(Wire);

            Label = (ISchDataNetLabel)model.CreateDataModelObject(null, TObjectId.eNetLabel);
            Label.SetText("NET1");
            Label.SetLocation(Loc(0, 4));
            Sheet.AddEx(Label);

            Port = (ISchDataPort)model.CreateDataModelObject(null, TObjectId.ePort);
            Port.SetName("IN1");
            Port.SetLocation(Loc(0, 5));
            ((SchDataPort)Port).SetWidth(3 * Grid);
            ((SchDataPort)Port).SetHeight(Grid);
            Sheet.AddEx(Port);

            if (withNoErc)
            {
                var noErc = (ISchDataNoERC)model.CreateDataModelObject(null, TObjectId.eNoERC);
                noErc.SetLocation(Loc(6, 6));
                Sheet.AddEx(noErc);
            }

            if (wrapInEngineObjects)
            {
                Wrap(Sheet);
            }
        }

        public static TLocation Loc(int gridX, int gridY) => new TLocation { X = gridX * Grid, Y = gridY * Grid };

        private SchDataPin NewPin(SchDataModel model, string designator, string name, TLocation location, TRotationBy90 orientation)
        {
            var pin = (SchDataPin)model.CreateDataModelObject(null, TObjectId.ePin);
            pin.SetDesignator(designator);
            pin.SetName(name);
            pin.SetLocation(location);
            pin.SetOrientation(orientation);
            pin.SetPinLength(Grid);
            Part.AddEx(pin);
            return pin;
        }

        /// <summary>
        /// Gives every data object its engine object, the way loading a document does, container
        /// before children.
        /// </summary>
        private void Wrap(ISchDataObject dataObject)
        {
            var engine = ObjectsFactory.Instance.CreateObjectByDataObject(dataObject, TUnitSystem.eImperial);
            EngineObjects.Add(engine);
            if (engine is SCHInterfaces.IPolygon polygon)
            {
                polygon.SynchronizeLocationCountFromInner();
            }
            if (dataObject is ISchDataContainer container)
            {
                for (int i = 0; i < container.Count(); i++)
                {
                    Wrap(container.GetAt(i));
                }
            }
        }
    }
}
