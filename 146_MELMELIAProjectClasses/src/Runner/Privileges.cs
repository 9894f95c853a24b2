/*
 * Groups a project's XJRunner privileges into two sub-objects and an XJIntegration flag, and
 * reports each setting that differs from its default as a compatibility-version item. Equality,
 * hashing and cloning all cover the same three properties, and the basic-user check relies on each
 * sub-object's own test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Runner
{
    /// <summary>
    /// Details the permissions that have been configured for interacting with a project in an instance
    /// of <see cref="XJRunner"/>. This allows project creators to restrict ability to change projects
    /// when tests are being executed without direct oversight.
    /// </summary>
    public class Privileges : IEquatable<Privileges>
    {
        /// <summary>
        /// Enumerates <see cref="CompatVersionInfo{T}"/> items corresponding to this set of privileges.
        /// </summary>
        public IEnumerable<CompatVersionInfo<ProjectCompatVersion>> EnumerateCompatVersionInfo()
        {
            // Each of the three checks runs on its own, so a project yields zero to three items,
            // all tagged with the same compat version.
            if (!ProjectManagement.IsDefault)
                yield return ProjectCompatVersion.RunnerPrivileges.ToInfo("The project has restrictions on editing the project when opened in XJRunner");

            if (!EnhancedTesting.IsDefault)
                yield return ProjectCompatVersion.RunnerPrivileges.ToInfo("The project has restrictions on enhanced testing options when opened in XJRunner");

            if (!EnableInXJIntegration)
                yield return ProjectCompatVersion.RunnerPrivileges.ToInfo("The project is restricted from running within XJIntegration");
        }

        /// <summary>
        /// True only when both sub-objects equal their all-false basic-user form;
        /// EnableInXJIntegration is not checked, so it may hold either value.
        /// </summary>
        public bool IsEquivalentToBasicUser()
        {
            return ProjectManagement.IsBasicUser() && EnhancedTesting.IsBasicUser();
        }

        public Privileges Clone()
        {
            // The sub-objects are cloned rather than shared, so editing the copy cannot change
            // this instance's settings.
            return new Privileges
            {
                EnableInXJIntegration = EnableInXJIntegration,
                EnhancedTesting = EnhancedTesting.Clone(),
                ProjectManagement = ProjectManagement.Clone(),
            };
        }

        #region Default property values.

        public ProjectManagementPrivileges ProjectManagement { get; set; } = new ProjectManagementPrivileges();

        public EnhancedTestingPrivileges EnhancedTesting { get; set; } = new EnhancedTestingPrivileges();

        public bool EnableInXJIntegration { get; set; } = true;

        #endregion

        #region Equality members

        public bool Equals(Privileges other)
        {
            if (other == null)
                return false;

            return EnableInXJIntegration == other.EnableInXJIntegration &&
                   EnhancedTesting.Equals(other.EnhancedTesting) &&
                   ProjectManagement.Equals(other.ProjectManagement);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Privileges);
        }

        public override int GetHashCode()
        {
            // Hashes the sub-objects through their value-based GetHashCode, so instances that are
            // equal by Equals also hash alike.
            return HashCode.Combine(EnableInXJIntegration, EnhancedTesting, ProjectManagement);
        }

        #endregion
    }
}
