/*
 * Base adapters that present a drawing document item to the interactive property UI as an
 * IDrawingPrimitive. The constructor subscribes to the document adapter's PropertyChanged and
 * DocumentOptionsChanged events through NotifyProperties, which sends a
 * DrawingPrimitiveChangedMessage to the item's document context so property views can refresh.
 * Length conversions use the document adapter's current measurement system, and grid snapping goes
 * through an imported service. Two generic subclasses add a typed Model: one reads line settings,
 * and the other builds linked property sources for items that host linked properties.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Primitives;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Interfaces;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Rt_SystemDesign;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public abstract class DrawingObjectAdapter : ChangeableObjectAdapter, IDrawingPrimitive
    {
        protected readonly DrawingDocumentAdapter DrawingDocumentAdapter;
        public abstract ObjectType GetPrimitiveType();

        /// <summary>
        /// The [Import] properties stay null until MEF composition fills them, so CorrectByGrid and
        /// subclasses that use PrimitiveService need a composed adapter.
        /// </summary>
        [Import]
        protected IGridSnappingSevice GridSnappingSevice { get; set; }

        [Import]
        protected IPrimitiveDefaultsService PrimitiveService { get; set; }

        [Import]
        protected IPropertyAccessorProvider PropertyAccessorProvider { get; set; }

        /// <summary>
        /// The model must not be null because its Document is read for the base call. A null
        /// document adapter skips the event subscriptions.
        /// </summary>
        protected DrawingObjectAdapter(DrawingDocumentItem model, DrawingDocumentAdapter document) : base(model.Document)
        {
            this.Model = model;
            this.DrawingDocumentAdapter = document;
            if (document != null)
            {
                document.PropertyChanged += NotifyProperties;
                document.DocumentOptionsChanged += NotifyProperties;
            }
        }

        public DrawingDocumentItem Model { get; }
        private IDocumentContext DocumentContext
        {
            // Null when the item has no document, in which case NotifyProperties sends nothing.
            get { return Model.Document?.Context; }
        }
        public bool IsSelected { get; set; }
        public IDrawingDocument GetGraphicalDocument()
        {
            return DrawingDocumentAdapter;
        }
        public int GetIdentity()
        {
            return Model.Id;
        }
        public bool GetSelectedState()
        {
            return IsSelected;
        }

        /// <summary>
        /// The conversion depends on the document's units at call time, so the same length can give
        /// different points after the units change.
        /// </summary>
        protected double ConvertLengthToPoints(double length)
        {
            return PointsToLengthConverter.ConvertFrom(length, DrawingDocumentAdapter.GetDocumentUnits().GetMeasurementSystem());
        }
        protected double ConvertPointsToLength(double points)
        {
            // Also passes the document's DualTolerancePrecision, or null when the item has no
            // document.
            return PointsToLengthConverter.ConvertTo(points, DrawingDocumentAdapter.GetDocumentUnits().GetMeasurementSystem(), Model.Document?.DocumentOptions.DualTolerancePrecision);
        }
        protected Point CorrectByGrid(Point sourcePoint, double gridSize, PageProperties sheetProperties)
        {
            return GridSnappingSevice.GetPointOnGrid(sourcePoint, gridSize, sheetProperties);
        }
        protected void NotifyProperties(object sender, PropertyChangedEventArgs e)
        {
            // Only IsModified from an object whose exact type is DrawingDocument is ignored,
            // because a subclass fails the GetType check. Every other change, including options
            // changes, raises the message.
            if (sender != null && sender.GetType() == typeof(DrawingDocument) && e.PropertyName == "IsModified") return;

            DocumentContext?.SendMessage(new DrawingPrimitiveChangedMessage());
        }
    }

    public abstract class DrawingItemObjectAdapter<TModel> : DrawingObjectAdapter where TModel : DrawingDocumentItem
    {
        /// <summary>
        /// A second, typed Model that holds the same object the base constructor stored. Code
        /// compiled against this class sees the TModel version.
        /// </summary>
        protected TModel Model { get; set; }

        public DrawingItemObjectAdapter(TModel model, DrawingDocumentAdapter document) : base(model, document)
        {
            Model = model;
        }

        public virtual LineThicknessPreset[] GetLineThicknessPresets()
        {
            // Returns the presets from the same object that GetLineStyleSettings returns.
            return DrawingDocumentAdapter.GetLineSettings().ThicknessPresets;
        }
        public virtual LineStyleSettings GetLineStyleSettings()
        {
            return DrawingDocumentAdapter.GetLineSettings();
        }
    }

    public abstract class DrawingObjectAdapter<THost> : DrawingObjectAdapter
    where THost : ItemsHostDrawingDocumentItem
    {
        /// <summary>
        /// Typed Model for hosts of linked properties. Code compiled against this class sees the
        /// THost version.
        /// </summary>
        protected THost Model { get; set; }

        protected DrawingObjectAdapter(THost model, DrawingDocumentAdapter document) : base(model, document)
        {
            Model = model;
        }

        protected ILinkedPropertySource GetLinkedPropertySource(LinkedPropertyDocumentItem propertyDocumentItem)
        {
            // A missing linked property gives the shared EmptyAdapter without composition. Callers
            // therefore never receive null.
            if (propertyDocumentItem == null)
            {
                return LinkedPropertySourceAdapter<THost, THost>.EmptyAdapter;
            }
            var adapter = new LinkedPropertySourceAdapter<THost, THost>(propertyDocumentItem);
            // Each non-empty adapter is new and needs its own imports satisfied before use.
            ComponentCompositionService.SatisfyImportsOnce(adapter);
            return adapter;
        }
        protected ILinkedPropertySource GetLinkedPropertySource<TSource>(LinkedPropertyDocumentItem propertyDocumentItem)
            where TSource : class
        {
            if (propertyDocumentItem == null)
            {
                return LinkedPropertySourceAdapter<THost, TSource>.EmptyAdapter;
            }
            var adapter = new LinkedPropertySourceAdapter<THost, TSource>(propertyDocumentItem);
            ComponentCompositionService.SatisfyImportsOnce(adapter);
            return adapter;
        }

        protected LinkedPropertyDocumentItem GetLinkedProperty<TSource>(TSource source, string propertyName)
            where TSource : ItemsHostDrawingDocumentItem
        {
            // The source must be non-null. The lookup by property name is left to the item itself.
            return source.GetLinkedProperty(propertyName);
        }
        protected LinkedPropertyDocumentItem GetLinkedProperty(string propertyName)
        {
            return GetLinkedProperty(Model, propertyName);
        }
    }
}
