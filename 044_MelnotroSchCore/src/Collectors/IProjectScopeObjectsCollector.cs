/*
 * Lets per-sheet collectors report to a project-wide index. Each Add/Remove pair takes an object's
 * text and the calling collector, with one overload per collector type, so the index knows which
 * sheets hold that text. Ports also report their bus prefixes through a separate pair.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Collectors;

internal interface IProjectScopeObjectsCollector
{
    void AddCollector(string text, NetLabelsCollector collector);
    void RemoveCollector(string text, NetLabelsCollector collector);
    void AddCollector(string text, CrossSheetConnectorsCollector collector);
    void RemoveCollector(string text, CrossSheetConnectorsCollector collector);
    void AddCollector(string text, PortsCollector collector);
    void RemoveCollector(string text, PortsCollector collector);
    void AddCollectorByBusPrefix(string busPrefix, PortsCollector collector);
    void RemoveCollectorByBusPrefix(string busPrefix, PortsCollector collector);
    void AddCollector(string text, PowerObjectsCollector collector);
    void RemoveCollector(string text, PowerObjectsCollector collector);
    void AddCollector(string text, HiddenPinsCollector collector);
    void RemoveCollector(string text, HiddenPinsCollector collector);
}
