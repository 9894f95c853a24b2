/*
 * Represents one line item of an active BOM catalog, adding status, target price, note, line
 * number, component and custom parameter lists, item instances and alternate items on top of the
 * base catalog item. The first import from a repository component copies its data; later imports
 * only compare parameters and, on any difference, set the status to ModifiedMapping and record the
 * differing values until Reset. The item can be read from and written to flat parameter lists,
 * exported to a BOM parameter dictionary, and copied from another item, with owned instances and
 * alternates rebuilt through the catalog factory. Solutions are built lazily from part choices
 * grouped by manufacturer and part number, and are rebuilt under a lock only after the part choice
 * collection has changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Catalog.Updaters;
using Melnotro.BOM.Options;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Catalog
{
    internal abstract class ActiveBomCatalogItem : BomCatalogItem, IActiveBomCatalogItem
    {
        protected ActiveBomCatalogItem(IBomCatalog catalog, BomItemType itemType)
            : base(catalog)
        {
            this.itemType = itemType;
            // The handler is kept in a field so the same delegate instance can later be detached.
            // All it does is mark the solutions as stale, so the next read of Solutions rebuilds
            // them.
            this.partChoicesChanged = (sender, args) => this.needSolutionsUpdate = true;
            // The mapping list is backed by the custom parameter list. Property mappings are added
            // only by Initialize, so Parameters carries none until that call.
            this.parameters = new MappingParameterList(customParameters);
        }

        /// <summary>
        /// Calling the virtual mapping setup here rather than from the constructor means overrides
        /// run only after derived constructors have finished.
        /// </summary>
        public void Initialize()
        {
            InitializeParameterMappings();
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the catalog given to the constructor is
        /// not an IActiveBomCatalog.
        /// </summary>
        public new IActiveBomCatalog Catalog
        {
            get { return (IActiveBomCatalog)base.Catalog; }
        }

        public new IActiveBomPartChoiceCollection PartChoices
        {
            get { return (IActiveBomPartChoiceCollection)base.PartChoices; }
        }

        public BomItemType ItemType
        {
            get { return this.itemType; }
        }

        public BomItemStatus Status
        {
            get;
            set;
        }

        public double TargetPrice
        {
            get;
            set;
        }

        public string Note
        {
            get;
            set;
        }

        public string LineNumber
        {
            get;
            set;
        }

        public string AlternativeGroupName
        {
            get;
            set;
        }

        public IList<string> AlternativeUniqueIds
        {
            get { return this.alternativeUniqueIds; }
        }

        public IParameterList ComponentParameters
        {
            get { return this.componentParameters; }
        }

        public IParameterList CustomParameters
        {
            get { return this.customParameters; }
        }

        public IList<IActiveBomCatalogItemInstance> ItemInstances
        {
            get { return this.itemInstances; }
        }

        public virtual bool IsAlternateItem
        {
            get { return false; }
        }

        public virtual IActiveBomCatalogItem Parent
        {
            get { return null; }
        }

        public IList<IActiveBomCatalogItem> AlternateItems
        {
            get { return this.alternateItems; }
        }

        /// <summary>
        /// Registration runs in a fixed order: the base item first, then the subclass hook, then
        /// each updateable alternate item, which recurses into its own alternates.
        /// </summary>
        public override void RegisterForUpdate(IBomSupplyInfoUpdaters updaters)
        {
            base.RegisterForUpdate(updaters);
            this.DoRegisterForUpdate(updaters);
            foreach (var item in this.AlternateItems.Updateable())
                item.RegisterForUpdate(updaters);
        }

        /// <summary>
        /// Every read may rebuild the solution set and returns a new list, so callers can enumerate
        /// it without holding the lock.
        /// </summary>
        IEnumerable<IActiveBomSolution> IActiveBomCatalogItem.Solutions
        {
            get { return GetSolutions(); }
        }

        /// <summary>
        /// A new dictionary is built on every read, but each value wraps the item's own set rather
        /// than a copy.
        /// </summary>
        public IReadOnlyDictionary<string, IEnumerable<string>> DifferentParamsPairs
        {
            get
            {
                return this.differentParamsPairs.ToDictionary(
                    pair => pair.Key, pair => pair.Value.AsEnumerable());
            }
        }

        /// <summary>
        /// Clearing the import flag makes the next component import copy data again instead of
        /// comparing. Note that IsUsedInDesign ends up false here, unlike its initial value of
        /// true.
        /// </summary>
        public void Reset()
        {
            this.importedFromComponent = false;
            this.differentParamsPairs.Clear();
            Status = BomItemStatus.Undefined;
            IsUsedInDesign = false;
        }

        public bool IsUsedInDesign
        {
            get;
            set;
        } = true;

        IParameterList IActiveBomCatalogItem.Parameters
        {
            get { return this.parameters; }
        }

        /// <summary>
        /// The first call copies the component; each later call only compares. For example, a
        /// stored "22k" against a component "10k" sets the status to ModifiedMapping. A stored
        /// "10K" against "10k" changes nothing, because the match ignores case. A comparison with
        /// no differences leaves the status as it was.
        /// </summary>
        public override void ImportFrom(IBomRepositoryComponent component)
        {
            // Component parameters are collected only for Part items. For any other type the list
            // stays null, which skips both the copy and the comparison.
            var compParams = ItemType == BomItemType.Part ? ParameterList.FromEnumerable(
                component.ComponentParameters.Select(
                    p => new KeyValuePair<string, string>(p.Name, p.Value))) : null;

            if (this.importedFromComponent)
            {
                if (compParams != null && DifferentParametersFound(compParams))
                    Status = BomItemStatus.ModifiedMapping;
            }
            else
            {
                base.ImportFrom(component);
                if (compParams != null)
                    ComponentParameters.SetParameters(compParams, true);
            }

            this.importedFromComponent = true;
        }

        /// <summary>
        /// Each missing key falls back to its default. Component parameters are read as a
        /// comma-separated list and custom parameters as a list separated by '¦', both with '"' as
        /// the quote character.
        /// </summary>
        public virtual void ImportFrom(IParameterList parameters)
        {
            UniqueId = parameters.Get("UniqueId", "");
            DesignItemId = parameters.Get("DesignItemId", "");
            ItemSource = parameters.Get("ItemSource", "");
            Status = parameters.Get("Status", BomItemStatus.Undefined);
            TargetPrice = parameters.Get("TargetPrice", 0d);
            Description = parameters.Get("Description", "");
            Comment = parameters.Get("UserComments", "");
            Note = parameters.Get("Note", "");
            LineNumber = parameters.Get("LineNumber", "");
            SelectedParametersHash = parameters.Get("SelectedParametersHash", "");
            ComponentParameters.SetParameters(parameters.Get("ComponentParameters", ""),
                ',', true, '"', true);
            CustomParameters.SetParameters(parameters.Get("CustomParameters", ""),
                '¦', true, '"', true);
        }

        public virtual void ExportTo(IParameterList parameters)
        {
            parameters.Set("ItemType", ItemType);
            parameters.Set("UniqueId", UniqueId);
            parameters.Set("DesignItemId", DesignItemId);
            parameters.Set("ItemSource", ItemSource);
            parameters.Set("Status", Status);
            // A NaN or near-zero price is not written at all, so reading the list back with
            // ImportFrom yields the default 0.
            if (!double.IsNaN(TargetPrice) && !TargetPrice.AlmostEquals(0d))
                parameters.Set("TargetPrice", TargetPrice);
            parameters.Set("Description", Description);
            parameters.Set("UserComments", Comment);
            parameters.Set("Note", Note);
            parameters.Set("LineNumber", LineNumber);
            parameters.Set("SelectedParametersHash", SelectedParametersHash);
            parameters.Set("ComponentParameters", ComponentParameters.AsString(
                ',', false, true, '"', true));
            parameters.Set("CustomParameters", CustomParameters.AsString(
                '¦', false, true, '"', false));
        }

        public override void ExportTo(IBomParameterDictionary parameters)
        {
            base.ExportTo(parameters);
            parameters.SetParameter("ItemType", ItemType.ToEnumString(true));
            parameters.SetParameter("TargetPrice", TargetPrice.AsMoney());
            parameters.SetParameter("Note", Note);
            parameters.SetParameter("Line #", LineNumber, BomParameterSource.Internal,
                BomParameterStrValueComparer.Natural);
            // An Undefined status is left out of the dictionary instead of being written as text.
            if (Status != BomItemStatus.Undefined)
                parameters.SetParameter("Status", Status.ToEnumString());
            foreach (var custParam in CustomParameters)
            {
                // A custom parameter the dictionary rejects with FormatException is skipped, and
                // the remaining ones are still exported.
                try
                {
                    parameters.SetParameter(custParam.Key, custParam.Value, BomParameterSource.Database);
                }
                catch (FormatException)
                {
                }
            }
        }

        /// <summary>
        /// Base fields are copied first. Instances and alternate items are then recreated through
        /// the factory with this item as owner, rather than sharing the other item's objects.
        /// </summary>
        public virtual void Assign(IActiveBomCatalogItem other)
        {
            ((IBomCatalogItem)this).AsCopyable().Assign(other);
            TargetPrice = other.TargetPrice;
            Note = other.Note;
            LineNumber = other.LineNumber;
            this.ComponentParameters.AsCopyable().Assign(other.AsObject().ComponentParameters);
            this.CustomParameters.AsCopyable().Assign(other.CustomParameters);
            ItemInstances.Assign(other.ItemInstances
                .Select(itemInstance => this.Catalog.Factory.CreateItemInstance(this, itemInstance)));
            AlternateItems.Assign(other.AlternateItems
                .Select(item => this.Catalog.Factory.CreateAlternateItem(this, item)));
        }

        public void CopyFrom(IActiveBomCatalogItem source)
        {
            Assign(source);
        }

        public void CopyTo(IActiveBomCatalogItem destination)
        {
            // Copying in this direction runs the destination's own Assign, so any override on the
            // destination type applies.
            destination.AsCopyable().Assign(this);
        }

        internal ISet<IActiveBomSolution> Solutions
        {
            get { return this.solutions; }
        }

        protected virtual void DoRegisterForUpdate(IBomSupplyInfoUpdaters updaters)
        {
        }

        protected MappingParameterList Parameters
        {
            get { return this.parameters; }
        }

        /// <summary>
        /// Each key is tied to a getter and, except ItemType, a setter. Note the renames:
        /// "SourceLibraryName" maps to ItemSource, "Comment" to Comment and "Line #" to LineNumber.
        /// </summary>
        protected virtual void InitializeParameterMappings()
        {
            Parameters.AddMapping("ItemType", ParameterMapping<BomItemType>.Create(() => ItemType));
            Parameters.AddMapping("UniqueId", ParameterMapping<string>.Create(
                () => UniqueId, value => UniqueId = value));
            Parameters.AddMapping("SourceLibraryName", ParameterMapping<string>.Create(
                () => ItemSource, value => ItemSource = value));
            Parameters.AddMapping("DesignItemId", ParameterMapping<string>.Create(
                () => DesignItemId, value => DesignItemId = value));
            Parameters.AddMapping("Status", ParameterMapping<BomItemStatus>.Create(
                () => Status, value => Status = value));
            Parameters.AddMapping("TargetPrice", ParameterMapping<double>.Create(
                () => TargetPrice, value => TargetPrice = value));
            Parameters.AddMapping("Description", ParameterMapping<string>.Create(
                () => Description, value => Description = value));
            Parameters.AddMapping("Comment", ParameterMapping<string>.Create(
                () => Comment, value => Comment = value));
            Parameters.AddMapping("Note", ParameterMapping<string>.Create(
                () => Note, value => Note = value));
            Parameters.AddMapping("Line #", ParameterMapping<string>.Create(
                () => LineNumber, value => LineNumber = value));
        }

        /// <summary>
        /// Parameter names whose group state is Ignored in the catalog are skipped, matched without
        /// regard to case. Every difference is recorded through AddDifferentParamsPair, and the
        /// method returns true if at least one was found.
        /// </summary>
        private bool DifferentParametersFound(IParameterList compParams)
        {
            var found = false;

            var excludedParams = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            excludedParams.AddRange(
                Catalog.GroupParameters
                    .Where(p => p.Item2 == BomGroupParameterState.Ignored)
                    .Select(p => p.Item1));

            // check for diffs and missing from Component
            foreach (var param in ComponentParameters)
            {
                var name = param.Key;
                var value = param.Value;
                if (excludedParams.Contains(name))
                    continue;
                string compValue;
                if (compParams.TryGet(name, out compValue))
                {
                    // Two blank values count as equal. A blank value and a non-blank one differ;
                    // for example, stored "5%" against a component "" is recorded.
                    if ((!string.IsNullOrWhiteSpace(value) || !string.IsNullOrWhiteSpace(compValue)) &&
                        !string.Equals(value, compValue, StringComparison.OrdinalIgnoreCase))
                    {
                        AddDifferentParamsPair(name, value, compValue);
                        found = true;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(value))
                {
                    AddDifferentParamsPair(name, value, NoParameterPresentValue);
                    found = true;
                }
            }

            // check for non-empty parameters in Component missing from the item
            foreach (var param in compParams)
            {
                var name = param.Key;
                var value = param.Value;
                // Blank component values are ignored here, so an empty parameter the item lacks
                // does not count as a difference.
                if (string.IsNullOrWhiteSpace(value))
                    continue;
                if (excludedParams.Contains(name) || ComponentParameters.Contains(name))
                    continue;

                AddDifferentParamsPair(name, NoParameterPresentValue, value);
                found = true;
            }

            return found;
        }

        /// <summary>
        /// Maps each parameter name to the set of display values seen on both sides. Values
        /// accumulate across repeated imports until Reset clears them.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> differentParamsPairs = 
            new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        private void AddDifferentParamsPair(string paramName, string itemParamValue, string componentParamValue)
        {
            HashSet<string> values;
            if (!this.differentParamsPairs.TryGetValue(paramName, out values))
            {
                values = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                this.differentParamsPairs[paramName] = values;
            }

            // Both sides go into one set. Stored "5%" against a component "" gives {"5%", "<empty
            // parameter>"}, and equal display values collapse into one entry.
            values.Add(MakeDisplayParamValue(itemParamValue));
            values.Add(MakeDisplayParamValue(componentParamValue));
        }

        private string MakeDisplayParamValue(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? EmptyParameterValue : value;
        }

        /// <summary>
        /// The part-choice subscription is made on the first read. When the stale flag is set, only
        /// rank-0 solutions are dropped and rebuilt, with one per manufacturer and part-number
        /// group taken from that group's first choice. Solutions of any other rank are kept.
        /// </summary>
        private IEnumerable<IActiveBomSolution> GetSolutions()
        {
            if (!this.eventsSubscribed)
                SubscribeEvents();

            lock (this.solutionsLock)
            {
                if (this.needSolutionsUpdate)
                {
                    this.needSolutionsUpdate = false;
                    RemoveSolutions(solution => solution.Rank == 0);
                    this.solutions.AddRange(
                        PartChoices.GroupByManufacturerMpn().Select(
                            items =>
                            {
                                var choice = items.First();
                                return Catalog.Factory.CreateSolution(this,
                                    choice.Manufacturer, choice.ManufacturerPartNo);
                            }));
                }
                return this.solutions.ToList();
            }
        }

        private void RemoveSolutions(Predicate<IActiveBomSolution> condition)
        {
            // Matching solutions are disposed before the same predicate removes them from the set.
            this.solutions.Where(s => condition.Invoke(s))
                .ForEach(s => (s as IDisposable)?.Dispose());
            this.solutions.RemoveWhere(condition);
        }

        private void SubscribeEvents()
        {
            PartChoices.CollectionChanged += this.partChoicesChanged;
            this.eventsSubscribed = true;
        }

        /// <summary>
        /// Detaching works only because the stored delegate instance is reused. Clearing the flag
        /// makes the next Solutions read subscribe again.
        /// </summary>
        private void UnsubscribeEvents()
        {
            PartChoices.CollectionChanged -= this.partChoicesChanged;
            this.eventsSubscribed = false;
        }

        private readonly IParameterList componentParameters = new ParameterList();
        private readonly IParameterList customParameters = new ParameterList();
        private readonly BomItemType itemType;
        private readonly List<IActiveBomCatalogItemInstance> itemInstances = new List<IActiveBomCatalogItemInstance>();
        private readonly List<IActiveBomCatalogItem> alternateItems = new List<IActiveBomCatalogItem>();
        private readonly List<string> alternativeUniqueIds = new List<string>();
        private readonly HashSet<IActiveBomSolution> solutions = new HashSet<IActiveBomSolution>();
        private readonly object solutionsLock = new object();
        private readonly EventHandler partChoicesChanged;
        private readonly MappingParameterList parameters;

        private bool importedFromComponent;
        /// <summary>
        /// This starts true so that the first read of Solutions builds the set.
        /// </summary>
        private bool needSolutionsUpdate = true;
        private bool eventsSubscribed;

        private const string NoParameterPresentValue = "<no parameter>";
        private const string EmptyParameterValue = "<empty parameter>";
    }
}
