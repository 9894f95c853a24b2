/*
 * Holds the migration state of one component: identity, folder, template, parameters, datasheets,
 * part choices, violations and a list of model pairs. Each pair holds an original model and the
 * model it is linked to, and a pair whose two entries are the same object counts as not relinked.
 * Models, MarkRequiredAndReplacedModels and AddModelsToInfoList all walk these pairs.
 */
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.Violations;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Engine
{
    public class ServerComponent
    {
        public const char TypeNameSeparator = '\\';

        private List<System.Tuple<ModelManager.Types.LibraryModel, ModelManager.Types.LibraryModel>> modelPairList;

        public ILibrary Library { get; }

        public string ItemGuid { get; set; }
        public string RevisionGuid { get; set; }
        public bool IsAutoID { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ComponentTypeName { get; set; }
        public string ComponentTypeGuid { get; set; }
        public string FolderPath { get; set; }
        public string FolderGuid { get; set; }

        public ComponentTemplate Template { get; set; }

        public ComponentData ComponentData { get; }
        public List<LibraryDatasheet> Datasheets { get; }
        public List<ServerParameter> Parameters { get; }
        public PartChoiceLists PartChoiceLists { get; }
        public List<SystemParameterInfo> SystemParameterVisibilityInfoList { get; }

        /// <summary>
        /// Releasable only when not skipped and holding no Error or Fatal violation; warnings do
        /// not block release.
        /// </summary>
        public bool CanBeReleased { get { return !IsSkipped && !ViolationList.Any(i => i.Level == ViolationLevel.Error || i.Level == ViolationLevel.Fatal); } }

        public bool IsMigrated { get; set; }
        public bool IsSkipped { get; set; }

        public List<ViolationComponentBase> ViolationList { get; }

        public IEnumerable<ModelManager.Types.LibraryModel> Models
        {
            // Example: a pair (A, B) where B is multiple-relinked yields B, while (A, A), or (A,
            // B) without that flag, yields A.
            get => modelPairList.Select(i => IsReplacedOriginalModel(i) ? i.Item2 : i.Item1);
        }

        public bool HasConfiguredPinMapping
        {
            // Only the original model of each pair is checked, never the linked one.
            get => modelPairList.Any(i => i.Item1.HasConfiguredPinMapping);
        }

        public ServerComponent(ILibrary library, ComponentData componentData)
        {
            Library = library;
            ComponentData = componentData;
            Template = null;

            IsAutoID = true;

            modelPairList = new List<System.Tuple<ModelManager.Types.LibraryModel, ModelManager.Types.LibraryModel>>();
            Datasheets = new List<LibraryDatasheet>();
            Parameters = new List<ServerParameter>();
            PartChoiceLists = new PartChoiceLists();
            SystemParameterVisibilityInfoList = new List<SystemParameterInfo>();
            ViolationList = new List<ViolationComponentBase>();
        }

        /// <summary>
        /// Matches a model of the same type whose original name, or the original name of any of its
        /// equal models, matches model.Name under Utils.IsSameText.
        /// </summary>
        public bool IsModelExists(ComponentModel model)
        {
            return Models
                .Any(i => i.Type == model.Type
                && (Utils.IsSameText(i.OriginalName, model.Name) || i.EqualModelList.Any(j => Utils.IsSameText(j.OriginalName, model.Name))));
        }

        public void AddModel(ModelManager.Types.LibraryModel originalModel, ModelManager.Types.LibraryModel linkedModel)
        {
            modelPairList.Add(new System.Tuple<ModelManager.Types.LibraryModel, ModelManager.Types.LibraryModel>(originalModel, linkedModel));
        }

        /// <summary>
        /// Any linked model that differs from its original goes to relinkedModelList, whether or
        /// not it is multiple-relinked. Only pairs whose two entries are the same object add their
        /// original to the set.
        /// </summary>
        public void AddModelsToInfoList(HashSet<ModelManager.Types.LibraryModel> originalModelSet, List<ModelManager.Types.LibraryModel> relinkedModelList)
        {
            foreach (var i in modelPairList)
            {
                if (!ReferenceEquals(i.Item2, i.Item1))
                {
                    relinkedModelList.Add(i.Item2);
                    continue;
                }

                if (!originalModelSet.Contains(i.Item1))
                {
                    originalModelSet.Add(i.Item1);
                }
            }
        }

        /// <summary>
        /// First, every exposed model is flagged as required. Then each original hidden behind a
        /// multiple-relinked replacement is flagged as replaced: for (A, B), B becomes required and
        /// A becomes replaced.
        /// </summary>
        public void MarkRequiredAndReplacedModels()
        {
            foreach (var i in Models)
            {
                i.IsRequired = true;
            }

            foreach (var i in modelPairList)
            {
                if (IsReplacedOriginalModel(i))
                {
                    i.Item1.IsReplaced = true;
                }
            }
        }

        private bool IsReplacedOriginalModel(System.Tuple<ModelManager.Types.LibraryModel, ModelManager.Types.LibraryModel> modelPair)
        {
            return !ReferenceEquals(modelPair.Item2, modelPair.Item1)
                && modelPair.Item2.IsMultipleRelinked;
        }
    }
}
