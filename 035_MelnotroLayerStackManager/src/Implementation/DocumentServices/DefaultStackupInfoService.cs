/*
 * Supplies default values and generated names for a layer stackup document. It gives display names
 * for stacks, layers, via and drill spans and impedance profiles, and generates auto names for
 * layers, spans and profiles. It also builds default layer data and material, and default
 * transmission-line settings: reference layers, calculation modes and solder-mask coating. The
 * only state is the document reference given at construction, and every lookup reads the
 * document's current stackup when it is called. Layer auto-naming runs an ordered series of checks
 * and then probes existing layer names until it finds an unused one. The two explicit interface
 * members forward to the public virtual methods, so overrides also apply to callers that use the
 * interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DocumentServices
{
    public class DefaultStackupInfoService : IStackupInfoService
    {
        /// <summary>
        /// The document is stored as given; nothing is read from it until a method runs.
        /// </summary>
        public DefaultStackupInfoService (IStackupDocumentInternal document)
        {
            Document = document;
        }

        protected IStackupDocumentInternal Document { get; }

        /// <summary>
        /// Re-read from the document on every access, so each method sees the stackup that the
        /// document holds at that moment.
        /// </summary>
        protected IStackup Stackup => Document.Stackup;

        public virtual ILayerStackInfo CreateLayerStackInfo (IStackup stackup, Guid stackId)
        {
            // Builds the info from the document's layer schema and its current stackup, plus the
            // requested stack id.
            return new LayerStackInfo (Document.LayerSchema, Stackup, stackId);
        }

        public string GetLayerStackDisplayName (Guid stackId, bool isTemplate = false)
        {
            // Template names are returned unchanged. Regular stacks get a suffix when flexible, so
            // a flex stack named "Rigid A" shows as "Rigid A (Flex)". An unknown id throws in both
            // branches.
            if (isTemplate) {
                var template = Stackup.StackTemplates.Dictionary.GetOrDefault (stackId);
                if (template == null) {
                    throw new ArgumentException (
                        string.Format ("Layer stack template not found: {0}",
                            stackId
                        ),
                        nameof (stackId)
                    );
                }
                return template.Name;
            }
            else {
                var stack = Stackup.Stacks.Dictionary.GetOrDefault (stackId);
                if (stack == null) {
                    throw new ArgumentException (
                        string.Format ("Layer stack not found: {0}",
                            stackId
                        ),
                        nameof (stackId)
                    );
                }
                if (!stack.IsFlex)
                    return stack.Name;
                else
                    return stack.Name + " (Flex)";
            }
        }

        /// <summary>
        /// Both isolation defaults resolve to the dielectric layer type here; derived classes can
        /// override either one separately.
        /// </summary>
        public virtual Guid GetDefaultIsolationLayerTypeId ()
        {
            return BaseLayerSchemaTypes.DielectricLayerTypeId;
        }

        public virtual Guid GetDefaultIsolationCoreLayerTypeId ()
        {
            return BaseLayerSchemaTypes.DielectricLayerTypeId;
        }

        public virtual IEntity GetDefaultLayerMaterial (IStackup stackup, LayerId layerId)
        {
            // Resolves a default material in this order: the layer type's schema extension names a
            // material-reference property, that property's default value carries an extensible
            // type id, and the first library entity of that type is returned.
            var layer = stackup.GetLayer (layerId);
            if (layer == null) {
                throw new ArgumentException (
                    string.Format ("Layer not found: {0}",
                        layerId
                    ),
                    nameof (layerId)
                );
            }
            var materialRefName = layer.Type.GetSchemaExtension ()?.MaterialRefPropertyName;
            // Layer types without a material-reference property have no default material, so null
            // is returned rather than an error.
            if (string.IsNullOrEmpty (materialRefName)) {
                return null;
            }
            var materialRefProperty = layer.Type.DefaultProperties.Dictionary.GetOrDefault (materialRefName);
            var defaultMaterialTypeId = materialRefProperty?.ExtensibleTypeId;
            if (!defaultMaterialTypeId.HasValue) {
                return null;
            }

            // The library is only required once a material type has been found, so layer types
            // that need no material work without a library.
            if (Document.DefaultMaterialLibrary == null) {
                throw new Exception ("Default material library is not available");
            }

            // Returns null when the library holds no entity of that type.
            return Document.DefaultMaterialLibrary.GetEntitiesOfType (defaultMaterialTypeId.Value).FirstOrDefault ();
        }

        public virtual LayerData GetDefaultLayerData (IStackup stackup, LayerId layerId)
        {
            // Builds an enabled layer record with the layer's id and type. The default material is
            // applied first, and thickness and weight defaults are added only where the material
            // left them unset. Reordering these steps would let the fixed defaults overwrite
            // material values.
            var layer = stackup.GetLayer (layerId);
            if (layer == null) {
                throw new ArgumentException (
                    string.Format ("Layer not found: {0}",
                        layerId
                    ),
                    nameof (layerId)
                );
            }
            var layerData = new LayerData {
                Id = layer.Id,
                TypeId = layer.TypeId,
                IsEnabled = true
            };
            var defaultMaterial = GetDefaultLayerMaterial (stackup, layerId);
            if (defaultMaterial != null) {
                LayerHelper.ApplyLayerMaterial (layer.Type, layerData.Properties, defaultMaterial, false);
            }
            // Only physical layer types get a thickness, taken from the overridable
            // GetDefaultLayerThickness.
            if (layer.Type.IsOfType (BaseLayerSchemaTypes.PhysicalLayerTypeId)) {
                // Set default thickness
                var thickness = layerData.Properties.GetOrDefault ("Thickness");
                if (thickness == null) {
                    layerData.Properties["Thickness"] = GetDefaultLayerThickness (layer.Type);
                }
            }
            // Adhesive and plating layers without a material-supplied weight default to one ounce.
            if (layer.IsAdhesive () || layer.IsPlating ()) {
                var weight = layerData.Properties.GetOrDefault ("Weight");
                if (weight == null) {
                    layerData.Properties["Weight"] = 1 * Mass.Ounce;
                }
            }
            return layerData;
        }

        protected virtual LengthValue GetDefaultLayerThickness (ITypeMetadata type)
        {
            // Surface finish layers default to 20 µm and every other type to 100 µm.
            if (type.IsOfType (StandardLayerSchemaTypes.SurfaceFinishLayerTypeId))
                return 20 * Length.Micrometre;
            else
                return 100 * Length.Micrometre;
        }

        public virtual string GetSharedLayerName (LayerId layerId, Guid? stackId)
        {
            // HL layers don't have counterparts with the same identifier in other layer stacks.
            // The identifier is taken from top layer stack, so if we are trying to get a name for layer 
            // from non-top stack we get an invalid layer. Thus we need to handle HL that are 
            // present in top stack only.
            var layer = Stackup.Stacks.FirstOrDefault()?.Layers.Dictionary.GetOrDefault (layerId.Id);
            if (layer != null && !string.IsNullOrEmpty (layer.Name)) {
                return layer.Name;
            }
            foreach (var stack in Stackup.Stacks) {
                if (stack.Id == stackId) {
                    continue;
                }
                layer = stack.Layers.Dictionary.GetOrDefault (layerId.Id);
                if (layer != null && !string.IsNullOrEmpty (layer.Name)) {
                    return layer.Name;
                }
            }
            return null;
        }

        public virtual string GetLayerAutoName (LayerId layerId, Guid? stackId = null, bool positionBase = false)
        {
            // Checks run in a fixed order and the first match wins: outer overlay, coverlay and
            // solder mask; top and bottom copper; surface finish next to outer copper; outermost
            // surface layers; then numbered names by category. Because of this order, misc and
            // marking layers keep their own numbering even when they also sit among the outer
            // layers.
            var layer = Stackup.GetLayer (layerId);
            if (layer == null) {
                throw new ArgumentException (
                    string.Format ("Layer not found: {0}",
                        layerId
                    ),
                    nameof (layerId)
                );
            }
            // The stack comes from the layer id itself, not from the stackId argument, which only
            // affects the overlay and coverlay checks.
            var stack = Stackup.Stacks.GetByKey (layerId.StackId);
            var name = string.Empty;
            // Outer names carry the stack name. For a top overlay in stack "Main" the result is
            // "Main Top Overlay", or "Main Top Overlay 1" if that name is already taken.
            if (TryGetOuterLayerName (layer, stackId, l => l.IsOverlay (), "Overlay", out name)) {
                return name;
            }
            if (TryGetOuterLayerName (layer, stackId, l => l.IsBikiniCoverlay (), "Coverlay", out name)) {
                return name;
            }
            // Null here makes the solder-mask check use the layer's own stack whatever stackId was
            // passed.
            if (TryGetOuterLayerName (layer, null, l => l.IsSolderMask (), "Solder", out name)) {
                return name;
            }
            var stackInfo = stack.LayerStackInfo;
            // Top copper is "Top Layer" unless an electric master layer already has that name. In
            // that case it becomes "Top Layer 1", then "Top Layer 2", and so on.
            if (layer == stackInfo.TopElectricLayer) {
                return GetNamePattern (stackInfo.ElectricMasterLayers, "Top Layer");
            }
            if (layer == stackInfo.BotElectricLayer) {
                return GetNamePattern (stackInfo.ElectricMasterLayers, "Bottom Layer");
            }
            // A finish whose next layer down is the top copper sits on top of it; the bottom case
            // below is the mirror image.
            if (layer.IsSurfaceFinish () && layer.GetLayerBelow () == stackInfo.TopElectricLayer) {
                return "Top Surface Finish";
            }
            if (layer.IsSurfaceFinish () && layer.GetLayerAbove () == stackInfo.BotElectricLayer) {
                return "Bottom Surface Finish";
            }
            // The outermost surface layers take number 1. Other outer layers further down start
            // numbering at 2 so they do not collide with it.
            if (layer == stackInfo.TopSurfaceLayer) {
                return "Top Surface 1";
            }
            if (layer == stackInfo.BotSurfaceLayer) {
                return "Bottom Surface 1";
            }
            if (layer.IsMisc ()) {
                return CreateDefaultLayerName (stackInfo, "Misc {0}", 1);
            }
            if (layer.IsMarking ()) {
                return CreateDefaultLayerName (stackInfo, "Marking {0}", 1);
            }
            if (stackInfo.TopOuterLayers.Contains (layer)) {
                return CreateDefaultLayerName (stackInfo, "Top Surface {0}", 2);
            }
            if (stackInfo.BotOuterLayers.Contains (layer)) {
                return CreateDefaultLayerName (stackInfo, "Bottom Surface {0}", 2);
            }
            if (layer.IsSurfaceFinish ()) {
                return CreateDefaultLayerName (stackInfo, "Surface Finish {0}", 1);
            }
            if (layer.IsElectric ()) {
                return CreateDefaultLayerName (stackInfo, "Layer {0}", 1);
            }
            if (layer.IsStiffener ()) {
                return CreateDefaultLayerName (stackInfo, "Stiffener {0}", 1);
            }
            if (layer.IsAdhesive ()) {
                return CreateDefaultLayerName (stackInfo, "Adhesive {0}", 1);
            }
            if (layer.IsPlating ()) {
                return CreateDefaultLayerName (stackInfo, "Plating {0}", 1);
            }
            if (layer.IsIsolation ()) {
                return CreateDefaultLayerName (stackInfo, "Dielectric {0}", 1);
            }
            // Any layer that matches no category falls back to the same "Layer n" scheme used for
            // electric layers.
            return CreateDefaultLayerName (stackInfo, "Layer {0}", 1);
        }

        private string GetNamePattern (IReadOnlyList<ILayer> layers, string initialPattern)
        {
            // Tries the bare pattern first, then appends 1, 2, … until no layer in the list has
            // that exact name. This comparison is case-sensitive, unlike CreateDefaultLayerName.
            var pattern = initialPattern;
            var number = 1;
            while (layers.Any (x => x.Name == pattern)) {
                pattern = string.Format ("{0} {1}", initialPattern, number);
                number++;
            }
            return pattern;
        }

        protected bool TryGetOuterLayerName (ILayer layer, Guid? stackId,
                                             Func<ILayer, bool> predicate, string defaultName, out string name)
        {
            // Looks in stackId's stack, or in the layer's own stack when stackId is null. The top
            // side is tested before the bottom side, and false is returned when the layer is among
            // neither side's matching outer master layers.
            var topBot = string.Empty;
            name = string.Empty;
            var stack = Stackup.Stacks.GetByKey (stackId ?? layer.LayerId.StackId);
            // Matched by id rather than by reference because the layer may come from a different
            // stack than the one searched.
            if (stack.LayerStackInfo.TopOuterMasterLayers.Where (predicate).Any (x => x.Id == layer.Id)) {
                topBot = "Top";
            }
            else if (stack.LayerStackInfo.BotOuterMasterLayers.Where (predicate).Any (x => x.Id == layer.Id)) {
                topBot = "Bottom";
            }
            if (string.IsNullOrEmpty (topBot)) {
                return false;
            }
            // Uniqueness is checked against every layer of the searched stack, not only the outer
            // ones.
            var stackNamePrefix = stack.Name + " ";
            name = GetNamePattern (stack.LayerStackInfo.AllLayers, stackNamePrefix + topBot + " " + defaultName);
            return true;
        }

        protected string CreateDefaultLayerName (ILayerStackInfo stackInfo, string pattern, int firstNumber)
        {
            string name;
            // Starts at firstNumber and counts up until the formatted name is unused, ignoring
            // case. With "Dielectric 1" and "dielectric 2" present and firstNumber 1, the result
            // is "Dielectric 3".
            var number = firstNumber - 1;
            do {
                number++;
                name = string.Format (pattern, number);
            } while (stackInfo.AllLayers.Any (l => string.Equals (l.Name, name, StringComparison.OrdinalIgnoreCase)));
            return name;
        }

        public string GetLayerDisplayName (LayerId layerId)
        {
            var layer = Stackup.GetLayer (layerId);
            if (layer == null) {
                throw new ArgumentException (
                    string.Format ("Layer not found: {0}",
                        layerId
                    ),
                    nameof (layerId)
                );
            }
            // A numbered layer shows as "3 - Signal"; an unnumbered one shows its bare name.
            return layer.LayerNumber.HasValue
                ? string.Format ("{0} - {1}", layer.LayerNumber, layer.Name)
                : layer.Name;
        }

        public virtual IEnumerable<ViaSpanType> GetAvailableViaSpanTypesForStack (Guid stackId)
        {
            // By default no via span types are offered for any stack.
            yield break;
        }

        public virtual IEnumerable<ILayer> GetAvailableViaSpanStartStopLayersForStack (Guid stackId)
        {
            // Electric layers of the stack are returned in stack order; the list is copied before
            // the lazy filter runs.
            return Document.Stackup.GetLayersOfStack (stackId).ToList ().Where (l => l.IsElectric ());
        }

        public virtual string GetViaSpanAutoName (ViaSpanId viaSpanId, LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Default)
        {
            // Resolves the span and formats it against the stack stored in the span's own id.
            var viaSpan = Stackup.GetViaSpan (viaSpanId);
            if (viaSpan == null) {
                throw new ArgumentException (
                    string.Format ("Via span not found: {0}",
                        viaSpanId
                    ),
                    nameof (viaSpanId)
                );
            }
            return GetViaSpanAutoName (viaSpan.ViaSpanId.StackId, viaSpan, autoNameType);
        }

        public string GetViaSpanAutoName (
            Guid stackId, IViaSpanData viaSpan, LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Default)
        {
            // The result has the form "<kind> <start>:<stop>", plus " | <start>:<stop>" for the
            // symmetric counterpart. A missing layer or layer number prints as '?'. For example, a
            // non-symmetric blind span from layer 1 to layer 2 gives "Blind 1:2" in Default mode.
            var start = viaSpan.StartLayerId.HasValue ? Stackup.GetLayer (new LayerId (viaSpan.StartLayerId.Value, stackId)) : null;
            var stop = viaSpan.StopLayerId.HasValue ? Stackup.GetLayer (new LayerId (viaSpan.StopLayerId.Value, stackId)) : null;
            var startLayerNumber = start?.LayerNumber;
            var stopLayerNumber = stop?.LayerNumber;
            var sb = new StringBuilder ();
            switch (viaSpan.Type) {
                case ViaSpanType.Through:
                    sb.Append ("Thru");
                    break;
                case ViaSpanType.Blind:
                    sb.Append ("Blind");
                    break;
                case ViaSpanType.Buried:
                    sb.Append ("Buried");
                    break;
                case ViaSpanType.Micro:
                    sb.Append ("μVia");
                    break;
                case ViaSpanType.SkipVia:
                    sb.Append ("SkipV");
                    break;
                default:
                    // Span types outside the five handled kinds are rejected instead of getting a
                    // partial name.
                    throw new Exception (string.Format ("Unknown via type: {0}", viaSpan.Type));
            }
            sb.Append (' ');
            // SymmetricSpan mode leaves out the direct span, so only the kind and the symmetric
            // pair are written.
            if (autoNameType == LayerSpanAutoNameType.Default || autoNameType == LayerSpanAutoNameType.Span) {
                if (startLayerNumber.HasValue)
                    sb.Append (startLayerNumber);
                else
                    sb.Append ('?');
                sb.Append (':');
                if (stopLayerNumber.HasValue)
                    sb.Append (stopLayerNumber);
                else
                    sb.Append ('?');
            }

            // && binds tighter than ||, so this reads as (symmetric span in Default mode) or
            // SymmetricSpan mode. SymmetricSpan therefore prints the mirrored pair even for
            // non-symmetric spans.
            if (viaSpan.IsSymmetric && autoNameType == LayerSpanAutoNameType.Default ||
                autoNameType == LayerSpanAutoNameType.SymmetricSpan) {
                // symmetric span
                var stackInfo = Stackup.GetLayerStackInfo (stackId);
                // The symmetric counterparts are looked up from the raw nullable start and stop
                // ids; a null result prints as '?'.
                var start1 = stackInfo.GetSymmetricMasterLayer (viaSpan.StartLayerId);
                var stop1 = stackInfo.GetSymmetricMasterLayer (viaSpan.StopLayerId);
                var start1LayerNumber = start1?.LayerNumber;
                var stop1LayerNumber = stop1?.LayerNumber;
                // The separator is written only when both halves appear, which happens only in
                // Default mode.
                if (autoNameType == LayerSpanAutoNameType.Default) {
                    sb.Append (" | ");
                }
                if (start1LayerNumber.HasValue)
                    sb.Append (start1LayerNumber);
                else
                    sb.Append ('?');
                sb.Append (':');
                if (stop1LayerNumber.HasValue)
                    sb.Append (stop1LayerNumber);
                else
                    sb.Append ('?');
            }

            return sb.ToString ();
        }

        public string GetViaSpanDisplayName (ViaSpanId viaSpanId)
        {
            // Returns the auto name stored on the span rather than computing a new one.
            var viaSpanData = (IViaSpanData) Stackup.GetViaSpan (viaSpanId);
            if (viaSpanData == null) {
                throw new ArgumentException (
                    string.Format ("Via span not found: {0}",
                        viaSpanId
                    ),
                    nameof (viaSpanId)
                );
            }
            return viaSpanData.AutoName;
        }

        public virtual IEnumerable<DrillSpanType> GetAvailableDrillSpanTypesForStack (Guid stackId)
        {
            // By default no drill span types are offered for any stack.
            yield break;
        }

        public virtual IEnumerable<ILayer> GetAvailableDrillSpanStartStopLayersForStack (Guid stackId)
        {
            // Same electric-layer list as the via span start and stop candidates.
            return Document.Stackup.GetLayersOfStack (stackId).ToList ().Where (l => l.IsElectric ());
        }

        public virtual string GetDrillSpanAutoName (DrillSpanId drillSpanId,
                                                    LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Default)
        {
            // Resolves the span and formats it against the stack stored in the span's own id.
            var drillSpan = Stackup.GetDrillSpan (drillSpanId);
            if (drillSpan == null) {
                throw new ArgumentException (
                    string.Format ("Drill span not found: {0}",
                        drillSpanId
                    ),
                    nameof (drillSpanId)
                );
            }
            return GetDrillSpanAutoName (drillSpan.DrillSpanId.StackId, drillSpan, autoNameType);
        }

        public string GetDrillSpanAutoName (
            Guid stackId, IDrillSpanData drillSpan, LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Default)
        {
            // Same layout as via span names. A through drill has an empty kind, so its name starts
            // with the space, for example " 1:8", while a backdrill reads like "BD 8:6".
            var start = drillSpan.StartLayerId.HasValue ? Stackup.GetLayer (new LayerId (drillSpan.StartLayerId.Value, stackId)) : null;
            var stop = drillSpan.StopLayerId.HasValue ? Stackup.GetLayer (new LayerId (drillSpan.StopLayerId.Value, stackId)) : null;
            var startLayerNumber = start?.LayerNumber;
            var stopLayerNumber = stop?.LayerNumber;
            var sb = new StringBuilder ();
            switch (drillSpan.Type) {
                case DrillSpanType.Through:
                    sb.Append ("");
                    break;
                case DrillSpanType.Backdrill:
                    sb.Append ("BD");
                    break;
                default:
                    throw new Exception (string.Format ("Unknown drill type: {0}", drillSpan.Type));
            }
            sb.Append (' ');
            if (autoNameType == LayerSpanAutoNameType.Default || autoNameType == LayerSpanAutoNameType.Span) {
                if (startLayerNumber.HasValue)
                    sb.Append (startLayerNumber);
                else
                    sb.Append ('?');
                sb.Append (':');
                if (stopLayerNumber.HasValue)
                    sb.Append (stopLayerNumber);
                else
                    sb.Append ('?');
            }

            // Evaluated as (symmetric and Default) or SymmetricSpan, the same as for via spans.
            if (drillSpan.IsSymmetric && autoNameType == LayerSpanAutoNameType.Default ||
                autoNameType == LayerSpanAutoNameType.SymmetricSpan) {
                // symmetric span
                var stackInfo = Stackup.GetLayerStackInfo (stackId);
                var start1 = stackInfo.GetSymmetricMasterLayer (drillSpan.StartLayerId);
                var stop1 = stackInfo.GetSymmetricMasterLayer (drillSpan.StopLayerId);
                var start1LayerNumber = start1?.LayerNumber;
                var stop1LayerNumber = stop1?.LayerNumber;
                if (autoNameType == LayerSpanAutoNameType.Default) {
                    sb.Append (" | ");
                }
                if (start1LayerNumber.HasValue)
                    sb.Append (start1LayerNumber);
                else
                    sb.Append ('?');
                sb.Append (':');
                if (stop1LayerNumber.HasValue)
                    sb.Append (stop1LayerNumber);
                else
                    sb.Append ('?');
            }

            return sb.ToString ();
        }

        public string GetDrillSpanDisplayName (DrillSpanId drillSpanId)
        {
            // Returns the auto name stored on the span rather than computing a new one.
            var drillSpanData = (IDrillSpanData) Stackup.GetDrillSpan (drillSpanId);
            if (drillSpanData == null) {
                throw new ArgumentException (
                    string.Format ("Drill span not found: {0}",
                        drillSpanId
                    ),
                    nameof (drillSpanId)
                );
            }
            return drillSpanData.AutoName;
        }

        public virtual string GetImpedanceProfileAutoName (Guid impedanceProfileId)
        {
            var profile = Stackup.ImpedanceProfiles.Dictionary.GetOrDefault (impedanceProfileId);
            if (profile == null) {
                throw new ArgumentException (
                    string.Format ("Impedance profile not found: {0}",
                        impedanceProfileId
                    ),
                    nameof (impedanceProfileId)
                );
            }

            // The name is a type code followed by the impedance in ohms with at most one decimal
            // place. A 100 Ω differential profile gives "D100", and a 42.5 Ω single-ended one
            // gives "S42.5".
            var typeText = string.Empty;
            switch (profile.Type) {
                case ImpedanceProfileType.Single:
                    typeText = "S";
                    break;
                case ImpedanceProfileType.Differential:
                    typeText = "D";
                    break;
                case ImpedanceProfileType.SingleCoplanar:
                    typeText = "SC";
                    break;
                case ImpedanceProfileType.DifferentialCoplanar:
                    typeText = "DC";
                    break;
                default:
                    throw new Exception (string.Format ("Unknown profile type: {0}", profile.Type));
            }

            return string.Format ("{0}{1:0.#}", typeText, profile.Impedance.ConvertTo (ElectricResistanceUnit.Ohm).Value);
        }

        public string GetImpedanceProfileDisplayName (Guid impedanceProfileId)
        {
            var profile = Stackup.ImpedanceProfiles.Dictionary.GetOrDefault (impedanceProfileId);
            if (profile == null) {
                throw new ArgumentException (
                    string.Format ("Impedance profile not found: {0}",
                        impedanceProfileId
                    ),
                    nameof (impedanceProfileId)
                );
            }
            // A custom name is appended in parentheses after the auto name, for example "D100
            // (USB)"; otherwise only the auto name is shown.
            if (!string.IsNullOrEmpty (profile.CustomName)) {
                return profile.AutoName + " (" + profile.CustomName + ")";
            }
            else {
                return profile.AutoName;
            }
        }

        public virtual IEnumerable<ILayer> GetAvailableTopReferenceLayers (TransmissionLineId transmissionLineId)
        {
            // Returns every impedance plane or trace layer above the trace layer, top-down, and
            // nothing if the layer is missing or not an impedance trace. With layers [plane 0,
            // dielectric 1, trace 2, dielectric 3, trace 4] and the line on index 4, the result is
            // layers 0 and 2.
            var layers = Document.Stackup.GetLayersOfStack (transmissionLineId.StackId).ToList ();
            var tlIndex = layers.FirstIndexWhere (l => l.Id == transmissionLineId.LayerId);
            var traceLayer = tlIndex >= 0 ? layers[tlIndex] : null;
            if (traceLayer == null || !traceLayer.IsImpedanceTrace ()) {
                return new ILayer[0];
            }
            // A negative planeAboveIndex means none was found. In that case the bound is dropped
            // and the other conditions decide, which yields an empty result.
            var planeAboveIndex = layers.LastIndexWhere (
                (l, i) => i < tlIndex && (l.IsImpedancePlane () || l.IsImpedanceTrace ()));
            return layers.Where (
                (l, i) => (planeAboveIndex < 0 || i <= planeAboveIndex) && i < tlIndex &&
                          (l.IsImpedancePlane () || l.IsImpedanceTrace ()));
        }

        public virtual IEnumerable<ILayer> GetAvailableBottomReferenceLayers (TransmissionLineId transmissionLineId)
        {
            // Mirror of the top lookup: every impedance plane or trace layer below the trace
            // layer, in stack order, or nothing if the layer is missing or not an impedance trace.
            var layers = Document.Stackup.GetLayersOfStack (transmissionLineId.StackId).ToList ();
            var tlIndex = layers.FirstIndexWhere (l => l.Id == transmissionLineId.LayerId);
            var traceLayer = tlIndex >= 0 ? layers[tlIndex] : null;
            if (traceLayer == null || !traceLayer.IsImpedanceTrace ()) {
                return new ILayer[0];
            }
            var planeBelowIndex = layers.FirstIndexWhere (
                (l, i) => i > tlIndex && (l.IsImpedancePlane () || l.IsImpedanceTrace ()));
            return layers.Where (
                (l, i) => (planeBelowIndex < 0 || i >= planeBelowIndex) && i > tlIndex &&
                          (l.IsImpedancePlane () || l.IsImpedanceTrace ()));
        }

        public virtual IEnumerable<TLCalculationMode> GetAvailableCalculationModes (TransmissionLineId transmissionLineId)
        {
            // Returns no modes when the profile or layer is missing or the layer is not electric.
            var profile = Document.Stackup.ImpedanceProfiles.Dictionary.GetOrDefault (transmissionLineId.ProfileId);
            var traceLayer = Document.Stackup.GetLayer (new LayerId (transmissionLineId.LayerId, transmissionLineId.StackId));
            if (profile == null || traceLayer == null || !traceLayer.IsElectric ()) {
                return new TLCalculationMode[0];
            }

            // With an impedance calculator component every enum value is offered; without one only
            // None is offered.
            var modes = Document.ImpedanceCalculatorComponent != null
                ?
                (IEnumerable<TLCalculationMode>) Enum.GetValues (typeof(TLCalculationMode)).Cast<TLCalculationMode> ()
                :
                new[] {
                    TLCalculationMode.None
                };

            // Width-based calculation is kept only for plain differential profiles, so
            // differential coplanar profiles also lose it.
            if (profile.Type != ImpedanceProfileType.Differential) {
                modes = modes.Where (x => x != TLCalculationMode.WidthBased);
            }
            return modes;
        }

        public virtual ILayer GetAvailableCoatedLayer (TransmissionLineId transmissionLineId)
        {
            // Only the topmost or bottommost enabled electric layer can be coated. Impedance
            // plating layers next to it are skipped, and the first layer beyond them counts only
            // if it is an impedance dielectric coating.
            var stack = Document.Stackup.Stacks.GetByKey (transmissionLineId.StackId);
            var traceLayer = Document.Stackup.GetLayer (new LayerId (transmissionLineId.LayerId, transmissionLineId.StackId));
            if (stack == null || traceLayer == null) {
                return null;
            }

            var electricLayers = stack.Layers.ToList ().Where (l => l.IsEnabled).ToList ().Where (l => l.IsElectric ()).ToList ();
            var topElecLayer = electricLayers.FirstOrDefault ();
            var bottomElecLayer = electricLayers.LastOrDefault ();
            ILayer coatedLayer = null;

            // Comparison is by reference against the enabled electric layers of the same stack. A
            // lone electric layer is both top and bottom, so the bottom side is tried only when
            // the top side finds no coating.
            if (traceLayer == topElecLayer) {
                var above = traceLayer.GetLayerAbove (true, l => !l.IsImpedancePlating ());
                if (above != null && above.IsImpedanceDielectricCoating ())
                    coatedLayer = above;
            }
            if (coatedLayer == null && traceLayer == bottomElecLayer) {
                var below = traceLayer.GetLayerBelow (true, l => !l.IsImpedancePlating ());
                if (below != null && below.IsImpedanceDielectricCoating ())
                    coatedLayer = below;
            }
            return coatedLayer;
        }

        public virtual TransmissionLineData GetDefaultTransmissionLineData (TransmissionLineId transmissionLineId)
        {
            // Null when the profile or layer is missing. For a non-electric layer only the id is
            // set and every other setting keeps its default.
            var profile = Document.Stackup.ImpedanceProfiles.Dictionary.GetOrDefault (transmissionLineId.ProfileId);
            var traceLayer = Document.Stackup.GetLayer (new LayerId (transmissionLineId.LayerId, transmissionLineId.StackId));
            if (profile == null || traceLayer == null) {
                return null;
            }
            var result = new TransmissionLineData {
                Id = transmissionLineId
            };
            var modes = GetAvailableCalculationModes (transmissionLineId);
            if (traceLayer.IsElectric () && modes.Any ()) {
                // Electric planes get data but start disabled.
                result.IsEnabled = !traceLayer.IsElectricPlane ();
                // Spacing-based is preferred when offered. With a calculator it is always
                // available, so it is chosen. Without one only None exists, so CalcMode is None
                // and neither width nor gap is set.
                result.CalcMode = modes.Contains (TLCalculationMode.SpacingBased)
                    ? TLCalculationMode.SpacingBased
                    : modes.First ();
                result.IsDifferential = profile.Type == ImpedanceProfileType.Differential ||
                                        profile.Type == ImpedanceProfileType.DifferentialCoplanar;
                // Only the quantities that the chosen mode treats as inputs get the 5 mil default:
                // gap for spacing-based, width for width-based, and both for Both.
                switch (result.CalcMode) {
                    case TLCalculationMode.SpacingBased:
                        result.TraceGap = 5 * Length.Mil;
                        break;
                    case TLCalculationMode.WidthBased:
                        result.TraceWidth = 5 * Length.Mil;
                        break;
                    case TLCalculationMode.Both:
                        result.TraceWidth = 5 * Length.Mil;
                        result.TraceGap = 5 * Length.Mil;
                        break;
                }
                // A coated outer trace turns on the solder-mask options, and both coating heights
                // are set to the coating layer's thickness.
                var coatedLayer = GetAvailableCoatedLayer (transmissionLineId);
                if (coatedLayer != null) {
                    result.UseSolderMask = true;
                    result.CoatedLayerId = coatedLayer.Id;
                    result.IsCoated = true;
                    result.CoatedHeight1 = coatedLayer.Thickness;
                    result.CoatedHeight2 = coatedLayer.Thickness;
                }

                if (profile.Type == ImpedanceProfileType.SingleCoplanar ||
                    profile.Type == ImpedanceProfileType.DifferentialCoplanar) {
                    result.IsCoplanar = true;
                }
                // Clearance to plane defaults to 5 mil for every electric trace, coplanar or not.
                result.ClearanceToPlane = 5 * Length.Mil;
            }
            return result;
        }

        ILayerData IStackupInfoService.GetDefaultLayerData (IStackup stackup, LayerId layerId)
        {
            // Forwards to the virtual overload so that overrides also apply to callers going
            // through the interface.
            return GetDefaultLayerData (stackup, layerId);
        }

        ITransmissionLineData IStackupInfoService.GetDefaultTransmissionLineData (
            TransmissionLineId transmissionLineId)
        {
            // Forwards to the virtual overload so that overrides also apply to callers going
            // through the interface.
            return GetDefaultTransmissionLineData (transmissionLineId);
        }
    }
}
