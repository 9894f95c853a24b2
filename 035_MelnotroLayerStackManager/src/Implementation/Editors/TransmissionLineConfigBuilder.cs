/*
 * Serves two jobs around TLConfig. The static GetTLTypeName classifies an existing configuration
 * into a display name, and may return null when it finds no name. BuildConfiguration does the
 * reverse: it resolves a transmission line, its impedance profile and its stack, then calls
 * BuildConfigLayerStacks. That call fills the instance properties ConfigLayerStack, TopRef,
 * BottomRef and TraceLayer, which BuildConfiguration reads straight afterwards to build the signal
 * traces and the final TLConfig. The instance therefore carries state between these two calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melnotro.ImpedanceCalculator;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public class TransmissionLineConfigBuilder
    {
        /// <summary>
        /// Returns null for a null config. Otherwise the IsCoplanar flag picks the naming path, and
        /// the non-coplanar path can itself return null.
        /// </summary>
        public static string GetTLTypeName(TLConfig tlconfig)
        {
            if (tlconfig == null)
            {
                return null;
            }

            if (!tlconfig.IsCoplanar)
            {
                return BuildTLTypeName(tlconfig);
            }

            return BuildCoplanarTlTypeName(tlconfig);
        }

        /// <summary>
        /// A differential coplanar line gets a "Diff " prefix, for example "Diff Surface Coplanar
        /// Waveguide With Ground".
        /// </summary>
        private static string BuildCoplanarTlTypeName(TLConfig tlconfig)
        {
            var tlTypeName = GetTlTypeNameForSingleCoplanar(tlconfig);
            if (tlconfig.IsDifferential)
            {
                tlTypeName = "Diff " + tlTypeName;
            }
            return tlTypeName;
        }

        /// <summary>
        /// Coating and non-coating dielectrics are counted separately on each side of the trace.
        /// Example: TopRef null, BottomRef set, one non-coating dielectric below and only a coating
        /// above. That gives nNotCoatingDielBelow 1 and nCoatingDielAbove 1, which fails the
        /// embedded test and passes the coated test, so the name is "Coated Coplanar Waveguide With
        /// Ground".
        /// </summary>
        private static string GetTlTypeNameForSingleCoplanar(TLConfig tlconfig)
        {
            int nNotCoatingDielAbove = tlconfig.DielectricsAbove.Count(x => !x.IsCoating);
            int nNotCoatingDielBelow = tlconfig.DielectricsBelow.Count(x => !x.IsCoating);
            int nCoatingDielAbove = tlconfig.DielectricsAbove.Count(x => x.IsCoating);
            int nCoatingDielBelow = tlconfig.DielectricsBelow.Count(x => x.IsCoating);

            // This branch covers configurations with at most one reference. Names from it go
            // through FormatTransmissionName, which adds the ground suffix when one reference
            // exists.
            if (tlconfig.TopRef == null || tlconfig.BottomRef == null)
            {
                if (nNotCoatingDielBelow > 0 && nNotCoatingDielAbove > 0)
                {
                    return FormatTransmissionName("Embedded Coplanar Waveguide", tlconfig);
                }

                // A coating on one side counts only when the other side has a non-coating
                // dielectric; a line with coatings alone falls through to the surface name.
                if ((nCoatingDielAbove > 0 && nNotCoatingDielBelow > 0) || (nCoatingDielBelow > 0 && nNotCoatingDielAbove > 0))
                {
                    return FormatTransmissionName("Coated Coplanar Waveguide", tlconfig);
                }

                return FormatTransmissionName("Surface Coplanar Waveguide", tlconfig);
            }
            // Both references are present here, and the offset name requires real dielectric on
            // both sides. Any other two-reference case ends as "Unknown Coplanar".
            if (tlconfig.TopRef != null && tlconfig.BottomRef != null && nNotCoatingDielBelow > 0 && nNotCoatingDielAbove > 0)
            {
                return "Offset Coplanar Waveguide";
            }

            return "Unknown Coplanar";
        }

        /// <summary>
        /// Appends " With Ground" to whatever base name it is given whenever either reference
        /// exists.
        /// </summary>
        private static string FormatTransmissionName(string surfaceCoplanarWaveguide, TLConfig tlconfig)
        {
            if (tlconfig.TopRef != null || tlconfig.BottomRef != null)
            {
                surfaceCoplanarWaveguide += " With Ground";
            }

            return surfaceCoplanarWaveguide;
        }

        /// <summary>
        /// The config is first mirrored vertically in three cases: a microstrip with no bottom
        /// reference, a stripline whose traces are all not AtTop, or surface dielectrics only
        /// below. After this, the naming rules can assume the reference sits below. If there is
        /// still no bottom reference, no name is produced.
        /// </summary>
        private static string BuildTLTypeName(TLConfig tlconfig)
        {
            if (tlconfig.IsMicrostrip && tlconfig.BottomRef == null ||
                tlconfig.IsStripline && tlconfig.SignalTraces.All(x => !x.AtTop) ||
                (tlconfig.SurfaceDielectricsBelow.Any() && !tlconfig.SurfaceDielectricsAbove.Any()))
            {
                tlconfig = tlconfig.MirrorV();
            }

            if (tlconfig.BottomRef == null)
            {
                return null;
            }

            int nNotCoatingDielAbove = tlconfig.DielectricsAbove.Count(x => !x.IsCoating);
            int nCoatingDielAbove = tlconfig.DielectricsAbove.Count(x => x.IsCoating);
            // nCoatDielBelow counts the non-coating dielectrics below the trace, and
            // GetTlTypeNameForSingle treats it that way.
            int nCoatDielBelow = tlconfig.DielectricsBelow.Count(x => !x.IsCoating);

            // A null array of coplanar dielectrics between traces counts as zero.
            int nCoplanarDielsBetweenTraces = tlconfig.CoplanarDielectricsBetweenTraces?.Length ?? 0;

            // Broadside-coupled pairs and configurations with dielectric between the traces get no
            // name at all.
            if (tlconfig.IsBroadsideCoupledDifferential ||
                nCoplanarDielsBetweenTraces > 0)
            {
                return null;
            }

            string tlTypeName = GetTlTypeNameForSingle(tlconfig, nNotCoatingDielAbove, nCoatingDielAbove, nCoatDielBelow);
            if (tlconfig.IsDifferential)
            {
                tlTypeName = "Edge-Coupled " + tlTypeName;
            }
            return tlTypeName;
        }

        /// <summary>
        /// Without a top reference the line belongs to the microstrip family. It needs non-coating
        /// dielectric below: with non-coating dielectric above it is embedded, with only coatings
        /// above it is coated, and with nothing above it is surface. With no non-coating dielectric
        /// below, the name is "Unknown Microstrip". Any line with a top reference is named "Offset
        /// Stripline", whatever the counts.
        /// </summary>
        private static string GetTlTypeNameForSingle(TLConfig tlconfig, int nNotCoatingDielAbove, int nCoatingDielAbove, int nCoatDielBelow)
        {
            if (tlconfig.TopRef == null)
            {
                if (nCoatDielBelow > 0)
                {
                    if (nNotCoatingDielAbove > 0)
                    {
                        return "Embedded Microstrip";
                    }

                    if (nCoatingDielAbove > 0)
                    {
                        return "Coated Microstrip";
                    }

                    return "Surface Microstrip";
                }
                return "Unknown Microstrip";
            }
            return "Offset Stripline";
        }

        private Melnotro.LayerStackManager.Services.IStackupDocumentInternal Document { get; }
        /// <summary>
        /// TopRef, BottomRef and TraceLayer are assigned by BuildConfigLayerStacks when the
        /// matching layer is reached inside its index range. BuildConfiguration then reads them.
        /// </summary>
        private TLConductor BottomRef { get; set; }
        private TLConductor TopRef { get; set; }
        private TLConductor TraceLayer { get; set; }
        /// <summary>
        /// Replaced by a new list on every BuildConfigLayerStacks call.
        /// </summary>
        private List<TLLayer> ConfigLayerStack { get; set; }

        /// <summary>
        /// Picks an inclusive index range in layersOfStack and converts each layer in it. By
        /// default the range runs from the first to the last impedance dielectric. A top reference
        /// moves the start to itself, or to the dielectric above it when the reference's copper
        /// faces Above and that dielectric is not a coating. Without a top reference, the start
        /// moves to the trace when no dielectric exists or the trace lies above the first one.
        /// Example: trace at index 0 and first dielectric at 1 give beginIndex 0. The end is chosen
        /// the same way in the opposite direction.
        /// </summary>
        private void BuildConfigLayerStacks(List<ILayer> layersOfStack, ILayer topRefLayer, ILayer bottomRefLayer, ILayer transmissionLineLayer, ILayer platingLayer)
        {
            ConfigLayerStack = new List<TLLayer>();
            int beginIndex = layersOfStack.FirstIndexWhere(x => x.IsImpedanceDielectric());
            int lastIndex = layersOfStack.LastIndexWhere(x => x.IsImpedanceDielectric());
            int trcIndex = layersOfStack.IndexOf(transmissionLineLayer);
            if (topRefLayer != null)
            {
                beginIndex = layersOfStack.IndexOf(topRefLayer);
                if (GetTraceOrientation(topRefLayer) == TLConductor.Orientation.Above)
                {
                    ILayer tempLayer = GetAboveDielectricLayer(topRefLayer, true);
                    if (tempLayer != null)
                    {
                        beginIndex = layersOfStack.IndexOf(tempLayer);
                    }
                }
            }
            else if(beginIndex < 0 || trcIndex < beginIndex)
            {
                beginIndex = trcIndex;
            }
            if (bottomRefLayer != null)
            {
                lastIndex = layersOfStack.IndexOf(bottomRefLayer);
                if (GetTraceOrientation(bottomRefLayer) == TLConductor.Orientation.Below)
                {
                    ILayer tempLayer = GetBelowDielectricLayer(bottomRefLayer, true);
                    if (tempLayer != null)
                    {
                        lastIndex = layersOfStack.IndexOf(tempLayer);
                    }
                }
            }
            else if(trcIndex > lastIndex)
            {
                lastIndex = trcIndex;
            }
            // If neither a top reference nor any impedance dielectric is found, the range starts
            // at the trace layer rather than at the -1 the first-index lookup gives.
            for (int i = beginIndex; i <= lastIndex; i++)
            {
                ILayer layer = layersOfStack[i];
                TLLayer tlLayer = null;
                // Missing properties default to a dielectric constant of 1, a loss tangent of 0
                // and a frequency of 0. A frequency that is present is converted to gigahertz.
                if (layer.IsImpedanceDielectric())
                {
                    tlLayer = new TLDielectric()
                    {
                        Name = layer.Name,
                        Thickness = layer.Thickness,
                        DielectricConstant = (double)((Melnotro.Data.Dimensional.DimensionlessValue?)layer.Properties.GetOrDefault("DielectricConstant", null) ?? (Melnotro.Data.Dimensional.DimensionlessValue)1d),
                        DielectricLoss = (double)((Melnotro.Data.Dimensional.DimensionlessValue?)layer.Properties.GetOrDefault("LossTangent", null) ?? (Melnotro.Data.Dimensional.DimensionlessValue)0.0d),
                        Frequency = ((Melnotro.Data.Dimensional.FrequencyValue?)layer.Properties.GetOrDefault("Frequency", null))?.ConvertTo(Melnotro.Data.Dimensional.FrequencyUnit.GigaHertz).Value ?? 0.0,
                        IsCoating = layer.IsImpedanceDielectricCoating()
                    };
                }
                else if (layer.IsElectric())
                {
                    Melnotro.Data.Dimensional.LengthValue thickness = layer.Thickness;
                    // Plating thickness is added only to the conductor that carries the trace, and
                    // only when a plating layer was resolved.
                    if (layer == transmissionLineLayer && platingLayer != null)
                    {
                        thickness += platingLayer.Thickness;
                    }
                    tlLayer = new TLConductor()
                    {
                        Name = layer.Name,
                        Thickness = thickness,
                        PressOrientation = GetTraceOrientation(layer)
                    };
                }
                // Layers that are neither impedance dielectrics nor electric are dropped. The loop
                // index still advances, so name prefixes keep each layer's stack position.
                if (tlLayer != null)
                {
                    // The name becomes "index_name" with every character that is not an ASCII
                    // letter or digit replaced by an underscore. Example: layer 3 "Top Layer"
                    // becomes "3_Top_Layer". The index prefix keeps the names distinct even when
                    // layer names repeat.
                    tlLayer.Name = String.Format("{0}_{1}", i, tlLayer.Name);
                    tlLayer.Name = Regex.Replace(tlLayer.Name, @"[^0-9a-zA-Z]", "_");
                    // The checks run in order, so a layer matching the top reference is recorded
                    // only as TopRef, even if it is also the bottom reference or the trace layer.
                    if (tlLayer is TLConductor)
                    {
                        if(layer == topRefLayer)
                        {
                            TopRef = tlLayer as TLConductor;
                        }
                        else if(layer == bottomRefLayer)
                        {
                            BottomRef = tlLayer as TLConductor;
                        }
                        else if(layer == transmissionLineLayer)
                        {
                            TraceLayer = tlLayer as TLConductor;
                        }
                    }
                    ConfigLayerStack.Add(tlLayer);
                }
            }
        }

        /// <summary>
        /// Returns the impedance dielectric that GetLayerAbove finds, or null when none is found or
        /// when skipCoating is set and that layer is a coating.
        /// </summary>
        private static ILayer GetAboveDielectricLayer(ILayer layer, bool skipCoating)
        {
            ILayer aboveLayer = layer.GetLayerAbove(true, x => x.IsImpedanceDielectric());
            return skipCoating && aboveLayer != null && aboveLayer.IsImpedanceDielectricCoating() ? null : aboveLayer;
        }

        /// <summary>
        /// Mirror of GetAboveDielectricLayer for the layer below.
        /// </summary>
        private static ILayer GetBelowDielectricLayer(ILayer layer, bool skipCoating)
        {
            ILayer belowLayer = layer.GetLayerBelow(true, x => x.IsImpedanceDielectric());
            return skipCoating && belowLayer != null && belowLayer.IsImpedanceDielectricCoating() ? null : belowLayer;
        }

        /// <summary>
        /// Falls back to Above for a null layer and for any copper orientation other than Above or
        /// Below.
        /// </summary>
        private static TLConductor.Orientation GetTraceOrientation(ILayer layer)
        {
            TLConductor.Orientation orientation = TLConductor.Orientation.Above;
            if (layer != null)
            {
                switch (LayerHelper.GetCooperOrientation(layer))
                {
                    case Melnotro.LayerStackManager.LayerSchema.CopperOrientation.Above:
                        orientation = TLConductor.Orientation.Above;
                        break;
                    case Melnotro.LayerStackManager.LayerSchema.CopperOrientation.Below:
                        orientation = TLConductor.Orientation.Below;
                        break;
                }
            }
            return orientation;
        }

        /// <summary>
        /// Returns null when any of these holds: the transmission line does not resolve, its
        /// profile is missing, the trace layer is not in the stack, or a non-coplanar line has no
        /// reference. It also returns null when the built stack is empty, lacks the trace conductor
        /// or has no dielectric.
        /// </summary>
        public TLConfig BuildConfiguration(Melnotro.LayerStackManager.Services.IStackupDocumentInternal document, TransmissionLineId transmissionLineId)
        {
            var transmissionLine = document.Stackup.GetActualTransmissionLine(transmissionLineId);
            if (transmissionLine == null)
            {
                return null;
            }
            var profile = document.Stackup.ImpedanceProfiles.Dictionary.GetOrDefault(transmissionLineId.ProfileId, null);
            if (profile == null)
            {
                return null;
            }
            ILayer topRefLayer, bottomRefLayer, transmissionLineLayer, platingLayer;
            List<ILayer> layersOfStack = document.Stackup.GetLayersOfStack(transmissionLine.Id.StackId, true, null).ToList();
            int transmissionLineIndex = layersOfStack.FirstIndexWhere(x => x.Id.Equals(transmissionLine.Id.LayerId));
            if (transmissionLineIndex < 0)
            {
                return null;
            }
            transmissionLineLayer = layersOfStack[transmissionLineIndex];
            var plating = document.Stackup.GetRelatedTransmissionLinePlating(transmissionLineId);
            platingLayer = plating != null && transmissionLine.HasPlating ? document.Stackup.GetLayer(plating.Id.FullLayerId) : null;
            // The top reference takes the first matching layer in the stack and the bottom
            // reference takes the last one.
            int topRefLayerIndex = transmissionLine.TopRefLayerId != null ? layersOfStack.FirstIndexWhere(x => x.Id.Equals(transmissionLine.TopRefLayerId.Value)) : -1;
            topRefLayer = topRefLayerIndex >= 0 ? layersOfStack[topRefLayerIndex] : null;
            int bottomRefLayerIndex = transmissionLine.BottomRefLayerId != null ? layersOfStack.LastIndexWhere(x => x.Id.Equals(transmissionLine.BottomRefLayerId.Value)) : -1;
            bottomRefLayer = bottomRefLayerIndex >= 0 ? layersOfStack[bottomRefLayerIndex] : null;
            // Allow coplanar configurations without top/bottom reference layers.
            if (topRefLayer == null && bottomRefLayer == null && !transmissionLine.IsCoplanar) { return null; }
            BuildConfigLayerStacks(layersOfStack, topRefLayer, bottomRefLayer, transmissionLineLayer, platingLayer);
            if (ConfigLayerStack.Count == 0 || TraceLayer == null)
            {
                return null;
            }
            if (ConfigLayerStack.Where(x => x is TLDielectric).ToList().Count == 0)
            {
                return null;
            }
            // A missing trace width becomes zero, and a missing etch factor becomes positive
            // infinity per meter.
            Melnotro.Data.Dimensional.LengthValue traceWidth = transmissionLine.TraceWidth ?? Melnotro.Data.Dimensional.LengthValue.Zero;
            Melnotro.Data.Dimensional.DimensionlessValue EtchFactor = transmissionLine.EtchFactor ?? new Melnotro.Data.Dimensional.DimensionlessValue(Double.PositiveInfinity, Melnotro.Data.Dimensional.DimensionlessUnit.PerMeter);
            List<TLSignalTrace> signalTraces = new List<TLSignalTrace>();
            signalTraces.Add(new TLSignalTrace() { BaseWidth = traceWidth, EtchFactor = (double)EtchFactor, Conductor = TraceLayer });
            // Differential profiles get a second trace that copies the width, etch factor and
            // conductor of the first. The gap is split evenly between them: a gap of 8 gives the
            // first trace ClearanceRight 4 and the second ClearanceLeft 4.
            if (profile.Type == ImpedanceProfileType.Differential || profile.Type == ImpedanceProfileType.Differential_Plus_Plane)
            {
                Melnotro.Data.Dimensional.LengthValue traceGap = transmissionLine.TraceGap ?? Melnotro.Data.Dimensional.LengthValue.Zero;
                Melnotro.Data.Dimensional.LengthValue halfGap = traceGap * 0.5;
                signalTraces[0].ClearanceRight = halfGap;
                signalTraces.Add(new TLSignalTrace() { BaseWidth= signalTraces[0].BaseWidth, EtchFactor = signalTraces[0].EtchFactor, Conductor = signalTraces[0].Conductor, ClearanceLeft = halfGap});
            }
            // TopRef and BottomRef may be null here for coplanar lines. The roughness settings
            // come from the stackup, not from the line.
            var tlConfig = new TLConfig()
            {
                LayerStack = ConfigLayerStack.ToArray(),
                TopRef = TopRef,
                BottomRef = BottomRef,
                SignalTraces = signalTraces.ToArray(),
                RoughnessModelType = (int)document.Stackup.RoughnessModelType,
                RoughnessFactorModelSr = document.Stackup.RoughnessFactorModelSR,
                RoughnessFactorModelRf = document.Stackup.RoughnessFactorModelRF,
                IsCoplanar = transmissionLine.IsCoplanar,
                UseSolderMask = transmissionLine.UseSolderMask
            };
            // The optional heights and the clearance are assigned only when the line defines them;
            // otherwise the TLConfig keeps its own values.
            if (transmissionLine.CoatedHeight1 != null)
            {
                tlConfig.CoatedHeight1 = transmissionLine.CoatedHeight1.Value;
            }
            if (transmissionLine.CoatedHeight2 != null)
            {
                tlConfig.CoatedHeight2 = transmissionLine.CoatedHeight2.Value;
            }
            if (transmissionLine.ClearanceToPlane != null)
            {
                tlConfig.ClearanceToPlane = transmissionLine.ClearanceToPlane.Value;
            }

            return tlConfig;
        }
    }
}
