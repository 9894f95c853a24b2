/*
 * Gives each part of the layer stack manager a fixed identity that other code can refer to as one
 * shared value. Each block declares a GUID string, a version string, a name and a description as
 * constants. It then combines them into a static readonly ComponentReference whose ComponentId
 * joins the parsed Guid and Version. The readonly references are built once, when the class is
 * first used, from the constants in their own block, so each reference holds exactly the values
 * its constants spell out.
 */
using Melnotro.Infrastructure.Components;

namespace Melnotro.LayerStackManager.Components
{
    public static class ComponentReferences
    {
        /// <summary>
        /// The id is kept as a braced GUID string, a form that new System.Guid accepts. Because it
        /// is a const, it can be used where only compile-time constants are allowed, such as
        /// attribute arguments. Its value is also copied into calling assemblies at build time, so
        /// changing it means rebuilding those assemblies too.
        /// </summary>
        public const string LsmApplicationComponentId = "{2E5C0E60-DB6D-4528-81BE-2343DD714CA9}";
        /// <summary>
        /// System.Version parses this as major 1, minor 0, build 0, revision 0. A string with fewer
        /// than two or more than four parts, or with a part that is not a number, makes the
        /// constructor throw.
        /// </summary>
        public const string LsmApplicationComponentVersion = "1.0.0.0";
        public const string LsmApplicationComponentName = "Layer Stack Manager Application";
        public const string LsmApplicationComponentDescription = "Layer Stack Manager Application";
        /// <summary>
        /// This is built during static initialization. If any GUID or version constant in the class
        /// were malformed, the Guid or Version constructor would throw. The first access to
        /// ComponentReferences would then fail with a TypeInitializationException, and none of the
        /// references could be read.
        /// </summary>
        public static readonly ComponentReference LsmApplicationComponent = 
            new ComponentReference(new ComponentId(new System.Guid(LsmApplicationComponentId), 
                new System.Version(LsmApplicationComponentVersion)),
                LsmApplicationComponentName, LsmApplicationComponentDescription);

