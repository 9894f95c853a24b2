using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;

namespace Melnotro.ImpedanceCalculator
{
    /// <summary>
    /// A dielectric layer of a transmission line stack: relative permittivity, loss tangent at
    /// the frequency (GHz), and whether it is a coating (solder mask and the like).
    /// </summary>
    public class TLDielectric : TLLayer
    {
        public double DielectricConstant { get; set; } = 1d;
        public double DielectricLoss { get; set; }
        public double Frequency { get; set; }
        public bool IsCoating { get; set; }

        public override TLLayer Clone()
        {
            return new TLDielectric
            {
                Name = Name,
                Thickness = Thickness,
                DielectricConstant = DielectricConstant,
                DielectricLoss = DielectricLoss,
                Frequency = Frequency,
                IsCoating = IsCoating
            };
        }
    }

    /// <summary>
    /// A copper layer of a transmission line stack, with the side its copper is pressed to.
    /// </summary>
    public class TLConductor : TLLayer
    {
        /// <summary>
        /// The side the copper of a layer faces. The other names are those the calculators and
        /// exporters use for the side a trace faces once a configuration is brought upright.
        /// </summary>
        public enum Orientation
        {
            Above,
            Below,
            Top = Above,
            Bottom = Below,
            Upward = Above,
            Outer = Above,
            Vertical = Above,
            Direct = Above,
        }

        public Orientation PressOrientation { get; set; } = Orientation.Above;

        public override TLLayer Clone()
        {
            return new TLConductor { Name = Name, Thickness = Thickness, PressOrientation = PressOrientation };
        }
    }

    /// <summary>
    /// A signal trace on a conductor layer: its base width, etch factor (layer thickness over
    /// the undercut of one side; infinity for none) and clearances to its neighbours.
    /// </summary>
    public class TLSignalTrace : ICloneable
    {
        public LengthValue BaseWidth { get; set; } = LengthValue.Zero;
        public double EtchFactor { get; set; } = double.PositiveInfinity;
        public TLConductor Conductor { get; set; }
        public LengthValue ClearanceLeft { get; set; } = LengthValue.Zero;
        public LengthValue ClearanceRight { get; set; } = LengthValue.Zero;

        /// <summary>The width at the top of the etched trace: each side loses thickness / etch factor.</summary>
        public LengthValue EtchedWidth => Conductor == null ? BaseWidth : BaseWidth - Conductor.Thickness / EtchFactor * 2;

        /// <summary>Whether the trace faces up (its copper is pressed on the dielectric below).</summary>
        public bool AtTop => Conductor?.PressOrientation != TLConductor.Orientation.Below;

        public TLSignalTrace Clone() => (TLSignalTrace)MemberwiseClone();

        object ICloneable.Clone() => Clone();
    }

    /// <summary>
    /// The electric parameters of a transmission line: impedance (single-ended Z; even and odd
    /// mode Ze, Zo of a pair), propagation delay, inductance and capacitance per length.
    /// </summary>
    public class TLElectricParameters : ICloneable
    {
        public ElectricResistanceValue? Z { get; set; }
        public ElectricResistanceValue? Ze { get; set; }
        public ElectricResistanceValue? Zo { get; set; }
        public PropagationDelayValue? TP { get; set; }
        public ElectricInductancePerUnitLengthValue? L { get; set; }
        public ElectricCapacitancePerUnitLengthValue? C { get; set; }

        /// <summary>The differential impedance of a pair: twice its odd mode impedance.</summary>
        public ElectricResistanceValue? Zdif => Zo.HasValue ? Zo.Value * 2 : null;

        public TLElectricParameters Clone() => (TLElectricParameters)MemberwiseClone();

        object ICloneable.Clone() => Clone();
    }

    /// <summary>
    /// A transmission line: the layers from the top reference (or the top of the stack) to the
    /// bottom reference (or the bottom), listed top down, the references, the signal traces (one,
    /// or two for a pair) and the stack-up properties the solvers need.
    /// </summary>
    public class TLConfig : ICloneable
    {
        public TLLayer[] LayerStack { get; set; } = new TLLayer[0];
        public TLConductor TopRef { get; set; }
        public TLConductor BottomRef { get; set; }
        public TLSignalTrace[] SignalTraces { get; set; } = new TLSignalTrace[0];
        public TLDielectric[] CoplanarDielectricsBetweenTraces { get; set; }

