/*
 * Adjusts a via span's type and its start and stop layers so that they agree after an edit or a
 * stack change. Every entry point first snaps both ends onto existing electric layers and then
 * applies rules for each type. A through via runs top to bottom, a blind via links an outer end
 * with an inner one, a buried via stays on inner layers, a micro via spans exactly one electric
 * step and a UBury via exactly two. The keep-type mode moves layers to fit the type, keep-layers
 * changes the type to fit the layers, and keep-start and keep-stop hold one end and move the
 * other. Stacks with too few electric layers fall back to a simpler type.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using Melnotro.LayerStackManager.Services;

    public class DefaultViaSpanCorrector : ViaSpanCorrectorBase
    {
        #region Constants

        /// <summary>
        /// Passed as both the minimum and the maximum, so a micro via spans exactly one electric
        /// step; UBury uses a literal 2 in the same way.
        /// </summary>
        private const int MicroViaMaxSpan = 1;

        #endregion
        #region Constructor

        public DefaultViaSpanCorrector(IStackupDocumentInternal document)
            : base(document)
        {
        }

        #endregion
        #region [UIS] Methods

        /// <summary>
        /// The plain mode behaves exactly like keep-layers: the current ends decide the type.
        /// </summary>
        protected override void CorrectViaSpan(ViaSpanCorrectorContext context)
        {
            this.CorrectViaSpanToKeepLayers(context);
        }


        protected override void CorrectViaSpanToKeepType(ViaSpanCorrectorContext context)
        {
            // After snapping, the start and stop ids refer to electric layers, or are null on a
            // stack without any, before the outer and inner checks below read them.
            context.CorrectStartStopLayersToExistedElectric();

            var stackInfo = context.StackInfo;

            switch (context.Type)
            {
                case ViaSpanType.ThroughVia:
                    // Through ignores the original direction: the start always becomes the top
                    // electric layer and the stop the bottom one.
                    context.StartLayer = stackInfo.TopElectricLayer;
                    context.StopLayer = stackInfo.BotElectricLayer;
                    break;

                case ViaSpanType.BlindVia:
                    // With fewer than three electric layers a blind span is not kept; the type
                    // becomes through, spanning top to bottom.
                    if (stackInfo.ElectricLayers.Count < 3)
                    {
                        context.Type = ViaSpanType.ThroughVia;
                        context.StartLayer = stackInfo.TopElectricLayer;
                        context.StopLayer = stackInfo.BotElectricLayer;
                    }
                    else if (stackInfo.IsOuterElectricLayer(context.StartLayerId))
                    {
                        // The start is outer, so it is kept, and the stop is replaced by the
                        // nearest inner electric layer found from it, searching in the span's
                        // direction.
                        context.StopLayer =
                            stackInfo.GetNearestInnerElectricLayer(
                                context.StopLayerId,
                                context.IsUpToDown);
                    }
                    else if (stackInfo.IsOuterElectricLayer(context.StopLayerId))
                    {
                        // Only the stop is outer: it is kept, and the start is replaced by the
                        // nearest inner layer found from it, searching against the span's
                        // direction.
                        context.StartLayer =
                            stackInfo.GetNearestInnerElectricLayer(
                                context.StartLayerId,
                                !context.IsUpToDown);
                    }
                    else
                    {
                        // Neither end is outer: the stop stays, and the start is moved out to the
                        // nearest outer layer, searching against the direction.
                        context.StartLayer =
                            stackInfo.GetNearestOuterElectricLayer(
                                context.StartLayerId,
                                !context.IsUpToDown);
                    }

                    break;

                case ViaSpanType.BuriedVia:
                    // Below three electric layers a buried via becomes through, as blind does
                    // above.
                    if (stackInfo.ElectricLayers.Count < 3)
                    {
                        context.Type = ViaSpanType.ThroughVia;
                        context.StartLayer = stackInfo.TopElectricLayer;
                        context.StopLayer = stackInfo.BotElectricLayer;
                    }
                    else if (stackInfo.ElectricLayers.Count < 4)
                    {
                        // Exactly three electric layers: the type becomes blind and the method
                        // calls itself to apply the blind rules. The recursion ends after one step
                        // because the blind case never recurses.
                        context.Type = ViaSpanType.BlindVia;
                        this.CorrectViaSpanToKeepType(context);
                    }
                    else
                    {
                        // Four or more layers: each outer end is pulled inward, the start against
                        // the direction and the stop along it, before the length check.
                        if (stackInfo.IsOuterElectricLayer(context.StartLayerId))
                        {
                            context.StartLayer =
                                stackInfo.GetNearestInnerElectricLayer(
                                    context.StartLayerId,
                                    !context.IsUpToDown);
                        }

                        if (stackInfo.IsOuterElectricLayer(context.StopLayerId))
                        {
                            context.StopLayer =
                                stackInfo.GetNearestInnerElectricLayer(context.StopLayerId, context.IsUpToDown);
                        }

                        // Confines the span to InnerElectricLayers with no upper bound, so only a
                        // zero-length span changes. For example, with four inner layers and both
                        // ends at inner index 1 going down, the distance 0 becomes 1 and the stop
                        // moves to inner index 2.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.InnerElectricLayers,
                            1,
                            int.MaxValue);
                    }

                    break;

                case ViaSpanType.MicroVia:
                    // The start is kept and the stop placed one step away in the span's direction,
                    // unless that runs past the end of the list, in which case both are pinned to
                    // that end.
                    context.CorrectAbsElectricLayerSpanLength(
                        stackInfo.ElectricLayers,
                        DefaultViaSpanCorrector.MicroViaMaxSpan,
                        DefaultViaSpanCorrector.MicroViaMaxSpan);
                    break;

                case ViaSpanType.UBuryVia:
                    // A two-step span needs at least three electric layers; with fewer the type
                    // becomes micro with one step.
                    if (stackInfo.ElectricLayers.Count < 3)
                    {
                        context.Type = ViaSpanType.MicroVia;
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            DefaultViaSpanCorrector.MicroViaMaxSpan,
                            DefaultViaSpanCorrector.MicroViaMaxSpan);
                    }
                    else
                    {
                        // Otherwise the distance is forced to exactly two across all electric
                        // layers, keeping the start.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            2,
                            2);
                    }
                    break;
            }
        }


        /// <summary>
        /// Derives the type from where the snapped ends lie, outer or inner, then fixes the length
        /// for micro and UBury, whose lengths are fixed. Through, blind and buried only have their
        /// type changed, except that two outer ends are first stretched to top and bottom.
        /// </summary>
        protected override void CorrectViaSpanToKeepLayers(ViaSpanCorrectorContext context)
        {
            context.CorrectStartStopLayersToExistedElectric();

            var stackInfo = context.StackInfo;

            if (stackInfo.IsOuterElectricLayer(context.StartLayerId) &&
                stackInfo.IsOuterElectricLayer(context.StopLayerId))
            {
                // Two outer ends are reset to top-to-bottom before the type is looked at, so a
                // micro or UBury correction below starts from the first and last index. For
                // example, with six electric layers and a UBury type, distance 5 is cut to 2,
                // giving indices 0 to 2 when IsUpToDown is true.
                context.StartLayer = stackInfo.TopElectricLayer;
                context.StopLayer = stackInfo.BotElectricLayer;
                // ThroughVia has no case here: it already matches two outer ends.
                switch (context.Type)
                {
                    case ViaSpanType.BlindVia:
                    case ViaSpanType.BuriedVia:
                        // Blind and buried both need an inner end, so two outer ends turn them
                        // into a through via.
                        context.Type = ViaSpanType.ThroughVia;
                        break;

                    case ViaSpanType.UBuryVia:
                        // With fewer than three electric layers a UBury cannot reach two steps, so
                        // it becomes micro; otherwise the top-to-bottom ends are cut to two steps.
                        if (stackInfo.ElectricLayers.Count < 3)
                        {
                            context.Type = ViaSpanType.MicroVia;
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                DefaultViaSpanCorrector.MicroViaMaxSpan);
                        }
                        else
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                2,
                                2);
                        }
                        break;

                    case ViaSpanType.MicroVia:
                        // With two electric layers or fewer a micro via keeps the top-to-bottom
                        // ends as set above; with more, the distance is cut to one step.
                        if (stackInfo.ElectricLayers.Count > 2)
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                DefaultViaSpanCorrector.MicroViaMaxSpan);
                        }

                        break;
                }
            }
            else if (stackInfo.IsOuterElectricLayer(context.StartLayerId) &&
                     stackInfo.IsInnerElectricLayer(context.StopLayerId))
            {
                // An outer start with an inner stop is the blind pattern, so through and buried
                // become blind.
                switch (context.Type)
                {
                    case ViaSpanType.ThroughVia:
                    case ViaSpanType.BuriedVia:
                        context.Type = ViaSpanType.BlindVia;
                        break;

                    case ViaSpanType.UBuryVia:
                        // Passing false keeps the outer start and moves the inner stop to make two
                        // steps.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            2,
                            2,
                            false);
                        break;

                    case ViaSpanType.MicroVia:
                        // The one-step cut again applies only with more than two electric layers
                        // and keeps the start.
                        if (stackInfo.ElectricLayers.Count > 2)
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                DefaultViaSpanCorrector.MicroViaMaxSpan);
                        }
                        break;
                }
            }
            else if (stackInfo.IsInnerElectricLayer(context.StartLayerId) &&
                     stackInfo.IsOuterElectricLayer(context.StopLayerId))
            {
                // Inner start and outer stop: same type changes as the branch above, but the
                // length corrections pass true so the outer stop stays and the inner start moves.
                switch (context.Type)
                {
                    case ViaSpanType.ThroughVia:
                    case ViaSpanType.BuriedVia:
                        context.Type = ViaSpanType.BlindVia;
                        break;

                    case ViaSpanType.UBuryVia:
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            2,
                            2,
                            true);
                        break;

                    case ViaSpanType.MicroVia:
                        if (stackInfo.ElectricLayers.Count > 2)
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                true);
                        }
                        break;
                }
            }
            else
            {
                // Any other combination, such as both ends inner: through and blind become buried;
                // micro and UBury lengths are corrected while keeping the start.
                switch (context.Type)
                {
                    case ViaSpanType.ThroughVia:
                    case ViaSpanType.BlindVia:
                        context.Type = ViaSpanType.BuriedVia;
                        break;

                    case ViaSpanType.UBuryVia:
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            2,
                            2,
                            false);
                        break;

                    case ViaSpanType.MicroVia:
                        if (stackInfo.ElectricLayers.Count > 2)
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                DefaultViaSpanCorrector.MicroViaMaxSpan);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Holds the start: the start's position, outer or inner, picks the rules and the stop is
        /// moved to fit. Every length correction here keeps the start unless the list edge forces
        /// it to move.
        /// </summary>
        protected override void CorrectViaSpanToKeepStartLayer(ViaSpanCorrectorContext context)
        {
            context.CorrectStartStopLayersToExistedElectric();

            var stackInfo = context.StackInfo;

            if (stackInfo.IsOuterElectricLayer(context.StartLayerId))
            {
                switch (context.Type)
                {
                    // Through is set to top and bottom whatever the original direction was.
                    case ViaSpanType.ThroughVia:
                        context.StartLayer = stackInfo.TopElectricLayer;
                        context.StopLayer = stackInfo.BotElectricLayer;
                        break;

                    case ViaSpanType.BlindVia:
                        // Below three electric layers a blind via becomes through; otherwise the
                        // outer start stays and the stop moves to the nearest inner layer along
                        // the direction.
                        if (stackInfo.ElectricLayers.Count < 3)
                        {
                            context.Type = ViaSpanType.ThroughVia;
                            context.StartLayer = stackInfo.TopElectricLayer;
                            context.StopLayer = stackInfo.BotElectricLayer;
                        }
                        else
                        {
                            context.StopLayer =
                                stackInfo.GetNearestInnerElectricLayer(
                                    context.StopLayerId,
                                    context.IsUpToDown);
                        }
                        break;

                    case ViaSpanType.BuriedVia:
                        // A buried via is kept on inner layers elsewhere in this class, so an
                        // outer start turns it into blind, with the same stop adjustment, or into
                        // through below three layers.
                        if (stackInfo.ElectricLayers.Count < 3)
                        {
                            context.Type = ViaSpanType.ThroughVia;
                            context.StartLayer = stackInfo.TopElectricLayer;
                            context.StopLayer = stackInfo.BotElectricLayer;
                        }
                        else
                        {
                            context.Type = ViaSpanType.BlindVia;
                            context.StopLayer =
                                stackInfo.GetNearestInnerElectricLayer(
                                    context.StopLayerId,
                                    context.IsUpToDown);
                        }
                        break;

                    case ViaSpanType.MicroVia:
                        // The micro distance becomes one step from the kept start.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            DefaultViaSpanCorrector.MicroViaMaxSpan,
                            DefaultViaSpanCorrector.MicroViaMaxSpan);
                        break;

                    case ViaSpanType.UBuryVia:
                        // UBury falls back to micro below three electric layers, as in the other
                        // modes.
                        if (stackInfo.ElectricLayers.Count < 3)
                        {
                            context.Type = ViaSpanType.MicroVia;
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                DefaultViaSpanCorrector.MicroViaMaxSpan);
                        }
                        else
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                2,
                                2);
                        }
                        break;
                }
            }
            else // InnerElectricLayer
            {
                switch (context.Type)
                {
                    case ViaSpanType.ThroughVia:
                        // Inner start with a through type: with fewer than four electric layers it
                        // becomes blind and the stop is moved to the nearest outer layer along the
                        // direction.
                        if (stackInfo.ElectricLayers.Count < 4)
                        {
                            context.Type = ViaSpanType.BlindVia;
                            context.StopLayer =
                                stackInfo.GetNearestOuterElectricLayer(
                                    context.StopLayerId,
                                    context.IsUpToDown);
                        }
                        else
                        {
                            // Four or more layers: it becomes buried and the span is confined to
                            // inner layers with a distance of at least one, keeping the start.
                            context.Type = ViaSpanType.BuriedVia;
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.InnerElectricLayers,
                                1,
                                int.MaxValue);
                        }
                        break;

                    case ViaSpanType.BlindVia:
                        // A blind via with an inner start needs an outer stop, found from the
                        // current stop along the direction.
                        context.StopLayer =
                            stackInfo.GetNearestOuterElectricLayer(context.StopLayerId, context.IsUpToDown);
                        break;

                    case ViaSpanType.BuriedVia:
                        // Buried splits at four electric layers in the same way as through above.
                        if (stackInfo.ElectricLayers.Count < 4)
                        {
                            context.Type = ViaSpanType.BlindVia;
                            context.StopLayer =
                                stackInfo.GetNearestOuterElectricLayer(
                                    context.StopLayerId,
                                    context.IsUpToDown);
                        }
                        else
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.InnerElectricLayers,
                                1,
                                int.MaxValue);
                        }

                        break;

                    case ViaSpanType.MicroVia:
                        // Micro and UBury keep the start and force the distance across all
                        // electric layers.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            DefaultViaSpanCorrector.MicroViaMaxSpan,
                            DefaultViaSpanCorrector.MicroViaMaxSpan);
                        break;

                    case ViaSpanType.UBuryVia:
                        // Unlike the outer-start branch, no fallback to micro is tried for UBury
                        // here.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            2,
                            2);
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of the keep-start mode. The stop's position picks the rules, the start is moved,
        /// nearest-layer searches run against IsUpToDown, and every length correction passes true
        /// so the stop stays unless the list edge forces it to move.
        /// </summary>
        protected override void CorrectViaSpanToKeepStopLayer(ViaSpanCorrectorContext context)
        {
            context.CorrectStartStopLayersToExistedElectric();

            var stackInfo = context.StackInfo;

            if (stackInfo.IsOuterElectricLayer(context.StopLayerId))
            {
                switch (context.Type)
                {
                    case ViaSpanType.ThroughVia:
                        // Through is reset to top and bottom even though the stop is the end being
                        // kept.
                        context.StartLayer = stackInfo.TopElectricLayer;
                        context.StopLayer = stackInfo.BotElectricLayer;
                        break;

                    case ViaSpanType.BlindVia:
                        // Below three electric layers blind becomes through; otherwise the outer
                        // stop stays and the start moves to the nearest inner layer, searching
                        // against the direction.
                        if (stackInfo.ElectricLayers.Count < 3)
                        {
                            context.Type = ViaSpanType.ThroughVia;
                            context.StartLayer = stackInfo.TopElectricLayer;
                            context.StopLayer = stackInfo.BotElectricLayer;
                        }
                        else
                        {
                            context.StartLayer =
                                stackInfo.GetNearestInnerElectricLayer(
                                    context.StartLayerId,
                                    !context.IsUpToDown);
                        }
                        break;

                    case ViaSpanType.BuriedVia:
                        // An outer stop turns buried into blind with the same start adjustment, or
                        // into through below three electric layers.
                        if (stackInfo.ElectricLayers.Count < 3)
                        {
                            context.Type = ViaSpanType.ThroughVia;
                            context.StartLayer = stackInfo.TopElectricLayer;
                            context.StopLayer = stackInfo.BotElectricLayer;
                        }
                        else
                        {
                            context.Type = ViaSpanType.BlindVia;
                            context.StartLayer =
                                stackInfo.GetNearestInnerElectricLayer(
                                    context.StartLayerId,
                                    !context.IsUpToDown);
                        }
                        break;

                    case ViaSpanType.MicroVia:
                        // The micro distance becomes one step, measured back from the kept stop.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            DefaultViaSpanCorrector.MicroViaMaxSpan,
                            DefaultViaSpanCorrector.MicroViaMaxSpan,
                            true);
                        break;

                    case ViaSpanType.UBuryVia:
                        // UBury falls back to a one-step micro below three electric layers and
                        // otherwise is forced to two steps, in both cases keeping the stop.
                        if (stackInfo.ElectricLayers.Count < 3)
                        {
                            context.Type = ViaSpanType.MicroVia;
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                DefaultViaSpanCorrector.MicroViaMaxSpan,
                                true);
                        }
                        else
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.ElectricLayers,
                                2,
                                2,
                                true);
                        }
                        break;
                }
            }
            else // InnerElectricLayer
            {
                switch (context.Type)
                {
                    case ViaSpanType.ThroughVia:
                        // Inner stop with a through type: with fewer than four electric layers it
                        // becomes blind and the start moves out to the nearest outer layer against
                        // the direction.
                        if (stackInfo.ElectricLayers.Count < 4)
                        {
                            context.Type = ViaSpanType.BlindVia;
                            context.StartLayer =
                                stackInfo.GetNearestOuterElectricLayer(
                                    context.StartLayerId,
                                    !context.IsUpToDown);
                        }
                        else
                        {
                            // Four or more layers: it becomes buried, confined to inner layers,
                            // keeping the stop.
                            context.Type = ViaSpanType.BuriedVia;
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.InnerElectricLayers,
                                1,
                                int.MaxValue,
                                true);
                        }
                        break;

                    case ViaSpanType.BlindVia:
                        // A blind via with an inner stop needs an outer start, found from the
                        // current start against the direction.
                        context.StartLayer =
                            stackInfo.GetNearestOuterElectricLayer(
                                context.StartLayerId,
                                !context.IsUpToDown);
                        break;

                    case ViaSpanType.BuriedVia:
                        // Buried splits at four electric layers like through above, always keeping
                        // the stop.
                        if (stackInfo.ElectricLayers.Count < 4)
                        {
                            context.Type = ViaSpanType.BlindVia;
                            context.StartLayer =
                                stackInfo.GetNearestOuterElectricLayer(
                                    context.StartLayerId,
                                    !context.IsUpToDown);
                        }
                        else
                        {
                            context.CorrectAbsElectricLayerSpanLength(
                                stackInfo.InnerElectricLayers,
                                1,
                                int.MaxValue,
                                true);
                        }
                        break;

                    case ViaSpanType.MicroVia:
                        // Micro and UBury force their fixed distances while keeping the stop; no
                        // layer-count check is made here.
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            DefaultViaSpanCorrector.MicroViaMaxSpan,
                            DefaultViaSpanCorrector.MicroViaMaxSpan,
                            true);
                        break;

                    case ViaSpanType.UBuryVia:
                        context.CorrectAbsElectricLayerSpanLength(
                            stackInfo.ElectricLayers,
                            2,
                            2,
                            true);
                        break;
                }
            }
        }

        /// <summary>
        /// Only ever clears the flag: a span that is not symmetric stays so, and a symmetric one
        /// loses the flag when the editor says it cannot be symmetric.
        /// </summary>
        protected override void CorrectViaSpanSymmetry(ViaSpanCorrectorContext context)
        {
            if (this.IsCorrectSymmetryRequired(context))
            {
                context.IsSymmetric = false;
            }
        }

        private bool IsCorrectSymmetryRequired(ViaSpanCorrectorContext context)
        {
            string dummy;
            // The read-only and flag checks come first, so the editor is queried only for
            // editable, symmetric spans; the reason text is discarded.
            return !this.Document.IsReadOnly &&
                   context.IsSymmetric &&
                   !this.Document.DocumentEditor.ViaSpanEditor.CanViaSpanBeSymmetric(
                       context.OriginalViaSpan.ViaSpanId,
                       out dummy);
        }

        #endregion
    }
}
