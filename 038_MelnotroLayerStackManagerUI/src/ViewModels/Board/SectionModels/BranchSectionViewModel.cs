namespace Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels
{
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.Infrastructure;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Helpers;
    using Melnotro.Infrastructure.Wpf.Extensions;
    using Melnotro.LayerStackManager.Implementation.Board;
    using Melnotro.LayerStackManager.Implementation.Editors;
    using Melnotro.LayerStackManager.UI.ViewModels.Material;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Contains information about the parameters of specific branch sections for different substrates.
    /// </summary>
    public class BranchSectionViewModel : DocumentViewChildViewModelBase, IBranchSectionData
    {
        #region Constants and Fields

        /// <summary>
        /// The unique identifier of section.
        /// </summary>
        public const string CViewId = "BranchSection";

        /// <summary>
        /// The separator of the displayed data.
        /// </summary>
        private const string DataSeparator = ", ";

        /// <summary>
        /// Specific instance of the board of branch section.
        /// </summary>
        private BoardBranchViewModel branchViewModel;

        /// <summary>
        /// The unique identifier of parent section.
        /// </summary>
        private Guid? parentSectionId;

        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>
        /// The list of stack names separated by ", ".
        /// </summary>
        private string stackNames;

        /// <summary>
        /// The total thickness.
        /// </summary>
        private string totalThickness;

        /// <summary>
        /// Indication of whether IsBlank or not.
        /// </summary>
        private bool isBlank;

        /// <summary>
        /// Indication of whether IsComplex or not.
        /// </summary>
        private bool isComplex;

        /// <summary>
        /// The via structure.
        /// </summary>
        private string viaStructure;
        
        /// <summary>
        /// The surface finish.
        /// </summary>
        private string surfaceFinish;

        /// <summary>
        /// The number of layers.
        /// </summary>
        private string layerCount;

        private Dictionary<int, LayerSectionViewModel> layerIndexes = new Dictionary<int, LayerSectionViewModel>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the unique identifier of section.
        /// </summary>
        public override string ViewId => GetViewId(SourceBranchSection.BranchSectionId);

        /// <summary>
        /// Gets the specific instance for the current a branch section.
        /// </summary>
        public IBranchSection SourceBranchSection { get; private set; }

        /// <summary>
        /// Gets the specific id for the current a branch section.
        /// </summary>
        public BranchSectionId BranchSectionId => SourceBranchSection.BranchSectionId;

        /// <summary>
        /// Gets the unique id for the current a branch section.
        /// </summary>
        public Guid Id => SourceBranchSection.Id;

        /// <summary>
        /// Gets the total amount of layer rows.
        /// </summary>
        public int LayerRowsCount { get; private set; }

        /// <summary>
        /// Gets or sets the id of parent section.
        /// </summary>
        public Guid? ParentSectionId
        {
            get { return this.parentSectionId; }
            set { this.SetAndNotify(ref this.parentSectionId, value, nameof(ParentSectionId)); }
        }

        /// <summary>
        /// Gets or sets the section name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {               
                // After the value changes, the new name is written to the document through the
                // board editor as an undoable action.
                this.SetAndNotify(ref this.name, value, nameof(Name), this.UpdateSourceSectionName);
            }
        }

        /// <summary>
        /// Gets or sets the collection of the stack names.
        /// </summary>
        public string StackNames
        {
            get
            {
                return this.stackNames;
            }

            set
            {
                this.SetAndNotify(ref this.stackNames, value, nameof(StackNames));
            }
        }

        /// <summary>
        /// Gets or sets the total thickness of all sections.
        /// </summary>
        public string TotalThickness
        {
            get
            {
                return this.totalThickness;
            }

            set
            {
                this.SetAndNotify(ref this.totalThickness, value, nameof(TotalThickness));
            }
        }

        /// <summary>
        /// Gets or sets indication of layer blank or not.
        /// </summary>
        public bool IsBlank
        {
            get
            {
                return this.isBlank;
            }

            set
            {
                this.SetAndNotify(ref this.isBlank, value, nameof(IsBlank));
            }
        }

        /// <summary>
        /// Gets or sets indication of whether there are combinations of stack and prepreg.
        /// </summary>
        public bool IsComplex
        {
            get
            {
                return this.isComplex;
            }

            set
            {
                this.SetAndNotify(ref this.isComplex, value, nameof(IsComplex));
            }
        }

        /// <summary>
        /// Gets or sets the via structure.
        /// </summary>
        public string ViaStructure
        {
            get
            {
                return this.viaStructure;
            }

            set
            {
                this.SetAndNotify(ref this.viaStructure, value, nameof(ViaStructure));
            }
        }
    
        /// <summary>
        /// Gets or sets the surface finish.
        /// </summary>
        public string SurfaceFinish
        {
            get
            {
                return this.surfaceFinish;
            }

            set
            {
                this.SetAndNotify(ref this.surfaceFinish, value, nameof(SurfaceFinish));
            }
        }

        /// <summary>
        /// Gets or sets count of layers.
        /// </summary>
        public string LayerCount
        {
            get
            {
                return this.layerCount;
            }

            set
            {
                this.SetAndNotify(ref this.layerCount, value, nameof(LayerCount));
            }
        }

        /// <summary>
        /// Gets a value indicating whether a intrusion exists.
        /// </summary>
        public bool IsOverlapped => this.Layers.Any(x => x.IsOverlapped);

        /// <summary>
        /// Gets the collection of the section stacks.
        /// </summary>
        public ObservableCollection<BranchSectionStackViewModel> Stacks { get; } = new ObservableCollection<BranchSectionStackViewModel>();

        /// <summary>
        /// Gets the collection of the sections layers.
        /// </summary>
        public ObservableCollection<LayerSectionViewModel> Layers { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BranchSectionViewModel"/> class.
        /// </summary>
        /// <param name="parentViewModel">
        /// The specific instance of the board of branch section.
        /// </param>
        /// <param name="section">
        /// The section.
        /// </param>
        public BranchSectionViewModel(BoardBranchViewModel parentViewModel, IBranchSection section) : base(parentViewModel)
        {
            this.SourceBranchSection = section;
            this.branchViewModel = parentViewModel;
            this.Layers = new ObservableCollection<LayerSectionViewModel>();
            this.Layers.CollectionChanged += this.OnLayerCollectionChanged;
        }

        #endregion

        #region Private functionality

        /// <summary>
        /// Will called when changed collection of layers.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnLayerCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // LayerRowsCount counts grid rows, not layers. Each layer adds its SizeRation, so two
            // layers with SizeRation 1 and 3 give 4 rows. The value is recomputed on every add,
            // remove or reset of Layers.
            this.LayerRowsCount = this.Layers.Count > 0 ? this.Layers.Sum(x => x.SizeRation) : 0;
        }

        /// <summary>
        /// The update from source core.
        /// </summary>
        /// <param name="initializing">
        /// The initializing.
        /// </param>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            if (this.SourceBranchSection == null)
            {
                return;
            }

            this.UpdateBranchSectionPropertiesFromSource();
        }

        /// <summary>
        /// The update branch section properties from source.
        /// </summary>
        private void UpdateBranchSectionPropertiesFromSource()
        {
            if (!this.IsValidSourceObject())
            {
                return;
            }

            var branch = this.Document.Stackup.Branches.GetByKey(this.SourceBranchSection.BranchSectionId.BranchId);
            if (branch == null)
            {
                return;
            }

            // GetByKey is not null-checked here; IsValidSourceObject has already confirmed that
            // this section exists in the branch.
            var branchSectionStacks = (IReadOnlyList<IBranchSectionStack>)branch.BranchSections.GetByKey(this.SourceBranchSection.BranchSectionId.Id).Stacks ?? new List<IBranchSectionStack>();

            var surfaceFinishes = new List<string>();
            var layersCounts = new List<string>();
            var stackNames = new List<string>();
            var layersThickness = new List<string>();
            var stacks = new List<ILayerStack>();
            
            // Stacks without a LayerStackId, or whose id is not found in the stackup, add nothing
            // to the lists. This keeps names, counts and thicknesses aligned by position in the
            // joined strings.
            for (int i = 0; i < this.SourceBranchSection.Stacks.Count; i++)
            {
                var section = this.SourceBranchSection.Stacks[i];
                if (!section.LayerStackId.HasValue) continue;

                var stack = this.Document.Stackup.Stacks.GetByKey(section.LayerStackId.Value);
                if (stack == null) continue;

                stackNames.Add(stack.Name);
                // Only enabled electric layers are counted, so the value can differ from the
                // number of conductor rows shown.
                layersCounts.Add(stack.LayerStackInfo.ElectricLayers.Count(x => x.IsEnabled).ToString()); 
                // The thickness is the plain sum of all layer thicknesses in the stack, formatted
                // with the current culture.
                layersThickness.Add(stack.Layers.Sum(x => x.Thickness).ToString());
                stacks.Add(stack);

                if (stack.LayerStackInfo.TopSurfaceFinishLayer != null)
                {
                    surfaceFinishes.Add(this.GetLayerMaterial(stack.LayerStackInfo.TopSurfaceFinishLayer));
                }

                if (stack.LayerStackInfo.BotSurfaceFinishLayer != null)
                {
                    surfaceFinishes.Add(this.GetLayerMaterial(stack.LayerStackInfo.BotSurfaceFinishLayer));
                }
            }

            var viaStructure = this.GetViaStructureString(stacks);
            // The same finish used by several stacks, or on both sides of one stack, is listed
            // once. A layer with no material value adds an empty entry, which still shows in the
            // joined text.
            var surfaceFinish = string.Join(DataSeparator, surfaceFinishes.Distinct());

            // Values are assigned inside the update-from-source scope so that setting Name here
            // does not push an undoable rename back to the source.
            using (this.NewUpdateFromSourceScope())
            {
                this.Name = this.SourceBranchSection.Name;
                // A blank section has no stacks at all, and a complex one combines more than one
                // stack. Both are judged on the source stacks, including stacks that were skipped
                // above.
                this.IsBlank = this.SourceBranchSection.Stacks.Count == 0;
                this.IsComplex = this.SourceBranchSection.Stacks.Count > 1;
                this.ParentSectionId = this.SourceBranchSection.ParentSectionId;
                this.ViaStructure = viaStructure;
                // When no stack has a surface finish layer, or every finish material is empty, a
                // resource text is shown instead of an empty cell.
                this.SurfaceFinish = string.IsNullOrEmpty(surfaceFinish) ? Properties.Resources.UIBoard_NotDefined : surfaceFinish;
                this.StackNames = string.Join(DataSeparator, stackNames);
                this.LayerCount = string.Join(DataSeparator, layersCounts);
                this.TotalThickness = string.Join(DataSeparator, layersThickness);
                this.Stacks.SynchronizeVMWith(
                    branchSectionStacks,
                    (src, dst) => src.BranchSectionStackId == dst.BranchSectionStackId,
                    src => new BranchSectionStackViewModel(this, src),
                    null,
                    null,
                    null);
            }
        }

        /// <summary>
        /// The get via structure string.
        /// </summary>
        /// <param name="stacks">
        /// The stacks.
        /// </param>
        /// <returns>
        /// The via structure string.
        /// </returns>
        private string GetViaStructureString(IList<ILayerStack> stacks)
        {
            var viaStructureLabel = new StringBuilder();
            var list = new Dictionary<ViaSpanType, List<Tuple<int, int>>>();

            foreach (var stack in stacks)
            {
                foreach (var viaGroup in stack.ViaSpans
                    .GroupBy(
                        x => x.Type,
                        x => x))
                {
                    // All stacks feed one dictionary per span type, so the label merges spans
                    // across every stack of the section rather than listing them per stack.
                    if (!list.ContainsKey(viaGroup.Key))
                    {
                        list.Add(viaGroup.Key, new List<Tuple<int, int>>());
                    }

                    foreach (var span in viaGroup)
                    {
                        ILayer fromLayer, toLayer;
                        // A span is kept only when both ends resolve to layers of the same stack
                        // and both layers have a layer number. Any other span is dropped without
                        // notice.
                        if (span.StartLayerId.HasValue && span.StopLayerId.HasValue
                            && stack.Layers.TryGetByKey(span.StartLayerId.Value, out fromLayer) 
                            && stack.Layers.TryGetByKey(span.StopLayerId.Value, out toLayer)        
                            && fromLayer.LayerNumber.HasValue 
                            && toLayer.LayerNumber.HasValue)
                        {
                            list[viaGroup.Key].Add(new Tuple<int, int>(fromLayer.LayerNumber.Value, toLayer.LayerNumber.Value));
                        }
                    }
                }
            }

            foreach (var v in list)
            {
                // Prepare data.
                var viaGroup = v.Value
                    .Distinct()
                    .OrderBy(x => x.Item1)
                    .GroupBy(x => x.Item1, x => x);

                viaStructureLabel.Append(Melnotro.Controls.Wpf.EnumHelper<ViaSpanType>.GetDisplayValue(v.Key) + " ");
                foreach (var gr in viaGroup)
                {
                    // Spans of one type that share a start layer are written as "start:stop,stop".
                    // For example, pairs (1,4), (1,2) and (3,6) print as "1:4,2 3:6", with stops
                    // kept in first-seen order. TrimEnd drops the trailing comma.
                    var viaList = new StringBuilder($"{gr.Key}:");
                    foreach (var g in gr)
                    {
                        viaList.Append($"{g.Item2}" + ",");
                    }

                    viaStructureLabel.Append(viaList.ToString().TrimEnd(','));
                    viaStructureLabel.Append(" ");
                }
            }

            // The result may be empty when no stack has spans, and otherwise ends with a trailing
            // space.
            return viaStructureLabel.ToString();
        }

        /// <summary>
        /// The get layer material.
        /// </summary>
        /// <param name="layer">
        /// The layer.
        /// </param>
        /// <returns>
        /// The layer material.
        /// </returns>
        private string GetLayerMaterial(ILayer layer)
        {
            IPropertyMetadata property = LayerHelper.GetLayerMaterialProperty(layer.Type);
            // The material is looked up by the property name that belongs to the layer type. A
            // type without such a property yields an empty string.
            object value = property != null ? layer.Properties.GetOrDefault(property.PropertyName, null) : null;

            if (value == null)
            {
                return string.Empty;
            }

            // Entity references display their name, and any other value displays its ToString.
            if (value is EntityReference er)
            {
                return er.Name;
            }

            return value.ToString();
        }

        /// <summary>
        /// Gets a value indicating whether [source object exists].
        /// </summary>
        /// <returns>
        /// True if exists, false otherwise.
        /// </returns>
        private bool IsValidSourceObject()
        {
            // Checks both the branch and the section inside it, so a section removed from the
            // document makes the refresh a no-op.
            if (!this.Document.Stackup.Branches.ContainsKey(this.BranchSectionId.BranchId))
            {
                return false;
            }

            return this.Document.Stackup.Branches.GetByKey(this.BranchSectionId.BranchId).BranchSections.ContainsKey(this.BranchSectionId.Id);
        }

        #endregion

        #region IBranchSectionData

        /// <summary>
        /// The IBranchSectionData.Stacks.
        /// </summary>
        IReadOnlyHashedList<Guid, IBranchSectionStackData> IBranchSectionData.Stacks => null;

        #endregion
        
        #region View functionality

        /// <summary>
        /// Gets a value indicating whether the current section is root for another sections.
        /// </summary>
        public bool IsRootForSection => this.branchViewModel.BranchSections.Any(x =>
        {
            var viewModelParentId = x.ParentSectionId;
            var parentId = this.Id;

            // Sections without a parent never count, so this is true only when some section names
            // this one as its parent.
            if (viewModelParentId == null)
            {
                return false;
            }

            return viewModelParentId == null || (viewModelParentId == parentId);
        });

        /// <summary>
        /// Gets a value indicating whether intrusion between stacks exists.
        /// </summary>
        public bool HasIntrusion => this.Stacks.Any(x => x.HasIntrusion);

        /// <summary>
        /// Gets a value indicating whether any stack has mistakes.
        /// </summary>
        public bool HasStackErrors => this.Stacks.Any(x => x.HasErrors) || this.Stacks.Any(x => x.IsOverlapped);

        /// <summary>
        /// Gets a value indicating whether any layer has mistakes.
        /// </summary>
        public bool HasLayerErrors => this.Layers.Any(x => x.HasErrors);

        /// <summary>
        /// Gets a value indicating whether stack has materials mismatched layers.
        /// </summary>
        public bool HasMaterialsMismatchedLayers => this.Layers.Any(x => x.IsMaterialsMismatched);

        /// <summary>
        /// Gets a parent sections layers.
        /// </summary>
        /// <returns>
        /// The collection of sections layers.
        /// </returns>
        public LayerSectionViewModel[] GetParentSectionLayers()
        {
            // When there is no parent, or the parent is not found among the branch sections, an
            // empty array is returned instead of null.
            var parenSection = this.branchViewModel.BranchSections.FirstOrDefault(x => x.Id == this.ParentSectionId);
            return parenSection?.Layers.ToArray() ?? new LayerSectionViewModel[] {};
        }
        
        /// <summary>
        /// Updates the layer stack name in source.
        /// </summary>
        private void UpdateSourceSectionName()
        {
            UpdateSource(
                string.Format(Properties.Resources.UIAction_ChangeBranchSectionProperties, this.Name),
                () =>
                    Document.DocumentEditor.BoardEditor.UpdateBranchSectionName(
                        this.BranchSectionId,
                        this.Name));
        }

        /// <summary>
        /// Gets a view id for the specified section id.
        /// </summary>
        /// <param name="branchSectionId">
        /// The branch section id.
        /// </param>
        /// <returns>
        /// The view id.
        /// </returns>
        public static string GetViewId(BranchSectionId? branchSectionId)
        {
            // A null id still gives a stable, distinct view id instead of failing in the
            // formatting.
            if (branchSectionId == null)
            {
                return CViewId + ".(Null)";
            }

            return string.Format("{0}.{1}", CViewId, branchSectionId);
        }

        public void FillLayerIndexes()
        {
            int index = 0;
            foreach (var layer in this.Layers)
            {
                // Row indexes run 0..LayerRowsCount-1. Each layer takes SizeRation consecutive
                // indexes, so layers with SizeRation 2, 1 and 3 map rows 0-1, 2 and 3-5. Calling
                // this again without clearing the dictionary throws on the first repeated key.
                this.layerIndexes.Add(index, layer);
                index++;

                if (layer.SizeRation > 1)
                {
                    // A layer spanning several grid rows is registered once per extra row, so
                    // every row index resolves to the same layer view model.
                    for (int i = 1; i < layer.SizeRation; i++)
                    {
                        this.layerIndexes.Add(index, layer);
                        index++;
                    }
                }
            }
        }

        public LayerSectionViewModel GetLayerByIndex(int index)
        {
            // An index outside the filled range, or any index before FillLayerIndexes has run,
            // yields null rather than throwing.
            if (this.layerIndexes.ContainsKey(index))
            {
                return this.layerIndexes[index];
            }

            return null;
        }
        #endregion
    }
}
