/*
 * Provides the insert, move, update, delete and export operations for the stack-up's impedance
 * profiles. Each public mutator follows the same path: it opens an editor scope, runs a virtual
 * Validate method against the scope's stack-up, throws if that method returns a message, runs the
 * matching virtual Operation method against the scope's data model, and then completes the scope.
 * Each Can method calls the same validator against the document's current stack-up, so a derived
 * editor that overrides a validator changes both the Can check and the real operation. A default
 * insert also gives the new profile a display name that no other profile already uses.
 */
using System;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    /// <summary>
    /// Editor for impedance profiles that pairs each public Can/Do method with a protected virtual
    /// validator and worker that derived editors can override.
    /// </summary>
    public class ImpedanceProfileEditorBase : StackupEntityEditorBase, IImpedanceProfileEditorInternal
    {
        public ImpedanceProfileEditorBase(IStackupDocumentInternal document) : base(document)
        {
        }

        /// <summary>
        /// Runs the same validator the insert uses, but against the live document stack-up and
        /// without opening a scope, so nothing is changed.
        /// </summary>
        public bool CanInsertDefaultImpedanceProfile(ImpedanceProfileType type, Guid? refImpedanceProfileId, bool insertBefore) => 
            this.ValidateInsertDefaultImpedanceProfileOperation(this.Document.Stackup, type, refImpedanceProfileId, insertBefore) == null;

        public IImpedanceProfile InsertDefaultImpedanceProfile(ImpedanceProfileType type, Guid? refImpedanceProfileId, bool insertBefore)
        {
            // Validating inside the scope checks the scope's stack-up, which is the same state the
            // data model below will change.
            using (IEditorScope editorScope = this.BeginEditorScope())
            {
                string s = this.ValidateInsertDefaultImpedanceProfileOperation(editorScope.Stackup, type, refImpedanceProfileId, insertBefore);
                if (s != null)
                {
                    // A non-null validator result is the error text, so callers see the same
                    // message the validator produced.
                    throw new Exception(s);
                }
                
                IImpedanceProfile impedanceProfile = this.InsertDefaultImpedanceProfileOperation(editorScope.StackupDataModel, type, refImpedanceProfileId, insertBefore);
                // Complete is reached only when validation and the operation both succeed, so an
                // exception leaves the scope disposed without it.
                editorScope.Complete();
                return impedanceProfile;
            }
        }

        public bool CanInsertImpedanceProfile(IImpedanceProfileData impedanceProfileData, Guid? refImpedanceProfileId, bool insertBefore) => 
            this.ValidateInsertImpedanceProfileOperation(this.Document.Stackup, impedanceProfileData, refImpedanceProfileId, insertBefore) == null;

        public IImpedanceProfile InsertImpedanceProfile(IImpedanceProfileData impedanceProfileData, Guid? refImpedanceProfileId, bool insertBefore)
        {
            using (IEditorScope editorScope = this.BeginEditorScope())
            {
                // Rejects an empty or duplicate id before anything is written.
                string s = this.ValidateInsertImpedanceProfileOperation(editorScope.Stackup, impedanceProfileData, refImpedanceProfileId, insertBefore);
                if (s != null)
                {
                    throw new Exception(s);
                }
                
                IImpedanceProfile impedanceProfile = this.InsertImpedanceProfileOperation(editorScope.StackupDataModel, impedanceProfileData, refImpedanceProfileId, insertBefore);
                editorScope.Complete();
                return impedanceProfile;
            }
        }

        public bool CanMoveImpedanceProfile(Guid impedanceProfileId, Guid refImpedanceProfileId, bool insertBefore) => 
            this.ValidateMoveImpedanceProfileOperation(this.Document.Stackup, impedanceProfileId, refImpedanceProfileId, insertBefore) == null;

        public void MoveImpedanceProfile(Guid impedanceProfileId, Guid refImpedanceProfileId, bool insertBefore)
        {
            using (IEditorScope editorScope = this.BeginEditorScope())
            {
                // Both the moved profile and the reference profile must already exist, or this
                // throws before anything moves.
                string s = this.ValidateMoveImpedanceProfileOperation(editorScope.Stackup, impedanceProfileId, refImpedanceProfileId, insertBefore);
                if (s != null)
                {
                    throw new Exception(s);
                }
                
                this.MoveImpedanceProfileOperation(editorScope.StackupDataModel, impedanceProfileId, refImpedanceProfileId, insertBefore);
                editorScope.Complete();
            }
        }

        public bool CanUpdateImpedanceProfile(IImpedanceProfileData impedanceProfileData) => 
            this.ValidateUpdateImpedanceProfileOperation(this.Document.Stackup, impedanceProfileData) == null;

        public void UpdateImpedanceProfile(IImpedanceProfileData impedanceProfileData)
        {
            using (IEditorScope editorScope = this.BeginEditorScope())
            {
                // The profile is found through the Id carried inside the data object, so that Id
                // must belong to an existing profile.
                string s = this.ValidateUpdateImpedanceProfileOperation(editorScope.Stackup, impedanceProfileData);
                if (s != null)
                {
                    throw new Exception(s);
                }
                
                this.UpdateImpedanceProfileOperation(editorScope.StackupDataModel, impedanceProfileData);
                editorScope.Complete();
            }
        }

        public bool CanDeleteImpedanceProfile(Guid impedanceProfileId) => 
            this.ValidateDeleteImpedanceProfileOperation(this.Document.Stackup, impedanceProfileId) == null;

        public void DeleteImpedanceProfile(Guid impedanceProfileId)
        {
            using (IEditorScope editorScope = this.BeginEditorScope())
            {
                // Deleting an unknown id throws here rather than being ignored.
                string s = this.ValidateDeleteImpedanceProfileOperation(editorScope.Stackup, impedanceProfileId);
                if (s != null)
                {
                    throw new Exception(s);
                }
                
                this.DeleteImpedanceProfileOperation(editorScope.StackupDataModel, impedanceProfileId);
                editorScope.Complete();
            }
        }

        /// <summary>
        /// The base class accepts every default-insert request, including a null reference id, and
        /// derived editors can override this to add checks.
        /// </summary>
        protected virtual string ValidateInsertDefaultImpedanceProfileOperation(IStackup stackup, ImpedanceProfileType type, Guid? refImpedanceProfileId, bool insertBefore)
        {
            return null;
        }

        /// <summary>
        /// Inserts a new profile with default values, then loops until its display name is unique
        /// among the other profiles, ignoring letter case. On the first pass, i becomes 1 and the
        /// profile keeps only its auto name. If that name clashes, the second pass sets the custom
        /// name "2", the third sets "3", and so on. The profile is inserted before naming because
        /// both the auto name and the display name are looked up by the profile's id.
        /// </summary>
        protected virtual IImpedanceProfile InsertDefaultImpedanceProfileOperation(StackupDataModel stackupDataModel, ImpedanceProfileType type, Guid? refImpedanceProfileId, bool insertBefore)
        {
            IStackup stackup = stackupDataModel.Stackup;
            ImpedanceProfileData data = this.CreateDefaultImpedanceProfileData(stackup, type);
            IImpedanceProfile newImpedanceProfile = stackupDataModel.InsertImpedanceProfile(data.Id, data, refImpedanceProfileId, insertBefore);
            var i = 0;
            string displayName;
            do
            {
                string autoProfileName = stackupDataModel.StackupInfoService.GetImpedanceProfileAutoName(newImpedanceProfile.Id);
                // The auto name is fetched again on each pass and stored before the display name
                // is read.
                stackupDataModel.UpdateImpedanceProfileAutoName(newImpedanceProfile.Id, autoProfileName);
                i++;
                if (i > 1)
                {
                    // A custom name is set only after the first clash, so a profile whose auto
                    // name is already unique never gets a custom name.
                    stackupDataModel.UpdateImpedanceProfileCustomName(newImpedanceProfile.Id, i.ToString());
                }

                displayName = this.Document.StackupInfoService.GetImpedanceProfileDisplayName(newImpedanceProfile.Id);
            } while (stackup.ImpedanceProfiles.Any(ip => ip != newImpedanceProfile && string.Equals(this.Document.StackupInfoService.GetImpedanceProfileDisplayName(ip.Id), displayName, StringComparison.OrdinalIgnoreCase)));
            return newImpedanceProfile;
        }

        protected virtual string ValidateInsertImpedanceProfileOperation(IStackup stackup, IImpedanceProfileData impedanceProfileData, Guid? refImpedanceProfileId, bool insertBefore)
        {
            // Guid.Empty is rejected because every profile is stored under its id and an empty id
            // cannot be used as a key.
            if (impedanceProfileData.Id.Equals(Guid.Empty))
            {
                return "Impedance profile id can not be empty";
            }
            // Ids must be unique in the ImpedanceProfiles collection, so supplying an existing id
            // fails instead of replacing that profile.
            if (stackup.ImpedanceProfiles.ContainsKey(impedanceProfileData.Id))
            {
                return $"Duplicate impedance profile id: {impedanceProfileData.Id}";
            }
            
            return null;
        }

        protected virtual IImpedanceProfile InsertImpedanceProfileOperation(StackupDataModel stackupDataModel, IImpedanceProfileData impedanceProfileData, Guid? refImpedanceProfileId, bool insertBefore)
        {
            // The caller's data is inserted under the data's own Id, which the validator has
            // already checked as non-empty and unused.
            return stackupDataModel.InsertImpedanceProfile(impedanceProfileData.Id, impedanceProfileData, refImpedanceProfileId, insertBefore);
        }

        protected virtual string ValidateMoveImpedanceProfileOperation(IStackup stackup, Guid impedanceProfileId, Guid refImpedanceProfileId, bool insertBefore)
        {
            // Unlike insert, a move needs a non-null reference id that also names an existing
            // profile.
            if (!stackup.ImpedanceProfiles.ContainsKey(impedanceProfileId))
            {
                return $"Impedance profile not found: {impedanceProfileId}";
            }
            if (!stackup.ImpedanceProfiles.ContainsKey(refImpedanceProfileId))
            {
                return $"Reference impedance profile not found: {refImpedanceProfileId}";
            }
            
            return null;
        }

        protected virtual void MoveImpedanceProfileOperation(StackupDataModel stackupDataModel, Guid impedanceProfileId, Guid refImpedanceProfileId, bool insertBefore)
        {
            // Whether the profile goes before or after the reference profile depends on
            // insertBefore.
            stackupDataModel.MoveImpedanceProfile(impedanceProfileId, refImpedanceProfileId, insertBefore);
        }

        protected virtual string ValidateUpdateImpedanceProfileOperation(IStackup stackup, IImpedanceProfileData impedanceProfileData)
        {
            if (!stackup.ImpedanceProfiles.ContainsKey(impedanceProfileData.Id))
            {
                return $"Impedance profile not found: {impedanceProfileData.Id}";
            }
            
            return null;
        }

        protected virtual void UpdateImpedanceProfileOperation(StackupDataModel stackupDataModel, IImpedanceProfileData impedanceProfileData)
        {
            // The whole data object is passed with its Id, and the data model applies it to the
            // matching profile.
            stackupDataModel.UpdateImpedanceProfile(impedanceProfileData.Id, impedanceProfileData);
        }

        protected virtual string ValidateDeleteImpedanceProfileOperation(IStackup stackup, Guid impedanceProfileId)
        {
            if (!stackup.ImpedanceProfiles.ContainsKey(impedanceProfileId))
            {
                return $"Impedance profile not found: {impedanceProfileId}";
            }
            
            return null;
        }

        protected virtual void DeleteImpedanceProfileOperation(StackupDataModel stackupDataModel, Guid impedanceProfileId)
        {
            stackupDataModel.DeleteImpedanceProfile(impedanceProfileId);
        }

        /// <summary>
        /// Each default profile gets a fresh Guid, a target impedance of 50 ohms and a tolerance of
        /// 10 percent, with the requested type.
        /// </summary>
        protected virtual ImpedanceProfileData CreateDefaultImpedanceProfileData(IStackup stackup, ImpedanceProfileType type)
        {
            return new ImpedanceProfileData
            {
                Id = Guid.NewGuid(),
                Type = type,
                Impedance = 50 * Melnotro.Data.Dimensional.ElectricResistance.Ohm,
                Tolerance = (Melnotro.Data.Dimensional.RelativePercentValue)(10 * Melnotro.Data.Dimensional.Relative.Percent)
            };
        }

        /// <summary>
        /// Export needs only an existing profile id; the target solution name is not validated
        /// here.
        /// </summary>
        protected virtual string ValidateExportImpedanceProfileOperation(IStackup stackup, Guid impedanceProfileId)
        {
            if (!stackup.ImpedanceProfiles.ContainsKey(impedanceProfileId))
            {
                return $"Impedance profile not found: {impedanceProfileId}";
            }

            return null;
        }

        public bool CanExportImpedanceProfile(Guid impedanceProfileId) => this.ValidateExportImpedanceProfileOperation(this.Document.Stackup, impedanceProfileId) == null;

        /// <summary>
        /// Export runs inside an editor scope and follows the same validate, throw, operate,
        /// complete sequence as the editing methods.
        /// </summary>
        public void ExportImpedanceProfile(Guid impedanceProfileId, string solutionFullName)
        {
            using (IEditorScope editorScope = this.BeginEditorScope())
            {
                string s = this.ValidateExportImpedanceProfileOperation(editorScope.Stackup, impedanceProfileId);
                if (s != null)
                {
                    throw new Exception(s);
                }

                this.ExportImpedanceProfileOperation(editorScope.StackupDataModel, impedanceProfileId, solutionFullName);
                editorScope.Complete();
            }
        }

        protected virtual void ExportImpedanceProfileOperation(StackupDataModel stackupDataModel, Guid impedanceProfileId, string solutionFullName)
        {
            // The data model handles the actual export of the profile to the named solution.
            stackupDataModel.ExportImpedanceProfileToSimbeor(impedanceProfileId, solutionFullName);
        }
    }
}
