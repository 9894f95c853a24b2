namespace Melnotro.LayerStackManager.Implementation.DocumentServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Abstractions.DataModel;
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.Infrastructure.Extensions;
    using LayerSchema;
    using Properties;

    /// <summary>
    /// Common information about a layer stack.
    /// </summary>
    public class LayerStackInfo : ILayerStackInfo
    {
        private readonly Lazy<IEnumerable<ILayerOrderingError>> layerOrderingErrors;
        private readonly Lazy<IEnumerable<ILayerSymmetryError>> layerSymmetryErrors;

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerStackInfo" /> class.
        /// </summary>
        /// <param name="layerSchema">The layer schema.</param>
        /// <param name="stackup">The stackup.</param>
        /// <param name="stackId">The layer stack identifier.</param>
        /// <exception cref="ArgumentException">Layer stack not found.</exception>
        public LayerStackInfo(ITypeMetadataProvider layerSchema, IStackup stackup, Guid? stackId)
        {
            this.Stackup = stackup;
            // A missing or null stackId leaves Stack null, so both cases end in the
            // ArgumentException below rather than failing later inside CollectInfo.
            this.Stack = stackId != null ? stackup.Stacks.Dictionary.GetOrDefault(stackId.Value) : null;

            if (this.Stack == null)
            {
                throw new ArgumentException($"Layer stack not found: {stackId}", nameof(stackId));
            }

            // CollectInfo runs before LayerSchema is assigned, so an override of CollectInfo sees
            // LayerSchema as null while the constructor is running.
            this.CollectInfo();
            this.LayerSchema = layerSchema;
            // The error lists are built on first access and then cached by Lazy, so calling
            // CollectInfo again later does not refresh them.
            this.layerSymmetryErrors = new Lazy<IEnumerable<ILayerSymmetryError>>(this.CollectLayerSymmetryErrors);
            this.layerOrderingErrors = new Lazy<IEnumerable<ILayerOrderingError>>(this.CollectLayerOrderingErrors);
        }

        /// <summary>
        /// Collects the master layers and layers ordering information.
        /// </summary>
        public virtual void CollectInfo()
        {
            //// Master layers and layers

            this.MasterLayers = this.Stack.Layers.ToList();

            // The first and last layout-main layers mark where the top outer group ends and the
            // bottom outer group starts.
            var topMainMasterLayer = this.MasterLayers.Where(l => l.IsLayoutMain()).FirstOrDefault();

            var botMainMasterLayer = this.MasterLayers.Where(l => l.IsLayoutMain()).LastOrDefault();

            // With no main layer, topMainMasterLayer is null and TakeWhile never stops, so every
            // master layer is counted as top outer.
            this.TopOuterMasterLayers = this.MasterLayers.TakeWhile(l => l != topMainMasterLayer).ToList();

            // Skip(1) leaves out the bottom main layer itself. With no main layer, the bottom
            // outer group is empty.
            this.BotOuterMasterLayers = botMainMasterLayer != null ? this.MasterLayers.SkipWhile(l => l != botMainMasterLayer).Skip(1).ToList() : new List<ILayer>();

            // TakeWhile stops before botMainMasterLayer, so the bottom main master layer is not
            // part of this list.
            this.MainMasterLayers = this.MasterLayers.SkipWhile(l => l != topMainMasterLayer).TakeWhile(l => l != botMainMasterLayer).ToList();

            this.ElectricMasterLayers = this.MasterLayers.Where(l => l.IsElectric()).ToList();

            this.TopElectricMasterLayer = this.ElectricMasterLayers.FirstOrDefault();

            // With a single electric layer, the top electric layer is set and the bottom one stays
            // null.
            this.BotElectricMasterLayer = this.ElectricMasterLayers.Count > 1 ? this.ElectricMasterLayers.LastOrDefault() : null;

            // FirstIndexWhere gives a negative number when nothing matches. It is turned into null
            // so that later nullable arithmetic carries the "no main layers" case through.
            this.FirstMasterMainLayerIndex = this.MasterLayers.FirstIndexWhere(l => l.IsLayoutMain());

            if (this.FirstMasterMainLayerIndex < 0)
            {
                this.FirstMasterMainLayerIndex = null;
            }

            this.LastMasterMainLayerIndex = this.MasterLayers.LastIndexWhere(l => l.IsLayoutMain());

            if (this.LastMasterMainLayerIndex < 0)
            {
                this.LastMasterMainLayerIndex = null;
            }

            // This is null whenever either index is null, and that selects the fallback branch
            // below.
            var layerCount = this.LastMasterMainLayerIndex - this.FirstMasterMainLayerIndex + 1;

            if (layerCount.HasValue)
            {
                // Example: main layers at indices 2..6 give a count of 5 and a mid of 2 + 4/2 =
                // 4.0. Main layers at 2..7 give a count of 6 and a mid of 4.5.
                this.MasterStackMidIndexDbl = this.FirstMasterMainLayerIndex.Value + ((layerCount.Value - 1) / 2.0);
                // Math.Floor takes 4.5 down to 4, so for an even count the integer mid is the
                // upper layer of the central pair.
                this.MasterStackMidIndex = (int)Math.Floor(this.MasterStackMidIndexDbl);

                // A mid layer exists only for a symmetric stack with an odd number of main layers.
                // Otherwise the line of symmetry falls between two layers.
                this.MasterStackMidLayer = this.Stack.IsSymmetric && layerCount % 2 != 0 ? this.MasterLayers[this.MasterStackMidIndex] : null;
            }
            else
            {
                // Whole stackup is outer if no main layers are present ==> Safety default
                this.MasterStackMidIndexDbl = (this.MasterLayers.Count - 1) / 2.0;
                // Example: 7 master layers give a mid of 3.0, and 8 give 3.5, which floors to 3.
                this.MasterStackMidIndex = (int)Math.Floor(this.MasterStackMidIndexDbl);
                this.MasterStackMidLayer = this.Stack.IsSymmetric && this.MasterLayers.Count % 2 != 0 ? this.MasterLayers[this.MasterStackMidIndex] : null;
            }

            //// Layers

            this.AllLayers = this.Stack.Layers.ToList();

            // Every layer list below is built from enabled layers only. The master lists above
            // also contain disabled layers.
            this.Layers = this.AllLayers.Where(l => l.IsEnabled).ToList();

            var topMainLayer = this.Layers.Where(l => l.IsLayoutMain()).FirstOrDefault();

            var botMainLayer = this.Layers.Where(l => l.IsLayoutMain()).LastOrDefault();

            // As with the master lists, a missing main layer makes every enabled layer a top outer
            // layer.
            this.TopOuterLayers = this.Layers.TakeWhile(l => l != topMainLayer).ToList();

            this.BotOuterLayers = botMainLayer != null ? this.Layers.SkipWhile(l => l != botMainLayer).Skip(1).ToList() : new List<ILayer>();

            var firstBotOuterLayer = this.BotOuterLayers.FirstOrDefault();
            // This stops at the first bottom outer layer rather than at the bottom main layer, so
            // the bottom main layer is included. When there are no bottom outer layers,
            // firstBotOuterLayer is null and the list runs to the end of Layers.
            this.MainLayers = this.Layers.SkipWhile(l => l != topMainLayer).TakeWhile(l => l != firstBotOuterLayer).ToList();

            this.ElectricLayers = this.Layers.Where(l => l.IsElectric()).ToList();
            this.ElectricLayersInfo = this.ElectricLayers;
            // Leaves out the first and last electric layers. With zero, one or two electric
            // layers, Take receives zero or less and the list is empty.
            this.InnerElectricLayers = this.ElectricLayers.Skip(1).Take(this.ElectricLayers.Count - 2).ToList();

            this.IsolationLayers = this.Layers.Where(l => l.IsIsolation()).ToList();
            this.IsolationLayersInfo = this.IsolationLayers;
            this.CoreLayers = this.Layers.Where(l => l.IsIsolationCore()).ToList();

            // LastOrDefault on the top side and FirstOrDefault on the bottom side both pick the
            // candidate nearest the main layers.
            this.TopSurfaceLayer = this.TopOuterLayers.Where(l => l.IsLayoutOuter() && !l.IsOverlay() && !l.IsSolderMask()).LastOrDefault();
            this.TopSurfaceFinishLayer = this.TopOuterLayers.Where(l => l.IsSurfaceFinish() && !l.IsOverlay() && !l.IsSolderMask()).LastOrDefault();
            this.TopOverlayLayer = this.TopOuterLayers.Where(l => l.IsOverlay()).LastOrDefault();
            this.TopSolderMaskLayer = this.TopOuterLayers.Where(l => l.IsSolderMask()).LastOrDefault();
            this.FirstMainLayer = this.MainLayers.FirstOrDefault();
            this.TopElectricLayer = this.ElectricLayers.FirstOrDefault();
            this.FirstInnerElectricLayer = this.InnerElectricLayers.FirstOrDefault();
            this.LastInnerElectricLayer = this.InnerElectricLayers.LastOrDefault();
            this.BotElectricLayer = this.ElectricLayers.LastOrDefault();
            this.LastMainLayer = this.MainLayers.LastOrDefault();
            this.BotSolderMaskLayer = this.BotOuterLayers.Where(l => l.IsSolderMask()).FirstOrDefault();
            this.BotOverlayLayer = this.BotOuterLayers.Where(l => l.IsOverlay()).FirstOrDefault();
            this.BotSurfaceLayer = this.BotOuterLayers.Where(l => l.IsLayoutOuter() && !l.IsOverlay() && !l.IsSolderMask()).FirstOrDefault();
            this.BotSurfaceFinishLayer = this.BotOuterLayers.Where(l => l.IsSurfaceFinish() && !l.IsOverlay() && !l.IsSolderMask()).FirstOrDefault();
        }

        /// <summary>
        /// Gets the master layers of the stack.
        /// </summary>
        public IReadOnlyList<ILayer> MasterLayers { get; protected set; }

        /// <summary>
        /// Gets the main master layers of the stack.
        /// </summary>
        public IReadOnlyList<ILayer> MainMasterLayers { get; protected set; }

        /// <summary>
        /// Gets the electric master layers of the stack.
        /// </summary>
        public IReadOnlyList<ILayer> ElectricMasterLayers { get; protected set; }

        /// <summary>
        /// Gets the top outer master layers of the stack.
        /// </summary>
        public IReadOnlyList<ILayer> TopOuterMasterLayers { get; protected set; }

        /// <summary>
        /// Gets the bottom outer master layers of the stack.
        /// </summary>
        public IReadOnlyList<ILayer> BotOuterMasterLayers { get; protected set; }

        /// <summary>
        /// Gets the top electric master layer of the stack.
        /// </summary>
        public ILayer TopElectricMasterLayer { get; protected set; }

        /// <summary>
        /// Gets the bottom electric master layer of the stack.
        /// </summary>
        public ILayer BotElectricMasterLayer { get; protected set; }

        /// <summary>
        /// Gets the master stack mid (line of symmetry) index.
        /// </summary>
        public int MasterStackMidIndex { get; protected set; }

        /// <summary>
        /// Gets the master stack mid (line of symmetry) index as a double.
        /// </summary>
        /// <remarks>
        /// This is same as index, unless the total layer count is an even number.
        /// </remarks>
        public double MasterStackMidIndexDbl { get; protected set; }

        /// <summary>
        /// Gets the master stack mid (line of symmetry) layer, if any.
        /// </summary>
        /// <remarks>
        /// <see langword="null" /> if the layer count is an even number.
        /// </remarks>
        public ILayer MasterStackMidLayer { get; protected set; }

        /// <summary>
        /// The index of the first main master layer, if it exists.
        /// </summary>
        protected int? FirstMasterMainLayerIndex { get; set; }

        /// <summary>
        /// The index of the last main master layer, if it exists.
        /// </summary>
        protected int? LastMasterMainLayerIndex { get; set; }

        /// <summary>
        /// Gets the index of the master layer.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <returns>Master layer index.</returns>
        public int? GetMasterLayerIndex(ILayer layer) => this.GetMasterLayerIndex(layer?.Id);

        /// <summary>
        /// Gets the index of the master layer based on the master layer identifier.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>Master layer index.</returns>
        public int? GetMasterLayerIndex(Guid? layerId)
        {
            // Matching is by Id. A null layerId matches no layer, so the result is null.
            var result = this.MasterLayers.FirstIndexWhere(l => l.Id == layerId);
            return result >= 0 ? (int?)result : null;
        }

        /// <summary>
        /// Gets the index of the symmetric master layer.
        /// </summary>
        /// <param name="masterLayerIndex">Index of the master layer.</param>
        /// <returns>Symmetric master layer index.</returns>
        public int? GetSymmetricMasterLayerIndex(int? masterLayerIndex)
        {
            // Null arithmetic means a null masterLayerIndex always gives a null result.
            int? symmetricLayerIndex = null;

            if (this.FirstMasterMainLayerIndex != null)
            {
                // The index is mirrored around the main-layer range. Example: with main layers at
                // 2..6, index 3 maps to 6 - (3 - 2) = 5, and index 0 maps to 8, which can fall
                // outside MasterLayers.
                symmetricLayerIndex = this.LastMasterMainLayerIndex - (masterLayerIndex - this.FirstMasterMainLayerIndex);
            }
            else
            {
                var max = this.MasterLayers.Count - 1;
                // With no main layers, the index is mirrored over the whole list. Example: with 8
                // layers, index 1 maps to 6.
                symmetricLayerIndex = max - masterLayerIndex;
            }

            return symmetricLayerIndex;
        }

        /// <summary>
        /// Gets the index of the symmetric master layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>Symmetric master layer index.</returns>
        public int? GetSymmetricMasterLayerIndex(Guid? layerId)
        {
            var layerIndex = this.GetMasterLayerIndex(layerId);

            return this.GetSymmetricMasterLayerIndex(layerIndex);
        }

        /// <summary>
        /// Gets the master layer in relation to another master layer, measured from the layer stack mid (line of symmetry).
        /// </summary>
        /// <param name="masterLayerIndex">Index of the master layer.</param>
        /// <returns>ILayer.</returns>
        public ILayer GetSymmetricMasterLayer(int? masterLayerIndex)
        {
            var symmetricLayerIndex = this.GetSymmetricMasterLayerIndex(masterLayerIndex);

            // The mirrored index can be negative or past the end, for example for outer layers
            // that have no counterpart. Range checks like this one are needed before indexing.
            if (symmetricLayerIndex == null || symmetricLayerIndex < 0 || symmetricLayerIndex >= this.MasterLayers.Count)
            {
                return null;
            }

            return this.MasterLayers[symmetricLayerIndex.Value];
        }

        /// <summary>
        /// Gets the symmetric master layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>ILayer.</returns>
        public ILayer GetSymmetricMasterLayer(Guid? layerId)
        {
            var symmetricLayerIndex = this.GetSymmetricMasterLayerIndex(layerId);

            if (symmetricLayerIndex == null || symmetricLayerIndex < 0 || symmetricLayerIndex >= this.MasterLayers.Count)
            {
                return null;
            }

            return this.MasterLayers[symmetricLayerIndex.Value];
        }

        /// <summary>
        /// Gets the symmetric master layer span.
        /// </summary>
        /// <param name="layerSpan">The layer span.</param>
        /// <returns>ILayerSpanData.</returns>
        public ILayerSpanData GetSymmetricMasterLayerSpan(ILayerSpanData layerSpan)
        {
            // Either Id becomes null when that end has no mirror layer.
            return new LayerSpanData(
                this.GetSymmetricMasterLayer(layerSpan.StartLayerId)?.Id,
                this.GetSymmetricMasterLayer(layerSpan.StopLayerId)?.Id);
        }

        /// <summary>
        /// Gets the master layers that are spanning the layer span (including start and stop layers).
        /// </summary>
        /// <param name="layerSpan">The layer span.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetSpanningMasterLayers(ILayerSpanData layerSpan)
        {
            return this.GetSpanningMasterLayers(layerSpan.StartLayerId, layerSpan.StopLayerId);
        }

        /// <summary>
        /// Gets the master layers spanning the layer span (including start and stop layers).
        /// </summary>
        /// <param name="startLayerId">The start layer identifier.</param>
        /// <param name="stopLayerId">The stop layer identifier.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetSpanningMasterLayers(Guid? startLayerId, Guid? stopLayerId)
        {
            var startLayerIndex = this.GetMasterLayerIndex(startLayerId);
            var stopLayerIndex = this.GetMasterLayerIndex(stopLayerId);

            // Equal indices, including two nulls, give an empty result. A span needs two distinct
            // layers that both exist.
            if (startLayerIndex == stopLayerIndex || startLayerIndex == null || stopLayerIndex == null)
            {
                return new ILayer[0];
            }

            var iMin = Math.Min(startLayerIndex.Value, stopLayerIndex.Value);
            var iMax = Math.Max(startLayerIndex.Value, stopLayerIndex.Value);
            // The result is evaluated lazily over MasterLayers, so it reflects the list as it is
            // when enumerated.
            var result = this.MasterLayers.Skip(iMin).Take(iMax - iMin + 1);

            // The order follows the span direction. Example: start 5 and stop 2 yield the layers
            // at 5, 4, 3, 2.
            if (startLayerIndex > stopLayerIndex)
            {
                result = result.Reverse();
            }

            return result;
        }

        /// <summary>
        /// Gets the master layers spanning between layers of the layer span (excluding start and stop layers).
        /// </summary>
        /// <param name="layerSpan">The layer span.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetMasterLayersBetween(ILayerSpanData layerSpan)
        {
            return this.GetMasterLayersBetween(layerSpan.StartLayerId, layerSpan.StopLayerId);
        }

        /// <summary>
        /// Gets the master layers spanning between layers of the layer span (excluding start and stop layers).
        /// </summary>
        /// <param name="startLayerId">The start layer identifier.</param>
        /// <param name="stopLayerId">The stop layer identifier.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetMasterLayersBetween(Guid? startLayerId, Guid? stopLayerId)
        {
            var result = this.GetSpanningMasterLayers(startLayerId, stopLayerId);

            // With fewer than two spanning layers, Take receives a negative count and yields
            // nothing. The spanning sequence is deferred, so it is enumerated twice here.
            return result.Skip(1).Take(result.Count() - 2);
        }

        /// <summary>
        /// Determines whether the specified layer spans do overlap.
        /// </summary>
        /// <param name="layerSpan0">The layer span 0.</param>
        /// <param name="layerSpan1">The layer span 1.</param>
        /// <returns><c>true</c> if the specified layer spans do overlap; otherwise, <c>false</c>.</returns>
        public bool AreLayerSpansOverlapped(ILayerSpanData layerSpan0, ILayerSpanData layerSpan1)
        {
            var start0 = this.GetMasterLayerIndex(layerSpan0.StartLayerId);
            var stop0 = this.GetMasterLayerIndex(layerSpan0.StopLayerId);
            var start1 = this.GetMasterLayerIndex(layerSpan1.StartLayerId);
            var stop1 = this.GetMasterLayerIndex(layerSpan1.StopLayerId);

             // A span with any unknown end is treated as never overlapping.
             if (start0 == null || stop0 == null || start1 == null || stop1 == null)
            {
                return false;
            }

            // Each span is put into ascending order first, so the direction of a span does not
            // affect the result.
            if (start0 > stop0)
            {
                var tmp = start0;
                start0 = stop0;
                stop0 = tmp;
            }

            if (start1 > stop1)
            {
                var tmp = start1;
                start1 = stop1;
                stop1 = tmp;
            }

            var min = Math.Max(start0.Value, start1.Value);
            var max = Math.Min(stop0.Value, stop1.Value);

            // Spans that share a single boundary layer count as overlapping. Example: [2,5] and
            // [5,8] give min 5 and max 5, which returns true.
            return min <= max;
        }

        /// <summary>
        /// Determines whether a layer span is crossing the line of symmetry.
        /// </summary>
        /// <param name="layerSpan">The layer span.</param>
        /// <returns><c>true</c> if the specified layer span is crossing line of symmetry; otherwise, <c>false</c>.</returns>
        public bool IsLayerSpanCrossingLineOfSymmetry(ILayerSpanData layerSpan)
        {
            var start = this.GetMasterLayerIndex(layerSpan.StartLayerId);
            var stop = this.GetMasterLayerIndex(layerSpan.StopLayerId);

            if (start == null || stop == null)
            {
                return false;
            }

            var minOuter = Math.Min(start.Value, stop.Value);
            var maxOuter = Math.Max(start.Value, stop.Value);
            // The check compares against the fractional mid. Example: with a mid of 4.5, the span
            // 3..4 does not cross, but 4..5 does.
            return minOuter <= this.MasterStackMidIndexDbl && maxOuter >= this.MasterStackMidIndexDbl;
        }

        /// <summary>
        /// Gets the available layer types for stack.
        /// The default implementation does not apply type constraints.
        /// </summary>
        /// <returns>IEnumerable&lt;ITypeMetadata&gt;.</returns>
        public virtual IEnumerable<ITypeMetadata> GetAvailableLayerTypesForStack()
        {
            // Subclasses override this to supply the allowed types. The base returns an empty
            // list, so GetCompatibleLayerTypesForLayer also yields nothing unless overridden.
            return new ITypeMetadata[0];
        }

        /// <summary>
        /// Gets the compatible layer types for layer.
        /// The default implementation does not apply type constraints.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>IEnumerable&lt;ITypeMetadata&gt;.</returns>
        public virtual IEnumerable<ITypeMetadata> GetCompatibleLayerTypesForLayer(Guid layerId)
        {
            //// It is not actually possible to call this
            //// on the master layer when it is not owned
            //// by the stack. Therefore we need to fetch
            //// the details from the stack instead.

            var layer = this.Stack.Layers.GetByKey(layerId);
            // Only the first group whose name starts with "Compatibility" is used as the
            // replacement group. When there is none, only the layer's own type qualifies.
            var replacementGroup = layer.Type.GetGroups().FirstOrDefault(g => g.StartsWith("Compatibility"));

            return this.GetAvailableLayerTypesForStack().Where(t =>
                (t == layer.Type) ||
                (!string.IsNullOrEmpty(replacementGroup) && t.BelongsToGroup(replacementGroup)));
        }

        protected ITypeMetadataProvider LayerSchema { get; }

        private IStackup Stackup { get; }

        /// <summary>
        /// Gets the layer stack.
        /// </summary>
        public ILayerStack Stack { get; }

        /// <summary>
        /// Gets a value indicating whether whether the layer stack is symmetric.
        /// </summary>
        /// <value><c>true</c> if symmetric; otherwise, <c>false</c>.</value>
        public bool IsSymmetric => this.Stack.IsSymmetric;

        /// <summary>
        /// Gets all layers of the layer stack, including disabled layers.
        /// </summary>
        public IReadOnlyList<ILayer> AllLayers { get; protected set; }

        /// <summary>
        /// Gets all layers of the layer stack, sorted by over their order in the stack.
        /// </summary>
        public IReadOnlyList<ILayer> Layers { get; protected set; }

        public LengthValue ElectricLayersThickness => this.ElectricLayersInfo.Sum(l => l.Thickness);

        public LengthValue IsolationLayersThickness => this.IsolationLayersInfo.Sum(l => l.Thickness);

        public LengthValue TotalThickness => this.Layers.Sum(l => l.Thickness);

        /// <summary>
        /// Gets the top outer layers of the stack, sorted over their order in the stack.
        /// </summary>
        public IReadOnlyList<ILayer> TopOuterLayers { get; protected set; }

        /// <summary>
        /// Gets the main layers, sorted from top main layer to bottom main layer.
        /// </summary>
        public IReadOnlyList<ILayer> MainLayers { get; protected set; }

        /// <summary>
        /// Gets the bottom outer layers of the stack, sorted over their order in the stack.
        /// </summary>
        public IReadOnlyList<ILayer> BotOuterLayers { get; protected set; }

        /// <summary>
        /// Gets all electric layers from the managed layers.
        /// If no electric layers are found, returns an empty collection.
        /// </summary>
        public IReadOnlyList<ILayer> ElectricLayers { get; protected set; }

        /// <summary>
        /// Gets the layers that s/b displayed in the 'Layer Information' group box.
        /// </summary>
        /// <remarks>
        /// When there are no isolation layers, then a distribution value can still be obtained.
        /// </remarks>
        public IReadOnlyList<ILayer> ElectricLayersInfo { get; protected set; }

        /// <summary>
        /// Gets the inner electric layers.
        /// </summary>
        public IReadOnlyList<ILayer> InnerElectricLayers { get; protected set; }

        /// <summary>
        /// Gets all isolation layers from the managed layers.
        /// If no isolation layers are found, returns an empty collection.
        /// Isolation layers will have a type supporting AD_GroupIsolation.
        /// </summary>
        public IReadOnlyList<ILayer> IsolationLayers { get; protected set; }

        /// <summary>
        /// Gets the layers that s/b displayed in the 'Layer Information' group box.
        /// </summary>
        /// <remarks>
        /// Both materialized and virtual (i.e. unnamed/not yet materialized) isolation layers should be included.
        /// When there are no isolation layers, then a distribution value can still be obtained.
        /// </remarks>
        public IReadOnlyList<ILayer> IsolationLayersInfo { get; protected set; }

        /// <summary>
        /// Gets all core layers from the IsolationLayers.
        /// If no core layers are found, returns an empty collection.
        /// </summary>
        public IReadOnlyList<ILayer> CoreLayers { get; protected set; }

        /// <summary>
        /// Gets the top surface layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no top surface layer.
        /// </value>
        public ILayer TopSurfaceLayer { get; protected set; }

        /// <summary>
        /// Gets the top surface finish layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no top surface finish layer.
        /// </value>
        public ILayer TopSurfaceFinishLayer { get; protected set; }

        /// <summary>
        /// Gets the top overlay layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no top overlay layer.
        /// </value>
        public ILayer TopOverlayLayer { get; protected set; }

        /// <summary>
        /// Gets the top solder mask layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no top solder mask layer.
        /// </value>
        public ILayer TopSolderMaskLayer { get; protected set; }

        /// <summary>
        /// Gets the first main layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there are no layers.
        /// </value>
        public ILayer FirstMainLayer { get; protected set; }

        /// <summary>
        /// Gets the top electric layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no top electric layer.
        /// </value>
        public ILayer TopElectricLayer { get; protected set; }

        /// <summary>
        /// Gets the first inner electric layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no first inner electric layer.
        /// </value>
        public ILayer FirstInnerElectricLayer { get; protected set; }

        /// <summary>
        /// Gets the last inner electric layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no last inner electric layer.
        /// </value>
        public ILayer LastInnerElectricLayer { get; protected set; }

        /// <summary>
        /// Gets the bottom electric layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no bottom electric layer.
        /// </value>
        public ILayer BotElectricLayer { get; protected set; }

        /// <summary>
        /// Gets the last main layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there are no layers.
        /// </value>
        public ILayer LastMainLayer { get; protected set; }

        /// <summary>
        /// Gets the bottom solder mask layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no bottom solder mask layer.
        /// </value>
        public ILayer BotSolderMaskLayer { get; protected set; }

        /// <summary>
        /// Gets the bottom overlay layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no bottom overlay layer.
        /// </value>
        public ILayer BotOverlayLayer { get; protected set; }

        /// <summary>
        /// Gets the bottom surface layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no bottom surface layer.
        /// </value>
        public ILayer BotSurfaceLayer { get; protected set; }

        /// <summary>
        /// Gets the bottom surface finish layer of the layer stack.
        /// </summary>
        /// <value>
        /// <see langword="null" />, if there is no bottom surface finish layer.
        /// </value>
        public ILayer BotSurfaceFinishLayer { get; protected set; }

        private int? GetLayerIndex(ILayer layer, bool includeDisabled = false)
        {
            return this.GetLayerIndex(layer?.Id, includeDisabled);
        }

        private int? GetLayerIndex(Guid? layerId, bool includeDisabled = false)
        {
            // Indices refer to Layers by default, and to AllLayers only when disabled layers are
            // included. They are not master indices.
            var result = (includeDisabled ? this.AllLayers : this.Layers).FirstIndexWhere(l => l.Id == layerId);
            return result >= 0 ? (int?)result : null;
        }

        #region Errors

        /// <summary>
        /// Gets a value indicating whether all layers in the stack are satisfying the layer ordering requirements.
        /// </summary>
        public bool IsValidLayerOrdering => !this.layerOrderingErrors.Value.Any();

        /// <summary>
        /// Returns the errors related to bad ordering of layers.
        /// </summary>
        /// <returns>Errors.</returns>
        public IEnumerable<ILayerOrderingError> GetLayerOrderingErrors()
        {
            return this.layerOrderingErrors.Value;
        }

        /// <summary>
        /// Gets a value indicating whether all layers in the stack are satisfying the layer symmetry requirements.
        /// </summary>
        public bool IsValidLayerSymmetry => !this.layerSymmetryErrors.Value.Any();

        /// <summary>
        /// Returns the errors related to layer symmetry.
        /// </summary>
        /// <returns>Errors.</returns>
        public IEnumerable<ILayerSymmetryError> GetLayerSymmetryErrors()
        {
            return this.layerSymmetryErrors.Value;
        }

        #endregion Errors

        #region Queries

        /// <summary>
        /// Gets the layer with the specified identifier.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns>ILayer.</returns>
        public ILayer GetLayer(Guid? layerId, bool includeDisabled = false)
        {
            var allLayers = includeDisabled ? this.AllLayers : this.Layers;

            // When includeDisabled is false, a disabled layer is not found even though it is in
            // the stack.
            return allLayers.Where(l => l.Id == layerId).FirstOrDefault();
        }

        /// <summary>
        /// Gets the symmetric layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns>ILayer.</returns>
        public ILayer GetSymmetricLayer(Guid? layerId, bool includeDisabled = false)
        {
            var symmetricMasterLayer = this.GetSymmetricMasterLayer(layerId);

            // The mirror is found among master layers, including disabled ones. It is then looked
            // up again with includeDisabled, so a disabled mirror gives null by default.
            return this.GetLayer(symmetricMasterLayer?.Id, includeDisabled);
        }

        /// <summary>
        /// Determines whether the stack has the layer with the specified identifier.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns><c>true</c> if this layer stack has the layer with the specified identifier; otherwise, <c>false</c>.</returns>
        public bool HasLayer(Guid? layerId, bool includeDisabled = false)
        {
            return this.GetLayer(layerId, includeDisabled) != null;
        }

        /// <summary>
        /// Determines whether the stack has the specified layer.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns><c>true</c> if this layer stack has the layer with the specified layer; otherwise, <c>false</c>.</returns>
        public bool HasLayer(ILayer layer, bool includeDisabled = false)
        {
            var allLayers = includeDisabled ? this.AllLayers : this.Layers;

            // Matches by reference, unlike the Id-based overload.
            return allLayers.Any(l => l == layer);
        }

        /// <summary>
        /// Gets the layers that are spanning the layer span (including start and stop layers).
        /// </summary>
        /// <param name="layerSpan">The layer span.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetSpanningLayers(ILayerSpanData layerSpan, bool includeDisabled = false)
        {
            return this.GetSpanningLayers(layerSpan.StartLayerId, layerSpan.StopLayerId, includeDisabled);
        }

        /// <summary>
        /// Gets the layers spanning the layer span (including start and stop layers).
        /// </summary>
        /// <param name="startLayerId">The start layer identifier.</param>
        /// <param name="stopLayerId">The stop layer identifier.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetSpanningLayers(Guid? startLayerId, Guid? stopLayerId, bool includeDisabled = false)
        {
            var startLayerIndex = this.GetLayerIndex(startLayerId, includeDisabled);
            var stopLayerIndex = this.GetLayerIndex(stopLayerId, includeDisabled);

            // Indices come from Layers or AllLayers, so the same pair of Ids can span different
            // layers depending on includeDisabled.
            if (startLayerIndex == stopLayerIndex || startLayerIndex == null || stopLayerIndex == null)
            {
                return new ILayer[0];
            }

            var iMin = Math.Min(startLayerIndex.Value, stopLayerIndex.Value);
            var iMax = Math.Max(startLayerIndex.Value, stopLayerIndex.Value);
            var allLayers = includeDisabled ? this.AllLayers : this.Layers;
            var result = allLayers.Skip(iMin).Take(iMax - iMin + 1);

            if (startLayerIndex > stopLayerIndex)
            {
                result = result.Reverse();
            }

            return result;
        }

        /// <summary>
        /// Gets the layers spanning between layers of the layer span (excluding start and stop layers).
        /// </summary>
        /// <param name="layerSpan">The layer span.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetLayersBetween(ILayerSpanData layerSpan, bool includeDisabled = false)
        {
            return this.GetLayersBetween(layerSpan.StartLayerId, layerSpan.StopLayerId, includeDisabled);
        }

        /// <summary>
        /// Gets the layers spanning between layers of the layer span (excluding start and stop layers).
        /// </summary>
        /// <param name="startLayerId">The start layer identifier.</param>
        /// <param name="stopLayerId">The stop layer identifier.</param>
        /// <param name="includeDisabled">if set to <c>true</c> include disabled layers.</param>
        /// <returns>IEnumerable&lt;ILayer&gt;.</returns>
        public IEnumerable<ILayer> GetLayersBetween(
            Guid? startLayerId,
            Guid? stopLayerId,
            bool includeDisabled = false)
        {
            var result = this.GetSpanningLayers(startLayerId, stopLayerId, includeDisabled);

            // As with master layers, fewer than two spanning layers give an empty result.
            return result.Skip(1).Take(result.Count() - 2);
        }

        /// <summary>
        /// Determines whether a layer with the specified identifier is electric.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>
        ///   <c>true</c> if the specified layer is electric; otherwise, <c>false</c>.
        /// </returns>
        public bool IsElectricLayer(Guid? layerId)
        {
            return this.ElectricLayers.Any(l => l.Id == layerId);
        }

        /// <summary>
        /// Determines whether a layer with the specified identifier is an outer electric layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns><c>true</c> if the layer is an outer electric layer; otherwise, <c>false</c>.</returns>
        public bool IsOuterElectricLayer(Guid? layerId)
        {
            // With a single electric layer, the top and bottom electric layers are the same, and
            // both checks match it.
            return this.TopElectricLayer?.Id == layerId || this.BotElectricLayer?.Id == layerId;
        }

        /// <summary>
        /// Determines whether the layer with the specified identifier is an inner electric layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns><c>true</c> if the layer is an inner electric layer; otherwise, <c>false</c>.</returns>
        public bool IsInnerElectricLayer(Guid? layerId)
        {
            return this.InnerElectricLayers.Any(l => l.Id == layerId);
        }

        /// <summary>
        /// Gets the distance between layers.
        /// </summary>
        /// <param name="layer0Id">The layer 0 identifier.</param>
        /// <param name="layer1Id">The layer 1 identifier.</param>
        /// <returns>Distance between layers.</returns>
        public int? GetDistanceBetweenLayers(Guid? layer0Id, Guid? layer1Id)
        {
            var index0 = this.GetMasterLayerIndex(layer0Id);
            var index1 = this.GetMasterLayerIndex(layer1Id);

            // Distances are counted in master-layer indices, disabled layers included. An unknown
            // Id on either side gives a null result.
            var indexDiff = index0 - index1;

            if (indexDiff == null)
            {
                return default;
            }

            return Math.Abs(indexDiff.Value);
        }

        /// <summary>
        /// Gets the minimum distance to outer electric layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>Distance.</returns>
        public int? GetMinDistanceToOuterElectricLayer(Guid? layerId)
        {
            var electricLayer1Distance = this.GetDistanceBetweenLayers(layerId, this.TopElectricLayer?.Id);
            var electricLayer2Distance = this.GetDistanceBetweenLayers(layerId, this.BotElectricLayer?.Id);

            // A comparison against null is false, so when either distance is null the top distance
            // is returned.
            return electricLayer1Distance > electricLayer2Distance ? electricLayer2Distance : electricLayer1Distance;
        }

        /// <summary>
        /// Gets the nearest outer electric layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="reverseOrdering">Not used; equal distances resolve to the top layer.</param>
        /// <returns>ILayer.</returns>
        public ILayer GetNearestOuterElectricLayer(Guid? layerId, bool reverseOrdering = false)
        {
            var electricLayer1Distance = this.GetDistanceBetweenLayers(layerId, this.TopElectricLayer?.Id);
            var electricLayer2Distance = this.GetDistanceBetweenLayers(layerId, this.BotElectricLayer?.Id);

            // For the same reason, a null distance resolves to the top electric layer.
            return electricLayer1Distance > electricLayer2Distance ? this.BotElectricLayer : this.TopElectricLayer;
        }

        /// <summary>
        /// Gets the nearest electric layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="reverseOrdering">if set to <c>true</c> [reverse ordering].</param>
        /// <returns>ILayer.</returns>
        public ILayer GetNearestElectricLayer(Guid? layerId, bool reverseOrdering = false)
        {
            IEnumerable<ILayer> electricLayers = this.ElectricLayers;

            if (reverseOrdering)
            {
                electricLayers = electricLayers.Reverse();
            }

            // OrderBy is stable and places null distances first. On ties the earlier layer wins,
            // and reverseOrdering makes the lower layer win instead.
            var result = electricLayers
                .Select(l => new { Layer = l, Distance = this.GetDistanceBetweenLayers(l.Id, layerId) })
                .OrderBy(x => x.Distance)
                .Select(x => x.Layer);

            return result.FirstOrDefault();
        }

        /// <summary>
        /// Gets the nearest inner electric layer.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="reverseOrdering">if set to <c>true</c> [reverse ordering].</param>
        /// <returns>ILayer.</returns>
        public ILayer GetNearestInnerElectricLayer(Guid? layerId, bool reverseOrdering = false)
        {
            IEnumerable<ILayer> electricLayers = this.InnerElectricLayers;

            if (reverseOrdering)
            {
                electricLayers = electricLayers.Reverse();
            }

            var result = electricLayers
                .Select(l => new { Layer = l, Distance = this.GetDistanceBetweenLayers(l.Id, layerId) })
                .OrderBy(x => x.Distance)
                .Select(x => x.Layer);

            return result.FirstOrDefault();
        }

        #endregion Queries

        #region Collecting errors

        private IEnumerable<ILayerSymmetryError> CollectLayerSymmetryErrors()
        {
            var result = new List<ILayerSymmetryError>();

            // Managed stacks are not checked and always report no symmetry errors.
            if (this.Stack.IsManaged)
            {
                return result;
            }

            // Only the upper half up to the integer mid is walked. Each layer is compared with its
            // mirror, so each pair is checked once.
            for (var i = 0; i <= this.MasterStackMidIndex; i++)
            {
                var masterLayer0 = this.MasterLayers[i];

                // HasLayer without includeDisabled skips disabled master layers.
                if (this.HasLayer(masterLayer0))
                {
                    var masterLayer1 = this.GetSymmetricMasterLayer(i);

                    // line of symmetry
                    if (masterLayer1 == null)
                    {
                        result.Add(new LayerSymmetryError(this.Stack, null, masterLayer0, null, null, null));
                        // A layer without a mirror is reported with no property and no
                        // counterpart.
                        continue;
                    }

                    // layer type
                    if (masterLayer0.Type != masterLayer1.Type)
                    {
                        result.Add(new LayerSymmetryError(this.Stack, null, masterLayer0, null, masterLayer1, null));
                        // When the types differ, property comparison is skipped, because the two
                        // layers have different default property sets.
                        continue;
                    }

                    // common properties mirrored values
                    foreach (var property in masterLayer0.Type.DefaultProperties.Where(p =>
                        (p.GetSchemaExtension()?.ExcludeFromStackSymmetry != true) && p.Source != "StackupDocumentLayerSchema"))
                    {
                        // Properties excluded from stack symmetry, or coming from the stackup
                        // document schema, are not compared.
                        var value0 = masterLayer0.Properties.GetOrDefault(property.PropertyName);
                        var value1 = masterLayer1.Properties.GetOrDefault(property.PropertyName);

                        if (!Equals(value0, value1))
                        {
                            result.Add(new LayerSymmetryError(this.Stack, property, masterLayer0, value0, masterLayer1, value1));
                        }
                    }
                }
            }

            // virtual layers
            for (var i = this.GetSymmetricMasterLayerIndex(0) + 1; i < this.MasterLayers.Count; i++)
            {
                // Master layers past the mirror of index 0 have no counterpart on the top side.
                // Example: with main layers at 2..6, index 0 mirrors to 8, so enabled layers from
                // 9 onward are reported.
                var masterLayer = this.MasterLayers[i.Value];

                if (this.HasLayer(masterLayer))
                {
                    result.Add(new LayerSymmetryError(this.Stack, null, null, null, masterLayer, null));
                }
            }

            return result;
        }

        protected virtual IEnumerable<ILayerOrderingError> CollectLayerOrderingErrors()
        {
            var result = new List<ILayerOrderingError>();

            // Managed stacks are not checked for ordering either.
            if (this.Stack.IsManaged)
            {
                return result;
            }

            foreach (var masterLayer in this.TopOuterLayers)
            {
                // A layer whose type has no "Layout" group is accepted in any position.
                var groupName = masterLayer.GetFirstGroupStartsWith("Layout");

                if (!string.IsNullOrEmpty(groupName) && groupName != "Layout/Outer")
                {
                    result.Add(new LayerOrderingError(this.Stack, masterLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, masterLayer.Name, masterLayer.Type.DisplayName)));
                }
            }

            foreach (var masterLayer in this.MainMasterLayers)
            {
                var groupName = masterLayer.GetFirstGroupStartsWith("Layout");

                if (!string.IsNullOrEmpty(groupName) && groupName != "Layout/Main")
                {
                    result.Add(new LayerOrderingError(this.Stack, masterLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, masterLayer.Name, masterLayer.Type.DisplayName)));
                }
            }

            foreach (var masterLayer in this.BotOuterLayers)
            {
                var groupName = masterLayer.GetFirstGroupStartsWith("Layout");

                if (!string.IsNullOrEmpty(groupName) && groupName != "Layout/Outer")
                {
                    result.Add(new LayerOrderingError(this.Stack, masterLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, masterLayer.Name, masterLayer.Type.DisplayName)));
                }
            }

            if (this.TopSolderMaskLayer != null)
            {
                // The top solder mask has to be the outer layer nearest the main layers, not
                // counting surface finish, adhesive and plating layers.
                if (this.TopSolderMaskLayer != this.TopOuterLayers.LastOrDefault(x => !x.IsSurfaceFinish()
                    && !x.IsAdhesive()
                    && !x.IsPlating()))
                {
                    result.Add(new LayerOrderingError(this.Stack, this.TopSolderMaskLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, this.TopSolderMaskLayer.Name, this.TopSolderMaskLayer.Type.DisplayName)));
                }

                var idx = this.AllLayers.FirstIndexWhere(x => x.Id == this.TopSolderMaskLayer.Id);
                // Stack.Layers and AllLayers hold the same layers, so this bound guarantees that a
                // layer exists below.
                if (idx >= 0 && idx < this.Stack.Layers.Count - 1)
                {
                    var layerBelow = this.AllLayers[idx + 1];
                    // The neighbour is taken from AllLayers, so a disabled isolation layer
                    // directly below also triggers this error. An adhesive layer is allowed.
                    if (layerBelow != null && layerBelow.IsIsolation() && !layerBelow.IsAdhesive())
                    {
                        result.Add(new LayerOrderingError(this.Stack, this.TopSolderMaskLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, this.TopSolderMaskLayer.Name, this.TopSolderMaskLayer.Type.DisplayName)));
                    }
                }
            }

            if (this.BotSolderMaskLayer != null)
            {
                if (this.BotSolderMaskLayer != this.BotOuterLayers.FirstOrDefault(x => !x.IsSurfaceFinish()
                    && !x.IsAdhesive()
                    && !x.IsPlating()))
                {
                    result.Add(new LayerOrderingError(this.Stack, this.BotSolderMaskLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, this.BotSolderMaskLayer.Name, this.BotSolderMaskLayer.Type.DisplayName)));
                }

                var idx = this.AllLayers.FirstIndexWhere(x => x.Id == this.BotSolderMaskLayer.Id);
                if (idx > 0)
                {
                    var layerAbove = this.AllLayers[idx - 1];
                    if (layerAbove != null && layerAbove.IsIsolation() && !layerAbove.IsAdhesive())
                    {
                        result.Add(new LayerOrderingError(this.Stack, this.BotSolderMaskLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, this.BotSolderMaskLayer.Name, this.BotSolderMaskLayer.Type.DisplayName)));
                    }
                }
            }

            foreach (var surfaceFinishLayer in this.AllLayers.Where(l => l.IsSurfaceFinish()))
            {
                // The neighbours come from the layer itself, not from this object's lists.
                var layerAbove = surfaceFinishLayer.GetLayerAbove();
                var layerBelow = surfaceFinishLayer.GetLayerBelow();

                //// those conditions imply  that there is only one electric layer (this means that this stack is not valid), so 
                //// the surface finish could be matching both TopElectricLayer and BotElectricLayer check validity against both
                if (layerAbove == this.TopElectricLayer || layerBelow == this.BotElectricLayer)
                {
                    // This is reported only when the top and bottom electric layers differ. With a
                    // single electric layer, a finish next to it matches both sides, and that case
                    // is not flagged here.
                    if (this.TopElectricLayer != this.BotElectricLayer)
                    {
                        result.Add(new LayerOrderingError(this.Stack, surfaceFinishLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, surfaceFinishLayer.Name, surfaceFinishLayer.Type.DisplayName)));
                    }
                }

                if (layerBelow != null && layerBelow.IsPlating())
                {
                    if (layerAbove == this.BotElectricLayer && this.TopElectricLayer != this.BotElectricLayer)
                    {
                        result.Add(new LayerOrderingError(this.Stack, surfaceFinishLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, surfaceFinishLayer.Name, surfaceFinishLayer.Type.DisplayName)));
                        // Each continue skips the foil and copper orientation checks below,
                        // because a finish on plating is judged only by these cases.
                        continue;
                    }
                    else if (layerBelow.GetLayerBelow() == this.TopElectricLayer)
                    {
                        continue;
                    }
                }
                else if (layerAbove != null && layerAbove.IsPlating())
                {
                    if (layerBelow == this.TopElectricLayer && this.TopElectricLayer != this.BotElectricLayer)
                    {
                        result.Add(new LayerOrderingError(this.Stack, surfaceFinishLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, surfaceFinishLayer.Name, surfaceFinishLayer.Type.DisplayName)));
                        continue;
                    }
                    else if (layerAbove.GetLayerAbove() == this.BotElectricLayer)
                    {
                        continue;
                    }
                }

                var isLayerAboveIsFoil = layerAbove != null && layerAbove.BelongsToGroup("Compatibility/Foil");
                var isLayerBelowIsFoil = layerBelow != null && layerBelow.BelongsToGroup("Compatibility/Foil");

                // A surface finish needs foil on exactly one side. No foil and foil on both sides
                // are reported with different messages.
                if (!isLayerAboveIsFoil && !isLayerBelowIsFoil)
                {
                    result.Add(new LayerOrderingError(this.Stack, surfaceFinishLayer, string.Format(Resources.Validation_Layer_Ordering_InvalidPosition, surfaceFinishLayer.Name, surfaceFinishLayer.Type.DisplayName)));
                }
                else if (isLayerAboveIsFoil && isLayerBelowIsFoil)
                {
                    result.Add(new LayerOrderingError(this.Stack, surfaceFinishLayer, string.Format(Resources.Validation_Layer_Ordering_SurfaceFinishBetweenTwoFoil, surfaceFinishLayer.Name, surfaceFinishLayer.Type.DisplayName)));
                }

                if (layerAbove != null && layerAbove.IsElectric())
                {
                    // Orientation is checked only for the concrete DataModel.Layer that has a
                    // CopperOrientation property. Other layers pass.
                    if (layerAbove is DataModel.Layer layerModel
                        && layerModel.Properties.ContainsKey("CopperOrientation")
                        && Editors.LayerHelper.GetCooperOrientation(layerModel) == CopperOrientation.CopperDown)
                    {
                        result.Add(new LayerOrderingError(this.Stack, surfaceFinishLayer, string.Format(Resources.Validation_Layer_Ordering_SurfaceFinishAndCopperOrientation, surfaceFinishLayer.Name, surfaceFinishLayer.Type.DisplayName)));
                    }
                }

                if (layerBelow != null && layerBelow.IsElectric())
                {
                    if (layerBelow is DataModel.Layer layerModel
                        && layerModel.Properties.ContainsKey("CopperOrientation")
                        && Editors.LayerHelper.GetCooperOrientation(layerModel) == CopperOrientation.CopperUp)
                    {
                        result.Add(new LayerOrderingError(this.Stack, surfaceFinishLayer, string.Format(Resources.Validation_Layer_Ordering_SurfaceFinishAndCopperOrientation, surfaceFinishLayer.Name, surfaceFinishLayer.Type.DisplayName)));
                    }
                }
            }

            // Consecutive electric master layers are compared pairwise. With no electric layers
            // the loop body never runs, so the null start is never used.
            var topElectricLayer = this.ElectricMasterLayers.FirstOrDefault();
            var electricLayerGaps = new List<Tuple<ILayer, ILayer>>();

            foreach (var botElectricLayer in this.ElectricMasterLayers.Skip(1))
            {
                // includeDisabled is true, so a disabled isolation layer still counts as
                // separating the two electric layers.
                if (!this.GetLayersBetween(new LayerSpanData(topElectricLayer.Id, botElectricLayer.Id), true).Any(l => l.IsIsolation()))
                {
                    var gap = new Tuple<ILayer, ILayer>(topElectricLayer, botElectricLayer);
                    electricLayerGaps.Add(gap);
                }

                topElectricLayer = botElectricLayer;
            }

            foreach (var electricLayerGap in electricLayerGaps)
            {
                string message = $"{Resources.Validation_Layer_Ordering_NoIsolationBetweenElectricLayers} ({electricLayerGap.Item1.Name}/{electricLayerGap.Item2.Name})";
                // Both layers of a gap get the same message, so each shows the error.
                result.Add(new LayerOrderingError(this.Stack, electricLayerGap.Item1, message));
                result.Add(new LayerOrderingError(this.Stack, electricLayerGap.Item2, message));
            }

            // In a symmetric stack with an odd main count, the single middle layer must not be
            // foil.
            if (this.Stack.IsSymmetric && this.MasterStackMidLayer != null && this.MasterStackMidLayer.BelongsToGroup("Compatibility/Foil"))
            {
                result.Add(new LayerOrderingError(this.Stack, this.MasterStackMidLayer, string.Format(Resources.Validation_Layer_Ordering_MiddleLayerIsFoil, this.MasterStackMidLayer.Name, this.MasterStackMidLayer.Type.DisplayName)));
            }

            var topSolderMaskLayers = this.TopOuterLayers.Where(l => l.IsSolderMask());

            if (topSolderMaskLayers.Count() > 1)
            {
                // Every solder mask on the affected side is flagged, not just the extra ones.
                foreach (var layer in topSolderMaskLayers)
                {
                    result.Add(new LayerOrderingError(this.Stack, layer, string.Format(Resources.Validation_Layer_Ordering_DuplicateLayer, layer.Name, layer.Type.DisplayName)));
                }
            }

            var botSolderMaskLayers = this.BotOuterLayers.Where(l => l.IsSolderMask());

            if (botSolderMaskLayers.Count() > 1)
            {
                foreach (var layer in botSolderMaskLayers)
                {
                    result.Add(new LayerOrderingError(this.Stack, layer, string.Format(Resources.Validation_Layer_Ordering_DuplicateLayer, layer.Name, layer.Type.DisplayName)));
                }
            }

            var topOverlayLayers = this.TopOuterLayers.Where(l => l.IsOverlay());
            // For top overlays, the last one, nearest the main layers, is kept and the rest are
            // reported. This matches TopOverlayLayer.
            foreach (var layer in topOverlayLayers.Reverse().Skip(1))
            {
                result.Add(new LayerOrderingError(this.Stack, layer, string.Format(Resources.Validation_Layer_Ordering_DuplicateLayer, layer.Name, layer.Type.DisplayName)));
            }

            var botOverlayLayers = this.BotOuterLayers.Where(l => l.IsOverlay());
            // For bottom overlays, the first one, nearest the main layers, is kept. This matches
            // BotOverlayLayer.
            foreach (var layer in botOverlayLayers.Skip(1))
            {
                result.Add(new LayerOrderingError(this.Stack, layer, string.Format(Resources.Validation_Layer_Ordering_DuplicateLayer, layer.Name, layer.Type.DisplayName)));
            }

            return result;
        }

        #endregion Collecting errors
    }
}
