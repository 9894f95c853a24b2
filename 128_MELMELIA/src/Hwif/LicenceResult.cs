/*
 * Holds the outcome of a licence check as one of three states that converts to and from bool for
 * interop. Only a valid licence reads as true, so both a missing licence and lapsed maintenance
 * read as false.
 */
using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Hwif
{
    [Serializable]
    public struct LicenceResult : IEquatable<LicenceResult>
    {
        /// <summary>
        /// NoLicence is the first member, so it is zero, and a default or zero-initialized
        /// LicenceResult equals NoLicence.
        /// </summary>
        private enum State
        {
            NoLicence,
            ValidLicence,
            NoMaintenance
        }

        public static LicenceResult NoLicence => new LicenceResult (State.NoLicence);
        public static LicenceResult Success => new LicenceResult (State.ValidLicence);
        public static LicenceResult NoMaintenance => new LicenceResult (State.NoMaintenance);

        /// <summary>
        /// U1 marshals the bool as a single byte for native callers.
        /// </summary>
        [return: MarshalAs (UnmanagedType.U1)]
        public static implicit operator bool (LicenceResult result)
        {
            return result.m_state == State.ValidLicence;
        }

        public static implicit operator LicenceResult ([MarshalAs (UnmanagedType.U1)] bool value)
        {
            // This conversion can never yield NoMaintenance, so NoMaintenance converted to bool
            // and back becomes NoLicence.
            return value ? new LicenceResult (State.ValidLicence) : new LicenceResult (State.NoLicence);
        }

        [return: MarshalAs (UnmanagedType.U1)]
        public static bool operator == (LicenceResult a, LicenceResult b)
        {
            return a.m_state == b.m_state;
        }

        [return: MarshalAs (UnmanagedType.U1)]
        public static bool operator != (LicenceResult a, LicenceResult b)
        {
            return a.m_state != b.m_state;
        }

        [return: MarshalAs (UnmanagedType.U1)]
        public bool Equals (LicenceResult other)
        {
            return m_state == other.m_state;
        }

        public override int GetHashCode ()
        {
            // The hash is the enum ordinal, 0 to 2, which matches equality by state.
            return (int)m_state;
        }

        public override string ToString ()
        {
            return m_state.ToString ();
        }

        private LicenceResult (State state)
        {
            m_state = state;
        }

        private State m_state;
    }
}
