/*
 * Builds component classes in two passes over the same component list. The automatic pass groups
 * components by their owning physical document. For each document whose options enable automatic
 * classes, it creates a class named after the document's room or file name, and optionally a room
 * for it. The manual pass runs only when the project option allows it. It reads each component's
 * "ClassName" parameter and adds the component to every class named there. A class already in the
 * list with the same name, ignoring case, is reused, including one made by the automatic pass. The
 * combined list is sorted by name at the end.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.ProjectContent.Project;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;
using DataProject = Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class ComponentClassAdaptersCollector : ObjectClassAdaptersCollector
    {
        private readonly DocumentFlattenedAdapter documentFlattenedAdapter;
        /// <summary>
        /// Both passes read this list; nothing in this class changes it.
        /// </summary>
        private readonly IReadOnlyList<ComponentAdapter> componentAdapters;
        private readonly DataProject.ProjectOptions projectOptions;
        private readonly ProjectClassGenOptions classGenOptions;

        public ComponentClassAdaptersCollector(DocumentFlattenedAdapter documentFlattenedAdapter, IReadOnlyList<ComponentAdapter> componentAdapters)
        {
            this.documentFlattenedAdapter = documentFlattenedAdapter;
            this.componentAdapters = componentAdapters;
            // Options are read once here, so a change made to the project options after
            // construction is not seen by this instance.
            this.projectOptions = documentFlattenedAdapter.Project.ProjectData.GetOptions();
            this.classGenOptions = projectOptions.ClassGenOptions;
        }

        public IReadOnlyList<ComponentClassAdapter> CollectComponentClassAdapters()
        {
            var componentClassAdapters = new List<ComponentClassAdapter>();

            // The set keeps each owning document once, so a document that owns many components
            // still yields at most one automatic class.
            var documentPhysicalsSet = new HashSet<DocumentPhysicalAdapter>();
            foreach (var componentAdapter in componentAdapters)
            {
                documentPhysicalsSet.Add(componentAdapter.GetOwnerDocumentPhysical());
            }

            foreach (var documentPhysical in documentPhysicalsSet)
            {
                // Per-document options are looked up by the document's full path, and only their
                // class generation section is used.
                var documentClassGenOptions = projectOptions.GetOrAddDocumentOptions(documentPhysical.DM_FullPath(), true).ClassGenerationOptions;
                if (documentClassGenOptions.CompClassAutoEnabled)
                {
                    var docComponentAdapters = new List<ComponentAdapter>();
                    foreach (var componentAdapter in componentAdapters)
                    {
                        // Components are matched to the document by reference identity. This works
                        // only if each component returns the same adapter instance that went into
                        // the set.
                        if (ReferenceEquals(componentAdapter.GetOwnerDocumentPhysical(), documentPhysical))
                        {
                            docComponentAdapters.Add(componentAdapter);
                        }
                    }

                    var componentClassAdapter = CreateClassFromDocumentAndComponentList(
                        documentPhysical,
                        docComponentAdapters,
                        documentClassGenOptions);

                    if (componentClassAdapter != null)
                    {
                        componentClassAdapters.Add(componentClassAdapter);
                    }
                }
            }

            // The manual pass runs after the automatic one, so a ClassName such as "Power" on a
            // sheet whose room is "Power" joins that automatic class instead of creating a second
            // class of the same name.
            if (classGenOptions.CompClassManualEnabled)
            {
                BuildManualCompClasses(componentClassAdapters);
            }

            SortObjectClassAdapters(componentClassAdapters);
            return componentClassAdapters;
        }

        private ComponentClassAdapter CreateClassFromDocumentAndComponentList(
            DocumentPhysicalAdapter physicalDocument,
            List<ComponentAdapter> components,
            DataProject.DocumentClassGenerationOptions documentClassGenOptions)
        {
            // If the room name is null or empty, the file name without its extension is used
            // instead, so a sheet file "Power.sch" with no room name gives the class "Power".
            var roomName = physicalDocument.DM_PhysicalRoomName();
            if (string.IsNullOrEmpty(roomName))
            {
                roomName = PathHelper.GetFileNameWithoutExtension(physicalDocument.DM_FileName());
            }

            var templateClass = new ComponentClassAdapter(Layer3Id.Create(), roomName, physicalDocument);
            foreach (var component in components)
            {
                // Inferred components are left out. A document whose components are all inferred
                // was still grouped above, so it yields a class with no members.
                if (!component.DM_IsInferredObject())
                {
                    templateClass.AddComponent(component, component.DM_PhysicalDesignator());
                }
            }

            if (documentClassGenOptions.CompClassAutoRoomEnabled)
            {
                var room = new RoomAdapter(Layer3Id.Create(), templateClass, physicalDocument);
                room.SetRoomName(roomName);
                // The room's scope selects members of the class by name, e.g. roomName Power gives
                // the expression InComponentClass('Power').
                room.SetScope1Expression("InComponentClass('" + roomName + "')");
                templateClass.Room = room;
            }

            return templateClass;
        }

        private void BuildManualCompClasses(List<ComponentClassAdapter> componentClassAdapters)
        {
            foreach (var componentAdapter in componentAdapters)
            {
                // Inferred components are skipped here too, so they never enter a manual class.
                if (componentAdapter.DM_IsInferredObject())
                {
                    continue;
                }

                // Every parameter is checked. A component with two ClassName parameters joins the
                // classes named in both.
                for (int parameterCount = componentAdapter.DM_ParameterCount(), i = 0; i < parameterCount; i++)
                {
                    var parameter = componentAdapter.DM_Parameters(i);
                    if (string.Equals("ClassName", parameter.DM_Name(), StringComparison.OrdinalIgnoreCase))
                    {
                        // The value is split on commas, so "Power, Analog" adds the component to
                        // both the Power and the Analog classes.
                        foreach (var className in CreateClassNameList(parameter.DM_Value()))
                        {
                            var classAdapter = componentClassAdapters.Find(c => c.DM_Name()?.Equals(className, StringComparison.OrdinalIgnoreCase) ?? false);
                            if (classAdapter == null)
                            {
                                // A class created by the manual pass belongs to the flattened
                                // document, not to a physical one, because its members can come
                                // from any sheet.
                                classAdapter = new ComponentClassAdapter(Layer3Id.Create(), className, documentFlattenedAdapter);
                                componentClassAdapters.Add(classAdapter);

                                // A room is made only when the class is first created here. A
                                // class reused from the automatic pass keeps whatever room that
                                // pass gave it.
                                if (classGenOptions.CompClassManualRoomEnabled)
                                {
                                    var room = new RoomAdapter(Layer3Id.Create(), classAdapter, documentFlattenedAdapter);
                                    room.SetRoomName(className);
                                    room.SetScope1Expression("InComponentClass('" + className + "')");
                                    classAdapter.Room = room;
                                }
                            }

                            classAdapter.AddComponent(componentAdapter, componentAdapter.DM_PhysicalDesignator());
                        }
                    }
                }
            }
        }
    }
}
