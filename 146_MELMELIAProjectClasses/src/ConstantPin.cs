/*
 * Represents a project setting that holds one device pin at a fixed drive value, and keeps a
 * matching constant provider on that pin's net. Resolve runs the check collection. Its resolve
 * check binds the ConstantPinRef through the project and the owning Board, then adds a nested
 * ConstantProvider to the pin's net. Detach undoes the binding and clears the checks. After
 * resolution, the State and Enabled setters keep the attached provider in step, and the provider
 * reads its value back from this pin each time it is asked.
 */
using System;
using JetBrains.Annotations;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public class ConstantPin : IPreambleItem, IComparable, IComparable<ConstantPin>, INote, IDeepEquatable<ConstantPin>, IErrorAndWarningObservable, IHasKey
    {
        /// <summary>
        /// Resolve check that wraps ResolveReferenceAndCheck. Resolve hands it the project before
        /// the checks run, and its Error property carries any failure message shown for this pin.
        /// </summary>
        [NotNull] private readonly ConstantPinErrorCheck m_checkResolved;

        /// <summary>
        /// Built in the constructor around the resolve check. Resolve, Attach and ClearAllChecks
        /// all work through this collection.
        /// </summary>
        [NotNull] protected readonly CheckCollection m_allChecks;

        [NotNull]
        public ConstantPinRef PinReference { get; }

        /// <summary>
        /// This is used in runtime by <see cref="ConstantProvider" />, based on which other ConstantProviders are available. Not stored in the file.
        /// </summary>
        public DriveValue State
        {
            get => m_state;
            set
            {
                // No need to detach from the net; that will be done when detaching the pin.
                if (value == m_state)
                {
                    return;
                }

                // Getting rid of a non-NA ConstantProvider requires it to be detached, so that the net can be updated correctly.
                if (m_state != DriveValue.NotApplicable)
                {
                    this.PinReference.ConstantProvider?.Detach();
                    // Clearing the reference matters: the creation block below only runs while
                    // ConstantProvider is null.
                    this.PinReference.ConstantProvider = null;
                }

                m_state = value;

                // If the constant is no longer needed, exit; its provider was deleted above.
                if (m_state == DriveValue.NotApplicable)
                {
                    return;
                }

                // Otherwise, create a new provider and attach it to the net (an unresolved pin gets
                // its provider when it resolves)
                if (this.Resolved && this.PinReference.ConstantProvider == null)
                {
                    // Example: a change from one non-NotApplicable value to another detaches the
                    // old provider above and builds a new one here. A change away from
                    // NotApplicable has nothing to detach and only adds a provider.
                    ConstantProvider constantProvider = new(this, this.PinReference.NCPin, this.m_enabled);
                    this.PinReference.NCPin.Net.AddConstantProvider(constantProvider, null);
                    this.PinReference.ConstantProvider = constantProvider;
                }
            }
        }

        /// <summary>
        /// Setting this also updates ConstantProviderIsDisabled on any attached provider. A
        /// disabled provider reports NotApplicable instead of the pin's state.
        /// </summary>
        public bool Enabled
        {
            get => m_enabled;
            set
            {
                m_enabled = value;
                if (this.PinReference.ConstantProvider != null)
                {
                    this.PinReference.ConstantProvider.ConstantProviderIsDisabled = !value;
                }
            }
        }

        public FileLocation Location { get; set; }

        /// <summary>
        /// Becomes true only after ResolveReferenceAndCheck has added a provider to the net. Detach
        /// sets it back to false.
        /// </summary>
        public bool Resolved { get; protected set; }

        [NotNull]
        public string Note { get => m_note; set => m_note = Guard.AgainstNull(value, nameof(value)); }

        /// <summary>
        /// Joins the device reference and the pin name with a dot, for example device U1 and pin 5
        /// give "U1.5". The board name is not part of the key.
        /// </summary>
        public string Key => this.PinReference.Device.Reference + "." + this.PinReference.Pin;

        private DriveValue m_state;

        private bool m_enabled;

        [NotNull]
        private string m_note = "";

        /// <summary>
        /// Must be assigned before Resolve, because resolution passes Board.NCBoard to the pin
        /// reference.
        /// </summary>
        internal Board Board { get; set; }

        /// <summary>
        /// Writes m_state directly rather than through State, so the constructor creates or
        /// detaches no provider. The pin starts unresolved.
        /// </summary>
        public ConstantPin([NotNull] ConstantPinRef reference, DriveValue state, bool enabled)
        {
            this.PinReference = reference;
            this.m_state = state;
            this.Resolved = false;
            this.m_checkResolved = new(ResolveReferenceAndCheck);
            // The resolve check is created first because the collection is built around it.
            this.m_allChecks = new(m_checkResolved);
            // Uses the property, but no provider exists yet, so only m_enabled changes.
            this.Enabled = enabled;
        }

        /// <summary>
        /// Resolves the pin, i.e. finds the device, sets it as a constant, and adds a constant provider to its net.
        /// </summary>
        public bool Resolve([NotNull] Project project)
        {
            // Stores the project on the check so that CheckAll can pass it to
            // ResolveReferenceAndCheck. The method returns CheckAll's result.
            m_checkResolved.SetCheckProperties(project);
            return m_allChecks.CheckAll();
        }

        private bool ResolveReferenceAndCheck(Project project)
        {
            // An already resolved pin returns at once, so calling Resolve again does not add a
            // second provider to the net.
            if (this.Resolved)
            {
                return true;
            }

            // Sets the back-link before resolving, so the reference knows which constant pin owns
            // it.
            this.PinReference.ConstantPin = this;
            // Returns an error object on failure, or null when the device and pin were found.
            var error = this.PinReference.Resolve(project, null, this.Board.NCBoard);
            if (error != null)
            {
                m_checkResolved.Error = new($"Constant Pin {PinReference.DisplayName}: {error.Message}") { Screens = new[] { ScreenId.Constant_Pins } };
                this.Resolved = false;
                return this.Resolved;
            }

            // A pin that resolves but sits on no net cannot carry a provider, so this case fails
            // with its own error.
            if (this.PinReference.NCPin.Net == null)
            {
                m_checkResolved.Error = new($"Unable to set constant pin {this.PinReference.NCPin.ToLink()}. The pin is not on a net.") { Screens = new[] { ScreenId.Constant_Pins } };
                this.Resolved = false;
                return this.Resolved;
            }

            // New provider
            ConstantProvider provider = new(this, this.PinReference.NCPin, m_enabled);

            this.PinReference.NCPin.Net.AddConstantProvider(provider, null);
            this.PinReference.ConstantProvider = provider;
            this.Resolved = true;
            // Clearing the error after success removes any failure message left by an earlier
            // attempt.
            m_checkResolved.Error = null;

            return this.Resolved;
        }

        /// <summary>
        /// Unbinds the device and the pin reference only when the pin is resolved; the pin
        /// reference's Detach also drops the provider. Checks are cleared in every case.
        /// </summary>
        public void Detach()
        {
            if (this.Resolved)
            {
                // Detaches from the device
                this.PinReference.Device.Detach();

                // Detaches the pin from the desired net
                this.PinReference.Detach();

                this.Resolved = false;
            }

            ClearAllChecks();
        }

        protected void ClearAllChecks()
        {
            foreach (ICheck check in m_allChecks)
            {
                check.ClearCheck();
            }
        }

        public void RenameBoard(string prevBoardName, string newBoardName)
        {
            // Renames the board only when the device is on prevBoardName; otherwise nothing
            // changes.
            if (this.PinReference.Device.BoardName == prevBoardName)
            {
                this.PinReference.Device.RenameBoard(newBoardName);
            }
        }

        /// <summary>
        /// The clone shares the same PinReference object and copies the state, Enabled and Note.
        /// Location, Board and the resolved status are not copied, so the clone starts unresolved.
        /// </summary>
        public ConstantPin Clone()
        {
            return new ConstantPin(this.PinReference, this.m_state, Enabled)
            {
                Note = this.Note,
            };
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_allChecks.Attach(observer);
        }

        public int CompareTo(object obj)
        {
            // An object that is not a ConstantPin becomes null and takes the null branch below.
            return CompareTo(obj as ConstantPin);
        }

        // Used to sort by device name, suitable to be passed in to sorting algorithms via a wrapped lambda.
        public int CompareTo(ConstantPin other)
        {
            if (other == null)
            {
                // A null comparand sorts after this instance.
                return -1;
            }

            return this.PinReference.CompareTo(other.PinReference);
        }

        /// <summary>
        /// Compares state, pin reference and Enabled. Note, Location and the resolved status are
        /// ignored.
        /// </summary>
        public bool DeepEquals(ConstantPin other)
        {
            if (other is null)
            {
                return false;
            }

            if (this.m_state != other.m_state)
            {
                return false;
            }

            if (this.PinReference.Equals(other.PinReference) == false)
            {
                return false;
            }

            if (this.Enabled != other.Enabled)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes only PinReference, which DeepEquals also compares.
            return this.PinReference.GetHashCode();
        }

        public override string ToString()
        {
            string pinConstant = string.Format("{0} := {1}", this.PinReference, this.State);

            // Output has the form "reference := state", with " [disabled]" added when Enabled is
            // false.
            return Enabled ? pinConstant : pinConstant + " [disabled]";
        }

        private class ConstantProvider : ConstantProviderBase
        {
            private readonly ConstantPin m_cp;

            /// <summary>
            /// Reads the owning pin's m_state on every access. While the provider is disabled it
            /// reports NotApplicable.
            /// </summary>
            public override DriveValue ConstantValue => this.ConstantProviderIsDisabled ? DriveValue.NotApplicable : m_cp.m_state;
            public override string Description => $"Pin {this.ConstantPin.DisplayName} is specified as a constant pin with value {m_cp.m_state.GetDescription()}.";

            public override void Detach()
            {
                base.Detach();
            }

            internal ConstantProvider(ConstantPin cp, NCPin pin, bool enabled)
                : base(enabled)
            {
                m_cp = cp;
                this.ConstantPin = pin;
                // Location is copied once, when the provider is created. The priority marks the
                // value as coming from a constant pin setting.
                this.Location = m_cp.Location;
                this.Priority = ConstProviderPriority.FromConstantPinSetting;
            }
        }
    }
}
