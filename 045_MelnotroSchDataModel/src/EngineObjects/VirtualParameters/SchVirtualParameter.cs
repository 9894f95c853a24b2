/*
 * Draws a tag attached to an owning object: a text label on a solid rounded rectangle, joined by a
 * dashed snap line to a point on the owner. Subclasses decide where the label goes and where the
 * line starts. RecalculatePosition moves the label and the background there and ends the line at
 * the background corner nearest the line's start. Changing the text or the font resizes the
 * background and reruns this placement.
 */
using Melnotro.Sch.Base;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using rt_basic;
using Rt_Schematic;
using System.Collections.Generic;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.EngineObjects.VirtualParameters
{
    public abstract class SchVirtualParameter : SchGraphicalObject, SCHInterfaces.ISchVirtualParameter
    {
        protected readonly SchLabel TextLabel;
        private readonly SchRoundRectangle backgroundRectangle;
        private readonly SchPolyline snapLine;
        protected readonly SchBasicContainer Owner;

        /// <summary>
        /// Padding between the label and each edge of the background, taken from the unit passed to
        /// SetState_Default.
        /// </summary>
        private int borderSize;
        protected int GapSize { get; set; }

        public SchBasicContainer GetOwner() => Owner;

        #region SchDataModel API impl
        public SchDataVirtualParameter DataObject => GetDataObject() as SchDataVirtualParameter;
        #endregion // SchDataModel API impl


        #region Construction and Destruction
        protected SchVirtualParameter(SchBasicContainer owner, SchDataVirtualParameter dataObject) : base(dataObject)
        {
            Owner = owner;
            // Reuses the engine objects already attached to the data object's text, background and
            // snap line when they exist, otherwise wraps those parts in new ones.
            TextLabel = DataObject.GetText().GetOwner() as SchLabel ?? SchLabel.Create((SchDataLabel)DataObject.GetText());
            backgroundRectangle = DataObject.GetBackground().GetOwner() as SchRoundRectangle ?? SchRoundRectangle.Create((SchDataRoundRectangle)DataObject.GetBackground());
            snapLine = DataObject.GetSnapLine().GetOwner() as SchPolyline ?? SchPolyline.Create((SchDataPolyline)DataObject.GetSnapLine());
        }

        protected override void Init()
        {
            base.Init();
            // Defaults end in RecalculatePosition, which asks the subclass for positions. The
            // owner must therefore already be set, as the constructor does.
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        protected void Init(string text, uint color)
        {
            Init();
            SetState_Text(text);
            SetState_BackgroundColor(color);
        }
        #endregion

        /// <summary>
        /// Border size follows the given unit, while the gap follows the global default unit
        /// system. Both must be set before RecalculatePosition runs at the end.
        /// </summary>
        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            SetState_Text(string.Empty);
            SetState_FontId(1);
            SetState_Color(0xFFFFFF);
            SetState_BackgroundColor(0xFF0000);

            backgroundRectangle.SetState_CornerXRadius(Consts.cDefafultVirtualParameterCornerRadius[unit]);
            backgroundRectangle.SetState_CornerYRadius(Consts.cDefafultVirtualParameterCornerRadius[unit]);
            backgroundRectangle.SetState_IsSolid(true);

            snapLine.SetState_LineStyle(TLineStyle.eLineStyleDash);
            snapLine.SetState_LineWidth(TSize.ESZ10);
            // Collapses the snap line to the origin; RecalculatePosition then places both of its
            // ends.
            snapLine.X1 = 0;
            snapLine.Y1 = 0;
            snapLine.X2 = 0;
            snapLine.Y2 = 0;
            snapLine.SynchronizeLocationCountFromInner();

            borderSize = Consts.cDefafultVirtualParameterBorderSize[unit];
            GapSize = Consts.cDefafultVirtualParameterGapSize[SchDataPreferences.Instance.GetDefaultUnitSystem()];
            RecalculatePosition();
        }

        protected override void GetFieldObjects(ICollection<SchBasicContainer> list)
        {
            base.GetFieldObjects(list);
            list.Add(TextLabel);
            list.Add(backgroundRectangle);
            list.Add(snapLine);
        }

        /// <summary>
        /// For example, a label 100 wide with a border of 10 gives a width of 120.
        /// </summary>
        public int GetState_XSize() => TextLabel.GetState_XSize() + borderSize * 2;

        public int GetState_YSize() => TextLabel.GetState_YSize() + borderSize * 2;

        public uint GetState_BackgroundColor() => backgroundRectangle.GetState_Color();

        public override void SetState_Text(string text)
        {
            // Unchanged text returns early. Otherwise the label also takes the parameter's colour,
            // and the background is resized.
            if (string.Equals(TextLabel.GetState_Text(), text))
            {
                return;
            }
            TextLabel.SetState_Text(text);
            TextLabel.SetState_Color(GetState_Color());
            SetState_xSizeySize();
        }

        public override string GetState_Text() => TextLabel.GetState_Text();

        public void SetState_FontId(int fontId)
        {
            if (TextLabel.GetState_FontId() == fontId)
            {
                return;
            }
            TextLabel.SetState_FontId(fontId);
            SetState_xSizeySize();
        }

        public override void SetState_Color(uint color)
        {
            base.SetState_Color(color);
            TextLabel.SetState_Color(color);
        }

        public void SetState_BackgroundColor(uint color)
        {
            backgroundRectangle.SetState_Color(color);
            backgroundRectangle.SetState_AreaColor(color);
            snapLine.SetState_Color(color);
        }

        public void SetState_SnapLineBegin(TLocation point)
        {
            snapLine.X1 = point.X;
            snapLine.Y1 = point.Y;
        }

        private void SetState_SnapLineEnd(TLocation point)
        {
            snapLine.X2 = point.X;
            snapLine.Y2 = point.Y;
        }

        public void SetState_SnapLineStyle(TLineStyle lineStyle) => snapLine.SetState_LineStyle(lineStyle);

        /// <summary>
        /// Sets the background's far corner to the location plus the label size and two borders.
        /// RecalculatePosition then shifts the rectangle back by one border, leaving a border on
        /// every side of the label.
        /// </summary>
        public override void SetState_xSizeySize()
        {
            TextLabel.SetState_xSizeySize();
            var corner = GetState_Location();
            corner.X += TextLabel.GetState_XSize() + borderSize * 2;
            corner.Y += TextLabel.GetState_YSize() + borderSize * 2;
            backgroundRectangle.SetState_Corner(corner);
            RecalculatePosition();
        }

        protected abstract TLocation GetLocation();

        protected abstract TLocation GetBeginSnapPoint();

        /// <summary>
        /// Returns whichever of the background's four corners is nearest the line start. On a tie,
        /// the earlier corner in the array wins because the comparison is strict.
        /// </summary>
        private TLocation GetEndSnapPoint()
        {
            var location = backgroundRectangle.GetState_Location();
            var corner = backgroundRectangle.GetState_Corner();
            var snapLinePoints = new [] { location, new TLocation { X = location.X, Y = corner.Y }, corner, new TLocation { X = corner.X, Y = location.Y } };
            double minLength = double.MaxValue;
            var snapLinePoint1 = new TLocation { X = snapLine.X1, Y = snapLine.Y1 };
            var res = new TLocation();
            foreach (var point in snapLinePoints)
            {
                var length = GeomUtils.CalculateDistance(snapLinePoint1, point);
                if (length < minLength)
                {
                    minLength = length;
                    res = point;
                }
            }
            return res;
        }

        public void RecalculatePosition()
        {
            // The line start must be set before GetEndSnapPoint runs, because that method measures
            // from it.
            var location = GetLocation();
            // text label
            MoveToXY(location.X, location.Y);
            TextLabel.MoveToXY(location.X, location.Y);
            // background rect
            backgroundRectangle.MoveToXY(location.X - borderSize, location.Y - borderSize);
            // snap line
            SetState_SnapLineBegin(GetBeginSnapPoint());
            SetState_SnapLineEnd(GetEndSnapPoint());
        }
    }
}