        /// <summary>
        /// Every block uses version 1.0.0.0. The version is part of each ComponentId, so changing
        /// one block's version string changes only that block's reference.
        /// </summary>
        public const string LsmDxpModuleComponentId = "{14287296-99C7-48D9-B658-BB33616C029D}";
        public const string LsmDxpModuleComponentVersion = "1.0.0.0";
        public const string LsmDxpModuleComponentName = "Layer Stack Manager Dxp Module";
        public const string LsmDxpModuleComponentDescription = "Layer Stack Manager Dxp Module";
        public static readonly ComponentReference LsmDxpModuleComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmDxpModuleComponentId),
                new System.Version(LsmDxpModuleComponentVersion)),
                LsmDxpModuleComponentName, LsmDxpModuleComponentDescription);

        /// <summary>
        /// Every GUID string in this class is distinct. A new block needs a freshly generated GUID
        /// rather than a copied one, or two references would hold equal Guid and Version values.
        /// </summary>
        public const string LsmComponentId = "{6D4841BF-863E-409C-B969-FF8AA7755C3F}";
        public const string LsmComponentVersion = "1.0.0.0";
        public const string LsmComponentName = "Layer Stack Manager";
        public const string LsmComponentDescription = "Layer Stack Manager";
        /// <summary>
        /// The constants are compile-time values, so each static readonly reference can be built no
        /// matter where its constants sit in the class.
        /// </summary>
        public static readonly ComponentReference LsmComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmComponentId),
                new System.Version(LsmComponentVersion)),
                LsmComponentName, LsmComponentDescription);


        public const string LsmUIComponentId = "{53C7620B-8933-48FF-BE27-878103152B27}";
        public const string LsmUIComponentVersion = "1.0.0.0";
        public const string LsmUIComponentName = "Layer Stack Manager UI";
        public const string LsmUIComponentDescription = "Layer Stack Manager UI";
        public static readonly ComponentReference LsmUIComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmUIComponentId),
                new System.Version(LsmUIComponentVersion)),
                LsmUIComponentName, LsmUIComponentDescription);

        /// <summary>
        /// The Generic, Standard and Printed Electronics stackups each come as a pair of blocks,
        /// one for the stackup and one whose name adds "UI", each with its own GUID.
        /// </summary>
        public const string LsmGenericStackupComponentId = "{C63BDF3D-1D0B-4738-A24D-8F5257630E81}";
        public const string LsmGenericStackupComponentVersion = "1.0.0.0";
        public const string LsmGenericStackupComponentName = "Generic Stackup";
        public const string LsmGenericStackupComponentDescription = "Generic Stackup";
        public static readonly ComponentReference LsmGenericStackupComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmGenericStackupComponentId),
                new System.Version(LsmGenericStackupComponentVersion)),
                LsmGenericStackupComponentName, LsmGenericStackupComponentDescription);

        public const string LsmGenericStackupUIComponentId = "{F6F072BB-5E11-4F46-82F6-8C898E635BE8}";
        public const string LsmGenericStackupUIComponentVersion = "1.0.0.0";
        public const string LsmGenericStackupUIComponentName = "Generic Stackup UI";
        public const string LsmGenericStackupUIComponentDescription = "Generic Stackup UI";
        public static readonly ComponentReference LsmGenericStackupUIComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmGenericStackupUIComponentId),
                new System.Version(LsmGenericStackupUIComponentVersion)),
                LsmGenericStackupUIComponentName, LsmGenericStackupUIComponentDescription);

        public const string LsmStandardStackupComponentId = "{47B7FCBA-C499-4DAC-A588-8FD99B598A93}";
        public const string LsmStandardStackupComponentVersion = "1.0.0.0";
        public const string LsmStandardStackupComponentName = "Standard Stackup";
        public const string LsmStandardStackupComponentDescription = "Standard Stackup";
        public static readonly ComponentReference LsmStandardStackupComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmStandardStackupComponentId),
                new System.Version(LsmStandardStackupComponentVersion)),
                LsmStandardStackupComponentName, LsmStandardStackupComponentDescription);

        public const string LsmStandardStackupUIComponentId = "{6AEC8BBF-6B4C-4C58-B671-8EE2DB03A11F}";
        public const string LsmStandardStackupUIComponentVersion = "1.0.0.0";
        public const string LsmStandardStackupUIComponentName = "Standard Stackup UI";
        public const string LsmStandardStackupUIComponentDescription = "Standard Stackup UI";
        public static readonly ComponentReference LsmStandardStackupUIComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmStandardStackupUIComponentId),
                new System.Version(LsmStandardStackupUIComponentVersion)),
                LsmStandardStackupUIComponentName, LsmStandardStackupUIComponentDescription);

        public const string LsmPEStackupComponentId = "{E2359D90-4DA2-4567-87E3-E273BA9E56D5}";
        public const string LsmPEStackupComponentVersion = "1.0.0.0";
        public const string LsmPEStackupComponentName = "Printed Electronics Stackup";
        public const string LsmPEStackupComponentDescription = "Printed Electronics Stackup";
        public static readonly ComponentReference LsmPEStackupComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmPEStackupComponentId),
                new System.Version(LsmPEStackupComponentVersion)),
                LsmPEStackupComponentName, LsmPEStackupComponentDescription);

        public const string LsmPEStackupUIComponentId = "{621B22ED-2CD9-4080-A6DC-582063CE234E}";
        public const string LsmPEStackupUIComponentVersion = "1.0.0.0";
        public const string LsmPEStackupUIComponentName = "Printed Electronics Stackup UI";
        public const string LsmPEStackupUIComponentDescription = "Printed Electronics Stackup UI";
        public static readonly ComponentReference LsmPEStackupUIComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmPEStackupUIComponentId),
                new System.Version(LsmPEStackupUIComponentVersion)),
                LsmPEStackupUIComponentName, LsmPEStackupUIComponentDescription);

        public const string LsmVisualizationUIComponentId = "{E4E8FFAB-186B-41FA-8736-5C0807AF9A04}";
        public const string LsmVisualizationUIComponentVersion = "1.0.0.0";
        public const string LsmVisualizationUIComponentName = "3D Visualizer";
        public const string LsmVisualizationUIComponentDescription = "Printed Electronics Stackup UI";
        public static readonly ComponentReference LsmVisualizationUIComponent =
            new ComponentReference(new ComponentId(new System.Guid(LsmVisualizationUIComponentId),
                new System.Version(LsmVisualizationUIComponentVersion)),
                LsmVisualizationUIComponentName, LsmPEStackupUIComponentDescription);
    }
}
