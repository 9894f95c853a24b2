/*
 * Wraps one impedance profile of a stackup document as an editable view model.
 * UpdateFromSourceCore copies the profile's values in, and UpdateFromSource runs again whenever a
 * matching ImpedanceProfileChangedMessage arrives. Edits to the four editable properties are sent
 * back through the document's impedance profile editor. Validation shows the profile's own
 * annotations, plus one summary error when the profile or any of its transmission lines has
 * errors.
 */
using System;
using System.Linq;
using Melnotro.Data;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Services.CompoundActions;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Properties;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.ExtensibleLibraries.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ImpedanceProfileViewModel : DocumentViewChildViewModelBase, IImpedanceProfileData
    {
        public const string CViewId = "ImpedanceProfile";

        /// <summary>
        /// Kept so UpdateFromSourceCore can tell the parent, when it implements
        /// IIntegrationDataSource, that this profile was refreshed.
        /// </summary>
        private DocumentViewChildViewModelBase parentViewModel;
        /// <summary>
        /// Builds a per-profile id, e.g. "ImpedanceProfile." followed by the guid; a null id gives
        /// "ImpedanceProfile.(Null)". ViewId passes a non-nullable Guid, so it always takes the
        /// first branch.
        /// </summary>
        public static string GetViewId(Guid? impedanceProfileId)
        {
            return impedanceProfileId != null ?
                $"{CViewId}.{impedanceProfileId}" :
                "ImpedanceProfile.(Null)";
        }

        public ImpedanceProfileViewModel(DocumentViewChildViewModelBase documentChildViewModel, IImpedanceProfile impedanceProfile)
            : base(documentChildViewModel)
        {
            parentViewModel = documentChildViewModel;
            SourceImpedanceProfile = impedanceProfile;
            // Makes the base validation manager check the domain profile rather than this view
            // model; ExternalValidateCore below supplies its annotations.
            ValidationManager.ExternalValidationTarget = SourceImpedanceProfile;
        }

        public override string ViewId => GetViewId(SourceImpedanceProfile.Id);

        #region ImpedanceProfile Properties

        public IImpedanceProfile SourceImpedanceProfile { get; }

        public Guid Id => SourceImpedanceProfile.Id;
        public string AutoName => SourceImpedanceProfile.AutoName;

        private string customName;
        public string CustomName
        {
            get { return customName; }
            // Each editable setter passes UpdateSourceProfile as its change callback, which is how
            // user edits reach the document.
            set { SetAndNotify(ref customName, value, () => CustomName, UpdateSourceProfile); }
        }

        private ImpedanceProfileType type;
        public ImpedanceProfileType Type
        {
            get { return type; }
            set { SetAndNotify(ref type, value, () => Type, UpdateSourceProfile); }
        }

        private ElectricResistanceValue impedance;
        public ElectricResistanceValue Impedance
        {
            get { return impedance; }
            set { SetAndNotify(ref impedance, value, () => Impedance, UpdateSourceProfile); }
        }

        private RelativePercentValue tolerance;

        public RelativePercentValue Tolerance
        {
            get { return tolerance; }
            set { SetAndNotify(ref tolerance, value, () => Tolerance, UpdateSourceProfile); }
        }
        #endregion //ImpedanceProfile Properties

        #region >Calculated Properties

        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            // DisplayName and CanEdit have private setters because they are derived only in
            // UpdateFromSourceCore and never edited by the user.
            private set { SetAndNotify(ref displayName, value, () => DisplayName); }
        }

        private bool canEdit;
        public bool CanEdit
        {
            get { return canEdit; }
            private set { SetAndNotify(ref canEdit, value, () => CanEdit); }
        }

        #endregion //Calculated Properties

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            // Registered and unregistered in pairs, so the handler only runs while the base class
            // keeps this view model subscribed.
            Messenger.Register<ImpedanceProfileChangedMessage>(this, this.OnImpedanceProfileChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<ImpedanceProfileChangedMessage>(this, this.OnImpedanceProfileChangedMessage);
        }

        private void OnImpedanceProfileChangedMessage(ImpedanceProfileChangedMessage message)
        {
            // Both ids must match. A message for another profile, or for the same profile id in
            // another open document, is ignored.
            if (message.ImpedanceProfileId == Id &&
                message.DocumentId == Document.DocumentId)
                UpdateFromSource();
        }

        private bool IsValidSourceObject()
        {
            // False once the profile has been removed from the document's stackup. Updates then
            // stop, and the view model keeps its last values.
            return Document.Stackup.ImpedanceProfiles.ContainsKey(SourceImpedanceProfile.Id);
        }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            if (!IsValidSourceObject())
                return;

            // The profile's four editable values are copied first, and only then is the display
            // name asked from the stackup info service.
            CustomName = SourceImpedanceProfile.CustomName;
            Type = SourceImpedanceProfile.Type;
            Impedance = SourceImpedanceProfile.Impedance;
            Tolerance = SourceImpedanceProfile.Tolerance;
            DisplayName = Document.StackupInfoService.GetImpedanceProfileDisplayName(SourceImpedanceProfile.Id);

            // Editing is offered only when the document provides an impedance profile editor, the
            // same service UpdateSourceProfile calls.
            CanEdit = Document.DocumentServices.ImpedanceProfileEditor != null;

            //Notify parent impendance profile updated.
            var parentViewModelAsIntegrationDataSource = parentViewModel as IIntegrationDataSource;

            // The null-conditional call skips the notification when the parent does not implement
            // IIntegrationDataSource.
            parentViewModelAsIntegrationDataSource?.NotifyIntegrationServices();
        }

        private void UpdateSourceProfile()
        {
            // Runs the editor call under an action name built from the resource format and the
            // current DisplayName.
            UpdateSource(
                String.Format(Resources.UIAction_ChangeImpedanceProfileProperty, DisplayName),
                () => Document.DocumentServices.ImpedanceProfileEditor.UpdateImpedanceProfile(this));
        }

        protected override IValidationResult ExternalValidateCore()
        {
            // This overriden method is needed because we need to validate the SourceImpedanceProfile
            // but do not want to validate its Stackup layers.
            return new ValidationResult(
                Document.ValidationResult.ValidationContext,
                Document.ValidationResult.GetAnnotationsForTarget(SourceImpedanceProfile));
        }

        protected override ValidationResult GetOverallValidationResult()
        {
            // Selects document errors whose target is this profile, or a transmission line whose
            // Id.ProfileId equals this profile's id.
            var childViewItemErrors = Document.ValidationResult.Errors.Where(x =>
            {
                var impedanceProfile = x.Target as IImpedanceProfile;
                if (impedanceProfile != null && impedanceProfile.Id == Id)
                    return true;

                var line = x.Target as ITransmissionLine;
                if (line != null && line.Id.ProfileId == Id)
                    return true;

                return false;
            });

            var result = base.GetOverallValidationResult();
            // However many such errors exist, at most one summary annotation with no target is
            // added, after the base result is built.
            if (childViewItemErrors.Any())
                result.Annotations.Add(new ValidationAnnotation(target: null, propertyName: null,
                    errorMessage: "Impedance Deviation(s) found", severity: ValidationSeverity.Error));

            return result;
        }
    }
}
