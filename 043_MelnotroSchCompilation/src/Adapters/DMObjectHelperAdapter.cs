/*
 * Implements the schematic object-helper interface by routing each call on the runtime type of its
 * argument. When the argument is one of this compilation layer's own adapters, such as a part,
 * implementation, document, net item, rule or sheet symbol adapter, or implements one of the
 * extension interfaces, the call is answered from that object's own state. Any other object is
 * passed on to an original helper stored in one shared field, which is set through
 * SetOriginalImplementation. Methods that call that helper with a null-conditional return null,
 * false, zero or do nothing while it is unset; methods that call it directly need it set before a
 * foreign object arrives. Project compilation, cross-reference and violation queries resolve the
 * dynamic compilator from the IoC provider on each call and look the project up by its full path.
 */
#nullable enable
using System;
using System.IO;
using System.Linq;
using Rt_Schematic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters.Extension;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.SignalCreator;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    /// <summary>
    /// <para>Every <i>Melnotro</i> based project will have a definition of <see cref="IDMObjectHelper"/>.</para>
    /// <para>It is a semi-internal interface that is used to get access to the<i>Melnotro</i> schematic system.</para>
    /// </summary>
    public partial class DMObjectHelperAdapter : DMObjectInteraction.Interfaces.IDMObjectHelper
    {
        /// <summary>
        /// Fallback helper for objects this adapter does not own. It stays null until
        /// SetOriginalImplementation runs. Calls written as origHelper?.X yield null, false or no
        /// action while it is null. Calls written as origHelper.X dereference it directly, so they
        /// need it assigned before any foreign object reaches them.
        /// </summary>
        private DMObjectInteraction.Interfaces.IDMObjectHelper? origHelper;

        /// <summary>
        /// Creates the adapter without an original helper.
        /// </summary>
        public DMObjectHelperAdapter()
        {
            // Starts with no fallback, so until SetOriginalImplementation is called only the
            // adapter-owned paths and the null-conditional fallbacks can complete for foreign
            // objects.
            origHelper = null;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.BringDifferencesPanelToFront"/>.
        /// </summary>
        public void BringDifferencesPanelToFront(IProject project)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.BringDifferencesPanelToFront");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ClassCluster_GetMemberObject"/>.
        /// </summary>
        public IDMObject ClassCluster_GetMemberObject(IObjectClassCluster classCluster, TPCBClassMemberKind memberKind, int index)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ClassCluster_GetMemberObject");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ClassCluster_SameAs"/>.
        /// </summary>
        public bool ClassCluster_SameAs(IObjectClassCluster classCluster1, IObjectClassCluster classCluster2)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ClassCluster_SameAs");
        }

        public IDMObject CloneObject(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.CloneObject");
        }

        /// <summary>
        /// The In and MarshalAs(Interface) attributes only affect COM interop marshalling of the
        /// component. They do not change how the managed call behaves.
        /// </summary>
        public void Component_AddConfigurationParameters([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponent argComponent)
        {
            // There is no adapter-side handling here: every component, including this layer's own
            // parts, goes to the original helper, and the call does nothing while none is set.
            origHelper?.Component_AddConfigurationParameters(argComponent);
        }
        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Component_ModelFootprint"/>
        /// </summary>
        public IComponentImplementation? Component_ModelFootprint(IComponent argComponent)
        {
            // A part adapter supplies the footprint from its own model. Other components fall
            // through to the helper, and the result is null if no helper is set.
            if (argComponent is PartAdapter part)
            {
                return part.GetFootprintModel();
            }
            return origHelper?.Component_ModelFootprint(argComponent);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Component_PhysicalComponentsAdd"/>
        /// </summary>
        public void Component_PhysicalComponentsAdd(IComponent argComponent, IComponent argPhysicalComponent)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Component_PhysicalComponentsAdd");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Component_PhysicalComponentsClear"/>
        /// </summary>
        public void Component_PhysicalComponentsClear(IComponent argComponent)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Component_PhysicalComponentsClear");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ComponentClass_Room"/>
        /// </summary>
        public IRoom? ComponentClass_Room(IComponentClass componentClass)
        {
            // The check is against the extension interface rather than a concrete class, so any
            // component class type implementing IComponentClassExt answers its own room.
            if (componentClass is IComponentClassExt classExt)
            {
                return classExt.GetRoom();
            }
            return origHelper?.ComponentClass_Room(componentClass);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ComponentImplementation_CopyFrom"/>.
        /// </summary>
        public void ComponentImplementation_CopyFrom(IComponentImplementation argOriginalImplementation, ISch_Implementation argSchImplementation, bool argClearSCHEntity)
        {
            // Adapter implementations copy from the schematic implementation themselves. The early
            // return keeps the original helper from also processing an object it does not own.
            if (argOriginalImplementation is ImplementationBaseAdapter impl)
            {
                impl.CopyFrom(argSchImplementation, argClearSCHEntity);
                return;
            }
            origHelper?.ComponentImplementation_CopyFrom(argOriginalImplementation, argSchImplementation, argClearSCHEntity);
        }

        /// <summary>
        /// Fills the three model GUIDs from an adapter implementation. Other implementations are
        /// not passed to the original helper at all.
        /// </summary>
        public void ComponentImplementation_GetModelData(IComponentImplementation argComponentImplementation, out string argItemGUID, out string argVaultGUID, out string argRevisionGUID)
        {
            if (argComponentImplementation is ImplementationBaseAdapter impl)
            {
                // The three values are read separately from the adapter, in the same item, vault,
                // revision order as the out parameters.
                argItemGUID = impl.GetModelItemGUID();
                argVaultGUID = impl.GetModelVaultGUID();
                argRevisionGUID = impl.GetModelRevisionGUID();
                return;
            }
            // C# requires every out parameter to be assigned on every path, so foreign
            // implementations get string.Empty for all three instead of a forwarded result.
            argItemGUID = string.Empty;
            argVaultGUID = string.Empty;
            argRevisionGUID = string.Empty;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ComponentImplementation_Replicate"/>.
        /// </summary>
        public IComponentImplementation? ComponentImplementation_Replicate(IComponentImplementation argOriginalImplementation, IDocument argDocument, bool argClearSCHEntity, IPart? argPart)
        {
            if (argOriginalImplementation is ImplementationBaseAdapter implementationBase)
            {
                // The part is cast with as, so a part that is not a PartAdapter reaches Replicate
                // as null rather than being rejected.
                return implementationBase.Replicate(argDocument, argClearSCHEntity, argPart as PartAdapter);
            }
            // Foreign implementations are replicated by the helper with the original part argument
            // unchanged. The result is null when no helper is set.
            return origHelper?.ComponentImplementation_Replicate(argOriginalImplementation, argDocument, argClearSCHEntity, argPart);
        }

        public void ComponentImplementation_AddDataFileLink(IComponentImplementation argComponentImplementation, string argEntityName, string argLocation, string argFileKind)
        {
            if (argComponentImplementation is ImplementationBaseAdapter implementationBase)
            {
                // The link constructor takes the location first and the entity name second, which
                // is the reverse of this method's parameter order. The file kind comes third, and
                // the fourth argument is passed as null.
                implementationBase.AddModelDataFileLink(new ModelDataFileLinkStaticAdapter(argLocation, argEntityName, argFileKind, null));
                return;
            }
            // Only non-adapter implementations reach the helper. Adapter implementations return
            // just above, after recording the link on themselves.
            origHelper?.ComponentImplementation_AddDataFileLink(argComponentImplementation, argEntityName, argLocation, argFileKind);
        }

        /// <summary>
        /// Create a <see cref="IComponentImplementation"/>.
        ///
        /// <para>
        /// A <see cref="IComponentImplementation"/> is the mapping to a real world model
        /// (PCB, IBIS file, Schematic model, etc.) that the user uses to define a component.
        /// </para>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.CreateComponentImplementation"/>.
        /// </summary>
        /// <param name="argComponent"> The <see cref="IComponent"/>
        /// that will become the owner of the new implementation.</param>
        /// <param name="argDescription">
        /// A description of the new implementation.
        /// </param>
        /// <param name="argUseCompLibrary">
        /// True if the implementation will be acquired from a component library, otherwise
        /// false.
        /// </param>
        /// <param name="argModelName">
        /// The name of the <see cref="IComponentImplementation"/>.
        /// </param>
        /// <param name="argModelType">
        /// The type of the model.
        /// </param>
        /// <param name="argPortMap">
        /// The pin mapping that will associate the pins on the component being defined
        /// to the target implementation pinout.
        /// </param>
        /// <param name="argIsCurrent">
        /// True if this <see cref="IComponentImplementation"/> should be
        /// promoted to the current option.
        /// </param>
        /// <param name="argCrossProbeToModel">
        /// Passed on to the original helper only.
        /// </param>
        /// <returns>
        /// The instantiated <see cref="IComponentImplementation"/>, or null if none was created.
        /// </returns>
        public IComponentImplementation? CreateComponentImplementation(IComponent argComponent, string argDescription, bool argUseCompLibrary, string argModelName, string argModelType, string argPortMap, bool argIsCurrent, bool argCrossProbeToModel)
        {
            // The as cast yields null for foreign components, which selects the forwarding path
            // below.
            PartAdapter? part = argComponent as PartAdapter;
            if (part != null)
            {
                // The new implementation gets a freshly created Layer3Id, the part as its owner
                // and the component's owner document. Its fields come from the arguments through
                // the object initializer. argCrossProbeToModel is not used on this path.
                ComponentStaticImplementationAdapter impl = new ComponentStaticImplementationAdapter(Layer3Id.Create(), part, argComponent.DM_OwnerDocument)
                {
                    Description = argDescription,
                    UseComponentLibrary = argUseCompLibrary,
                    ModelName = argModelName,
                    ModelType = argModelType,
                    IsCurrent = argIsCurrent,
                    PortMap = argPortMap,
                };
                // The new object is returned directly to the caller.
                return impl;
            }
            // Foreign components get the full argument list, including the cross-probe flag, and
            // the result is null when no helper is set.
            return origHelper?.CreateComponentImplementation(argComponent, argDescription, argUseCompLibrary, argModelName, argModelType, argPortMap, argIsCurrent, argCrossProbeToModel);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ComponentImplementation_SetIsCurrent"/>.
        /// </summary>
        public void ComponentImplementation_SetIsCurrent(IComponentImplementation argComponentImplementation, bool argValue)
        {
            (argComponentImplementation as ImplementationBaseAdapter)?.SetIsCurrent(argValue);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ComponentImplementation_SetCrossProbeToModel"/>.
        /// </summary>
        public void ComponentImplementation_SetCrossProbeToModel(IComponentImplementation argComponentImplementation, bool argValue)
        {
            // For adapter implementations the cross-probe setting is discarded: the method returns
            // without storing the value anywhere.
            if (argComponentImplementation is ImplementationBaseAdapter)
            {
                return;
            }
            // Only foreign implementations reach this call, and nothing happens if no helper is
            // set.
            origHelper?.ComponentImplementation_SetCrossProbeToModel(argComponentImplementation, argValue);
        }

        /// <summary>
        /// Copies the schematic implementation's handle onto the adapter's source object. The
        /// null-conditional chain stops before its argument is evaluated, so argSchImplementation
        /// is only read when the implementation is an adapter and has a source object. Foreign
        /// implementations are never forwarded.
        /// </summary>
        public void ComponentImplementation_SetSchHandle(IComponentImplementation argComponentImplementation, ISch_Implementation argSchImplementation)
        {
            (argComponentImplementation as ImplementationBaseAdapter)?.GetSourceObject()?.SetHandle(argSchImplementation.GetState_Handle());
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.CreateNet"/>.
        /// </summary>
        public INet CreateNet(IDocument document)
        {
            // Every call builds a new NetAdapter with a fresh Layer3Id, null for three constructor
            // arguments and a signal callback that returns null for any SignalInfo. The document
            // argument is not read.
            return new NetAdapter(Layer3Id.Create(), null, null, (Melnotro.Sch.SignalCreator.Model.SignalInfo signal) => { return null;  }, null);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.DestroyObject"/>.
        /// </summary>
        public void DestroyObject(ref IDMObject obj)
        {
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Directive_GetDirectiveData"/>.
        /// </summary>
        public IDirectiveData Directive_GetDirectiveData(INetItem argDirective)
        {
            // Directive adapters expose their directive data directly.
            if (argDirective is NetItemDirectiveAdapter nia)
            {
                return nia.DirectiveData;
            }
            // Needs the original helper to be set for any directive that is not a
            // NetItemDirectiveAdapter.
            return origHelper.Directive_GetDirectiveData(argDirective);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Directive_IsNoERC"/>.
        /// </summary>
        public bool Directive_IsNoERC(INetItem argDirective)
        {
            // The No-ERC test for adapter directives is answered by the directive itself.
            if (argDirective is NetItemDirectiveAdapter nia)
            {
                return nia.IsNoErc();
            }
            // Like the line above it, this dereferences origHelper directly and needs it set for
            // foreign directives.
            return origHelper.Directive_IsNoERC(argDirective);
        }

        public void DMObject_DoCrossProbe(IDMObject argDMObject)
        {
            // Cross-probing is handled only by the original helper, for all objects. The call does
            // nothing while none is set.
            origHelper?.DMObject_DoCrossProbe(argDMObject);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetImageIndexFromDocumentKind"/>.
        /// </summary>
        public int GetImageIndexFromDocumentKind(string argDocumentKind)
        {
            // Falls back to 62 when no helper is set. The document kind string is then not
            // examined at all.
            return origHelper?.GetImageIndexFromDocumentKind(argDocumentKind) ?? 62;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.IsCrossRefAddedToProject"/>.
        /// </summary>
        public bool IsCrossRefAddedToProject(IProject argProject)
        {
            // The compilator is resolved from the IoC provider on every call instead of being
            // cached in a field.
            ISchDynamicCompilatorExt compilator = IoCProvider.Resolve<ISchDynamicCompilatorExt>();

            // The lookup is keyed by the project's full path, and there is no fallback to the
            // original helper.
            return compilator.IsCrossRefAddedToProject(argProject.DM_ProjectFullPath());
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetLinkObject"/>.
        /// </summary>
        public INetItem GetLinkObject(IDocument argDocument, INetItem argNetItem)
        {
            // Only flattened documents can resolve link objects themselves.
            if (argDocument is DocumentFlattenedAdapter document)
            {
                return document.GetLinkObject(argNetItem);
            }
            // Any other document type needs the original helper to be set.
            return origHelper.GetLinkObject(argDocument, argNetItem);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.DoCompileComponentsOnly"/>.
        /// </summary>
        public void DoCompileComponentsOnly(IDocument argDocument)
        {
        }

        /// <summary>
        /// Provides the number of class clusters for the given document.
        /// No class clusters are provided, so this is always zero.
        /// </summary>
        public int Document_ClassClusterCount(IDocument document)
        {
            // Because the count is zero, a caller that loops over indices 0 to count-1 never calls
            // Document_ClassClusters.
            return 0;
        }

        /// <summary>
        /// Provides the object class cluster, given the cluster index.
        /// </summary>
        /// <param name="document">The document reference.</param>
        /// <param name="clusterIndex">The cluster index. Varies from 0 to count-1.</param>
        public IObjectClassCluster Document_ClassClusters(IDocument document, int clusterIndex)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Document_ClassClusters");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_Compile"/>.
        /// </summary>
        public void Document_Compile(IDocument document)
        {
            // Parses as (document is DocumentBaseAdapter) == false. Documents owned by this layer
            // are skipped without any work here, and foreign documents are compiled by the
            // original helper, which must be set.
            if (document is DocumentBaseAdapter == false)
            {
                origHelper.Document_Compile(document);
            }
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_CustomXZones"/>.
        /// <para>
        /// Gets a value for the custom X-zones.
        /// </para>
        /// </summary>
        public int Document_CustomXZones(IDocument argDocument)
        {
            // Only a DocumentAdapter has a Schematic to read. Any other document yields 0 and is
            // not forwarded.
            return (argDocument as DocumentAdapter)?.Schematic.CustomXZones ?? 0;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_CustomYZones"/>.
        /// <para>
        /// Gets a value for the custom Y-zones.
        /// </para>
        /// </summary>
        public int Document_CustomYZones(IDocument argDocument)
        {
            // Same rule as the X-zone query: 0 for anything that is not a DocumentAdapter, with no
            // forwarding.
            return (argDocument as DocumentAdapter)?.Schematic.CustomYZones ?? 0;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_Elaborate"/>.
        /// </summary>
        public void Document_Elaborate(IDocument document)
        {
            // Elaboration follows the same split as Document_Compile: nothing for this layer's own
            // documents, and the required original helper for all others.
            if (document is DocumentBaseAdapter == false)
            {
                origHelper.Document_Elaborate(document);
            }
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_GetDesignatorPath_AsNames"/>.
        /// </summary>
        public string? Document_GetDesignatorPath_AsNames(IDocument document)
        {
            // Only physical document adapters build their designator path here.
            DocumentPhysicalAdapter? phys = document as DocumentPhysicalAdapter;
            if (phys != null)
            {
                // The path is built with the channel-room level separator from the project
                // options. The ! asserts that a physical document always has a project; it does
                // not check it at run time.
                return UDMUtils.PhysicalDesignatorPath(phys, phys.Project!.ProjectData.GetOptions().ChannelRoomLevelSeparator);
            }
            // Other documents get the helper's answer, or null without a helper.
            return origHelper?.Document_GetDesignatorPath_AsNames(document);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_GetPhysicalDocumentIndex"/>.
        /// </summary>
        public int Document_GetPhysicalDocumentIndex(IDocument argDocument)
        {
            // Non-physical documents yield 0 and are never forwarded, unlike
            // Document_PhysicalDocumentIndex below, which falls back to the original helper.
            return (argDocument as DocumentPhysicalAdapter)?.PhysicalDocumentIndex() ?? 0;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_GetPhysicalDocumentNumber"/>.
        /// </summary>
        public string? Document_GetPhysicalDocumentNumber(IDocument argDocument)
        {
            // Returns null for any document that is not a physical document adapter.
            return (argDocument as DocumentPhysicalAdapter)?.PhysicalDocumentNumber();
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_GetPhysicalSheetNumber"/>.
        /// </summary>
        public string? Document_GetPhysicalSheetNumber(IDocument argDocument)
        {
            // Uses the wider IDocumentExt interface rather than the physical adapter class, so any
            // document implementing it reports its sheet number. Other documents get null.
            return (argDocument as IDocumentExt)?.PhysicalSheetNumber();
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_IsFileLessEditing"/>.
        /// </summary>
        public bool Document_IsFileLessEditing(IDocument argDocument)
        {
            // Answered only by the original helper, and false without one.
            return origHelper?.Document_IsFileLessEditing(argDocument) ?? false;
        }

        public string? Document_PhysicalInstanceUniqueIdPath(IDocument argDocument)
        {
            // The unique-id path comes only from physical document adapters. Other documents get
            // null, with no forwarding.
            return (argDocument as DocumentPhysicalAdapter)?.GetPhysicalInstanceUniqueIdPath();
        }

        public bool Document_IsDeviceSheet(IDocument argDocument)
        {
            // Reads the device-sheet flag from the adapter's schematic. Other documents report
            // false.
            return (argDocument as DocumentAdapter)?.Schematic.IsDeviceSheet ?? false;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_MatchingVariantComponentList_Clear"/>.
        /// </summary>
        public void Document_MatchingVariantComponentList_Clear(IDocument document)
        {
            // Own documents are skipped here, and foreign ones need the original helper to be set.
            if (document is DocumentBaseAdapter == false)
            {
                origHelper.Document_MatchingVariantComponentList_Clear(document);
            }
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_MatchingVariantComponentList_Create"/>.
        /// </summary>
        public void Document_MatchingVariantComponentList_Create(IDocument document)
        {
            // Follows the same rule as the Clear call above, so both calls skip the same set of
            // documents.
            if (document is DocumentBaseAdapter == false)
            {
                origHelper.Document_MatchingVariantComponentList_Create(document);
            }
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_PhysicalDocumentIndex"/>.
        /// </summary>
        public int Document_PhysicalDocumentIndex(IDocument document)
        {
            // Any IDocumentExt answers itself. This is broader than
            // Document_GetPhysicalDocumentIndex, which only recognises DocumentPhysicalAdapter and
            // never forwards.
            if (document is IDocumentExt docExt)
            {
                return docExt.PhysicalDocumentIndex();
            }
            // Needs the original helper for documents that do not implement IDocumentExt.
            return origHelper.Document_PhysicalDocumentIndex(document);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_Reset"/>.
        /// </summary>
        public void Document_Reset(IDocument document)
        {
            // Resetting is skipped for this layer's own documents and forwarded for all others.
            if (document is DocumentBaseAdapter == false)
            {
                origHelper.Document_Reset(document);
            }
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_ResetCompileElaborate"/>.
        /// </summary>
        public void Document_ResetCompileElaborate(IDocument argDocument)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Document_ResetCompileElaborate");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Document_SetPhysicalRoomName"/>.
        /// </summary>
        public void Document_SetPhysicalRoomName(IDocument document, string value)
        {
            // Physical adapters store the room name themselves and return at once.
            DocumentPhysicalAdapter? phys = document as DocumentPhysicalAdapter;
            if (phys != null)
            {
                phys.SetPhysicalRoomName(value);
                return;
            }
            // Other documents are forwarded, and the value is dropped if no helper is set.
            origHelper?.Document_SetPhysicalRoomName(document, value);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_AddGroupedSchObject"/>.
        /// </summary>
        public void ExternalObject_AddGroupedSchObject(IWrapper externalObject, IWrapper schObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_AddGroupedSchObject");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_BoundingRectangle"/>.
        /// </summary>
        public IntPtr ExternalObject_BoundingRectangle(IWrapper externalObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_BoundingRectangle");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_Create"/>.
        /// </summary>
        public IWrapper ExternalObject_Create(IDocument document)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_Create");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_ExtendedDescription"/>.
        /// </summary>
        public string ExternalObject_ExtendedDescription(IWrapper externalObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_ExtendedDescription");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_Hash"/>.
        /// </summary>
        public int ExternalObject_Hash(IWrapper externalObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_Hash");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_Identifier"/>.
        /// </summary>
        public string ExternalObject_Identifier(IWrapper externalObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_Identifier");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_Kind"/>.
        /// </summary>
        public int ExternalObject_Kind(IWrapper externalObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_Kind");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_Layer"/>.
        /// </summary>
        public int ExternalObject_Layer(IWrapper externalObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_Layer");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ExternalObject_MoveBy"/>.
        /// </summary>
        public void ExternalObject_MoveBy(IWrapper externalObject, int deltaX, int deltaY)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ExternalObject_MoveBy");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.FindOwnerModule"/>.
        /// </summary>
        public RT_SystemDesign.ECO.IDM_SystemDesignModule FindOwnerModule(IDocument systemDesignDocument, IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.FindOwnerModule");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetComparisonOptions"/>.
        /// </summary>
        public global::Comparators.Interfaces.IComparisonOption GetComparisonOptions(IProject project, TWorkspaceObjectId objectId)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetComparisonOptions");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetImageIndexFromSchematicObject"/>.
        /// </summary>
        public int GetImageIndexFromSchematicObject(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetImageIndexFromSchematicObject");

        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetLocation"/>.
        /// </summary>
        public rt_basic.TLocation GetLocation(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetLocation");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetMbaComponents"/>.
        /// </summary>
        public rt_basic.IInterfaceList GetMbaComponents(IDocument document, string superAssId)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetMbaComponents");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetMemberObject"/>.
        /// </summary>
        public IDMObject GetMemberObject(IDMObject obj, int index)
        {
            // Objects implementing the extension interface return their own member at the given
            // index. MemberCount follows the same split, so count and lookup come from the same
            // source.
            if (obj is IDMObjectExt ext)
            {
                return ext.GetMemberObject(index);
            }
            // Needs the original helper for objects that do not implement IDMObjectExt.
            return origHelper.GetMemberObject(obj, index);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetPcbExternalObjects"/>.
        /// </summary>
        public void GetPcbExternalObjects(IDocument document, rt_basic.IInterfaceList externalObjects)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetPcbExternalObjects");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetPcbLibHashedObjects"/>.
        /// </summary>
        public void GetPcbLibHashedObjects(IDocument document, rt_basic.IInterfaceList hashedObjects)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetPcbLibHashedObjects");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetProjectTreeViewDifferences"/>.
        /// </summary>
        public Rt_TreeListAdapter.ITree GetProjectTreeViewDifferences(IProject project)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetProjectTreeViewDifferences");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetSchExternalObjects"/>.
        /// </summary>
        public void GetSchExternalObjects(IDocument document, rt_basic.IInterfaceList externalObjects)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetSchExternalObjects");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetSchLibHashedObjects"/>.
        /// </summary>
        public void GetSchLibHashedObjects(IDocument document, rt_basic.IInterfaceList hashedObjects)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetSchLibHashedObjects");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.GetSdPinExternalNetName"/>.
        /// </summary>
        public string GetSdPinExternalNetName(IPin pin)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.GetSdPinExternalNetName");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedObject_BoundingRectangle"/>.
        /// </summary>
        public IntPtr HashedObject_BoundingRectangle(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedObject_BoundingRectangle");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedObject_ContainedObjectCount"/>.
        /// </summary>
        public int HashedObject_ContainedObjectCount(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedObject_ContainedObjectCount");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedObject_ContainedObjects"/>.
        /// </summary>
        public IDMObject HashedObject_ContainedObjects(IDMObject obj, int index)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedObject_ContainedObjects");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedObject_Description"/>.
        /// </summary>
        public string HashedObject_Description(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedObject_Description");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedObject_Hash_Total"/>.
        /// </summary>
        public int HashedObject_Hash_Total(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedObject_Hash_Total");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedObject_Identifier"/>.
        /// </summary>
        public string HashedObject_Identifier(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedObject_Identifier");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedObject_Kind"/>.
        /// </summary>
        public int HashedObject_Kind(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedObject_Kind");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedPcbObject_FillObjectContentParameters"/>.
        /// </summary>
        public void HashedPcbObject_FillObjectContentParameters(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedPcbObject_FillObjectContentParameters");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedPcbObject_PcbParameterCount"/>.
        /// </summary>
        public int HashedPcbObject_PcbParameterCount(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedPcbObject_PcbParameterCount");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedPcbObject_PcbParameterName"/>.
        /// </summary>
        public string HashedPcbObject_PcbParameterName(IDMObject obj, int parameterIndex)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedPcbObject_PcbParameterName");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HashedPcbObject_PcbParameterValue"/>.
        /// </summary>
        public string HashedPcbObject_PcbParameterValue(IDMObject obj, int parameterIndex)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.HashedPcbObject_PcbParameterValue");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HasPcbEntity"/>.
        /// </summary>
        public bool HasPcbEntity(IDMObject obj)
        {
            // A PCB entity is taken to exist when the adapter's PCB handle is neither null nor
            // empty. Note that this tests BaseAdapter, while HasSchEntity below tests
            // IDMObjectExt.
            if (obj is BaseAdapter impl)
            {
                return !string.IsNullOrEmpty(impl.DM_PcbHandle());
            }
            // Needs the original helper for objects that are not BaseAdapter instances.
            return origHelper.HasPcbEntity(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.HasSchEntity"/>.
        /// </summary>
        public bool HasSchEntity(IDMObject obj)
        {
            // A schematic entity is taken to exist when the extension object has a source object.
            if (obj is IDMObjectExt impl)
            {
                return impl.GetSourceObject() != null;
            }
            // Needs the original helper for objects that do not implement IDMObjectExt.
            return origHelper.HasSchEntity(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.IsDiagramPin"/>.
        /// </summary>
        public bool IsDiagramPin(IDMObject obj)
        {
            // Every object is reported as not being a diagram pin, and the original helper is
            // never asked.
            return false;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.IsHashedObject"/>.
        /// </summary>
        public bool IsHashedObject(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.IsHashedObject");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.IsHashedPcbObject"/>.
        /// </summary>
        public bool IsHashedPcbObject(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.IsHashedPcbObject");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.IsParameterVariation"/>.
        /// </summary>
        public bool IsParameterVariation(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.IsParameterVariation");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.IsSdPinInExternalNet"/>.
        /// </summary>
        public bool IsSdPinInExternalNet(IPin pin)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.IsSdPinInExternalNet");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.IsValidForComparision"/>.
        /// </summary>
        public bool IsValidForComparision(IDMObject obj)
        {
            // Extension objects decide their own comparison validity.
            if (obj is IDMObjectExt impl)
            {
                return impl.IsValidForComparision();
            }
            return origHelper.IsValidForComparision(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.MemberCount"/>.
        /// </summary>
        public int MemberCount(IDMObject obj)
        {
            // The count that pairs with GetMemberObject, taken from the same extension object.
            if (obj is IDMObjectExt impl)
            {
                return impl.MemberCount();
            }
            return origHelper.MemberCount(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Net_SetOverrideNetName"/>.
        /// </summary>
        public void Net_SetOverrideNetName(INet net, string value)
        {
            // The override name is stored on the net's extension interface, and the method stops
            // there.
            if (net is INetExt impl)
            {
                impl.OverrideNetName = value;
                return;
            }
            // Needs the original helper for nets that do not implement INetExt.
            origHelper.Net_SetOverrideNetName(net, value);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.NetItem_Destroy"/>.
        /// </summary>
        public void NetItem_Destroy(ref INetItem netItem)
        {
            // Directive adapters are left as they are, so the caller's reference stays unchanged.
            // Every other item is passed by ref, so the helper may replace the caller's variable.
            if (netItem is NetItemDirectiveAdapter == false)
            {
                origHelper.NetItem_Destroy(ref netItem);
            }
        }

        public string NetItem_FullNetName(INetItem netItem)
        {
            // Only NetItemAdapter instances compute the name here, from their logical owner net.
            if (netItem is NetItemAdapter item)
            {
                var net = item.DM_OwnerNetLogical();
                if (net == null)
                {
                    // An item with no logical owner net yields "?"; otherwise the owner net's full
                    // name is returned as it is.
                    return '?'.ToString();
                }
                return net.DM_FullNetName();
            }
            // Needs the original helper for items that are not NetItemAdapter instances.
            return origHelper.NetItem_FullNetName(netItem);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.NetItem_Replicate"/>.
        /// </summary>
        public INetItem NetItem_Replicate(INetItem netItem, IDirectiveData data)
        {
            // Only directive adapters that are No-ERC markers are replicated here. Other directive
            // adapters, and all other items, go to the original helper. On this path the data
            // argument is ignored and the item's own DirectiveData is used instead.
            if (netItem is NetItemDirectiveAdapter item && item.IsNoErc())
            {
                // The new NoErc gets a fresh Layer2Id, the item's X and Y location, and its
                // suppressed error kinds, suppressed connection pairs and suppress-all flag.
                NoErc spatialObject = new NoErc(Layer2Id.Create(), new Melnotro.Sch.Core.Design.Point(item.DM_LocationX(), item.DM_LocationY()), item.GetErrorKindSetToSuppress(), item.GetConnectionPairsToSuppress(), item.GetSuppressAll());
                // Color, active state, symbol and orientation are copied from the source
                // directive, so the replica keeps the source's appearance as well as its
                // suppression settings.
                spatialObject.SchData.SetColor(item.DirectiveData.DM_GetColor());
                spatialObject.SchData.SetIsActive(item.DirectiveData.DM_GetIsActive());
                spatialObject.SchData.SetSymbol(item.DirectiveData.DM_GetSymbol());
                spatialObject.SchData.SetOrientation(item.DirectiveData.DM_GetOrientation());
                // The replica wraps both the source item and the new spatial object under a fresh
                // Layer3Id.
                return new NetItemDirectiveAdapter(Layer3Id.Create(), item, spatialObject);
            }
            return origHelper.NetItem_Replicate(netItem, data);
        }

        public void NetItem_SetId(INetItem netItem, string value)
        {
            // Items implementing INetItemExt keep the id as their TextId.
            if (netItem is INetItemExt item)
            {
                item.TextId = value;
                return;
            }
            // Needs the original helper for items that do not implement INetItemExt.
            origHelper.NetItem_SetId(netItem, value);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.NetItemSchEntity_PartPinSwapId"/>.
        /// </summary>
        public string NetItemSchEntity_PartPinSwapId(INetItem netItem)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.NetItemSchEntity_PartPinSwapId");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ObjectClass_GetMemberObject"/>.
        /// </summary>
        public IDMObject ObjectClass_GetMemberObject(IObjectClass objectClass, int index)
        {
            // Delegates to GetMemberObject, so an object class implementing IDMObjectExt answers
            // itself and any other class needs the original helper.
            return GetMemberObject(objectClass, index);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Parameter_BuildFullName"/>.
        /// </summary>
        public string Parameter_BuildFullName(IParameter parameter)
        {
            // The configuration name decides whether a suffix is added. For example, name "Value"
            // with configuration "Alt" gives "Value:Alt", while a null or empty configuration
            // gives just "Value".
            string configurationName = parameter.DM_ConfigurationName();
            if (string.IsNullOrEmpty(configurationName))
            {
                return parameter.DM_Name();
            }
            return parameter.DM_Name() + ":" + configurationName;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Parameter_IsSystemParameter"/>.
        /// </summary>
        public bool Parameter_IsSystemParameter(IParameter parameter)
        {
            // Applied to every parameter without any adapter type check or forwarding.
            return UDMUtils.IsSystemParameter(parameter);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Parameter_IsVariedValuesEquals"/>.
        /// </summary>
        public bool Parameter_IsVariedValuesEquals(IParameter parameter1, IParameter parameter2)
        {
            // Every pair of parameters compares as equal; neither parameter is read.
            return true;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ParameterChanges"/>.
        /// </summary>
        public IParameterChanges ParameterChanges(IDMObject obj)
        {
            // BaseAdapter objects return their own parameter-change collection, the same one that
            // Part_UpdateLibraryOptionsAndDeleteLibPart clears for parts.
            if (obj is BaseAdapter impl)
            {
                return impl.GetParameterChanges();
            }
            // Needs the original helper for objects that are not BaseAdapter instances.
            return origHelper.ParameterChanges(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ParameterVariation_NewParameterName"/>.
        /// </summary>
        public string ParameterVariation_NewParameterName(IParameterVariation parameterVariation)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ParameterVariation_NewParameterName");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ParameterVariation_NewVariantValue"/>.
        /// </summary>
        public string ParameterVariation_NewVariantValue(IParameterVariation parameterVariation)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ParameterVariation_NewVariantValue");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ParameterVariation_SetNewParameterName"/>.
        /// </summary>
        public void ParameterVariation_SetNewParameterName(IParameterVariation argParameterVariation, string argValue)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ParameterVariation_SetNewParameterName");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ParameterVariation_SetNewVariantValue"/>.
        /// </summary>
        public void ParameterVariation_SetNewVariantValue(IParameterVariation argParameterVariation, string argValue)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.ParameterVariation_SetNewVariantValue");
        }

        /// <summary>
        /// Gets the bandId.
        /// </summary>
        public int Part_GetBandId(IPart argPart)
        {
            // The band id lives in the part's annotation options. Foreign parts report 0 and are
            // not forwarded, although Part_SetBandId does forward them.
            return (argPart as PartAdapter)?.GetAnnotationOptions().BandId ?? 0;
        }

        public bool Part_GetHasDesignatorRecord(IPart argPart)
        {
            // Foreign parts report false, without any forwarding.
            return (argPart as PartAdapter)?.GetAnnotationOptions().HasDesignatorRecord ?? false;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_GetLibraryUpdatePartOptions"/>.
        /// </summary>
        public global::UpdateOptions.Interfaces.ILibraryUpdatePartOptions Part_GetLibraryUpdatePartOptions(IPart argPart)
        {
            // Part adapters hand back their own library update options object.
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                return part.GetLibraryUpdatePartOptions();
            }
            // Needs the original helper for parts that are not PartAdapter instances.
            return origHelper.Part_GetLibraryUpdatePartOptions(argPart);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_UpdateLibraryOptionsAndDeleteLibPart"/>.
        /// </summary>
        public void Part_UpdateLibraryOptionsAndDeleteLibPart(IPart argPart, string argNewLibFullIdentifier, string argNewDesignItemID, string argNewSymbolLibraryPath, string argNewSymbolReference, string argNewLifeCycleState, string argNewFootprint)
        {
            // Foreign parts go to the original helper with all six values and return immediately.
            // Only part adapters run the reset sequence below.
            PartAdapter? part = argPart as PartAdapter;
            if (part == null)
            {
                origHelper.Part_UpdateLibraryOptionsAndDeleteLibPart(argPart, argNewLibFullIdentifier, argNewDesignItemID, argNewSymbolLibraryPath, argNewSymbolReference, argNewLifeCycleState, argNewFootprint);
                return;
            }

            // The options object is fetched once, and all the setters below act on that same
            // instance.
            LibraryUpdatePartOptionsAdapter impl = part.GetLibraryUpdatePartOptions();
            impl.SetNewLibFullIdentifier(argNewLibFullIdentifier);
            impl.SetNewDesignItemID(argNewDesignItemID);
            impl.SetNewSymbolLibraryPath(argNewSymbolLibraryPath);
            impl.SetNewSymbolReference(argNewSymbolReference);
            impl.SetNewLifeCycleState(argNewLifeCycleState);
            impl.SetNewFootprint(argNewFootprint);
            // After the six new target values are stored, both created-change flags are cleared.
            impl.SetCreatedParamChanges(false);
            impl.SetCreatedModelChanges(false);
            // The part's pending parameter changes and model changes are cleared, so the part
            // carries no changes from a previous update.
            part.GetParameterChanges().Clear();
            part.ModelChanges.Clear();
            // Finally the options drop their library part reference by setting it to null.
            impl.SetLibraryPart(null);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_GetModelChanges"/>;
        /// </summary>
        public global::UpdateOptions.Interfaces.IModelChanges? Part_GetModelChanges(IPart argPart)
        {
            // The ?? applies to the value as well as to the type test, so a PartAdapter whose
            // ModelChanges is null also falls through to the original helper. The result is null
            // when no helper is set.
            return (argPart as PartAdapter)?.ModelChanges
                ?? origHelper?.Part_GetModelChanges(argPart);
        }

        public bool Part_GetNewDesignatorLocked(IPart argPart)
        {
            // Foreign parts report false, with no forwarding.
            return (argPart as PartAdapter)?.GetNewDesignatorLocked() ?? false;
        }

        public string? Part_GetOldDesignator(IPart argPart)
        {
            // The old designator comes from the annotation options. Foreign parts get null.
            return (argPart as PartAdapter)?.GetAnnotationOptions().OldDesignator;
        }

        public bool Part_GetOldHasDesignatorRecord(IPart argPart)
        {
            // Unlike Part_OldHasDesignatorRecord below, this getter never forwards: foreign parts
            // simply report false.
            return (argPart as PartAdapter)?.GetAnnotationOptions().OldHasDesignatorRecord ?? false;
        }

        public string? Part_GetOldPhysicalDesignator(IPart argPart)
        {
            // Foreign parts get null, without asking the original helper.
            return (argPart as PartAdapter)?.GetAnnotationOptions().OldPhysicalDesignator;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_GetUniqueIdName"/>.
        /// </summary>
        public string Part_GetUniqueIdName(IPart part)
        {
            // Reads the name straight from the part interface for every part type, with no adapter
            // check.
            return part.DM_UniqueIdName();
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_HasUniqueId"/>.
        /// </summary>
        public bool Part_HasUniqueId(IPart part)
        {
            string uniqueIdName = part.DM_UniqueIdName();
            // The literal "$$$", null and the empty string all count as having no unique id. For
            // example, "$$$" gives false, while any other non-empty name gives true.
            return uniqueIdName != "$$$" && !string.IsNullOrEmpty(uniqueIdName);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_OldHasDesignatorRecord"/>.
        /// </summary>
        public bool Part_OldHasDesignatorRecord(IPart part)
        {
            PartAdapter? impl = part as PartAdapter;
            if (impl != null)
            {
                // Reads the same annotation field as Part_GetOldHasDesignatorRecord, but foreign
                // parts are forwarded below instead of getting false.
                return impl.GetAnnotationOptions().OldHasDesignatorRecord;
            }
            // Needs the original helper for parts that are not PartAdapter instances.
            return origHelper.Part_OldHasDesignatorRecord(part);
        }

        /// <summary>
        /// <para> See documentation for DMParameterNames.DESIGNATOR_STRING_SIMPLE_CALCULATED.
        /// </para>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_SchEntity_SimpleCalculatedString"/>.
        /// </summary>
        public string Part_SchEntity_SimpleCalculatedString(IPart part)
        {
            PartAdapter? impl = part as PartAdapter;
            if (impl != null)
            {
                // Part adapters calculate the simple string themselves.
                return impl.GetSimpleCalculatedString();
            }
            // Needs the original helper for parts that are not PartAdapter instances.
            return origHelper.Part_SchEntity_SimpleCalculatedString(part);
        }

        /// <summary>
        /// Sets the bandId value.
        /// </summary>
        public void Part_SetBandId(IPart argPart, int argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Writes the same annotation-options field that Part_GetBandId reads.
                part.GetAnnotationOptions().BandId = argValue;
                return;
            }
            // Foreign parts are forwarded, and the value is dropped if no helper is set.
            origHelper?.Part_SetBandId(argPart, argValue);
        }

        public void Part_SetCalculatedDesignator(IPart argPart, string argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // The calculated designator goes through a setter method on the part, while the
                // band id and the old-designator values are plain fields of the annotation
                // options.
                part.SetCalculatedDesignator(argValue);
                return;
            }
            origHelper?.Part_SetCalculatedDesignator(argPart, argValue);
        }

        public void Part_SetDesignatorLocked(IPart argPart, bool argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // The part adapter records the lock state itself, and Part_GetNewDesignatorLocked
                // reads its own getter for it.
                part.SetDesignatorLocked(argValue);
                return;
            }
            origHelper?.Part_SetDesignatorLocked(argPart, argValue);
        }

        public void Part_SetHasDesignatorRecord(IPart argPart, bool argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Stored in the annotation options, where Part_GetHasDesignatorRecord reads it
                // back.
                part.GetAnnotationOptions().HasDesignatorRecord = argValue;
                return;
            }
            origHelper?.Part_SetHasDesignatorRecord(argPart, argValue);
        }

        public void Part_SetLogicalDesignator(IPart argPart, string argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Part adapters keep the logical designator themselves. Other parts are forwarded,
                // and the value is dropped without a helper.
                part.SetLogicalDesignator(argValue);
                return;
            }
            origHelper?.Part_SetLogicalDesignator(argPart, argValue);
        }

        public void Part_SetNewDesignator(IPart argPart, string argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Part adapters store the new designator. Foreign parts are forwarded, or the
                // value is dropped without a helper.
                part.SetNewDesignator(argValue);
                return;
            }
            origHelper?.Part_SetNewDesignator(argPart, argValue);
        }

        public void Part_SetOldDesignator(IPart argPart, string argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Stored in the annotation options, where Part_GetOldDesignator reads it back.
                part.GetAnnotationOptions().OldDesignator = argValue;
                return;
            }
            origHelper?.Part_SetOldDesignator(argPart, argValue);
        }

        public void Part_SetOldHasDesignatorRecord(IPart argPart, bool argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Pairs with both Part_GetOldHasDesignatorRecord and Part_OldHasDesignatorRecord,
                // which read this same field.
                part.GetAnnotationOptions().OldHasDesignatorRecord = argValue;
                return;
            }
            origHelper?.Part_SetOldHasDesignatorRecord(argPart, argValue);
        }

        public void Part_SetOldPhysicalDesignator(IPart argPart, string argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Stored in the annotation options, where Part_GetOldPhysicalDesignator reads it
                // back.
                part.GetAnnotationOptions().OldPhysicalDesignator = argValue;
                return;
            }
            origHelper?.Part_SetOldPhysicalDesignator(argPart, argValue);
        }

        public void Part_SetPartIdLocked(IPart argPart, bool argValue)
        {
            PartAdapter? part = argPart as PartAdapter;
            if (part != null)
            {
                // Part adapters keep the part-id lock state themselves. Other parts are forwarded,
                // or the value is dropped without a helper.
                part.SetPartIdLocked(argValue);
                return;
            }
            origHelper?.Part_SetPartIdLocked(argPart, argValue);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_SetUniqueIdName"/>.
        /// </summary>
        public void Part_SetUniqueIdName(IPart part, string value)
        {
            // Uses the IPartExt interface rather than PartAdapter, so any part implementing it
            // stores its own unique id name.
            if (part is IPartExt impl)
            {
                impl.SetUniqueIdName(value);
                return;
            }
            // Needs the original helper for parts that do not implement IPartExt.
            origHelper.Part_SetUniqueIdName(part, value);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Part_SetUniqueIdPath"/>.
        /// </summary>
        public void Part_SetUniqueIdPath(IPart part, string value)
        {
            // Same split as Part_SetUniqueIdName: IPartExt parts store the path themselves.
            if (part is IPartExt impl)
            {
                impl.SetUniqueIdPath(value);
                return;
            }
            // Needs the original helper for parts that do not implement IPartExt.
            origHelper.Part_SetUniqueIdPath(part, value);
        }

        public void PartProperties_GetCapabilitiesByDeviceName(IPartProperties argPartProperties, ICapabilityList argCapabilities)
        {
            // Capability lookup is handled only by the original helper, and nothing happens
            // without one.
            origHelper?.PartProperties_GetCapabilitiesByDeviceName(argPartProperties, argCapabilities);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.PolyLineSchEntity_Vertex"/>.
        /// </summary>
        public rt_basic.TLocation PolyLineSchEntity_Vertex(IDMObject obj, int vertexIndex)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.PolyLineSchEntity_Vertex");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.PolyLineSchEntity_VerticesCount"/>.
        /// </summary>
        public int PolyLineSchEntity_VerticesCount(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.PolyLineSchEntity_VerticesCount");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Project_AddAsLogicalDocument"/>.
        /// </summary>
        public IDocument Project_AddAsLogicalDocument(IProject project, string documentPath)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Project_AddAsLogicalDocument");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Project_Compile_UpdatePanelViews"/>.
        /// </summary>
        public void Project_Compile_UpdatePanelViews(IProject project)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Project_Compile_UpdatePanelViews");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Project_CompileIfNeeded"/>.
        /// </summary>
        public void Project_CompileIfNeeded(IProject argProject, IDocument argDocument)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Project_CompileIfNeeded");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Project_BeginUpdate"/>;
        /// </summary>
        public void Project_BeginUpdate(IProject argProject)
        {
            // Forwarded for every project with no type check, so the original helper must be set
            // before any update bracket is opened.
            origHelper.Project_BeginUpdate(argProject);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Project_EndUpdate"/>;
        /// </summary>
        public void Project_EndUpdate(IProject argProject)
        {
            // Forwarded unconditionally in the same way as Project_BeginUpdate.
            origHelper.Project_EndUpdate(argProject);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Project_GetImplementationDocumentByIndex"/>.
        /// </summary>
        public IDocument? Project_GetImplementationDocumentByIndex(IProject project, int index)
        {
            // Counts only logical documents that pass Project_IsValidImplementationDocument.
            int counter = 0;
            // The document count is read once, when the loop starts.
            for (int i = 0, c = project.DM_LogicalDocumentCount(); i < c; i++)
            {
                IDocument document = project.DM_LogicalDocuments(i);
                if (Project_IsValidImplementationDocument(project, document))
                {
                    // The counter is increased before the comparison, so index counts from 1. For
                    // example, if documents 0 and 2 are valid and document 1 is not, index 1
                    // returns document 0, index 2 returns document 2, and index 0 or 3 returns
                    // null.
                    counter++;
                    if (counter == index)
                    {
                        return document;
                    }
                }
            }
            // Reached when index is below 1 or larger than the number of valid documents.
            return null;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Project_GetModificationLevel"/>.
        /// </summary>
        public IntPtr Project_GetModificationLevel(IProject project, TModificationKind modificationKind)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.Project_GetModificationLevel");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Room_ComponentClassId"/>.
        /// </summary>
        public string Room_ComponentClassId(IRoom room)
        {
            // Rooms implementing IRoomExt report their own component class id.
            if (room is IRoomExt roomExt)
            {
                return roomExt.GetComponentClassId();
            }
            // Needs the original helper for rooms that do not implement IRoomExt.
            return origHelper.Room_ComponentClassId(room);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Room_HasComponentClass"/>.
        /// </summary>
        public bool Room_HasComponentClass(IRoom room)
        {
            if (room is IRoomExt roomExt)
            {
                // This answer and the class id above come from the same IRoomExt object.
                return roomExt.HasComponentClass();
            }
            // Needs the original helper for rooms that do not implement IRoomExt.
            return origHelper.Room_HasComponentClass(room);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Rule_GetDefinedByLogicalDocument"/>.
        /// </summary>
        public bool Rule_GetDefinedByLogicalDocument(IRule rule)
        {
            // Rule adapters report the flag that Rule_SetDefinedByLogicalDocument stores.
            if (rule is RuleAdapter impl)
            {
                return impl.GetDefinedByLogicalDocument();
            }
            // Needs the original helper for rules that are not RuleAdapter instances.
            return origHelper.Rule_GetDefinedByLogicalDocument(rule);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.Rule_SetDefinedByLogicalDocument"/>.
        /// </summary>
        public void Rule_SetDefinedByLogicalDocument(IRule rule, bool value)
        {
            // Like the other rule and part setters, the adapter's own flag is set and the call
            // stops there; only foreign rules continue to the original helper.
            if (rule is RuleAdapter impl)
            {
                impl.SetDefinedByLogicalDocument(value);
                return;
            }
            // This call dereferences origHelper without a null check, so it requires
            // SetOriginalImplementation to have been called first for foreign rules.
            origHelper.Rule_SetDefinedByLogicalDocument(rule, value);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SchEntity_IdentifierString"/>.
        /// </summary>
        public string SchEntity_IdentifierString(IDMObject obj)
        {
            if (obj is BaseAdapter impl)
            {
                // BaseAdapter objects build their own identifier string.
                return impl.IdentifierString();
            }
            // Needs the original helper for objects that are not BaseAdapter instances.
            return origHelper.SchEntity_IdentifierString(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SchEntity_IsGraphicalObject"/>.
        /// </summary>
        public bool SchEntity_IsGraphicalObject(IDMObject obj)
        {
            if (obj is IDMObjectExt impl)
            {
                // An extension object counts as graphical when its object id is a member of the
                // SpatialObjectsSet.
                return Melnotro.Sch.DataModel.Utils.RtSchematicExt.SpatialObjectsSet.Contains(impl.GetObjectId());
            }
            // Needs the original helper for objects that do not implement IDMObjectExt.
            return origHelper.SchEntity_IsGraphicalObject(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SchEntity_IsPolygonObject"/>.
        /// </summary>
        public bool SchEntity_IsPolygonObject(IDMObject obj)
        {
            if (obj is IDMObjectExt ext)
            {
                // Works like the graphical test, but checks membership in the PolygonObjectsSet
                // instead.
                return Melnotro.Sch.DataModel.Utils.RtSchematicExt.PolygonObjectsSet.Contains(ext.GetObjectId());
            }
            // Needs the original helper for objects that do not implement IDMObjectExt.
            return origHelper.SchEntity_IsPolygonObject(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SchEntity_IsPolyLine"/>.
        /// </summary>
        public bool SchEntity_IsPolyLine(IDMObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SchEntity_IsPolyLine");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SchEntity_ObjectId"/>.
        /// </summary>
        public TObjectId SchEntity_ObjectId(IDMObject obj)
        {
            if (obj is IDMObjectExt impl)
            {
                // The source object is dereferenced directly, so for extension objects this needs
                // the condition that HasSchEntity tests, a non-null source object.
                return impl.GetSourceObject().GetObjectID();
            }
            // Needs the original helper for objects that do not implement IDMObjectExt.
            return origHelper.SchEntity_ObjectId(obj);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SchEntityDisplayUnit"/>.
        /// </summary>
        public TUnit SchEntityDisplayUnit(IDocument document)
        {
            if (document is IDMObjectExt ext)
            {
                // The display unit is read from the document's source object when that object is a
                // schematic data sheet. A missing or different source object gives
                // TUnit.eImperial.
                return (ext.GetSourceObject() as RT_SchDataModel.ISchDataSheet)?.GetDisplayUnit() ?? TUnit.eImperial;
            }
            // Needs the original helper for documents that do not implement IDMObjectExt.
            return origHelper.SchEntityDisplayUnit(document);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SdFunctionalBlock_Source"/>.
        /// </summary>
        public string SdFunctionalBlock_Source(RT_SystemDesign.ECO.IDM_SystemDesignObject block)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SdFunctionalBlock_Source");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SdFunctionalBlock_Title"/>.
        /// </summary>
        public string SdFunctionalBlock_Title(RT_SystemDesign.ECO.IDM_SystemDesignObject block)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SdFunctionalBlock_Title");
        }

        /// <summary>
        /// Sets the fallback used for every object this adapter does not own.
        /// </summary>
        public void SetOriginalImplementation(DMObjectInteraction.Interfaces.IDMObjectHelper originalHelper)
        {
            // Replaces any helper set earlier. All later forwarded calls go to this instance.
            origHelper = originalHelper;
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SheetSymbol_GetLibraryUpdatePartOptions"/>.
        /// </summary>
        public global::UpdateOptions.Interfaces.ILibraryUpdatePartOptions SheetSymbol_GetLibraryUpdatePartOptions(ISheetSymbol argSheetSymbol)
        {
            // Sheet symbol adapters return their own library update options.
            if (argSheetSymbol is SheetSymbolAdapter impl)
            {
                return impl.GetLibraryUpdatePartOptionsAdapter();
            }
            // Needs the original helper for sheet symbols that are not SheetSymbolAdapter
            // instances.
            return origHelper.SheetSymbol_GetLibraryUpdatePartOptions(argSheetSymbol);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SheetSymbol_IsMultiChannelExpansion"/>.
        /// </summary>
        public bool SheetSymbol_IsMultiChannelExpansion(ISheetSymbol argSheetSymbol)
        {
            if (argSheetSymbol is SheetSymbolAdapter impl)
            {
                // For adapters, multi-channel expansion is the same as the symbol's IsRepeat flag.
                return impl.IsRepeat;
            }
            // Needs the original helper for sheet symbols that are not SheetSymbolAdapter
            // instances.
            return origHelper.SheetSymbol_IsMultiChannelExpansion(argSheetSymbol);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SystemDesignDocument_ModuleCount"/>.
        /// </summary>
        public int SystemDesignDocument_ModuleCount(IDocument systemDesignDocument)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SystemDesignDocument_ModuleCount");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SystemDesignDocument_Modules"/>.
        /// </summary>
        public RT_SystemDesign.ECO.IDM_SystemDesignModule SystemDesignDocument_Modules(IDocument systemDesignDocument, int moduleIndex)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SystemDesignDocument_Modules");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SystemDesignModule_PartCount"/>.
        /// </summary>
        public int SystemDesignModule_PartCount(RT_SystemDesign.ECO.IDM_SystemDesignModule module)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SystemDesignModule_PartCount");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SystemDesignModule_Parts"/>.
        /// </summary>
        public IPart SystemDesignModule_Parts(RT_SystemDesign.ECO.IDM_SystemDesignModule module, int partIndex)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SystemDesignModule_Parts");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SystemDesignModuleEntry_Component"/>.
        /// </summary>
        public IComponent SystemDesignModuleEntry_Component(RT_SystemDesign.ECO.IDM_SystemDesignModuleEntry entry)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SystemDesignModuleEntry_Component");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SystemDesignModuleEntry_IsSystem"/>.
        /// </summary>
        public bool SystemDesignModuleEntry_IsSystem(RT_SystemDesign.ECO.IDM_SystemDesignModuleEntry entry)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SystemDesignModuleEntry_IsSystem");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.SystemDesignObject_UniqueIdName"/>.
        /// </summary>
        public string SystemDesignObject_UniqueIdName(RT_SystemDesign.ECO.IDM_SystemDesignObject obj)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.SystemDesignObject_UniqueIdName");
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ViolationManager_ContainsViolationsGreaterThanOrEqualToLevel"/>.
        /// </summary>
        public bool ViolationManager_ContainsViolationsGreaterThanOrEqualToLevel(IProject project, RT_ClientServerInterface.TErrorLevel errorLevel)
        {
            // Resolves the compilator on each call and asks it for the violation manager of the
            // project's full path.
            ISchDynamicCompilatorExt compilator = IoCProvider.Resolve<ISchDynamicCompilatorExt>();
            IViolationManager? mgr = compilator.GetViolationManager(project.DM_ProjectFullPath());
            if (mgr != null)
            {
                // Returns true as soon as one violation is at or above the given level and is not
                // suppressed. For example, with the level set to error, a suppressed error or an
                // unsuppressed warning alone gives false, assuming warning ranks below error in
                // TErrorLevel.
                return mgr.GetViolations().Any(v => v.DM_ErrorLevel() >= errorLevel && !v.DM_IsSuppressed());
            }
            // Reached only when the compilator has no manager for the path, and then the original
            // helper must be set.
            return origHelper.ViolationManager_ContainsViolationsGreaterThanOrEqualToLevel(project, errorLevel);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.ViolationManager_ExportToMessagesPanel"/>.
        /// </summary>
        public void ViolationManager_ExportToMessagesPanel(IProject project, bool showMessagePanel)
        {
            // Uses the same per-call compilator lookup, keyed by project path, as the
            // violation-level query above.
            ISchDynamicCompilatorExt compilator = IoCProvider.Resolve<ISchDynamicCompilatorExt>();
            var mgr = compilator.GetViolationManager(project.DM_ProjectFullPath());
            if (mgr != null)
            {
                // The project's own violation manager fills the messages, and the method returns
                // so that the original helper does not export them a second time.
                mgr.PopulateMessagesManager(showMessagePanel);
                return;
            }
            // Needs the original helper when the compilator has no violation manager for the
            // project path.
            origHelper.ViolationManager_ExportToMessagesPanel(project, showMessagePanel);
        }

        /// <summary>
        /// <see cref="IDMObjectHelper"/>.<see cref="IDMObjectHelper.WasSelected"/>.
        /// </summary>
        public bool WasSelected(IProject argProject, IDMObject argObject)
        {
            throw new NotImplementedException("Not implemented: DMObjectHelperAdapter.WasSelected");
        }
    }
}
