/*
 * Holds what connection drawing items share: their item type, line style and the selection style
 * derived from it, a creation flag, and access to the owning connection group and its logical
 * connection. Observable setters raise change notifications through OnPropertyChanged. BranchItem
 * and GetNodes are virtual and here return null and an empty sequence.
 */
using System.Collections.Generic;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Serialization;
using System.Windows.Media;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Shapes;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Group;
using System.ComponentModel;
using Melnotro.Designer.SystemDesign.Common.Collections;
using Melnotro.Designer.SystemDesign.Interfaces;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects;
using Melnotro.Designer.SystemDesign.Serialization;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Substitution;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using System.Linq.Expressions;
using Melnotro.Designer.SdDrawing.Implementation.Geometry.Primitive;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Pins;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Sheets;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
	public abstract class ConnectionDocumentItemBase : ItemsHostDrawingDocumentItem
    {
		protected static readonly Point EmptyPoint = new Point(0, 0);
		protected static readonly Size EmptySize = new Size(0, 0);

		private bool isCreating;
		private LineStyle lineStyle = new LineStyle { Color = RenderingDefaults.DefaultGeometryColor };
		private LineStyle selectedLineStyle = new LineStyle { Color = RenderingDefaults.DefaultObjectSelectedFillColor };

		public ConnectionDocumentItemBase(int id, ConnectionDrawingItemTypes connectionItemType) : base(id)
		{
		    ConnectionItemType = connectionItemType;
		}

	    public virtual ConnectionDocumentItem BranchItem
	    {
	        get { return null; }
	    }

        public ConnectionGroupDrawingDocumentItem ConnectionGroup
        {
			// Visual items sit one level deeper under a ConnectionDocumentItem, so their group is
			// the grandparent; other items use the parent directly. A cast throws when the
			// ancestor has another type, and a missing parent yields null.
			get
			{
                DrawingDocumentItem connectionGroup = Parent;

                if (ConnectionItemType == ConnectionDrawingItemTypes.Visual)
                {
                    connectionGroup = ((ConnectionDocumentItem) Parent)?.Parent;
                }

                return (ConnectionGroupDrawingDocumentItem) connectionGroup;
            }
        }

        public ConnectionDrawingItemTypes ConnectionItemType { get; set; }

        [ObservableProperty]
		public LineStyle LineStyle
		{
			get { return lineStyle; }
			set
			{
				if (lineStyle == value) return;
				lineStyle = value;
                // A new line style also yields a new selection style in the selection color at the
                // same thickness, set through the SelectedStyle setter so its own notification
                // applies.
                SelectedStyle = new LineStyle { Color = RenderingDefaults.DefaultObjectSelectedFillColor, Thickness = value.Thickness };
                OnPropertyChanged(() => LineStyle);
            }
		}

		public LogicalConnection LogicalConnection
		{
			get { return ConnectionGroup?.LogicalConnection; }
			// Always throws; the connection can only be read here, through ConnectionGroup, and is
			// null when no group is found.
			set { throw new System.InvalidOperationException("This operation not supported. Logical connection must be changed on ConnectionGroupDocumentItem"); }
		}

	    [ObservableProperty]
		public bool IsCreating
		{
			get { return isCreating; }
			set
			{
				// Unlike the other setters, this one notifies on every assignment, even when the
				// value is unchanged.
				isCreating = value;
				OnPropertyChanged(() => IsCreating);
			}
		}

        [ObservableProperty]
		public LineStyle SelectedStyle
		{
			get
			{
                // ActualizeLineStyle runs on the stored style on every read, before it is
                // returned.
                ActualizeLineStyle(selectedLineStyle);
				return selectedLineStyle;
			}
			set
			{
				if (selectedLineStyle == value)
					return;

				selectedLineStyle = value;
				OnPropertyChanged(() => SelectedStyle);
			}
        }

        public virtual System.Collections.Generic.IEnumerable<ConnectionDocumentItemBase> GetNodes()
        {
            yield break;
        }
	}
}
