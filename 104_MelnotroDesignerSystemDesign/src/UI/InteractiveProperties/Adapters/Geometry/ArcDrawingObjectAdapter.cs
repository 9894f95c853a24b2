/*
 * Exposes an arc's center coordinates, start and end angles and radius as editable properties, and
 * turns each edit into commands run through the command builder. Each setter first works out the
 * control point that produces the requested value, then hands that point to SetControlPoint
 * together with the edit strategy for that point. SetControlPoint lets the strategy change the
 * model directly, records the result, and restores the earlier values. It then queues property
 * commands toward the recorded result plus a visual invalidation, and runs them. Getters read the
 * model with no conversion.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Infrastructure.Commands.PropertySets;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry
{
    public class ArcDrawingObjectAdapter : GeometryDrawingObjectAdapter<ArcDocumentItem>, IDrawingObjectArc
    {
        /// <summary>
        /// There is one strategy per control point; each instance is created with the adapter and
        /// reused for every edit.
        /// </summary>
        private readonly CenterPointEditStrategy centerPointEditStrategy = new CenterPointEditStrategy();
        private readonly FirstExtremePointEditStrategy extremePoint1EditStrategy = new FirstExtremePointEditStrategy();
        private readonly SecondExtremePointEditStrategy extremePoint2EditStrategy =
            new SecondExtremePointEditStrategy();

        private readonly MiddlePointEditStrategy middlePointEditStrategy = new MiddlePointEditStrategy();

        public ArcDrawingObjectAdapter(ArcDocumentItem model, DrawingDocumentAdapter document)
            : base(model, document)
        {
        }

        public override ObjectType GetPrimitiveType()
        {
            return ObjectType.Arc;
        }

        public double GetCenterPointX()
        {
            return Model.CenterPoint.X;
        }

        public void SetCenterPointX(double value)
        {
            var point = new Point(value, Model.CenterPoint.Y);
            SetControlPoint(point, centerPointEditStrategy);
        }

        public double GetCenterPointY()
        {
            return Model.CenterPoint.Y;
        }

        public void SetCenterPointY(double value)
        {
            var point = new Point(Model.CenterPoint.X, value);
            SetControlPoint(point, centerPointEditStrategy);
        }

        /// <summary>
        /// The strategy edits the model only so the resulting geometry can be read back; the model
        /// is then reset to its saved values, so the change is applied by the queued commands, with
        /// endState as their target.
        /// </summary>
        private void SetControlPoint(Point point, IControlPointEditStrategy strategy)
        {
            var savedState = SavedArcState();
            savedState.Store(Model);

            strategy.EditPoint(Model, point);

            // The clone traces the same properties, and Store then fills it with the post-edit
            // values, so savedState holds the values from before the edit and endState holds those
            // from after it.
            var endState = savedState.Clone();
            endState.Store(Model);

            // All seven traced values are restored inside one BeginInitialize/EndInitialize pair
            // instead of being set one at a time.
            Model.BeginInitialize();
            savedState.ApplyTo(Model);
            Model.EndInitialize(false);

            CommandBuilder.AddCommands(PropertyCommandService.GetCommands(Model, endState));
            CommandBuilder.AddCommand(new InvalidateVisualCommand(this, Model));
            CommandBuilder.ExecuteContext(null, false);
        }

        /// <summary>
        /// Traces every arc property an edit strategy can change; a property left out here would
        /// not be restored after the edit or included in the generated commands.
        /// </summary>
        private PropertySet<ArcDocumentItem> SavedArcState()
        {
            var savedState = PropertyAccessorProvider.CreatePropertySet<ArcDocumentItem>();
            savedState.Trace(_ => _.CenterPoint);
            savedState.Trace(_ => _.MiddlePoint);
            savedState.Trace(_ => _.ExtremePoint1);
            savedState.Trace(_ => _.ExtremePoint2);
            savedState.Trace(_ => _.Radius);
            savedState.Trace(_ => _.StartAngle);
            savedState.Trace(_ => _.EndAngle);
            return savedState;
        }

        public double GetStartAngle()
        {
            return Model.StartAngle;
        }

        public void SetStartAngle(double value)
        {
            // The angle is converted to a point on the arc, and the first extreme point is moved
            // there; the start angle then follows from that point.
            Point point = ArcGeometryHelper.GetPointByAngle(Model, value);
            SetControlPoint(point, extremePoint1EditStrategy);
        }

        public double GetEndAngle()
        {
            return Model.EndAngle;
        }

        public void SetEndAngle(double value)
        {
            Point point = ArcGeometryHelper.GetPointByAngle(Model, value);
            SetControlPoint(point, extremePoint2EditStrategy);
        }

        public double GetRadius()
        {
            return Model.Radius;
        }

        public void SetRadius(double value)
        {
            // The middle point is pushed along the ray from the center so that its distance
            // becomes the new radius; for example, center (0,0), middle (3,4), length 5, value 10
            // gives (6,8). If the middle point equals the center, the length is 0 and the division
            // gives non-finite coordinates.
            Vector direction = Model.MiddlePoint - Model.CenterPoint;
            Point point = Model.CenterPoint + direction * (value / direction.Length);
            SetControlPoint(point, middlePointEditStrategy);
        }
    }
}
