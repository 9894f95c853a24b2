using System;
using System.Linq;
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses.Runner
{
    /// <summary>
    /// Represents the set of <see cref="XJRunner"/> privileges relating to the use of various Enhanced Testing options within XJRunner.
    /// </summary>
    public class EnhancedTestingPrivileges : IEquatable<EnhancedTestingPrivileges>
    {
        /// <remarks>This is a singleton which represents the default settings. It should be treated as read-only.</remarks>
        private static readonly EnhancedTestingPrivileges m_defaultInstance = new EnhancedTestingPrivileges();

        /// <summary>
        /// Returns an instance with all properties set to false, such that (by default) settings will not be loaded from any project in XJRunner. In effect, this privileges configuration represents a 'Basic User' user-level.
        /// </summary>
        public static EnhancedTestingPrivileges WithForceBasicUser()
        {
            // Every property must be set false here; one left out keeps its default of true, and
            // IsBasicUser could then never match an all-false instance.
            return new EnhancedTestingPrivileges
            {
                TestListLooping = false,
                ProjectOptions = false,
                ConnectionTest = false,
                ExternalHardware = false,
                SetFrequency = false,
                SetGlobalVariables = false
            };
        }

        public EnhancedTestingPrivileges Clone()
        {
            // All state is bool properties, so the memberwise copy is fully independent of this
            // instance.
            return (EnhancedTestingPrivileges)MemberwiseClone();
        }

        /// <summary>
        /// Indicates whether the current object holds the same values as the default settings.
        /// </summary>
        [XmlIgnore]
        public bool IsDefault => Equals(m_defaultInstance);

        /// <summary>
        /// Indicates whether the current object represents a 'Basic User' user-level (in which project settings cannot
        /// be loaded).
        /// </summary>
        public bool IsBasicUser()
        {
            // A fresh all-false instance is built on each call, so this is a value comparison, not
            // an identity check.
            return Equals(WithForceBasicUser());
        }

        #region Default property values

        /// <summary>
        /// true means the option is allowed; these initialisers define the defaults that IsDefault
        /// compares against.
        /// </summary>
        public bool TestListLooping { get; set; } = true;

        public bool ProjectOptions { get; set; } = true;

        public bool ConnectionTest { get; set; } = true;

        public bool ExternalHardware { get; set; } = true;

        public bool SetFrequency { get; set; } = true;

        public bool SetGlobalVariables { get; set; } = true;

        #endregion

        #region Equality members

        public bool Equals(EnhancedTestingPrivileges other)
        {
            return other != null &&
                   TestListLooping == other.TestListLooping &&
                   ProjectOptions == other.ProjectOptions &&
                   ConnectionTest == other.ConnectionTest &&
                   ExternalHardware == other.ExternalHardware &&
                   SetFrequency == other.SetFrequency &&
                   SetGlobalVariables == other.SetGlobalVariables;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EnhancedTestingPrivileges);
        }

        public override int GetHashCode()
        {
            // Hashes the same six properties that Equals compares. Because they are settable, an
            // instance changed while used as a dictionary key or set member will not be found
            // again.
            return HashCode.Combine(TestListLooping, ProjectOptions, ConnectionTest, ExternalHardware, SetFrequency, SetGlobalVariables);
        }

        #endregion
    }
}
