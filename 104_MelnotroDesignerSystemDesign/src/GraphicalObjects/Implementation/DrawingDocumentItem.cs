using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    /// <summary>An object of a drawing document with an id and change notification.</summary>
    public abstract class DrawingObject : INotifyPropertyChanged
    {
        protected DrawingObject(int id)
        {
            Id = id;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        public DrawingDocument Document { get; set; }

        /// <summary>Tells listeners that everything about the object may have changed (all properties).</summary>
        public virtual void InvalidateVisual()
        {
            OnPropertyChanged(string.Empty);
        }

        public void NotifyPropertyChanged<T>(Expression<Func<T>> property) => OnPropertyChanged(GetName(property));

        protected void OnPropertyChanged<T>(Expression<Func<T>> property) => OnPropertyChanged(GetName(property));

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Sets the field and notifies when the value differs; false when it was the same.</summary>
        protected bool SetAndNotify<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        private static string GetName<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }

    /// <summary>
    /// Base of every item on a drawing page: place in the item tree (Parent, Page), behaviours and initialization
    /// brackets.
    /// </summary>
    public abstract class DrawingDocumentItem : DrawingObject
    {
        private readonly List<IBehaviour> behaviours = new List<IBehaviour>();
        private DrawingDocumentPage page;
        private bool isSelected;
        private int initializeLevel;

        protected DrawingDocumentItem(int id)
            : base(id)
        {
        }

        public abstract DrawingDocumentItemType ItemType { get; }

        public DrawingDocumentItem Parent { get; set; }

        /// <summary>True for the items a sheet template put on the page (removed when another template is applied).</summary>
        public bool OriginatedFromTemplate { get; set; }

        /// <summary>The page edges the item keeps its distance to when the page size or margins change (none: it stays).</summary>
        public System.Windows.Forms.AnchorStyles Anchor { get; set; }

        public DrawingDocumentPage Page
        {
            get { return page; }
            set
            {
                if (page == value)
                    return;
                var old = page;
                page = value;
                OnPageChanged(old, value);
                OnPropertyChanged(nameof(Page));
            }
        }

        public virtual bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                    return;
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool Selectable { get; set; } = true;

        public bool IsVisible { get; set; } = true;

        /// <summary>True between <see cref="BeginInitialize"/> and the matching <see cref="EndInitialize"/>.</summary>
        public bool IsInitializing => initializeLevel > 0;

        /// <summary>Points a linked property (designator, parameter) may snap to.</summary>
        public virtual IEnumerable<Point> LinkedPropertySnapPoints => Enumerable.Empty<Point>();

        public abstract DrawingDocumentItem CloneToDocument(DrawingDocument document);

        public virtual Rect GetBounds() => Rect.Empty;

        /// <summary>Takes the thickness and dash pattern of the style's presets from the document's line style settings.</summary>
        public void ActualizeLineStyle(Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle lineStyle)
        {
            var settings = Document?.DocumentOptions?.LineStyleSettings;
            if (lineStyle == null || settings == null)
                return;
            if (lineStyle.ThicknessPresetId.HasValue)
                lineStyle.Thickness = settings.GetThicknessById(lineStyle.ThicknessPresetId.Value);
            if (lineStyle.DashPatternPresetId.HasValue)
                lineStyle.DashPattern = settings.GetDashPatternById(lineStyle.DashPatternPresetId.Value);
        }

        /// <summary>The validation rules of the item (checked by <see cref="Validate"/>).</summary>
        protected Melnotro.Designer.SystemDesign.GraphicalObjects.Validations.RuleCollection<DrawingDocumentItem> Rules { get; }
            = new Melnotro.Designer.SystemDesign.GraphicalObjects.Validations.RuleCollection<DrawingDocumentItem>();

        /// <summary>The errors of the rules that failed at the last <see cref="Validate"/>.</summary>
        public IReadOnlyList<object> Errors { get; private set; } = new object[0];

        public bool HasErrors => Errors.Count > 0;

        /// <summary>While true, a change of the errors is not announced.</summary>
        public bool FreezeErrorsChangedEvents { get; set; }

        public event EventHandler ErrorsChanged;

        /// <summary>Applies all rules; announces the change of <see cref="HasErrors"/> unless frozen.</summary>
        public virtual void Validate()
        {
            var errors = Rules.Apply(this, null).ToList();
            var changed = errors.Count != Errors.Count || errors.Where((e, i) => !Equals(e, Errors[i])).Any();
            Errors = errors;
            if (!changed || FreezeErrorsChangedEvents)
                return;
            ErrorsChanged?.Invoke(this, EventArgs.Empty);
            OnPropertyChanged(nameof(HasErrors));
        }

        public virtual void BeginInitialize()
        {
            initializeLevel++;
        }

        public virtual void EndInitialize(bool invalidate = true)
        {
            if (initializeLevel > 0)
                initializeLevel--;
            if (initializeLevel == 0 && invalidate)
                InvalidateVisual();
        }

        public IEnumerable<IBehaviour> GetBehaviours() => behaviours;

        public IEnumerable<T> GetBehaviours<T>() => behaviours.OfType<T>();

        public T GetBehaviour<T>() => behaviours.OfType<T>().FirstOrDefault();

        /// <summary>The behaviours of type <typeparamref name="T"/> of all items on this item's page (its own when it has no page).</summary>
        public IEnumerable<T> GetAllBehaviours<T>()
        {
            if (Page == null)
                return GetBehaviours<T>();
            return DrawingDocumentPage.AllItems(Page.Items).SelectMany(i => i.GetBehaviours<T>()).ToList();
        }

        protected void RegisterBehaviour(IBehaviour behaviour)
        {
            behaviour.InitializeContainer(this);
            behaviours.Add(behaviour);
        }

        protected virtual void OnPageChanged(DrawingDocumentPage oldPage, DrawingDocumentPage newPage)
        {
        }

        public override string ToString() => $"{ItemType} {Id}";

    }
}