        public int RoughnessModelType { get; set; }
        public LengthValue RoughnessFactorModelSr { get; set; } = LengthValue.Zero;
        public RelativePercentValue RoughnessFactorModelRf { get; set; }

        public bool IsCoplanar { get; set; }
        public bool UseSolderMask { get; set; }
        public LengthValue CoatedHeight1 { get; set; } = LengthValue.Zero;
        public LengthValue CoatedHeight2 { get; set; } = LengthValue.Zero;
        public LengthValue ClearanceToPlane { get; set; } = LengthValue.Zero;

        /// <summary>The solver model made for this configuration, if any.</summary>
        public string SFSModelName { get; set; }

        public bool IsDifferential => SignalTraces != null && SignalTraces.Length == 2;

        /// <summary>A pair whose traces lie side by side on one layer.</summary>
        public bool IsEdgeCoupledDifferential => IsDifferential && Equals(SignalTraces[0].Conductor, SignalTraces[1].Conductor);

        /// <summary>A pair whose traces lie on two layers.</summary>
        public bool IsBroadsideCoupledDifferential => IsDifferential && !Equals(SignalTraces[0].Conductor, SignalTraces[1].Conductor);

        /// <summary>One reference plane only.</summary>
        public bool IsMicrostrip => (TopRef == null) != (BottomRef == null);

        /// <summary>Reference planes above and below.</summary>
        public bool IsStripline => TopRef != null && BottomRef != null;

        public TLConductor.Orientation TraceOrientation => SignalTraces?.FirstOrDefault()?.Conductor?.PressOrientation ?? TLConductor.Orientation.Above;

        public LengthValue BaseTraceWidth => SignalTraces?.FirstOrDefault()?.BaseWidth ?? LengthValue.Zero;

        /// <summary>The width of the (first) trace after etching.</summary>
        public LengthValue EtchedTraceWidth => SignalTraces?.FirstOrDefault()?.EtchedWidth ?? LengthValue.Zero;

        public LengthValue TraceThickness => SignalTraces?.FirstOrDefault()?.Conductor?.Thickness ?? LengthValue.Zero;

        /// <summary>The gap of a pair: the inner clearances of its two traces.</summary>
        public LengthValue TraceToTraceClearance => IsDifferential ? SignalTraces[0].ClearanceRight + SignalTraces[1].ClearanceLeft : LengthValue.Zero;

        public IEnumerable<TLDielectric> Dielectrics => LayerStack.OfType<TLDielectric>();

        /// <summary>Whether a coating lies on the trace (next to it, above or below).</summary>
        public bool IsCoated() => SurfaceDielectricsAbove.Any() || SurfaceDielectricsBelow.Any();

        /// <summary>The dielectrics between the top reference (or the top) and the upper trace layer.</summary>
        public IEnumerable<TLDielectric> DielectricsAbove => Between(IndexOf(TopRef), TraceIndexes().DefaultIfEmpty(LayerStack.Length).Min());

        /// <summary>The dielectrics between the lower trace layer and the bottom reference (or the bottom).</summary>
        public IEnumerable<TLDielectric> DielectricsBelow => Between(TraceIndexes().DefaultIfEmpty(-1).Max(), BottomRef == null ? LayerStack.Length : IndexOf(BottomRef));

        public IEnumerable<TLDielectric> SurfaceDielectricsAbove => DielectricsAbove.Where(x => x.IsCoating);
        public IEnumerable<TLDielectric> SurfaceDielectricsBelow => DielectricsBelow.Where(x => x.IsCoating);
        public IEnumerable<TLDielectric> NonSurfaceDielectricsAbove => DielectricsAbove.Where(x => !x.IsCoating);
        public IEnumerable<TLDielectric> NonSurfaceDielectricsBelow => DielectricsBelow.Where(x => !x.IsCoating);

        /// <summary>The dielectrics between the two trace layers of a broadside pair.</summary>
        public IEnumerable<TLDielectric> GetDielectricsBetweenSignalTraceLayer()
        {
            var indexes = TraceIndexes().ToList();
            return indexes.Count == 0 ? Enumerable.Empty<TLDielectric>() : Between(indexes.Min(), indexes.Max());
        }

