namespace Melnotro.LayerStackManager.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Collections;
    using Infrastructure.Extensions;
    using Infrastructure.Messaging;
    using Abstractions.SignalIntegrity;

    /// <summary>
    /// Aggregated events message with shallow grouping by message type.
    /// </summary>
    public class StackupDocumentAggregatedMessage : DocumentMessageBase
    {
        /// <summary>
        /// Messages related to stack messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<Guid, LayerStackMessageBase>> stackRelatedMessages =
            new Dictionary<Type, HashedCollection<Guid, LayerStackMessageBase>>();

        /// <summary>
        /// Messages related to layer messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<LayerId, LayerMessageBase>> layerRelatedMessages =
            new Dictionary<Type, HashedCollection<LayerId, LayerMessageBase>>();

        /// <summary>
        /// Messages related to via span messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<ViaSpanId, ViaSpanMessageBase>> viaSpanRelatedMessages =
            new Dictionary<Type, HashedCollection<ViaSpanId, ViaSpanMessageBase>>();

        /// <summary>
        /// Messages related to drill span messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<DrillSpanId, DrillSpanMessageBase>> drillSpanRelatedMessages =
            new Dictionary<Type, HashedCollection<DrillSpanId, DrillSpanMessageBase>>();

        /// <summary>
        /// Messages related to impedance profile messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<Guid, ImpedanceProfileMessageBase>> impedanceProfileRelatedMessages =
            new Dictionary<Type, HashedCollection<Guid, ImpedanceProfileMessageBase>>();

        /// <summary>
        /// Messages related to transmission line messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<TransmissionLineId, TransmissionLineMessageBase>> transmissionLineRelatedMessages =
            new Dictionary<Type, HashedCollection<TransmissionLineId, TransmissionLineMessageBase>>();

        /// <summary>
        /// Messages related to branch section stack messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<BranchSectionStackId, BranchSectionStackMessageBase>> branchSectionStackRelatedMessages =
            new Dictionary<Type, HashedCollection<BranchSectionStackId, BranchSectionStackMessageBase>>();

        /// <summary>
        /// Messages related to branch section messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<BranchSectionId, BranchSectionMessageBase>> branchSectionRelatedMessages =
            new Dictionary<Type, HashedCollection<BranchSectionId, BranchSectionMessageBase>>();

        /// <summary>
        /// Messages related to topology branch section-related messages.
        /// </summary>
        private readonly Dictionary<Type, HashedCollection<Guid, BranchMessageBase>> branchRelatedMessages = new
            Dictionary<Type, HashedCollection<Guid, BranchMessageBase>>();

        /// <summary>
        /// Messages unrelated to layer stack items.
        /// </summary>
        private readonly Dictionary<Type, List<MessageBase>> otherMessages = new Dictionary<Type, List<MessageBase>>();

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="documentId">Document id.</param>
        public StackupDocumentAggregatedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(MessageBase message)
        {
            // The overload is picked from the compile-time type of the argument. A layer or span
            // message passed in as a plain MessageBase lands here in otherMessages, not in its own
            // group. It then never shows up in HasLayerMessages, GetLayerMessages or the other
            // typed getters. A null message throws at GetType().
            var tp = message.GetType();
            List<MessageBase> messages;

            // A bucket is created only together with the first message of its type. So every
            // bucket in every group holds at least one message, and the Has* properties can rely
            // on Count alone.
            if (!this.otherMessages.TryGetValue(tp, out messages))
            {
                messages = new List<MessageBase>();
                this.otherMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(LayerStackMessageBase message)
        {
            // Buckets are keyed by the runtime type from GetType(), not by the parameter type. A
            // subclass of LayerStackMessageBase therefore gets its own bucket, and only a request
            // for that exact type finds it. The same holds in every overload below.
            var tp = message.GetType();
            HashedCollection<Guid, LayerStackMessageBase> messages;

            if (!this.stackRelatedMessages.TryGetValue(tp, out messages))
            {
                // Each bucket is indexed by StackId. For example, two messages of one type for two
                // different stacks give one bucket with two keys.
                messages = new HashedCollection<Guid, LayerStackMessageBase>(m => m.StackId);
                this.stackRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(LayerMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<LayerId, LayerMessageBase> messages;

            if (!this.layerRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<LayerId, LayerMessageBase>(m => m.LayerId);
                this.layerRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(ViaSpanMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<ViaSpanId, ViaSpanMessageBase> messages;

            if (!this.viaSpanRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<ViaSpanId, ViaSpanMessageBase>(m => m.ViaSpanId);
                this.viaSpanRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(DrillSpanMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<DrillSpanId, DrillSpanMessageBase> messages;

            if (!this.drillSpanRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<DrillSpanId, DrillSpanMessageBase>(m => m.DrillSpanId);
                this.drillSpanRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(ImpedanceProfileMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<Guid, ImpedanceProfileMessageBase> messages;

            if (!this.impedanceProfileRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<Guid, ImpedanceProfileMessageBase>(m => m.ImpedanceProfileId);
                this.impedanceProfileRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(TransmissionLineMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<TransmissionLineId, TransmissionLineMessageBase> messages;

            if (!this.transmissionLineRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<TransmissionLineId, TransmissionLineMessageBase>(m => m.TransmissionLineId);
                this.transmissionLineRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(BranchSectionStackMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<BranchSectionStackId, BranchSectionStackMessageBase> messages;

            if (!this.branchSectionStackRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<BranchSectionStackId, BranchSectionStackMessageBase>(m => m.BranchSectionStackId);
                this.branchSectionStackRelatedMessages.Add(tp, messages);
            }

            // Only branch section stack messages are filtered for duplicates here. The first
            // message of a given type for a given BranchSectionStackId is kept, and later ones
            // with the same id and type are silently dropped. A freshly created bucket is empty,
            // so the first message always passes this check.
            if (!messages.ContainsKey(message.BranchSectionStackId))
            {
                messages.Add(message);
            }
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(BranchSectionMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<BranchSectionId, BranchSectionMessageBase> messages;

            if (!this.branchSectionRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<BranchSectionId, BranchSectionMessageBase>(m => m.BranchSectionId);
                this.branchSectionRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Adds a new message.
        /// </summary>
        /// <param name="message">
        /// Message instance to be added.
        /// </param>
        public void AddMessage(BranchMessageBase message)
        {
            var tp = message.GetType();
            HashedCollection<Guid, BranchMessageBase> messages;

            if (!this.branchRelatedMessages.TryGetValue(tp, out messages))
            {
                messages = new HashedCollection<Guid, BranchMessageBase>(m => m.BranchId);
                this.branchRelatedMessages.Add(tp, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Gets all collected messages.
        /// </summary>
        public IEnumerable<MessageBase> AllMessages =>
            this.stackRelatedMessages.SelectMany(kv => kv.Value).Concat<MessageBase>(
                this.layerRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.viaSpanRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.drillSpanRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.impedanceProfileRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.transmissionLineRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.branchSectionStackRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.branchSectionRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.branchRelatedMessages.SelectMany(kv => kv.Value)).Concat(
                this.otherMessages.SelectMany(kv => kv.Value));

        /// <summary>
        /// Gets a value indicating whether this instance has stack messages.
        /// </summary>
        public bool HasStackMessages => this.stackRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has layer messages.
        /// </summary>
        public bool HasLayerMessages => this.layerRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has via span messages.
        /// </summary>
        public bool HasViaSpanMessages => this.viaSpanRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has drill span messages.
        /// </summary>
        public bool HasDrillSpanMessages => this.drillSpanRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has impedance profile messages.
        /// </summary>
        public bool HasImpedanceProfileMessages => this.impedanceProfileRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has transmission line messages.
        /// </summary>
        public bool HasTransmissionLineMessages => this.transmissionLineRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has branch section messages.
        /// </summary>
        public bool HasBranchSectionMessages => this.branchSectionRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has branch section stack messages.
        /// </summary>
        public bool HasBranchSectionStackMessages => this.branchSectionStackRelatedMessages.Count > 0;

        /// <summary>
        /// Gets a value indicating whether this instance has topology branch section-related messages.
        /// </summary>
        public bool HasBranchMessages => this.branchRelatedMessages.Count > 0;

        /// <summary>
        /// Gets stack-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the stack-related message.
        /// </typeparam>
        /// <returns>
        /// Stack-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<Guid, TMessage> GetStackMessages<TMessage>()
            where TMessage : LayerStackMessageBase
        {
            // The lookup uses typeof(TMessage) exactly. Asking for LayerStackMessageBase itself
            // returns only messages whose runtime type is that class, not its subclasses. When no
            // bucket is found, an empty collection keyed by StackId is returned instead, so
            // callers can enumerate or look up keys without a null check.
            var msgs = this.stackRelatedMessages.GetOrDefault(typeof(TMessage))
                .AsDerivedReadOnlyHashedCollection<Guid, LayerStackMessageBase, TMessage>();
            if (msgs == null)
                msgs = new HashedCollection<Guid, TMessage>(m => m.StackId);
            return msgs;
        }

        /// <summary>
        /// Gets layer-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the layer-related message.
        /// </typeparam>
        /// <returns>
        /// Layer-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<LayerId, TMessage> GetLayerMessages<TMessage>()
            where TMessage : LayerMessageBase
        {
            // As with stack messages, an exact-type lookup, with an empty LayerId-keyed collection
            // when nothing of that type was added.
            var msgs = this.layerRelatedMessages.GetOrDefault(typeof(TMessage))
                .AsDerivedReadOnlyHashedCollection<LayerId, LayerMessageBase, TMessage>();
            if (msgs == null)
                msgs = new HashedCollection<LayerId, TMessage>(m => m.LayerId);
            return msgs;
        }

        /// <summary>
        /// Gets via span-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the via span-related message.
        /// </typeparam>
        /// <returns>
        /// Via span-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<ViaSpanId, TMessage> GetViaSpanMessages<TMessage>()
            where TMessage : ViaSpanMessageBase
        {
            // Exact-type lookup. The empty fallback is keyed by ViaSpanId, like the stored
            // buckets.
            var msgs = this.viaSpanRelatedMessages.GetOrDefault(typeof(TMessage))
                .AsDerivedReadOnlyHashedCollection<ViaSpanId, ViaSpanMessageBase, TMessage>();
            if (msgs == null)
                msgs = new HashedCollection<ViaSpanId, TMessage>(m => m.ViaSpanId);
            return msgs;
        }

        /// <summary>
        /// Gets drill span-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the drill span-related message.
        /// </typeparam>
        /// <returns>
        /// Drill span-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<DrillSpanId, TMessage> GetDrillSpanMessages<TMessage>()
            where TMessage : DrillSpanMessageBase
        {
            // Exact-type lookup. The empty fallback is keyed by DrillSpanId, like the stored
            // buckets.
            var msgs = this.drillSpanRelatedMessages.GetOrDefault(typeof(TMessage))
                .AsDerivedReadOnlyHashedCollection<DrillSpanId, DrillSpanMessageBase, TMessage>();
            if (msgs == null)
                msgs = new HashedCollection<DrillSpanId, TMessage>(m => m.DrillSpanId);
            return msgs;
        }

        /// <summary>
        /// Gets impedance profile-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the impedance profile-related message.
        /// </typeparam>
        /// <returns>
        /// impedance profile-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<Guid, TMessage> GetImpedanceProfileMessages<TMessage>()
            where TMessage : ImpedanceProfileMessageBase
        {
            // Exact-type lookup. The empty fallback is keyed by ImpedanceProfileId, like the
            // stored buckets.
            var msgs = this.impedanceProfileRelatedMessages.GetOrDefault(typeof(TMessage))
                .AsDerivedReadOnlyHashedCollection<Guid, ImpedanceProfileMessageBase, TMessage>();
            if (msgs == null)
                msgs = new HashedCollection<Guid, TMessage>(m => m.ImpedanceProfileId);
            return msgs;
        }

        /// <summary>
        /// Gets transmission line-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the transmission line-related message.
        /// </typeparam>
        /// <returns>
        /// transmission line-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<TransmissionLineId, TMessage> GetTransmissionLineMessages<TMessage>()
            where TMessage : TransmissionLineMessageBase
        {
            // Exact-type lookup. The empty fallback is keyed by TransmissionLineId, like the
            // stored buckets.
            var msgs = this.transmissionLineRelatedMessages.GetOrDefault(typeof(TMessage))
                .AsDerivedReadOnlyHashedCollection<TransmissionLineId, TransmissionLineMessageBase, TMessage>();
            if (msgs == null)
                msgs = new HashedCollection<TransmissionLineId, TMessage>(m => m.TransmissionLineId);
            return msgs;
        }

        /// <summary>
        /// Gets branch section stack-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the branch section stack-related message.
        /// </typeparam>
        /// <returns>
        /// Branch section stack-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<BranchSectionStackId, TMessage> GetBranchSectionStackMessages<TMessage>()
            where TMessage : BranchSectionStackMessageBase
        {
            // Exact-type lookup. Because AddMessage drops repeats here, each BranchSectionStackId
            // appears at most once per type in the result.
            var msgs =
                (this
                    .branchSectionStackRelatedMessages
                    .GetOrDefault(typeof(TMessage))
                    .AsDerivedReadOnlyHashedCollection
                    <BranchSectionStackId, BranchSectionStackMessageBase, TMessage>());

            if (msgs == null)
                msgs = new HashedCollection<BranchSectionStackId, TMessage>(m => m.BranchSectionStackId);
            return msgs;
        }

        /// <summary>
        /// Gets branch section-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the branch section-related message.
        /// </typeparam>
        /// <returns>
        /// Branch section-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<BranchSectionId, TMessage> GetBranchSectionMessages<TMessage>()
            where TMessage : BranchSectionMessageBase
        {
            // Exact-type lookup. The empty fallback is keyed by BranchSectionId, like the stored
            // buckets.
            var msgs =
                (this
                    .branchSectionRelatedMessages
                    .GetOrDefault(typeof(TMessage))
                    .AsDerivedReadOnlyHashedCollection
                    <BranchSectionId, BranchSectionMessageBase, TMessage>());

            if (msgs == null)
                msgs = new HashedCollection<BranchSectionId, TMessage>(m => m.BranchSectionId);
            return msgs;
        }

        /// <summary>
        /// Gets topology branch section-related messages.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the topology branch section-related message.
        /// </typeparam>
        /// <returns>
        /// Topology branch section-related messages.
        /// </returns>
        public IReadOnlyHashedCollection<Guid, TMessage> GetBranchMessages<TMessage>()
            where TMessage : BranchMessageBase
        {
            // Exact-type lookup. The empty fallback is keyed by BranchId, like the stored buckets.
            var msgs = this.branchRelatedMessages.GetOrDefault(typeof(TMessage))
                .AsDerivedReadOnlyHashedCollection<Guid, BranchMessageBase, TMessage>();
            if (msgs == null)
                msgs = new HashedCollection<Guid, TMessage>(m => m.BranchId);
            return msgs;
        }

        /// <summary>
        /// Gets messages applicable to document model.
        /// </summary>
        /// <typeparam name="TMessage">
        /// Type of the requested message.
        /// </typeparam>
        /// <returns>
        /// Document-related messages.
        /// </returns>
        public IEnumerable<TMessage> GetMessages<TMessage>() where TMessage : MessageBase
        {
            // This method routes on the requested type to choose a group. It then looks up the
            // exact type within that group, just as the typed getters do. The checks run in this
            // order, and the first base class that TMessage derives from decides the group. Any
            // type matching none of them is looked up in otherMessages.
            Type tp = typeof(TMessage);

            if (typeof(LayerStackMessageBase).IsAssignableFrom(tp))
            {
                // Every message in a bucket was stored under its own runtime type, which equals
                // tp. So the Cast below cannot fail for the items found.
                var msgs = this.stackRelatedMessages.GetOrDefault(tp);
                // A missing bucket yields an empty array rather than null, so callers can always
                // enumerate the result.
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(LayerMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.layerRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(ViaSpanMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.viaSpanRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(DrillSpanMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.drillSpanRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(ImpedanceProfileMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.impedanceProfileRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(TransmissionLineMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.transmissionLineRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(BranchSectionStackMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.branchSectionStackRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(BranchSectionMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.branchSectionRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            if (typeof(BranchMessageBase).IsAssignableFrom(tp))
            {
                var msgs = this.branchRelatedMessages.GetOrDefault(tp);
                return (msgs?.Cast<TMessage>()) ?? new TMessage[0];
            }

            else
            {
                // Only messages that were added through the MessageBase overload are found here.
                // Requesting MessageBase itself returns just those whose runtime type is exactly
                // MessageBase.
                var msgs = this.otherMessages.GetOrDefault(tp);
                // When nothing of this type was collected, an empty array is returned rather than
                // null.
                return msgs?.Cast<TMessage>() ?? new TMessage[0];
            }
        }
    }
}
