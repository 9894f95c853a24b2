/*
 * Edits a single mechanical layer. Initialize copies the name, number and kind from a
 * MechanicalLayerViewModel and stores two number predicates. ApplyChanges writes the name, kind
 * and number back to a layer. Changing the kind renames the layer to that kind's description while
 * the name is still the default or the previous kind's description. ValidateProperty checks
 * LayerNumber against both predicates in turn and sets IsValid. GetIsChanged requires IsValid
 * together with either a difference from the source layer or the forced flag.
 */
using System;
using Melnotro.Controls.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using DevExpress.Mvvm;
using RT_PCB;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class MechanicalLayerEditorViewModel : LayerEditorViewModel
    {
        #region Private Fields

        MechanicalLayerViewModel layer;
        Predicate<int> layerNumberValidationAccess;
        Predicate<int> layerNumberValidationAvailable;

        TMechanicalLayerKind mechLayerKind;

        bool isNameChanged;
        bool isForced;
        #endregion

        #region Properties
        /// <summary>
        /// Reads layer, so it must not be evaluated before Initialize has run.
        /// </summary>
        public bool IsDefaultName
        {
            get { return LayerName == LayerNameGeneratorHelper.GetLayerDefaultName(layer.ShortName); }
        }

        public TMechanicalLayerKind MechLayerKind
        {
            get { return mechLayerKind; }
            set
            {
                
                // The layer is renamed only when all of these hold: the current name is the
                // default or the old kind's description, the new kind is not Other, and the name
                // was not custom when loaded.
                if (IsDefaultName || LayerName == LayerKindHelper.GetMechanicalLayerKindDescription(MechLayerKind))
                {
                     if (value != TMechanicalLayerKind.eMechanicalLayer_Other && !isNameChanged)
                    {
                        LayerName = LayerKindHelper.GetMechanicalLayerKindDescription(value);
                    }
                }
               
                mechLayerKind = value;
                RaisePropertyChanged("MechLayerKind");
                RaisePropertyChanged("IsChanged");
            }
        }

        int layerNumber;

        public int LayerNumber
        {
            get { return layerNumber; }
            set
            {
                layerNumber = value;
                RaisePropertyChanged("LayerNumber");
                RaisePropertyChanged("IsChanged");
            }
        }

        public ObservableCollectionEx<MechanicalLayerKindLookupItem> AvailableMechLayerKinds { get; private set; }
        #endregion

        #region Functions


        public void Initialize(MechanicalLayerViewModel mechLayer, ObservableCollectionEx<MechanicalLayerKindLookupItem> availableMechLayerKinds,
            Predicate<int> validationAccessible, Predicate<int> validationAvailability, bool forceChanged = false)
        {
            layer = mechLayer;
            LayerName = layer.Name;
            LayerNumber = layer.LayerNumber;
            // The field is set directly, which skips the setter's renaming, and the notifications
            // are raised by hand.
            mechLayerKind = layer.MechLayerKind;
            RaisePropertyChanged("MechLayerKind");
            RaisePropertyChanged("IsChanged");
            AvailableMechLayerKinds = availableMechLayerKinds;

            layerNumberValidationAccess = validationAccessible;
            layerNumberValidationAvailable = validationAvailability;
            isForced = forceChanged;
            // Compared against the source layer's name, so it records only whether the name was
            // custom when loaded.
            isNameChanged = layer.Name != LayerNameGeneratorHelper.GetLayerDefaultName(layer.ShortName);
        }

        protected override bool GetIsChanged()
        {
            if (layer.Name != LayerName || LayerNumber != layer.LayerNumber || MechLayerKind != layer.MechLayerKind|| isForced)
            {
                if (IsValid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both predicates must return true. Example: if the first fails, the duplicate message is
        /// returned and the second is not called. If the first passes and the second fails, the
        /// range message is returned.
        /// </summary>
        protected override string ValidateProperty(string propertyName)
        {
            if (propertyName == "LayerNumber")
            {
                IsValid = layerNumberValidationAccess(LayerNumber);
                if (!IsValid)
                {
                    return "Layer number already exist";
                }

                IsValid = layerNumberValidationAvailable(LayerNumber);
                if (!IsValid)
                {
                    return string.Format("Layer number should range from 1 to {0}", 1024);
                }
            }

            return null;
        }

        public void ApplyChanges(MechanicalLayerViewModel mechLayer)
        {
            // Name and kind are written before the number.
            ApplyChangesNameAndKind(mechLayer);
            ApplyChangesLayerNumber(mechLayer);
        }

        public void ApplyChangesLayerNumber(MechanicalLayerViewModel mechLayer)
        {
            if (mechLayer.LayerNumber != LayerNumber)
            {
                // The number is applied by writing its text to ShortName. LayerNumber itself is
                // not assigned here.
                mechLayer.ShortName = LayerNumber.ToString();
            }
        }

        public void ApplyChangesNameAndKind(MechanicalLayerViewModel mechLayer)
        {
            if (mechLayer.MechLayerKind != MechLayerKind)
            {
                mechLayer.MechLayerKind = MechLayerKind;
            }

            if (mechLayer.Name != LayerName)
            {
                mechLayer.Name = LayerName;
            }
        }

        #endregion
    }
}
