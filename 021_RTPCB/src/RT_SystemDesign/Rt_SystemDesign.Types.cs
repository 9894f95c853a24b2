using System.Diagnostics.CodeAnalysis;
using Rt_SystemDesign;

namespace Rt_SystemDesign
{
    public enum MeasurementSystem { Metric, Imperial }
    public enum NotificationType : byte { SelectionChanged, PrimitiveChanged }

    /// <summary>
    /// The values take one byte, and their meaning depends on position, so new members go at the
    /// end to keep stored or passed values stable.
    /// </summary>
    public enum ObjectType : byte
    {
        Unknown, Module, ModuleEntry, Connection, FunctionalBlock, LinkedProperty, Line, Circle, Rectangle, Picture, Text,
        Note, Document, DrawingObjects, ConnectionEntry, Arc, Region
    }

    /// <summary>
    /// The implicit values 0, 1 and 2 follow declaration order, so reordering the members changes
    /// what stored settings mean.
    /// </summary>
    public enum PinMappingType
    {
        MapByPinOrder,
        MapByOppositePinOrders,
        MapByPairs
    }

    public enum SheetSizingMode { Standard, Custom, Template }
    public enum SourceType { Local, Managed }
}
