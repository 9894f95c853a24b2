/*
 * A view model that presents a component layer model as one tree item made of a top and a bottom
 * layer view model. Its displayed name comes from both sides' names. Setting Name or PairKind
 * rewrites both sides inside a pair of messages that switch layer updates off and back on.
 * Equality, the hash code and the item snapshot are all built from the two sides' model data.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    using System;
    using System.Linq;
    using System.Windows.Media;
    using DevExpress.Mvvm;
    using Infra;
    using Models;
    using RT_PCB;
    using ViewModels.Messages;

    public class ComponentLayerViewModel : NotifyPropertyBase, ILayerTreeItem, IUpdatableTreeItem, ILayerTreeItemEditor
    {
        private readonly IMessenger messenger;
        private readonly BoardConfigurationViewModel configViewModel;
        private readonly ComponentLayerModel model;
        private TopLayerViewModel top;
        private BottomLayerViewModel bottom;
        private bool inEditMode;

        public ComponentLayerViewModel(BoardConfigurationViewModel configViewModel,
            ComponentLayerModel model, IMessenger messenger)
        {
            this.configViewModel = configViewModel;
            this.model = model;
            this.messenger = messenger;
            // Both child view models wrap the model's own Top and Bottom and share this messenger.
            this.top = new TopLayerViewModel(model.Top, messenger);
            this.bottom = new BottomLayerViewModel(model.Bottom, messenger);
        }

        /// <summary>
        /// Null when the wrapped model is a plain component layer rather than a mechanical pair.
        /// </summary>
        public MechanicalLayerPairModel MechanicalModel => model as MechanicalLayerPairModel;

        public TopLayerViewModel Top
        {
            get { return top; }
            set
            {
                // A null assignment leaves the model and field unchanged but still raises the
                // change notification.
                if (value != null)
                {
                    model.Top = value.Model;
                    top = value;
                }
                RaisePropertyChanged(() => Top);
            }
        }

        public BottomLayerViewModel Bottom
        {
            get { return bottom; }
            set
            {
                if (value != null)
                {
                    model.Bottom = value.Model;
                    bottom = value;
                }
                RaisePropertyChanged(() => Bottom);
            }
        }

        /// <summary>
        /// A plain ComponentLayerModel is never editable. A mechanical pair is editable unless its
        /// kind is drill, holes or top/bottom.
        /// </summary>
        public bool IsEditable => model is MechanicalLayerPairModel 
            && PairKind != TMechanicalLayerPairKind.ePairKind_Drill
            && PairKind != TMechanicalLayerPairKind.ePairKind_Holes
            && PairKind != TMechanicalLayerPairKind.ePairKind_Top_Bottom;

        public bool IsReadOnly => !IsEditable;

        /// <summary>
        /// True only when both sides carry a qualifier and share the same base name.
        /// </summary>
        public bool IsNameDefined => Top.HasQualifier && Bottom.HasQualifier && Top.NameWithoutQualifier == Bottom.NameWithoutQualifier;

        public string ViewName
        {
            get
            {
                if (PairKind == TMechanicalLayerPairKind.ePairKind_Unspecified)
                {
                    return Name;
                }
                else
                {
                    // The kind description is appended only when it differs from the name. For
                    // example, a name "X" with description "Y" shows "X (Y)", while "Y" with "Y"
                    // shows just "Y".
                    return Name == LayerKindHelper.GetLayerPairKindDescription(PairKind)
                        ? Name
                        : $"{Name} ({LayerKindHelper.GetLayerPairKindDescription(PairKind)})";
                }
            }
        }

        public string Name
        {
            get
            {
                // Without a shared base name both full names are joined. For example, top "A" and
                // bottom "B" give "A/B".
                return IsNameDefined
                    ? Top.NameWithoutQualifier
                    : $"{Top.Name}/{Bottom.Name}";
            }

            set
            {
                // The true and false messages bracket both writes, so layer updates resume only
                // after the two sides carry the new name.
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));

                Top.NameWithoutQualifier = value;
                Bottom.NameWithoutQualifier = value;

                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged(() => ViewName);
            }
        }

        public TMechanicalLayerPairKind PairKind
        {
            get { return model.PairKind; }
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));

                // The names are replaced only when there is no shared name or it still equals the
                // old kind's description, so a custom shared name survives a kind change. Choosing
                // Unspecified never renames.
                if (!IsNameDefined || Top.NameWithoutQualifier == LayerKindHelper.GetLayerPairKindDescription(model.PairKind))
                {
                    if (value != TMechanicalLayerPairKind.ePairKind_Unspecified)
                    {
                        Top.NameWithoutQualifier = LayerKindHelper.GetLayerPairKindDescription(value, true);
                        Bottom.NameWithoutQualifier = LayerKindHelper.GetLayerPairKindDescription(value, true);
                    }
                }

                // The model takes the new kind before updates resume and before the configuration
                // refreshes its list of available kinds.
                model.PairKind = value;

                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                configViewModel.UpdateAvailableLayerPairKinds();
                RaisePropertyChanged(() => ViewName);
            }
        }

        /// <summary>
        /// Null when no entry in the configuration's kinds matches the current kind.
        /// </summary>
        public string LayerPairKindName => configViewModel.AllLayerPairKinds.FirstOrDefault(x => x.PairKind == model.PairKind)?.PairKindName;

        public string SourceName => model.SourceName;

        public string SourceIdentity => model.SourceIdentity;

        public override bool Equals(object obj)
        {
            var candidate = obj as ComponentLayerViewModel;
            if (candidate == null)
            {
                return false;
            }

            // Two items are equal when their top and bottom model Ids match. GetHashCode hashes
            // the same Id pair, so the two stay consistent.
            return Top.Model.Id == candidate.Top.Model.Id && Bottom.Model.Id == candidate.Bottom.Model.Id;
        }

        public override int GetHashCode()
        {
            return Tuple.Create(Top.Model.Id, Bottom.Model.Id).GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        public void Update()
        {
            Top.Update();
            Bottom.Update();
        }

        public bool InEditMode
        {
            // A read-only item always reports false, even when the flag was set.
            get { return !IsReadOnly && inEditMode; }
            set
            {
                inEditMode = value;
                RaisePropertyChanged(() => InEditMode);
            }
        }

        public string DisplayableTextForSearch => Name;

        public int GetItemSnapshot()
        {
            // The snapshot combines the name, each side's id, colour text and visibility. A null
            // colour is replaced by Transparent.
            return ViewModelHelper.GetViewItemSnapshot(Name ?? string.Empty,
                Top.ModelId, (Top?.Color ?? Brushes.Transparent).ToString(), Top.IsVisible,
                Bottom.ModelId, (Bottom?.Color ?? Brushes.Transparent).ToString(), Bottom.IsVisible);
        }
    }
}
