using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Messaging;

namespace Melnotro.Infrastructure.Features
{
    [Flags]
    public enum FeatureAttributes
    {
        None = 0,
        /// <summary>Not shown in feature lists.</summary>
        Hidden = 1,
        /// <summary>Preferred when one of several alternatives must be chosen.</summary>
        Default = 2,
    }

    /// <summary>A component that a feature needs (or may use, when optional).</summary>
    public class FeatureComponentReference
    {
        public FeatureComponentReference(ComponentId componentId, bool isOptional = false)
        {
            ComponentId = componentId;
            IsOptional = isOptional;
        }

        public ComponentId ComponentId { get; }
        public bool IsOptional { get; }
    }

    public interface IFeatureDescriptor
    {
        Guid Id { get; }
        string DisplayName { get; }
        /// <summary>The user may switch the feature on and off.</summary>
        bool IsEditable { get; }
        /// <summary>The feature is in the default feature set.</summary>
        bool IsStandard { get; }
        bool IsDefault { get; }
        bool IsHidden { get; }
        int Ordering { get; }
        FeatureAttributes Attributes { get; }
        IEnumerable<FeatureComponentReference> Components { get; }
    }

    /// <summary>
    /// Describes a feature; two descriptors with the same id are the same feature.
    /// </summary>
    public class FeatureDescriptor : IFeatureDescriptor, IEquatable<IFeatureDescriptor>
    {
        /// <summary>An editable, non-standard feature without components.</summary>
        public FeatureDescriptor(Guid id, string displayName)
            : this(id, displayName, true, false)
        {
        }

        public FeatureDescriptor(Guid id, string displayName, bool isEditable, bool isStandard, FeatureAttributes attributes = FeatureAttributes.None,
            params FeatureComponentReference[] components)
        {
            Id = id;
            DisplayName = displayName;
            IsEditable = isEditable;
            IsStandard = isStandard;
            Attributes = attributes;
            Components = components ?? new FeatureComponentReference[0];
        }

        public Guid Id { get; }
        public string DisplayName { get; }
        public bool IsEditable { get; }
        public bool IsStandard { get; }
        public bool IsDefault => (Attributes & FeatureAttributes.Default) != 0;
        public bool IsHidden => (Attributes & FeatureAttributes.Hidden) != 0;
        public int Ordering { get; set; }
        public FeatureAttributes Attributes { get; }
        public IEnumerable<FeatureComponentReference> Components { get; }

        public bool Equals(IFeatureDescriptor other) => other != null && other.Id == Id;
        public override bool Equals(object obj) => Equals(obj as IFeatureDescriptor);
        public override int GetHashCode() => Id.GetHashCode();
        public override string ToString() => DisplayName;
    }

    /// <summary>A known feature and whether it can be used.</summary>
    public interface IFeatureState
    {
        IFeatureDescriptor FeatureDescriptor { get; }
        bool IsAvailable { get; }
    }

    internal sealed class FeatureState : IFeatureState
    {
        public FeatureState(IFeatureDescriptor descriptor, bool isAvailable)
        {
            FeatureDescriptor = descriptor;
            IsAvailable = isAvailable;
        }

        public IFeatureDescriptor FeatureDescriptor { get; }
        public bool IsAvailable { get; }
    }

    public interface IFeaturesProvider
    {
        IEnumerable<IFeatureState> GetFeatures();
    }

    /// <summary>
    /// A list of features, each known as available or not.
    /// </summary>
    public class FeaturesProvider : IFeaturesProvider
    {
        private readonly Dictionary<Guid, IFeatureState> features = new Dictionary<Guid, IFeatureState>();
        private readonly List<Guid> order = new List<Guid>();

        public FeaturesProvider()
        {
        }

        public FeaturesProvider(IEnumerable<IFeatureDescriptor> features, bool isAvailable)
        {
            AddFeatures(features, isAvailable);
        }

