/*
 * Edits a layer pair taken from a ComponentLayerViewModel. Initialize copies the pair's name, kind
 * and top and bottom layer numbers into editable properties, and ApplyChanges writes the edits
 * back, sending number changes through BoardConfigurationModel.EditLayerPair. The number setters
 * run a delegate supplied by the caller, which sets IsValid and picks an error message. Choosing a
 * pair kind can replace the name with that kind's description. IsChanged is true only when a value
 * differs from the source layer, or the forced flag is set, and IsValid also holds.
 */
using Melnotro.Controls.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using RT_PCB;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class LayerPairEditorViewModel: LayerEditorViewModel
    {
        /// <summary>
        /// Returns whether current is acceptable, given the other side's number and the pair being
        /// edited. On failure, the out code selects the message in ValidateLayerNumber.
        /// </summary>
        public delegate bool ValidationDelegate(int current, int other, ComponentLayerViewModel currrentPairLayer, out NumberValidationCodeEnum error);

        #region Private Fields

        ComponentLayerViewModel layer;
        TMechanicalLayerPairKind layerPairKind;

        /// <summary>
        /// Set once the name is assigned outside loading. After that, a kind change renames only
        /// while the name still equals the old kind's description.
        /// </summary>
        bool isNameDefined;
        /// <summary>
        /// True only inside Initialize, so the property assignments there neither mark the name as
        /// defined nor trigger automatic naming.
        /// </summary>
        bool isloading;
        bool isNameChanged;
        bool isForced;

        int topLayerNumber;
        int bottomLayerNumber;

        ValidationDelegate layersNumberValidation;

        #endregion

        #region Properties
        public TMechanicalLayerPairKind LayerPairKind
        {
            get { return layerPairKind; }
            set
            {
                // Example: the name equals the description of the current kind and another kind is
                // chosen. The name becomes the new kind's description. Choosing Other leaves the
                // name unchanged.
                if (!isNameDefined || LayerName == LayerKindHelper.GetLayerPairKindDescription(LayerPairKind, false))
                {
                    if (value != TMechanicalLayerPairKind.eMechanicalLayerPairOther && !isloading && !isNameChanged)
                    {
                        LayerName = LayerKindHelper.GetLayerPairKindDescription(value, true);
                    }
                }

                layerPairKind = value;
                RaisePropertyChanged("LayerPairKind");
                RaisePropertyChanged("IsChanged");
            }
        }

        public int TopLayerNumber
        {
            get { return topLayerNumber; }
            set
            {
                topLayerNumber = value;
                RaisePropertyChanged("TopLayerNumber");
                RaisePropertyChanged("IsChanged");

                // The returned message is dropped here. The call matters because it updates
                // IsValid.
                ValidateProperty("TopLayerNumber");
            }
        }

        public int BottomLayerNumber
        {
            get { return bottomLayerNumber; }
            set
            {
                bottomLayerNumber = value;
                RaisePropertyChanged("BottomLayerNumber");
                RaisePropertyChanged("IsChanged");

                ValidateProperty("BottomLayerNumber");
            }
        }

        public ObservableCollectionEx<LayerPairKindLookupItem> AvailableLayerPairKinds { get; private set; }
        #endregion

        #region Functions

        public void Initialize(ComponentLayerViewModel pairLayer,
            ObservableCollectionEx<LayerPairKindLookupItem> availableLayerPairKinds,
            ValidationDelegate validation,
            bool forceChanged = false)
        {
            // The number setters run before layersNumberValidation is assigned. On the first load,
            // their validation therefore finds no delegate and IsValid keeps its previous value.
            isloading = true;
            layer = pairLayer;
            LayerName = pairLayer.Name;
            LayerPairKind = pairLayer.PairKind;
            TopLayerNumber = layer.Top.LayerNumber;
            BottomLayerNumber = layer.Bottom.LayerNumber;

            AvailableLayerPairKinds = availableLayerPairKinds;
            layersNumberValidation = validation;
            isNameDefined = pairLayer.IsNameDefined;
            // The name counts as changed when it differs from the default built from the top and
            // bottom short names.
            isNameChanged = pairLayer.Name != LayerNameGeneratorHelper.GetLayerPairDefaultName(layer.Top.ShortName, layer.Bottom.ShortName);
            isForced = forceChanged;
            isloading = false;
        }


        protected override void OnLayerNameSet()
        {
            if (!isloading)
            {
                isNameDefined = true;
            }
        }

        protected override bool GetIsChanged()
        {
            if (layer.Name != LayerName
                || TopLayerNumber != layer.Top.LayerNumber
                || BottomLayerNumber != layer.Bottom.LayerNumber
                || LayerPairKind != layer.PairKind
                || this.isForced)
            {
                if (IsValid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The edited number is passed first and the opposite side's number second. Other property
        /// names have no rule.
        /// </summary>
        protected override string ValidateProperty(string propertyName)
        {
            if (propertyName == "TopLayerNumber")
            {
                return ValidateLayerNumber(TopLayerNumber, BottomLayerNumber);
            }
            else if (propertyName == "BottomLayerNumber")
            {
                return ValidateLayerNumber(BottomLayerNumber, TopLayerNumber);
            }
            return null;
        }

        string ValidateLayerNumber(int currentlayerNumber, int otherLayerNumber)
        {
            // With no delegate there is no error, and IsValid is left as it was.
            if (layersNumberValidation == null)
            {
                return null;
            }

            NumberValidationCodeEnum error = NumberValidationCodeEnum.LayerNoError;
            IsValid = layersNumberValidation(currentlayerNumber, otherLayerNumber, layer, out error);

            if (!IsValid)
            {
                switch (error)
                {
                    case NumberValidationCodeEnum.LayerInUsed:
                        return "Layer number already in use";
                    case NumberValidationCodeEnum.LayerOutOfRange:
                        return string.Format("Layer number must be in range from 1 to {0}", 1024);
                }
            }
            return null;
        }

        public override bool IsLayerPairEditor
        {
            get { return true; }
        }

        /// <summary>
        /// Numbers are compared as text with the short names, and a side that has not changed is
        /// passed as -1. Example: Top 3 with ShortName "3" and Bottom 5 with ShortName "4" calls
        /// EditLayerPair(kind, model, -1, 5, isNew).
        /// </summary>
        public void ApplyChanges(BoardConfigurationModel boardModel, ComponentLayerViewModel pairLayer, bool isNew = false)
        {
            if (layer.PairKind != LayerPairKind)
            {
                layer.PairKind = LayerPairKind;
            }

            if (layer.Name != LayerName)
            {
                layer.Name = LayerName;
            }
            var top = TopLayerNumber.ToString();
            var bottom = BottomLayerNumber.ToString();

            if (layer.Top.ShortName != top || layer.Bottom.ShortName != bottom)
            {
                boardModel.EditLayerPair(layerPairKind, pairLayer.MechanicalModel,
                    layer.Top.ShortName == top ? -1 : TopLayerNumber,
                    layer.Bottom.ShortName == bottom ? -1 : BottomLayerNumber,
                    isNew);
            }
        }
        #endregion
    }
}
