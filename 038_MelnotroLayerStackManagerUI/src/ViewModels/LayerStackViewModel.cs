/*
 * Wraps one layer stack, or one stack template, of a stackup document as a view model. Stack
 * properties and a per-category layer summary (counts and summed thicknesses) are copied from the
 * source stack. They refresh during UpdateFromSourceCore and when an aggregated document message
 * names this stack. Edits to the name, symmetry, library compliance and flex flag go back through
 * the document's stack editor. Validation adds one summary annotation for each kind of failing
 * child item: stack, layer, via, back drill or transmission line.
 */
using System;
using System.Linq;
using Melnotro.Data;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Properties;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class LayerStackViewModel : DocumentViewChildViewModelBase, ILayerStackData
    {
        public const string CViewId = "LayerStack";
        
        /// <summary>
        /// Example: a stack id gives "LayerStack." followed by the guid; a null id gives
        /// "LayerStack.(Null)".
        /// </summary>
        public static string GetViewId(Guid? stackId)
        {
            return stackId != null ?
                $"{CViewId}.{stackId}" :
                "LayerStack.(Null)";
        }

        public LayerStackViewModel(DocumentViewModelBase parentViewModel, ILayerStack stack, bool isTemplate) : base(parentViewModel)
        {
            Ctor(stack, isTemplate);
        }

        public LayerStackViewModel(DocumentViewChildViewModelBase parentViewModel, ILayerStack stack, bool isTemplate) : base(parentViewModel)
        {
            Ctor(stack, isTemplate);
        }

        /// <summary>
        /// Shared body of both constructors, so either kind of parent sets up the same state.
        /// </summary>
        private void Ctor(ILayerStack stack, bool isTemplate)
        {
            SourceStack = stack;
            // Points the base validation manager at the domain stack; ExternalValidateCore below
            // returns only the stack's own annotations.
            ValidationManager.ExternalValidationTarget = SourceStack;
            IsTemplate = isTemplate;
        }

        /// <summary>
        /// SourceStack?.Id keeps ViewId usable when SourceStack is null, giving
        /// "LayerStack.(Null)". Id, by contrast, throws a NullReferenceException in that case.
        /// </summary>
        public override string ViewId => GetViewId(SourceStack?.Id);


        #region Source Stack

        public ILayerStack SourceStack { get; private set; }
        public Guid Id => SourceStack.Id;
        /// <summary>
        /// Decides whether the stack is looked up among the document's stack templates or among its
        /// stacks.
        /// </summary>
        public bool IsTemplate { get; private set; }
	    #endregion //Source Stack

        #region ILayerStackData Implementation

        /// <summary>
        /// The collection members of ILayerStackData return null here; only scalar stack data and
        /// summary figures are carried.
        /// </summary>
        Infrastructure.Collections.IReadOnlyHashedList<Guid, ILayerData> ILayerStackData.Layers => null;

        Infrastructure.Collections.IReadOnlyHashedList<Guid, IViaSpanData> ILayerStackData.ViaSpans => null;

        Infrastructure.Collections.IReadOnlyHashedList<Guid, IDrillSpanData> ILayerStackData.DrillSpans => null;

        private Guid? templateId;
        /// <summary>
        /// TemplateId has no change callback, so setting it never writes back to the source.
        /// </summary>
        public Guid? TemplateId
        {
            get { return templateId; }
            set { SetAndNotify(ref templateId, value, () => TemplateId); }
        }

        private string name;
        public string Name
        {
            get { return name; }
            // Name, IsSymmetric, LibraryCompliance and IsFlex pass UpdateSourceStack as their
            // change callback; DisplayName, Type and the summary values have private setters and
            // are only read from the source.
            set { SetAndNotify(ref name, value, () => Name, UpdateSourceStack); }
        }

        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            private set { SetAndNotify(ref displayName, value, () => DisplayName); }
        }

        private LayerStackType type;
        public LayerStackType Type
        {
            get { return type; }
            private set { SetAndNotify(ref type, value, () => Type); }
        }

        private bool isSymmetric;
        public bool IsSymmetric
        {
            get { return isSymmetric; }
            set { SetAndNotify(ref isSymmetric, value, () => IsSymmetric, UpdateSourceStack); }
        }

        private bool libraryCompliance;
        public bool LibraryCompliance
        {
            get { return libraryCompliance; }
            set { SetAndNotify(ref libraryCompliance, value, () => LibraryCompliance, UpdateSourceStack); }
        }

        private bool isFlex;
        public bool IsFlex
        {
            get { return isFlex; }
            set { SetAndNotify(ref isFlex, value, () => IsFlex, UpdateSourceStack); }
        }

        private bool isManaged;
        public bool IsManaged
        {
            get { return isManaged; }
            private set { SetAndNotify(ref isManaged, value, () => IsManaged); }
        }

        /// <summary>
        /// The counts and thicknesses are nullable and stay null until UpdateStackSummaryFromSource
        /// first runs. UpdateFromSourceCore skips that for templates, so a template's summary only
        /// fills once a layer or stack message names it.
        /// </summary>
        private int? numberedLayersCount;
        public int? NumberedLayersCount
        {
            get { return numberedLayersCount; }
            private set { SetAndNotify(ref numberedLayersCount, value, () => NumberedLayersCount); }
        }

        private int? electricLayersCount;
        public int? ElectricLayersCount
        {
            get { return electricLayersCount; }
            private set { SetAndNotify(ref electricLayersCount, value, () => ElectricLayersCount); }
        }

        private int? isolationLayersCount;
        public int? IsolationLayersCount
        {
            get { return isolationLayersCount; }
            private set { SetAndNotify(ref isolationLayersCount, value, () => IsolationLayersCount); }
        }

        private int? peconductiveLayersCount;
        public int? PEConductiveLayersCount
        {
            get { return peconductiveLayersCount; }
            private set { SetAndNotify(ref peconductiveLayersCount, value, () => PEConductiveLayersCount); }
        }

        private int? penonConductiveLayersCount;
        public int? PENonConductiveLayersCount
        {
            get { return penonConductiveLayersCount; }
            private set { SetAndNotify(ref penonConductiveLayersCount, value, () => PENonConductiveLayersCount); }
        }

        private LengthValue? electricLayersThickness;
        public LengthValue? ElectricLayersThickness
        {
            get { return electricLayersThickness; }
            private set { SetAndNotify(ref electricLayersThickness, value, () => ElectricLayersThickness); }
        }

        private LengthValue? isolationLayersThickness;
        public LengthValue? IsolationLayersThickness
        {
            get { return isolationLayersThickness; }
            private set { SetAndNotify(ref isolationLayersThickness, value, () => IsolationLayersThickness); }
        }

        private LengthValue? peconductiveLayersThickness;
        public LengthValue? PEConductiveLayersThickness
        {
            get { return peconductiveLayersThickness; }
            private set { SetAndNotify(ref peconductiveLayersThickness, value, () => PEConductiveLayersThickness); }
        }

        private LengthValue? penonConductiveLayersThickness;
        public LengthValue? PENonConductiveLayersThickness
        {
            get { return penonConductiveLayersThickness; }
            private set { SetAndNotify(ref penonConductiveLayersThickness, value, () => PENonConductiveLayersThickness); }
        }

        private LengthValue? totalThickness;
        public LengthValue? TotalThickness
        {
            get { return totalThickness; }
            private set { SetAndNotify(ref totalThickness, value, () => TotalThickness); }
        }

        #endregion //ILayerStackData Implementation

        /// <summary>
        /// A stack removed from the matching collection makes both update methods return early,
        /// leaving the last values in place.
        /// </summary>
        private bool IsValidSourceObject()
        {
            return IsTemplate
                ? Document.Stackup.StackTemplates.ContainsKey(SourceStack.Id)
                : Document.Stackup.Stacks.ContainsKey(SourceStack.Id);
        }

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            Messenger.Register<StackupDocumentAggregatedMessage>(this, this.OnStackupDocumentAggregatedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, this.OnStackupDocumentAggregatedMessage);
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            // The SourceStack null check must come first, because Id below reads SourceStack.Id.
            if (SourceStack == null || message.DocumentId != Document.DocumentId)
                return;

            // A stack change counts as a layer change too, because the || short-circuits. Example:
            // a single LayerStackChangedMessage for this stack refreshes both the properties and
            // the summary.
            var stackMessageReceived = message.GetStackMessages<LayerStackChangedMessage>().Any(m => m.StackId == Id);
            var layerCollectionMessageReceived = stackMessageReceived ||
                                                 message.GetStackMessages<LayerCollectionChangedMessage>().Any(m => m.StackId == Id) ||
                                                 message.GetLayerMessages<LayerChangedMessage>().Any(m => m.LayerId.StackId == Id);

            if (stackMessageReceived)
                UpdateStackPropertiesFromSource();

            // The summary refresh is not limited to non-templates, unlike in UpdateFromSourceCore.
            if (layerCollectionMessageReceived)
                UpdateStackSummaryFromSource();
        }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            if (SourceStack == null)
                return;   //template entity might be disposed by user action at any time.

            // Properties refresh for both stacks and templates; the summary refreshes only for
            // real stacks.
            UpdateStackPropertiesFromSource();

            if (!IsTemplate)
                UpdateStackSummaryFromSource();
        }

        private void UpdateStackPropertiesFromSource()
        {
            if (!IsValidSourceObject())
                return;

            // The setters with change callbacks are assigned inside the scope from
            // NewUpdateFromSourceScope; the using block disposes it even if a read throws.
            using (NewUpdateFromSourceScope())
            {
                Name = SourceStack.Name;
                DisplayName = Document.StackupInfoService.GetLayerStackDisplayName(SourceStack.Id, IsTemplate);
                Type = SourceStack.Type;
                IsSymmetric = SourceStack.IsSymmetric;
                LibraryCompliance = SourceStack.LibraryCompliance;
                IsFlex = SourceStack.IsFlex;
                TemplateId = SourceStack.TemplateId;
            }
        }

        private void UpdateStackSummaryFromSource()
        {
            if (!IsValidSourceObject())
                return;

            using (NewUpdateFromSourceScope())
            {
                var stackInfo = SourceStack.LayerStackInfo;
                
                // Layers are counted as numbered when they belong to the "Usage/LayerNumbering"
                // group, no matter which category they are in.
                NumberedLayersCount = stackInfo.Layers.Count(l => l.BelongsToGroup("Usage/LayerNumbering"));

                ElectricLayersCount = stackInfo.ElectricLayers.Count;
               
                // Electric layers come from their own list on the stack info; the other categories
                // are filtered out of the full layer list.
                ElectricLayersThickness = stackInfo.ElectricLayers.Sum(l => l.Thickness);

                // Where is lazy, so each filter below runs twice, once for the count and once for
                // the sum. Example: three layers with two isolation layers of 0.1 and 0.2 give
                // count 2 and thickness 0.3.
                var isolationLayers = stackInfo.Layers.Where(l => l.IsIsolation());
                IsolationLayersCount = isolationLayers.Count();
                IsolationLayersThickness = isolationLayers.Sum(l => l.Thickness);

                var peconductiveLayers = stackInfo.Layers.Where(l => l.IsPEConductiveLayer());
                PEConductiveLayersCount = peconductiveLayers.Count();
                PEConductiveLayersThickness = peconductiveLayers.Sum(l => l.Thickness);

                var pENonConductiveLayers = stackInfo.Layers.Where(l => l.IsPENonConductiveLayer());
                PENonConductiveLayersCount = pENonConductiveLayers.Count();
                PENonConductiveLayersThickness = pENonConductiveLayers.Sum(l => l.Thickness);

                // Only the total leaves out hidden layers; the category sums above include them.
                // Example: layers of 1.0, 0.5 and a hidden 0.2 give a total of 1.5.
                TotalThickness = stackInfo.Layers.Where(l => !l.IsHidden()).Sum(l => l.Thickness);
            }
        }

        private void UpdateSourceStack()
        {
            // Sends this view model to the stack editor under an action name built from the
            // resource format and the current DisplayName.
            UpdateSource(
                String.Format(Resources.UIAction_ChangeStackProperties, DisplayName),
                () => Document.DocumentEditor.StackEditor.UpdateStack(this));
        }

        protected override IValidationResult ExternalValidateCore()
        {
            // This overriden method is needed because we need to validate the SourceStack
            // but do not want to validate its child items.
            return new ValidationResult(
                Document.ValidationResult.ValidationContext,
                Document.ValidationResult.GetAnnotationsForTarget(SourceStack));
        }

        protected override ValidationResult GetOverallValidationResult()
        {
            // Collects document errors targeting this stack or any layer, via span, drill span or
            // transmission line whose id carries this stack's id.
            var childViewItemErrors = Document.ValidationResult.Errors.Where(x =>
            {
                var stack = x.Target as ILayerStack;
                if (stack != null && stack.Id == Id)
                    return true;

                var layer = x.Target as ILayer;
                if (layer != null && layer.LayerId.StackId == Id)
                    return true;

                var via = x.Target as IViaSpan;
                if (via != null && via.ViaSpanId.StackId == Id)
                    return true;

                var drill = x.Target as IDrillSpan;
                if (drill != null && drill.DrillSpanId.StackId == Id)
                    return true;

                var line = x.Target as ITransmissionLine;
                return line != null && line.Id.StackId == Id;
            });

            // The base result is built first, and the summary annotations are appended to it in a
            // fixed order: stack, layer, via, back drill, impedance.
            var result = base.GetOverallValidationResult();
            // The query is lazy, so each Any below filters the document errors again; each
            // category adds at most one annotation, with no target.
            if (childViewItemErrors.Any(x => x.Target is ILayerStack))
                result.Annotations.Add(new ValidationAnnotation(target: null, propertyName: null,
                    errorMessage: "Stack error(s) found", severity: ValidationSeverity.Error));

            if (childViewItemErrors.Any(x => x.Target is ILayer))
            {
                // The helper gets the whole filtered error set, not only the layer errors, and its
                // returned text becomes the layer annotation's message.
                string errorMessage = Helper.ConstructLayerErrorMessage(childViewItemErrors);

                result.Annotations.Add(new ValidationAnnotation(target: null, propertyName: null,
                    errorMessage: errorMessage, severity: ValidationSeverity.Error));
            }

            if (childViewItemErrors.Any(x => x.Target is IViaSpan))
                result.Annotations.Add(new ValidationAnnotation(target: null, propertyName: null,
                    errorMessage: "Via error(s) found", severity: ValidationSeverity.Error));

            if (childViewItemErrors.Any(x => x.Target is IDrillSpan))
                result.Annotations.Add(new ValidationAnnotation(target: null, propertyName: null,
                    errorMessage: "Back drill error(s) found", severity: ValidationSeverity.Error));

            // Transmission line errors are matched on the line's StackId here, whereas the
            // impedance profile view model matches them on ProfileId.
            if (childViewItemErrors.Any(x => x.Target is ITransmissionLine))
                result.Annotations.Add(new ValidationAnnotation(target: null, propertyName: null,
                    errorMessage: "Impedance Deviation(s) found", severity: ValidationSeverity.Error));
            
                return result;
        }
    }
}