        public void AddFeature(IFeatureDescriptor feature, bool isAvailable = false)
        {
            lock (features)
            {
                if (!features.ContainsKey(feature.Id))
                    order.Add(feature.Id);
                features[feature.Id] = new FeatureState(feature, isAvailable);
            }
        }

        public void AddFeatures(IEnumerable<IFeatureDescriptor> features, bool isAvailable = false)
        {
            foreach (var feature in features)
                AddFeature(feature, isAvailable);
        }

        public IEnumerable<IFeatureState> GetFeatures()
        {
            lock (features)
                return order.Select(id => features[id]).ToList();
        }
    }

    /// <summary>A feature with the loaded components that implement it.</summary>
    public class FeatureComponents
    {
        public FeatureComponents(IFeatureDescriptor featureDescriptor, IEnumerable<IComponent> components)
        {
            FeatureDescriptor = featureDescriptor;
            Components = components.ToList();
        }

        public IFeatureDescriptor FeatureDescriptor { get; }
        public IReadOnlyList<IComponent> Components { get; }
    }

    /// <summary>
    /// Lets handlers adjust the feature set that is about to become active.
    /// </summary>
    public class NegotiateFeatureSetEventArgs : EventArgs
    {
        public NegotiateFeatureSetEventArgs(IEnumerable<IFeatureDescriptor> initialFeatureSet, IEnumerable<IFeatureDescriptor> currentFeatureSet)
        {
            InitialFeatureSet = initialFeatureSet.ToDictionary(f => f.Id);
            CurrentFeatureSet = new HashedCollection<Guid, IFeatureDescriptor>(f => f.Id, currentFeatureSet.GroupBy(f => f.Id).Select(g => g.Last()));
        }

        /// <summary>The set that was active before.</summary>
        public IReadOnlyDictionary<Guid, IFeatureDescriptor> InitialFeatureSet { get; }

        /// <summary>The set being negotiated.</summary>
        public HashedCollection<Guid, IFeatureDescriptor> CurrentFeatureSet { get; }
    }

    /// <summary>Sent when the active feature set of a feature set manager changed.</summary>
    public class FeatureSetChangedMessage : MessageBase
    {
        public FeatureSetChangedMessage(object sender, IEnumerable<IFeatureDescriptor> featureSet)
            : base(sender)
        {
            FeatureSet = featureSet.ToList();
        }

        public IReadOnlyList<IFeatureDescriptor> FeatureSet { get; }
    }

    public interface IFeatureSetManager
    {
        /// <summary>Every known feature by id.</summary>
        IReadOnlyDictionary<Guid, IFeatureState> Features { get; }
        IReadOnlyDictionary<Guid, IFeatureDescriptor> ActiveFeatureSet { get; }
        event EventHandler<NegotiateFeatureSetEventArgs> NegotiateFeatureSet;
        event EventHandler FeatureSetChanging;
        event EventHandler FeatureSetChanged;
        void ChangeFeatureSet(IEnumerable<IFeatureDescriptor> featureSet);
        void ToggleFeature(Guid featureId);
        void RestoreDefaultFeatureSet();
        /// <summary>The features of the set whose required components are loaded, with those components.</summary>
        IReadOnlyDictionary<Guid, FeatureComponents> GetActualFeatureSetComponents(IEnumerable<IFeatureDescriptor> featureSet);
        IReadOnlyDictionary<Guid, FeatureComponents> GetActiveFeatureSetComponents();
    }

    /// <summary>
    /// Keeps the active feature set: the features known by the features providers of the
    /// container and of the loaded components, negotiated by the handlers of
    /// <see cref="NegotiateFeatureSet"/> whenever the set changes.
    /// </summary>
    public class FeatureSetManager : IFeatureSetManager
    {
        private readonly IDIContainer container;
        private Dictionary<Guid, IFeatureDescriptor> activeFeatureSet = new Dictionary<Guid, IFeatureDescriptor>();

        public FeatureSetManager(IDIContainer container)
        {
            this.container = container;
        }

