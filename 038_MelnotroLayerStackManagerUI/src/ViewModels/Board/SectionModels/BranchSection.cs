/*
 * Presents a board branch section's stack and its layers for binding. BranchSectionStackViewModel
 * copies a source stack's fields into observable properties and looks up the referenced layer
 * stack in the document's stackup. It keeps one LayerSectionViewModel per enabled layer in Layers,
 * and property edits are written back through the board editor. LayerSectionViewModel turns one
 * layer into display text and type flags, and reads intrusion values back from its parent stack.
 * Both build validation results from the document's annotations on their own source object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels
{
    /// <summary>
    /// Holds a column header fixed at construction; Alignment and Offset are plain auto-properties
    /// that raise no change notification.
    /// </summary>
    public class InfoColumnViewModel : ObservableObject
    {
        public InfoColumnViewModel(string text)
        {
            Header = text;
        }

        public string Header { get; }

        public System.Windows.HorizontalAlignment Alignment { get; set; }

        public System.Windows.Point Offset { get; set; }
    }

    /// <summary>
    /// Wraps one IBranchSectionStack from the parent BranchSectionViewModel. Setters differ in how
    /// they write back: most call UpdateSourceBranchSectionStack, StackName renames the layer stack
    /// and TemplateId swaps the sub-stack. LayersLength and LayerStackId write nothing back, and
    /// here they are set only while refreshing from the source.
    /// </summary>
    public class BranchSectionStackViewModel : DocumentViewChildViewModelBase, IBranchSectionStackData
    {
        public const string CViewId = "BranchSectionStack";
        private readonly BranchSectionViewModel parentSection;
        private LayerId? parentLayerId;
        private LayerId? layerId;
        private int layersLength;
        private Guid? layerStackId;
        private Guid? templateId;
        private string stackName;
        private string description;
        private MaterialUsage materialUsage;
        private SubStackSource source;
        private bool isLeftIntrusionsLinked;
        private LengthValue intrusionLeftBottom;
        private LengthValue intrusionLeftTop;
        private bool isRightIntrusionsLinked;
        private LengthValue intrusionRightBottom;
        private LengthValue intrusionRightTop;

        /// <summary>
        /// Builds an identifier from CViewId and the stack id, formatted with the invariant
        /// culture; a null id gives "BranchSectionStack.(Null)" and a Guid gives
        /// "BranchSectionStack." followed by the Guid's default hyphenated form.
        /// </summary>
        public static string GetViewId(Guid? stackId)
        {
            if (!stackId.HasValue)
            {
                return CViewId + ".(Null)";
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", CViewId, stackId);
        }
        /// <summary>
        /// One entry per enabled layer of the referenced layer stack, kept in step by
        /// UpdateLayerStackSectionPropertiesFromSource; left as it was when the source has no
        /// LayerStackId.
        /// </summary>
        public ObservableCollection<LayerSectionViewModel> Layers { get; } =
            new ObservableCollection<LayerSectionViewModel>();

        /// <summary>
        /// Points the validation manager at the source stack, the same object ExternalValidateCore
        /// asks the document's validation result about.
        /// </summary>
        public BranchSectionStackViewModel(BranchSectionViewModel parentViewModel, IBranchSectionStack stack)
            : base(parentViewModel)
        {
            SourceBranchSectionStack = stack;
            parentSection = parentViewModel;
            ValidationManager.ExternalValidationTarget = SourceBranchSectionStack;
        }

        /// <summary>
        /// Null when Document.DocumentServices is null.
        /// </summary>
        public IBoardEditor BoardEditor => Document.DocumentServices?.BoardEditor;

        public IBranchSectionStack SourceBranchSectionStack { get; }


        public Guid Id => SourceBranchSectionStack.Id;

        public BranchSectionStackId BranchSectionStackId => SourceBranchSectionStack.BranchSectionStackId;

        public LayerId? ParentLayerId
        {
            get => parentLayerId;
            set
            {
                SetAndNotify(ref parentLayerId, value, nameof(ParentLayerId), UpdateSourceBranchSectionStack);
            }
        }

        public LayerId? LayerId
        {
            get => layerId;
            set
            {
                SetAndNotify(ref layerId, value, nameof(LayerId), UpdateSourceBranchSectionStack);
            }
        }

        public int LayersLength
        {
            get => layersLength;
            set
            {
                SetAndNotify(ref layersLength, value, nameof(LayersLength));
            }
        }

        public Guid? LayerStackId
        {
            get => layerStackId;
            set
            {
                SetAndNotify(ref layerStackId, value, nameof(LayerStackId));
            }
        }

        public Guid? TemplateId
        {
            get => templateId;
            set
            {
                SetAndNotify(ref templateId, value, nameof(TemplateId), UpdateSourceBranchSectionLayerStack);
            }
        }

        public string StackName
        {
            get => stackName;
            set
            {
                SetAndNotify(ref stackName, value, nameof(StackName), UpdateSourceLayerStack);
            }
        }

        public string Description
        {
            get => description;
            set
            {
                SetAndNotify(ref description, value, nameof(Description), UpdateSourceBranchSectionStack);
            }
        }

        public MaterialUsage MaterialUsage
        {
            get => materialUsage;
            set
            {
                SetAndNotify(ref materialUsage, value, nameof(MaterialUsage), UpdateSourceBranchSectionStack);
            }
        }

        public SubStackSource Source
        {
            get => source;
            set
            {
                SetAndNotify(ref source, value, nameof(Source), UpdateSourceBranchSectionStack);
            }
        }

        public bool IsLeftIntrusionsLinked
        {
            get => isLeftIntrusionsLinked;
            set
            {
                SetAndNotify(ref isLeftIntrusionsLinked, value, nameof(IsLeftIntrusionsLinked), UpdateSourceBranchSectionStack);
            }
        }

        /// <summary>
        /// The intrusion getters return LengthValue.Zero while MaterialUsage equals its enum
        /// default, though the setter still stores the value; with default usage and a stored 0.2
        /// the getter gives zero, and it returns 0.2 again once MaterialUsage changes.
        /// </summary>
        public LengthValue IntrusionLeftBottom
        {
            get => materialUsage != default(MaterialUsage) ? intrusionLeftBottom : LengthValue.Zero;
            set
            {
                SetAndNotify(ref intrusionLeftBottom, value, nameof(IntrusionLeftBottom), UpdateSourceBranchSectionStack);
            }
        }

        public LengthValue IntrusionLeftTop
        {
            get => materialUsage != default(MaterialUsage) ? intrusionLeftTop : LengthValue.Zero;
            set
            {
                SetAndNotify(ref intrusionLeftTop, value, nameof(IntrusionLeftTop), UpdateSourceBranchSectionStack);
            }
        }

        public bool IsRightIntrusionsLinked
        {
            get => isRightIntrusionsLinked;
            set
            {
                SetAndNotify(ref isRightIntrusionsLinked, value, nameof(IsRightIntrusionsLinked), UpdateSourceBranchSectionStack);
            }
        }

        public LengthValue IntrusionRightBottom
        {
            get => materialUsage != default(MaterialUsage) ? intrusionRightBottom : LengthValue.Zero;
            set
            {
                SetAndNotify(ref intrusionRightBottom, value, nameof(IntrusionRightBottom), UpdateSourceBranchSectionStack);
            }
        }

        public LengthValue IntrusionRightTop
        {
            get => materialUsage != default(MaterialUsage) ? intrusionRightTop : LengthValue.Zero;
            set
            {
                SetAndNotify(ref intrusionRightTop, value, nameof(IntrusionRightTop), UpdateSourceBranchSectionStack);
            }
        }

        /// <summary>
        /// Reads through the intrusion getters, so it is false whenever MaterialUsage is the
        /// default, whatever values are stored.
        /// </summary>
        public bool HasIntrusion => IntrusionLeftBottom.Value > 0 || IntrusionLeftTop.Value > 0 ||
                                    IntrusionRightBottom.Value > 0 ||
                                    IntrusionRightTop.Value > 0;

        /// <summary>
        /// True when any layer row has IsOverlapped set; false for an empty Layers list.
        /// </summary>
        public bool IsOverlapped => Layers.Any(x => x.IsOverlapped);

        /// <summary>
        /// Runs the base refresh first, then skips the copy when there is no source stack.
        /// </summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            if (SourceBranchSectionStack == null)
                return;

            UpdateLayerStackSectionPropertiesFromSource();
        }

        /// <summary>
        /// Copies the source stack's fields inside NewUpdateFromSourceScope. When LayerStackId is
        /// set, it then reads that stack from Document.Stackup to fill StackName, TemplateId,
        /// LayersLength and Layers; without a LayerStackId those four keep their previous values.
        /// </summary>
        private void UpdateLayerStackSectionPropertiesFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                Description = SourceBranchSectionStack.Description;
                MaterialUsage = SourceBranchSectionStack.MaterialUsage;
                IsRightIntrusionsLinked = SourceBranchSectionStack.IsRightIntrusionsLinked;
                IsLeftIntrusionsLinked = SourceBranchSectionStack.IsLeftIntrusionsLinked;
                IntrusionLeftBottom = SourceBranchSectionStack.IntrusionLeftBottom;
                IntrusionLeftTop = SourceBranchSectionStack.IntrusionLeftTop;
                IntrusionRightBottom = SourceBranchSectionStack.IntrusionRightBottom;
                IntrusionRightTop = SourceBranchSectionStack.IntrusionRightTop;
                Source = SourceBranchSectionStack.Source;
                LayerStackId = SourceBranchSectionStack.LayerStackId;
                LayerId = SourceBranchSectionStack.LayerId;
                ParentLayerId = SourceBranchSectionStack.ParentLayerId;

                if (LayerStackId.HasValue)
                {
                    var layerStack = Document.Stackup.Stacks.GetByKey(LayerStackId.Value);

                    // Only enabled layers are counted and shown; a null Layers collection is
                    // treated as empty, giving LayersLength 0.
                    var layersList = layerStack.Layers?.Where(x => x.IsEnabled).ToList();
                    var layers = layersList ?? new List<ILayer>();
                    StackName = layerStack.Name;
                    TemplateId = layerStack.TemplateId;
                    LayersLength = layers.Count;

                    // Pairs existing rows with layers by equal LayerId; the factory builds a row
                    // for a layer that needs one, with SizeRation taken from
                    // BoardBranchService.GetLayerRation for that layer in the stackup.
                    Layers.SynchronizeVMWith(layers, (src, dst) => src.LayerId == dst.LayerId, src =>
                    {
                        var sizeRation = BoardBranchService.GetLayerRation(Document.Stackup, src);
                        return new LayerSectionViewModel(this, src)
                        {
                            SizeRation = sizeRation,
                        };
                    });
                }
            }
        }

        /// <summary>
        /// Sends the edited StackName to the board editor for the stack named by LayerStackId;
        /// LayerStackId.Value throws InvalidOperationException when LayerStackId is null.
        /// </summary>
        private void UpdateSourceLayerStack()
        {
            UpdateSource($"Delete source stack name", () =>
            {
                BoardEditor.UpdateSourceStackName(LayerStackId.Value, StackName);
            });
        }

        /// <summary>
        /// Passes this whole view model, as IBranchSectionStackData, to the board editor together
        /// with the parent section's BranchSectionId.
        /// </summary>
        private void UpdateSourceBranchSectionStack()
        {
            UpdateSource($"Update branch section", () =>
            {
                BoardEditor.UpdateBranchSectionStack(parentSection.BranchSectionId, this);
            });
        }

        /// <summary>
        /// Keeps the document's selected stack on the id the editor returns. The selection is
        /// captured first and replaced by the editor's result inside the update, and afterwards the
        /// document's selection is set to that value if it differs. For example, with A selected
        /// before, the editor returning B and the document now on C, the selection becomes B. If
        /// the update body does not run, the captured A is restored.
        /// </summary>
        private void UpdateSourceBranchSectionLayerStack()
        {
            var currentSelectedStackId = DocumentViewModel.SelectedStackId;
            UpdateSource($"Update substack for branch section", () =>
            {
                currentSelectedStackId = BoardEditor.UpdateBranchSectionStackSubStack(parentSection.BranchSectionId, TemplateId, this);
            });

            var newSelectedStackId = DocumentViewModel.SelectedStackId;
            if (newSelectedStackId != currentSelectedStackId)
            {
                DocumentViewModel.SelectedStackId = currentSelectedStackId;
            }
        }

        /// <summary>
        /// Builds a result from the document's validation context holding only the annotations that
        /// target the source stack.
        /// </summary>
        protected override IValidationResult ExternalValidateCore()
        {
            return new ValidationResult(
                Document.ValidationResult.ValidationContext,
                Document.ValidationResult.GetAnnotationsForTarget(SourceBranchSectionStack));
        }
    }

    /// <summary>
    /// Represents one layer row. The one-argument constructor leaves SourceLayer and SourceStack
    /// null, which makes the row an air gap: its type and intrusion flags are false, and
    /// UpdateFromSourceCore does nothing past the base refresh.
    /// </summary>
    public class LayerSectionViewModel : DocumentViewChildViewModelBase
    {
        public LayerSectionViewModel(DocumentViewChildViewModelBase documentViewModel) : base(documentViewModel)
        {
        }

        private string layerName;

        private string layerType;

        private string thickness;
        /// <summary>
        /// Defaults to 1; rows created by the parent stack get it from
        /// BoardBranchService.GetLayerRation instead.
        /// </summary>
        private int sizeRation = 1;

        public LayerSectionViewModel(BranchSectionStackViewModel documentViewModel, ILayer layer) : base(documentViewModel)
        {
            SourceLayer = layer;
            // Keeps the parent as IBranchSectionStackData so the intrusion flags can read its
            // intrusion getters.
            SourceStack = documentViewModel;
            ValidationManager.ExternalValidationTarget = SourceLayer;
        }

        public ILayer SourceLayer { get; }

        public IBranchSectionStackData SourceStack { get; }

        public LayerId? LayerId => SourceLayer?.LayerId;

        public Guid? StackSectionId => SourceStack?.Id;

        public string LayerDisplayName => SourceLayer?.DisplayName;

        public string ShortDisplayName => SourceLayer?.ShortDisplayName;

        public string LayerName
        {
            get => layerName;
            set
            {
                SetAndNotify(ref layerName, value, nameof(LayerName));
            }
        }

        public string LayerType
        {
            get => layerType;
            set
            {
                SetAndNotify(ref layerType, value, nameof(LayerType));
            }
        }

        public string Thickness
        {
            get => thickness;
            set
            {
                SetAndNotify(ref thickness, value, nameof(Thickness));
            }
        }

        public int SizeRation
        {
            get => sizeRation;
            set
            {
                SetAndNotify(ref sizeRation, value, nameof(SizeRation));
            }
        }

        /// <summary>
        /// Uses the parent's intrusion getters, so a default MaterialUsage on the parent turns
        /// these flags off; air-gap rows never report intrusions.
        /// </summary>
        public bool HasLeftIntrusion => !IsAirGap && SourceStack != null && (SourceStack.IntrusionLeftBottom.Value > 0 || SourceStack.IntrusionLeftTop.Value > 0);

        public bool HasRightIntrusion => !IsAirGap && SourceStack != null && (SourceStack.IntrusionRightBottom.Value > 0 || SourceStack.IntrusionRightTop.Value > 0);

        public bool IsShared => SourceLayer?.IsShared ?? false;

        public bool IsAirGap => SourceLayer == null;

        /// <summary>
        /// Each type flag is false when there is no layer, because the null-conditional call yields
        /// null and null == true is false.
        /// </summary>
        public bool IsOverlay => SourceLayer?.IsOverlay() == true;
        public bool IsSolderMask => SourceLayer?.IsSolderMask() == true;
        public bool IsSurfaceFinish => SourceLayer?.IsSurfaceFinish() == true;
        public bool IsElectric => SourceLayer?.IsElectric() == true;
        public bool IsIsolationCore => SourceLayer?.IsIsolationCore() == true;
        public bool IsIsolationPrepreg => SourceLayer?.IsIsolationPrepreg() == true;
        public bool IsIsolation => SourceLayer?.IsIsolation() == true;
        public bool IsAdhesive => SourceLayer?.IsAdhesive() == true;
        public bool IsPlating => SourceLayer?.IsPlating() == true;
        public bool IsStiffener => SourceLayer?.IsStiffener() == true;
        public bool IsMisc => SourceLayer?.IsMisc() == true;
        public bool IsMarking => SourceLayer?.IsMarking() == true;

        /// <summary>
        /// These flags and MaterialMismatchReason are plain auto-properties with no change
        /// notification, unlike the text properties above.
        /// </summary>
        public bool IsOverlapped { get; set; }

        public bool IsMaterialsMismatched { get; set; }

        public bool IsNotCriticalMaterialsMismatch { get; set; }

        public bool IsOuterLayer { get; set; }
        public string MaterialMismatchReason { get; set; }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            if (SourceLayer == null)
            {
                return;
            }
            else
            {
                UpdateLayerPropertiesFromSource();
            }
        }

        /// <summary>
        /// Builds the text before entering NewUpdateFromSourceScope. LayerNumber 3 gives "L3" and
        /// no number gives an empty name; LayerType is null when the layer has no Type; a thickness
        /// of zero or less shows as empty rather than as a value.
        /// </summary>
        private void UpdateLayerPropertiesFromSource()
        {
            if (!IsValidSourceObject())
                return;

            var layerNumber = SourceLayer.LayerNumber.HasValue ? $"L{SourceLayer.LayerNumber.Value}" : string.Empty;
            var layerType = SourceLayer.Type?.DisplayName;

            using (NewUpdateFromSourceScope())
            {
                LayerName = layerNumber;
                LayerType = layerType;
                Thickness = SourceLayer.Thickness.Value > 0 ? SourceLayer.Thickness.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// A null LayerId counts as valid. Otherwise the layer's StackId must be a key of the
        /// document's stacks and its Id a key of that stack's layers; if either lookup fails, the
        /// row keeps its previous text.
        /// </summary>
        private bool IsValidSourceObject()
        {
            if (LayerId == null)
                return true;

            var layerId = LayerId.Value;
            var stackup = Document.Stackup.Stacks;

            if (!stackup.ContainsKey(layerId.StackId))
                return false;

            var stack = stackup.GetByKey(layerId.StackId);
            return stack.Layers.ContainsKey(layerId.Id);
        }

        /// <summary>
        /// Follows the same pattern as the stack view model, but keeps only the annotations on
        /// SourceLayer.
        /// </summary>
        protected override IValidationResult ExternalValidateCore()
        {
            return new ValidationResult(Document.ValidationResult.ValidationContext, Document.ValidationResult.GetAnnotationsForTarget(SourceLayer));
        }

    }
}
