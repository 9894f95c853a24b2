/*
 * Immutable record that ties a pin to a constant drive value, a note and an enabled flag. It is
 * keyed by its pin's key and compared by value on all four fields.
 */
using System;

using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    public class ConstantPinDescriptor : IHasKey, IEquatable<ConstantPinDescriptor>
    {
        public PinDescriptor Pin
        {
            get;
        }
        public DriveValue State
        {
            get;
        }
        public string Note
        {
            get;
        }
        public bool Enabled
        {
            get;
        }

        public ConstantPinDescriptor(PinDescriptor pin, DriveValue state, string note, bool enabled)
        {
            Pin = pin;
            State = state;
            Note = note;
            Enabled = enabled;
        }

        public string LogFileText
        {
            // Unlike ToString, this leaves out the enabled flag and includes the note.
            get { return string.Format("({0},{1},{2})", Pin, State, Note); }
        }

        ///<inheritdoc/>
        public string Key
        {
            // The key comes only from the pin, so descriptors that differ in state, note or
            // enabled flag share a key even though Equals treats them as different.
            get { return Pin.Key; }
        }

        ///<inheritdoc/>
        public override string ToString()
        {
            return string.Format("{0} {1} [{2}]", Pin, State, Enabled ? "enabled" : "disabled");
        }

        ///<inheritdoc/>
        public override bool Equals(object obj)
        {
            return Equals(obj as ConstantPinDescriptor);
        }

        ///<inheritdoc/>
        public bool Equals(ConstantPinDescriptor other)
        {
            if (other == null)
            {
                return false;
            }

            if (!Pin.Equals(other.Pin))
            {
                return false;
            }

            if (State != other.State)
            {
                return false;
            }

            if (Enabled != other.Enabled)
            {
                return false;
            }

            // String inequality compares by value: two null notes count as equal, but a null note
            // and an empty one do not.
            if (Note != other.Note)
            {
                return false;
            }

            return true;
        }

        ///<inheritdoc/>
        public override int GetHashCode()
        {
            // A null note hashes like an empty note; Equals still tells them apart, which a hash
            // code permits.
            return System.HashCode.Combine(Pin, State, Enabled, Note ?? "");
        }
    }
}