        private IComponentLoader ComponentLoader => container.TryResolve<IComponentLoader>();

        private IEnumerable<IFeaturesProvider> Providers
        {
            get
            {
                var providers = container.ResolveAll<IFeaturesProvider>(true).ToList();
                foreach (var component in ComponentLoader?.GetAllComponents<IComponentInternal>() ?? Enumerable.Empty<IComponentInternal>())
                {
                    var provider = component.ComponentContainer?.TryResolve<IFeaturesProvider>("ComponentFeaturesProvider");
                    if (provider != null)
                        providers.Add(provider);
                }
                return providers.Distinct();
            }
        }

        public IReadOnlyDictionary<Guid, IFeatureState> Features
        {
            get
            {
                var result = new Dictionary<Guid, IFeatureState>();
                foreach (var state in Providers.SelectMany(p => p.GetFeatures()))
                {
                    if (!result.TryGetValue(state.FeatureDescriptor.Id, out var known) || !known.IsAvailable && state.IsAvailable)
                        result[state.FeatureDescriptor.Id] = state;
                }
                return result;
            }
        }

        public IReadOnlyDictionary<Guid, IFeatureDescriptor> ActiveFeatureSet => activeFeatureSet;

        public event EventHandler<NegotiateFeatureSetEventArgs> NegotiateFeatureSet;
        public event EventHandler FeatureSetChanging;
        public event EventHandler FeatureSetChanged;

        public void ChangeFeatureSet(IEnumerable<IFeatureDescriptor> featureSet)
        {
            var args = new NegotiateFeatureSetEventArgs(activeFeatureSet.Values, featureSet ?? Enumerable.Empty<IFeatureDescriptor>());
            NegotiateFeatureSet?.Invoke(this, args);
            var negotiated = args.CurrentFeatureSet.ToDictionary(f => f.Id);
            if (negotiated.Count == activeFeatureSet.Count && negotiated.Keys.All(activeFeatureSet.ContainsKey))
                return;
            activeFeatureSet = negotiated;
            FeatureSetChanging?.Invoke(this, EventArgs.Empty);
            FeatureSetChanged?.Invoke(this, EventArgs.Empty);
            container.TryResolve<IMessenger>()?.Send(new FeatureSetChangedMessage(this, activeFeatureSet.Values));
        }

        public void ToggleFeature(Guid featureId)
        {
            var set = activeFeatureSet.Values.ToList();
            if (activeFeatureSet.ContainsKey(featureId))
                set.RemoveAll(f => f.Id == featureId);
            else if (Features.TryGetValue(featureId, out var state) && state.IsAvailable)
                set.Add(state.FeatureDescriptor);
            else
                return;
            ChangeFeatureSet(set);
        }

        public void RestoreDefaultFeatureSet() =>
            ChangeFeatureSet(Features.Values.Where(f => f.IsAvailable && f.FeatureDescriptor.IsStandard).Select(f => f.FeatureDescriptor).ToList());

        public IReadOnlyDictionary<Guid, FeatureComponents> GetActualFeatureSetComponents(IEnumerable<IFeatureDescriptor> featureSet)
        {
            var loader = ComponentLoader;
            var result = new Dictionary<Guid, FeatureComponents>();
            foreach (var feature in featureSet ?? Enumerable.Empty<IFeatureDescriptor>())
            {
                var components = new List<IComponent>();
                bool complete = true;
                foreach (var reference in feature.Components)
                {
                    var component = loader?.IsComponentLoaded(reference.ComponentId) == true ? loader.GetComponent<IComponent>(reference.ComponentId) : null;
                    if (component != null)
                        components.Add(component);
                    else if (!reference.IsOptional)
                        complete = false;
                }
                if (complete)
                    result[feature.Id] = new FeatureComponents(feature, components);
            }
            return result;
        }

        public IReadOnlyDictionary<Guid, FeatureComponents> GetActiveFeatureSetComponents() => GetActualFeatureSetComponents(activeFeatureSet.Values);
    }
}