        /// <summary>The layers from <paramref name="first"/> (or the top) to <paramref name="last"/> (or the bottom), both included.</summary>
        public IEnumerable<TLLayer> GetRangeLayerStack(TLLayer first, TLLayer last)
        {
            int from = first == null ? 0 : IndexOf(first);
            int to = last == null ? LayerStack.Length - 1 : IndexOf(last);
            for (int i = Math.Max(from, 0); i <= to; i++)
                yield return LayerStack[i];
        }

        /// <summary>The nearest dielectric above the layer, or null.</summary>
        public TLDielectric GetAboveDielectric(TLLayer layer)
        {
            for (int i = IndexOf(layer) - 1; i >= 0; i--)
            {
                if (LayerStack[i] is TLDielectric dielectric)
                    return dielectric;
            }
            return null;
        }

        /// <summary>The nearest dielectric below the layer, or null.</summary>
        public TLDielectric GetBelowDielectric(TLLayer layer)
        {
            int index = IndexOf(layer);
            if (index < 0)
                return null;
            for (int i = index + 1; i < LayerStack.Length; i++)
            {
                if (LayerStack[i] is TLDielectric dielectric)
                    return dielectric;
            }
            return null;
        }

        /// <summary>A deep copy: its layers, references and traces are copies that refer to each other.</summary>
        public TLConfig Clone()
        {
            var map = new Dictionary<TLLayer, TLLayer>(ReferenceComparer.Instance);
            TLLayer Copy(TLLayer layer)
            {
                if (layer == null)
                    return null;
                if (!map.TryGetValue(layer, out var copy))
                    map.Add(layer, copy = layer.Clone());
                return copy;
            }
            var clone = (TLConfig)MemberwiseClone();
            clone.LayerStack = LayerStack.Select(Copy).ToArray();
            clone.TopRef = (TLConductor)Copy(TopRef);
            clone.BottomRef = (TLConductor)Copy(BottomRef);
            clone.SignalTraces = SignalTraces?.Select(t =>
            {
                var trace = t.Clone();
                trace.Conductor = (TLConductor)Copy(t.Conductor);
                return trace;
            }).ToArray();
            clone.CoplanarDielectricsBetweenTraces = CoplanarDielectricsBetweenTraces?.Select(d => (TLDielectric)Copy(d)).ToArray();
            return clone;
        }

        object ICloneable.Clone() => Clone();

        /// <summary>
        /// The configuration turned upside down: layers in reverse order, references swapped and
        /// every copper layer facing the other side.
        /// </summary>
        public TLConfig MirrorV()
        {
            var mirror = Clone();
            mirror.LayerStack = mirror.LayerStack.Reverse().ToArray();
            var top = mirror.TopRef;
            mirror.TopRef = mirror.BottomRef;
            mirror.BottomRef = top;
            foreach (var conductor in mirror.LayerStack.OfType<TLConductor>()
                         .Concat(new[] { mirror.TopRef, mirror.BottomRef })
                         .Concat(mirror.SignalTraces?.Select(t => t.Conductor) ?? Enumerable.Empty<TLConductor>())
                         .Where(c => c != null).Distinct<TLLayer>(ReferenceComparer.Instance).Cast<TLConductor>().ToList())
            {
                conductor.PressOrientation = conductor.PressOrientation == TLConductor.Orientation.Below ? TLConductor.Orientation.Above : TLConductor.Orientation.Below;
            }
            return mirror;
        }

        private int IndexOf(TLLayer layer)
        {
            if (layer == null)
                return -1;
            int index = Array.IndexOf(LayerStack, layer);
            return index >= 0 ? index : Array.FindIndex(LayerStack, l => Equals(l, layer));
        }

        private IEnumerable<int> TraceIndexes() =>
            (SignalTraces ?? new TLSignalTrace[0]).Where(t => t.Conductor != null).Select(t => IndexOf(t.Conductor)).Where(i => i >= 0);

        private IEnumerable<TLDielectric> Between(int above, int below)
        {
            for (int i = above + 1; i < below && i < LayerStack.Length; i++)
            {
                if (i >= 0 && LayerStack[i] is TLDielectric dielectric)
                    yield return dielectric;
            }
        }

        private sealed class ReferenceComparer : IEqualityComparer<TLLayer>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(TLLayer x, TLLayer y) => ReferenceEquals(x, y);
            public int GetHashCode(TLLayer obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
