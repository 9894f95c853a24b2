using System;
using System.Linq;
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses.Runner
{
    /// <summary>
    /// Represents the set of <see cref="XJRunner"/> privileges relating to updating projects within XJRunner.
    /// It should be noted that XJRunner may still change the CPU frequency if instructed to do so from a test
    /// list script, as well as changing the serial number if a serial number procedure is set.
    /// </summary>
    public class ProjectManagementPrivileges : IEquatable<ProjectManagementPrivileges>
    {
        /// <remarks>This is a singleton which represents the default settings. It should be treated as read-only.</remarks>
        private static readonly ProjectManagementPrivileges m_defaultInstance = new ProjectManagementPrivileges();

        /// <summary>
        /// Returns an instance with all properties set to false, such that (by default) settings will not be loaded from any project in XJRunner. In effect, this privileges configuration represents a 'Basic User' user-level.
        /// </summary>
        public static ProjectManagementPrivileges WithForceBasicUser()
        {
            // Lists all six properties; any one omitted stays true, and IsBasicUser could then not
            // match an all-false instance.
            return new ProjectManagementPrivileges
            {
                TestOutput = false,
                FaultDictionary = false,
                Functions = false,
                LogFile = false,
                SerialNumber = false,
                RuntimeDialogs = false,
            };
        }

        public ProjectManagementPrivileges Clone()
        {
            // Only bool properties exist, so MemberwiseClone gives a full copy; a reference-typed
            // property would be shared between copies.
            return (ProjectManagementPrivileges)MemberwiseClone();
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
            // Compares by value against a newly built all-false instance. For example, one with
            // only LogFile still true is not a basic user.
            return Equals(WithForceBasicUser());
        }

        #region Default property values

        /// <summary>
        /// Every default is true, meaning everything is permitted; a project keeping these gets no
        /// editing-restriction note from Privileges.
        /// </summary>
        public bool TestOutput { get; set; } = true;

        public bool Functions { get; set; } = true;

        public bool RuntimeDialogs { get; set; } = true;

        public bool SerialNumber { get; set; } = true;

        public bool FaultDictionary { get; set; } = true;

        public bool LogFile { get; set; } = true;

        #endregion

        #region Equality members

        /// <summary>
        /// A new property must be added here, to GetHashCode and to WithForceBasicUser, or the
        /// equality, default and basic-user checks will ignore it.
        /// </summary>
        public bool Equals(ProjectManagementPrivileges other)
        {
            return other != null &&
                   TestOutput == other.TestOutput &&
                   Functions == other.Functions &&
                   RuntimeDialogs == other.RuntimeDialogs &&
                   SerialNumber == other.SerialNumber &&
                   FaultDictionary == other.FaultDictionary &&
                   LogFile == other.LogFile;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ProjectManagementPrivileges);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(TestOutput, Functions, RuntimeDialogs, SerialNumber, FaultDictionary, LogFile);
        }

        #endregion
    }
}
