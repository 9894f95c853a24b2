/*
 * Holds fixed identities for three Material Library components: the application, the module and
 * the library itself. Each identity is given as string constants for a GUID, a version, a name and
 * a description. Three static fields turn the GUID, version and name strings into
 * ComponentReference objects. The strings are parsed when the class is first initialized, so a
 * malformed GUID or version would surface as a type initialization failure on first access to any
 * field.
 */
namespace Melnotro.MaterialLibrary.Components
{
    using System;
    using Infrastructure.Components;

    /// <summary>
    /// Material Library component reference.
    /// </summary>
    public static class ComponentReferences
    {
        #region Public Constants

        /// <summary>
        /// The GUID text is in braced form, which new Guid accepts, so the braces are kept.
        /// </summary>
        public const string MlApplicationComponentId      = "{4FF43D71-0109-4CF4-87EF-D00CABF0D16B}";
        public const string MlApplicationComponentVersion = "1.0.0.0";
        public const string MlApplicationComponentName    = "Material Library Application";
        public const string MlApplicationComponentDescription = "Material Library Application";

        public const string MlDxpModuleComponentId        = "{3270D1CA-888A-4CBB-ADB0-6BA92069626A}";
        public const string MlDxpModuleComponentVersion   = "1.0.0.0";
        public const string MlDxpModuleComponentName      = "Material Library Module";
        public const string MlDxpModuleComponentDescription = "Material Library Module";

        public const string MlComponentId                 = "{E662CB27-E848-4AE7-8EE4-877AA8DEFBAD}";
        public const string MlComponentVersion            = "1.0.0.0";
        public const string MlComponentName               = "Material Library";
        public const string MlComponentDescription        = "Material Library";
        #endregion // Public Constants

        #region Public Static Fields
               
        public static readonly ComponentReference MlApplicationComponent = new ComponentReference(
            new ComponentId(new Guid(ComponentReferences.MlApplicationComponentId), new Version(ComponentReferences.MlApplicationComponentVersion)), 
            ComponentReferences.MlApplicationComponentName,
			ComponentReferences.MlApplicationComponentName);

		public static readonly ComponentReference MlDxpModuleComponent = new ComponentReference(
			new ComponentId(new Guid(ComponentReferences.MlDxpModuleComponentId), new Version(ComponentReferences.MlDxpModuleComponentVersion)),
			ComponentReferences.MlDxpModuleComponentName,
			ComponentReferences.MlDxpModuleComponentName);

		public static readonly ComponentReference MlComponent = new ComponentReference(
			new ComponentId(new Guid(ComponentReferences.MlComponentId), new Version(ComponentReferences.MlComponentVersion)),
			ComponentReferences.MlComponentName,
			ComponentReferences.MlComponentName);
        #endregion // Public Static Fields
    }
}
