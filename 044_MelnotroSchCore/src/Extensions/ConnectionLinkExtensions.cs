/*
 * Narrows what a connection link returns down to the objects the masking provider does not mask.
 * Each query is lazy LINQ or an iterator, so masking is checked while the caller enumerates.
 * GetTraceObjectsActive builds on the net-label and pin filters and adds a rule that bus and
 * non-bus objects must match the link's own kind.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Data.Project;

namespace Melnotro.Sch.Core.Extensions
{
    public static class ConnectionLinkExtensions
    {
        #region Active

        public static IEnumerable<Junction> GetJunctionsActive(this ConnectionLink link,
            IMaskingDataProvider dataProvider)
        {
            return link.GetJunctions(dataProvider).Where(junction => !dataProvider.IsMasked(junction));
        }

        public static IEnumerable<Segment> GetSegmentsActive(this ConnectionLink link, IMaskingDataProvider dataProvider)
        {
            return link.GetSegments(dataProvider).Where(segment => !dataProvider.IsMasked(segment));
        }

        public static IEnumerable<PinBase> GetConnectedPinsActive(this ConnectionLink link,
            IMaskingDataProvider dataProvider)
        {
            return link.GetConnectedPins(dataProvider).Where(pin => !dataProvider.IsMasked(pin));
        }

        /// <summary>
        /// withoutRepetition is passed through to GetNetLabels, and the masking check is applied to
        /// each label that comes back.
        /// </summary>
        public static IEnumerable<NetLabel> GetNetLabelsActive(this ConnectionLink link, IMaskingDataProvider dataProvider, bool withoutRepetition = false)
        {
            return link.GetNetLabels(dataProvider, withoutRepetition)
                .Where(netLabel => !dataProvider.IsMasked(netLabel, dataProvider));
        }

        /// <summary>
        /// Any stops at the first trace object yielded, so the rest of the labels and pins are
        /// never examined.
        /// </summary>
        public static bool HasAnyTraceObjectActive(this ConnectionLink link, IMaskingDataProvider dataProvider, bool ignoreObjectsBusType = false)
        {
            return link.GetTraceObjectsActive(dataProvider, ignoreObjectsBusType).Any();
        }

        public static IEnumerable<T> GetDirectiveObjectsWithTheseFromBlanketsActive<T>(
            this ConnectionLink link, IMaskingDataProvider dataProvider, bool withoutRepetition = false)
            where T : DirectiveObject
        {
            // The link's ids are resolved to objects of type T. Ids that resolve to null, for
            // example objects that are not a T, are dropped before the masking check.
            return link.GetDirectiveObjectsIdsWithTheseFromBlankets(dataProvider, withoutRepetition)
                .Select(dataProvider.GetObject<T>)
                .Where(directiveObject => directiveObject != null && !dataProvider.IsMasked(directiveObject));
        }

        public static IEnumerable<BusEntryEndpoint> GetBusEntryEndpointsActive(this ConnectionLink link,
            IMaskingDataProvider dataProvider, bool withoutRepetition = false)
        {
            return link.GetBusEntryEndpoints(dataProvider, withoutRepetition)
                .Where(busEntry => !dataProvider.IsMasked(busEntry));
        }

        public static bool IsMasked(this ConnectionLink link, IMaskingDataProvider dataProvider)
        {
            return dataProvider.IsMasked(link, dataProvider);
        }

        /// <summary>
        /// Yields active net labels first, then trace objects reached through active pins. Objects
        /// are skipped when their signal kind differs from the link's kind, unless
        /// ignoreObjectsBusType is true.
        /// </summary>
        public static IEnumerable<ITraceObject> GetTraceObjectsActive(this ConnectionLink link,
            IMaskingDataProvider dataProvider, bool ignoreObjectsBusType = false)
        {
            bool isBusLink = link.Is(ConnectionType.eBus);

            // Repeated labels are left out here because true is always passed for
            // withoutRepetition.
            foreach (var netLabel in link.GetNetLabelsActive(dataProvider, true))
            {
                // Example: on a bus link, a label whose signals are not a bus-signals label is
                // skipped. On a non-bus link, a bus-signals label is skipped.
                if (!ignoreObjectsBusType && (isBusLink && !netLabel.Signals.Value.IsBusSignalsLabel() ||
                     !isBusLink && netLabel.Signals.Value.IsBusSignalsLabel()))
                {
                    continue;
                }

                yield return netLabel;
            }

            foreach (var connectedPin in link.GetConnectedPinsActive(dataProvider))
            {
                if (!ignoreObjectsBusType && (isBusLink && !connectedPin.Signals.Value.IsBusSignalsLabel() ||
                    !isBusLink && connectedPin.Signals.Value.IsBusSignalsLabel()))
                {
                    continue;
                }

                // The pin itself is yielded if it is a trace object, otherwise its owner is. A pin
                // where neither is a trace object yields nothing.
                if (connectedPin is ITraceObject traceObject)
                {
                    yield return traceObject;
                }
                else if (connectedPin.OwnerObject is ITraceObject tr)
                {
                    yield return tr;
                }
            }
        }
        #endregion
    }
}
