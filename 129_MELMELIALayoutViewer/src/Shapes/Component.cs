/*
 * Holds the drawable pieces of one placed ODB component (outline shape, label text and pins)
 * together with its placement read from the ODB data. Highlighting the component also highlights
 * every pin outline. RotateText swaps each label for a newly laid-out one, and Dispose releases
 * outline, text and pins once. The constructor leaves Outline and Text null and Pins empty, and
 * Dispose, RotateText and BoardCoordCentre dereference Outline or Text, so these must be assigned
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Odb.Eda;
using MELMELIA.LayoutViewer.BusinessLayer;

namespace MELMELIA.LayoutViewer.Shapes
{
    using SharpDxVector2 = SharpDX.Vector2;
    using SharpDxRectangleF = SharpDX.RectangleF;

    /// <summary>
    /// Holds all graphical representation of an ODB Component
    /// </summary>
    internal class Component : IHighlightable, IDisposable
    {
        /// <summary>
        ///  Location of the component.
        /// </summary>
        public SharpDxVector2 Location { get; }
        /// <summary>
        /// Stored in radians, converted from the ODB rotation in degrees.
        /// </summary>
        public float Rotation { get; }
        public bool IsMirrored { get; }
        public SharpDxVector2 PackageCentre { get; }
        public string Reference { get; }

        private bool m_disposed = false;
        private bool m_isHighlighted;
        public bool IsHighlighted
        {
            get
            {
                return m_isHighlighted;
            }
            set
            {
                m_isHighlighted = value;
                // Pushes the flag to each pin currently in the list, so a pin added later does not
                // carry the current value until this is set again.
                this.Pins.ForEach(p => p.Outline.IsHighlighted = value);
            }
        }

        public Shape Outline;
        public SharpDxRectangleF PackageBounds;
        public Text Text;
        public List<Pin> Pins { get; } = new List<Pin>();
        public Component(Odb.Eda.Component component)
        {
            Location = new SharpDxVector2(component.Location.X, component.Location.Y);
            Reference = component.Reference;
            Rotation = SharpDX.MathUtil.DegreesToRadians(component.Orientation.Rotation);
            IsMirrored = component.Orientation.IsMirrored;
            // The middle of the package bounds: Left 0, Width 4, Bottom 2, Height 6 give (2, 5).
            PackageCentre = new SharpDxVector2(
                component.Package.Bounds.Left + component.Package.Bounds.Width / 2f,
                component.Package.Bounds.Bottom + component.Package.Bounds.Height / 2f);
        }

        public void RotateText(Rotation rotation)
        {
            // Builds a replacement Text with the same value, location, bounds and maximum size,
            // laid out vertically when the rotation says so, and disposes the old one.
            Text Rotate(Text oldText, Rotation c)
            {
                var newTextLayout = new Text(oldText.Value, oldText.Location, oldText.Bounds, oldText.MaxTextSize, c.IsVertical);
                oldText.Dispose();
                return newTextLayout;
            }
            this.Text = Rotate(this.Text, rotation);
            foreach (var pin in this.Pins)
            {
                pin.Text = Rotate(pin.Text, rotation);
            }
        }

        #region IDisposable
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing)
        {
            // The m_disposed flag makes any later call do nothing.
            if (!m_disposed & disposing)
            {
                this.Outline.Dispose();
                this.Text.Dispose();
                foreach (Pin p in this.Pins)
                {
                    p.Dispose();
                }
                m_disposed = true;
            }
        }
        #endregion

        public override string ToString() => Reference;

        #region Utility methods
        public SharpDxVector2 BoardCoordCentre
        {
            get
            {
                // Adds the middle of the outline's bounds to Location: Location (10,20) with
                // bounds Left 0, Top 0, Width 4, Height 2 gives (12,21).
                SharpDxRectangleF bounds = this.Outline.Bounds;
                return this.Location + new SharpDxVector2(
                    bounds.Left + bounds.Width / 2f,
                    bounds.Top + bounds.Height / 2f);
            }
        }

        public SharpDxVector2 GetBoardCoordCentreForPin(Pin pin)
        {
            return this.Location + pin.Centre;
        }

        public bool IsAnythingHighlighted
        {
            get
            {
                return (IsHighlighted || Pins.Any(p => p.Outline.IsHighlighted));
            }
        }
        #endregion
    }
}
