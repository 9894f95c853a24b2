/*
 * Drawn functional block whose text properties read and write a FunctionalBlock logical object,
 * and whose position follows its parent. Location is computed from the parent's bounds plus
 * Offset, and GetBounds combines it with Size. Setters raise notifications through the host base
 * class, which also invalidates children unless frozen. InvalidateVisual, which a host parent
 * calls on its children when one of its own properties changes, refreshes linked-property children
 * and republishes Location.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    using System.Windows;
    using Melnotro.Designer.SdDrawing.Implementation.Extensions;
    using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

    public class FunctionalBlockDocumentItem : ItemsHostDrawingDocumentItem, ILogicalDataHolder
    {
        private FillStyle fillStyle;

        private LineStyle lineStyle;

        private FunctionalBlock logicalObject;

        private Vector offset;

        private Size size;

        public FunctionalBlockDocumentItem(int id)
            : base(id)
        {
        }

        [ObservableProperty]
        public string Designator
        {
            // Reads and writes go straight to LogicalObject, so it must be assigned first. Unlike
            // Source and Title, this setter raises no notification itself.
            get => this.LogicalObject.Designator;

            set => this.LogicalObject.Designator = value;
        }

        [ObservableProperty]
        public FillStyle FillStyle
        {
            get => this.fillStyle;

            set
            {
                // An equal value returns early, so no notification and no child invalidation
                // follow.
                if (this.fillStyle == value)
                {
                    return;
                }

                this.fillStyle = value;
                this.OnPropertyChanged();
            }
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.FunctionalBlock;

        [ObservableProperty]
        public Point Location => (this.Parent?.GetBounds() ?? default(Rect)).TopLeft + this.offset;

        [ObservableProperty]
        public Vector Offset
        {
            get => this.offset;
            set => this.SetAndNotify(ref this.offset, value);
        }

        public Size Size
        {
            get => this.size;
            set => this.SetAndNotify(ref this.size, value);
        }

        [ObservableProperty]
        public LineStyle LineStyle
        {
            get
            {
                this.ActualizeLineStyle(this.lineStyle);

                return this.lineStyle;
            }

            set
            {
                if (this.lineStyle == value)
                {
                    return;
                }

                this.lineStyle = value;
                this.OnPropertyChanged();
            }
        }

        public FunctionalBlock LogicalObject
        {
            get => this.logicalObject;

            set => this.logicalObject = value;
        }

        [ObservableProperty]
        public string Source
        {
            get => this.LogicalObject.Source;

            set
            {
                if (this.LogicalObject.Source == value)
                {
                    return;
                }

                this.LogicalObject.Source = value;
                this.OnPropertyChanged();
            }
        }

        [ObservableProperty]
        public string Title
        {
            get => this.LogicalObject.Title;

            set
            {
                if (this.LogicalObject.Title == value)
                {
                    return;
                }

                this.LogicalObject.Title = value;
                this.OnPropertyChanged();
            }
        }

        BaseLogicalObject ILogicalDataHolder.LogicalObject
        {
            get => this.LogicalObject;
            // The cast throws InvalidCastException for any other logical object type; null passes
            // through.
            set => this.LogicalObject = (FunctionalBlock)value;
        }

        public override void InvalidateVisual()
        {
            // Only LinkedProperty children are invalidated, and this happens before Location is
            // re-announced and Validate runs.
            this.InvalidateChildren(DrawingDocumentItemType.LinkedProperty);

            this.NotifyPropertyChanged(() => this.Location);

            this.Validate();
        }

        public override DrawingDocumentItem CloneToDocument(Document.DrawingDocument document)
        {
            // The copy gets a new id from the target document and cloned styles, but LogicalObject
            // is not copied. Designator, Source and Title must not be read on the copy until one
            // is assigned.
            return new FunctionalBlockDocumentItem(document.GenItemId())
            {
                Document = document,
                Offset = this.Offset,
                Size = this.Size,
                LineStyle = this.LineStyle.Clone(),
                FillStyle = this.FillStyle.Clone()
            };
        }

        public override Rect GetBounds()
        {
            // Bounds are Location plus Size, so they move with the parent's bounds even when
            // Offset is unchanged.
            return new Rect(this.Location, this.Size);
        }
    }
}
