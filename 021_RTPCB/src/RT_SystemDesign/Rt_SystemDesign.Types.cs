/*
 * Plain enums shared across the system-design code. Several members are aliases that reuse another
 * member's value, so an alias and its target compare equal and either name may appear when a value
 * is formatted.
 */
using System.Diagnostics.CodeAnalysis;
using Rt_SystemDesign;

namespace Rt_SystemDesign
{
    public enum MeasurementSystem { Metric, Imperial }
    public enum NotificationType : byte { SelectionChanged, PrimitiveChanged }

    /// <summary>
    /// Byte-backed: the seventeen unnumbered members run from Unknown = 0 to Region = 16, so the
    /// explicit values continue at 17 and ellipse reaches 29. PICTURE, RECTANGLE, eLineObject and
    /// eRegionObject reuse 9, 8, 6 and 16, and any new value must stay within 0 to 255.
    /// </summary>
    public enum ObjectType : byte
    {
        Unknown, Module, ModuleEntry, Connection, FunctionalBlock, LinkedProperty, Line, Circle, Rectangle, Picture, Text,
        Note, Document, DrawingObjects, ConnectionEntry, Arc, Region,
        // Names the callers use for these members.
        ASSEMBLY = 17,
        BaseConnectionGroup = 18,
        IDeDXMeGeometry = 19,
        LineStyle = 20,
        MODULE_ENTRY = 21,
        NOTE_ELEMENT = 22,
        ObjectSchipp = 23,
        PICTURE = Picture,
        RECTANGLE = Rectangle,
        StringGraphic = 24,
        eIDrawingObjectNote = 25,
        eIDrawingObjectPicture = 26,
        eIDrawingObjectRectangle = 27,
        eIDrawingObjectText = 28,
        eLineObject = Line,
        eRegionObject = Region,
        ellipse = 29,
    }

    public enum PinMappingType
    {
        MapByPinOrder,
        MapByOppositePinOrders,
        MapByPairs,
        // Names the callers use for these members.
        AlphaNumerical = MapByPinOrder,
        AlphaNumericalReverse = MapByOppositePinOrders,
        OddEvenSwap = MapByPairs
    }

    public enum SheetSizingMode { Standard, Custom, Template,
    // Names the callers use for these members.
    StandardSize = Standard, CustomSize = Custom, FromTemplate = Template }
    /// <summary>
    /// Local and Managed take 0 and 1, and the rest are numbered explicitly from 2 to 6, so unlike
    /// the neighbouring enums none of them aliases another.
    /// </summary>
    public enum SourceType { Local, Managed,
    // Names the callers use for these members.
    ExternalFile = 2,
    File = 3,
    ManagedDocument = 4,
    Project = 5,
    Version = 6,
}
}
