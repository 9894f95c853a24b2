/*
 * Reads and writes schematic data objects for the V5 file format as named key/value records, by
 * overriding the per-kind Export and Import hooks of FileFormatBase. Most object methods first
 * handle a shared header through ExportDataObject/ImportDataObject, usually by way of
 * ExportGraphicalObject/ImportGraphicalObject or the entry-container helpers. They then cast the
 * object to its specific interface and handle their own keys; if the cast fails, only the header
 * is processed. Each import seeds a local with a default, passes it by ref to the serializer and
 * hands the result to a setter, so the seed is what the object gets whenever the serializer leaves
 * the variable unchanged. Sheet and library records also carry a font table, written from the
 * shared SchDataFontManager and read back into a FontIdTranslator. Several flags are packed into
 * bytes or stored negated, so each Export/Import pair must keep key names, bit layouts and
 * negations in step.
 */
using Melnotro.Sch.DataModel.Enums;
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Serialization;
using Autofac;
using RT_SchDataModel;
using RT_Workspace;
using rt_basic;
using Rt_Schematic;
using System;
using System.Linq;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.FileFormats
{
    /// <summary>
    /// Holds no fields. Every method works only on its arguments, the serializer and the
    /// SchDataFontManager singleton, so the class keeps no per-file state of its own between calls.
    /// </summary>
    public sealed class FileFormatV5 : FileFormatBase
    {
        /// <summary>
        /// Overrides the base hook so FileFormatBase can learn which format version these overrides
        /// implement. The value is a constant and does not depend on any object being processed.
        /// </summary>
        protected override TFileFormatVersion GetVersion()
        {
            return TFileFormatVersion.eFF_V5;
        }

        /// <summary>
        /// Writes the shared header through ExportGraphicalObject, then seven arc keys in a fixed
        /// order: location X and Y, radius, line width, start angle, end angle and color. ImportArc
        /// reads the same key names, so renaming a key on one side only would lose that value on
        /// load.
        /// </summary>
        protected override void ExportArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // The header goes out before the cast, so an object that is not an ISchDataArc still
            // produces the data and graphical header keys and then stops.
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataArc lISchDataArc = argObject as ISchDataArc;
            if (lISchDataArc == null)
                return;

            // GetLocation is called once for each coordinate. The two values go under separate
            // keys, which ImportArc puts back together into a single TLocation.
            argSerializer.Export_Coord(lISchDataArc.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataArc.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataArc.GetRadius(), "Radius");
            argSerializer.Export_Size(lISchDataArc.GetLineWidth(), "LineWidth");
            // Angles are doubles written through Export_Angle. Radius goes through Export_Coord
            // and line width through Export_Size as a TSize, so each value keeps its own typed
            // writer and reader.
            argSerializer.Export_Angle(lISchDataArc.GetStartAngle(), "StartAngle");
            argSerializer.Export_Angle(lISchDataArc.GetEndAngle(), "EndAngle");
            argSerializer.Export_Color(lISchDataArc.GetColor(), "Color");
        }

        /// <summary>
        /// Reads the header first, because ImportGraphicalObject also resets owner, part,
        /// selection, union and locked state, then fills the arc from its keys. Each value is
        /// seeded, passed by ref and handed to its setter at once, so whenever the serializer
        /// leaves a variable unchanged the arc gets the seed, not its earlier value.
        /// </summary>
        protected override void ImportArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataArc lISchDataArc = argObject as ISchDataArc;
            if (lISchDataArc == null)
                return;

            // Both fields are zeroed before the ref calls because C# only allows a definitely
            // assigned variable to be passed by ref. The zeros are also the location the arc gets
            // if the serializer writes neither field.
            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataArc.SetLocation(lTLocation);

            int lValue = 0;
            argSerializer.Import_Coord(ref lValue, "Radius");
            lISchDataArc.SetRadius(lValue);

            // C# lets an enum local be initialised from the literal 0. Here 0 is the line-width
            // seed that remains if Import_Size leaves the variable alone.
            TSize lTSize = 0;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataArc.SetLineWidth(lTSize);

            // Despite its name this local is a double, to match Import_Angle's ref parameter. Each
            // angle has its own local seeded with 0.0, so the end angle does not inherit the start
            // angle's value.
            double lLongInt = 0.0;
            argSerializer.Import_Angle(ref lLongInt, "StartAngle");
            lISchDataArc.SetStartAngle(lLongInt);

            double lLongInt2 = 0.0;
            argSerializer.Import_Angle(ref lLongInt2, "EndAngle");
            lISchDataArc.SetEndAngle(lLongInt2);

            // Colors are handled as uint values seeded with 0, both here and in every other import
            // in this class.
            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataArc.SetColor(lColor);
        }

        /// <summary>
        /// Uses the same key sequence as ExportArc, with SecondaryRadius added right after Radius.
        /// ImportEllipticalArc reads that extra key into its own local, so the two methods must
        /// keep it in the same slot.
        /// </summary>
        protected override void ExportEllipticalArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataEllipticalArc lISchDataEllipticalArc = argObject as ISchDataEllipticalArc;
            if (lISchDataEllipticalArc == null)
                return;

            argSerializer.Export_Coord(lISchDataEllipticalArc.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataEllipticalArc.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataEllipticalArc.GetRadius(), "Radius");
            argSerializer.Export_Coord(lISchDataEllipticalArc.GetSecondaryRadius(), "SecondaryRadius");
            argSerializer.Export_Size(lISchDataEllipticalArc.GetLineWidth(), "LineWidth");
            argSerializer.Export_Angle(lISchDataEllipticalArc.GetStartAngle(), "StartAngle");
            argSerializer.Export_Angle(lISchDataEllipticalArc.GetEndAngle(), "EndAngle");
            argSerializer.Export_Color(lISchDataEllipticalArc.GetColor(), "Color");
        }

        /// <summary>
        /// Mirrors ExportEllipticalArc: header, location, both radii, line width, angles and color,
        /// each applied to the elliptical arc as soon as it has been read.
        /// </summary>
        protected override void ImportEllipticalArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataEllipticalArc lISchDataEllipticalArc = argObject as ISchDataEllipticalArc;
            if (lISchDataEllipticalArc == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataEllipticalArc.SetLocation(lTLocation);

            int lValue = 0;
            argSerializer.Import_Coord(ref lValue, "Radius");
            lISchDataEllipticalArc.SetRadius(lValue);

            // The secondary radius has its own seed of 0 and is not derived from Radius. An
            // elliptical arc whose record leaves it unset therefore ends with a secondary radius
            // of 0, not a circle.
            int lValue2 = 0;
            argSerializer.Import_Coord(ref lValue2, "SecondaryRadius");
            lISchDataEllipticalArc.SetSecondaryRadius(lValue2);

            TSize lTSize = 0;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataEllipticalArc.SetLineWidth(lTSize);

            double lLongInt = 0.0;
            argSerializer.Import_Angle(ref lLongInt, "StartAngle");
            lISchDataEllipticalArc.SetStartAngle(lLongInt);

            double lLongInt2 = 0.0;
            argSerializer.Import_Angle(ref lLongInt2, "EndAngle");
            lISchDataEllipticalArc.SetEndAngle(lLongInt2);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataEllipticalArc.SetColor(lColor);
        }

        /// <summary>
        /// Writes the arc keys and then two fill keys, AreaColor and IsSolid, after Color.
        /// ImportPie expects them in that position.
        /// </summary>
        protected override void ExportPie(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataPie lISchDataPie = argObject as ISchDataPie;
            if (lISchDataPie == null)
                return;

            argSerializer.Export_Coord(lISchDataPie.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataPie.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataPie.GetRadius(), "Radius");
            argSerializer.Export_Size(lISchDataPie.GetLineWidth(), "LineWidth");
            argSerializer.Export_Angle(lISchDataPie.GetStartAngle(), "StartAngle");
            argSerializer.Export_Angle(lISchDataPie.GetEndAngle(), "EndAngle");
            argSerializer.Export_Color(lISchDataPie.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataPie.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataPie.GetIsSolid(), "IsSolid");
        }

        /// <summary>
        /// Fills a pie with the arc keys followed by AreaColor and IsSolid, in the order ExportPie
        /// writes them. Each setter runs even when its key supplied nothing.
        /// </summary>
        protected override void ImportPie(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataPie lISchDataPie = argObject as ISchDataPie;
            if (lISchDataPie == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataPie.SetLocation(lTLocation);

            int lValue = 0;
            argSerializer.Import_Coord(ref lValue, "Radius");
            lISchDataPie.SetRadius(lValue);

            TSize lTSize = 0;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataPie.SetLineWidth(lTSize);

            double lLongInt = 0.0;
            argSerializer.Import_Angle(ref lLongInt, "StartAngle");
            lISchDataPie.SetStartAngle(lLongInt);

            double lLongInt2 = 0.0;
            argSerializer.Import_Angle(ref lLongInt2, "EndAngle");
            lISchDataPie.SetEndAngle(lLongInt2);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataPie.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataPie.SetAreaColor(lColor2);

            // IsSolid is seeded true, so a pie whose record leaves it unset is marked solid. The
            // two colors seed to 0.
            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataPie.SetIsSolid(lBoolean);
        }

        /// <summary>
        /// An ellipse has two radii and fill settings but no angles. The record ends with IsSolid
        /// and Transparent, the last being a flag that pies do not carry.
        /// </summary>
        protected override void ExportEllipse(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataEllipse lISchDataEllipse = argObject as ISchDataEllipse;
            if (lISchDataEllipse == null)
                return;

            argSerializer.Export_Coord(lISchDataEllipse.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataEllipse.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataEllipse.GetRadius(), "Radius");
            argSerializer.Export_Coord(lISchDataEllipse.GetSecondaryRadius(), "SecondaryRadius");
            argSerializer.Export_Size(lISchDataEllipse.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataEllipse.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataEllipse.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataEllipse.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataEllipse.GetTransparent(), "Transparent");
        }

        /// <summary>
        /// Reads ellipse keys in export order. The booleans are seeded differently from each other,
        /// so an ellipse read without them comes out solid and not transparent.
        /// </summary>
        protected override void ImportEllipse(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataEllipse lISchDataEllipse = argObject as ISchDataEllipse;
            if (lISchDataEllipse == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataEllipse.SetLocation(lTLocation);

            int lValue = 0;
            argSerializer.Import_Coord(ref lValue, "Radius");
            lISchDataEllipse.SetRadius(lValue);

            int lValue2 = 0;
            argSerializer.Import_Coord(ref lValue2, "SecondaryRadius");
            lISchDataEllipse.SetSecondaryRadius(lValue2);

            TSize lTSize = 0;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataEllipse.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataEllipse.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataEllipse.SetAreaColor(lColor2);

            // The flag seeds differ: IsSolid starts true and Transparent false. An ellipse read
            // from a record with neither key is therefore solid and opaque.
            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataEllipse.SetIsSolid(lBoolean);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "Transparent");
            lISchDataEllipse.SetTransparent(lBoolean2);
        }

        /// <summary>
        /// Error markers carry only a location and a color after the header.
        /// </summary>
        protected override void ExportErrorMarker(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataErrorMarker lISchDataErrorMarker = argObject as ISchDataErrorMarker;
            if (lISchDataErrorMarker == null)
                return;

            argSerializer.Export_Coord(lISchDataErrorMarker.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataErrorMarker.GetLocation().Y, "Location.Y");
            argSerializer.Export_Color(lISchDataErrorMarker.GetColor(), "Color");
        }

        /// <summary>
        /// Restores the error marker's location and color. The header import before the cast still
        /// resets owner and part state even if the object turns out not to be an error marker.
        /// </summary>
        protected override void ImportErrorMarker(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataErrorMarker lISchDataErrorMarker = argObject as ISchDataErrorMarker;
            if (lISchDataErrorMarker == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataErrorMarker.SetLocation(lTLocation);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataErrorMarker.SetColor(lColor);
        }

        /// <summary>
        /// Clipboard containers store only a location after the header, and ImportClipBoard reads
        /// it back the same way.
        /// </summary>
        protected override void ExportClipBoard(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataClipBoardContainer lISchDataClipBoardContainer = argObject as ISchDataClipBoardContainer;
            if (lISchDataClipBoardContainer == null)
                return;

            argSerializer.Export_Coord(lISchDataClipBoardContainer.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataClipBoardContainer.GetLocation().Y, "Location.Y");
        }

        protected override void ImportClipBoard(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataClipBoardContainer lISchDataClipBoardContainer = argObject as ISchDataClipBoardContainer;
            if (lISchDataClipBoardContainer == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataClipBoardContainer.SetLocation(lTLocation);
        }

        /// <summary>
        /// Pin records do not use ExportGraphicalObject. They write owner index, part id and
        /// display mode directly, pack seven flags into one byte, and add optional packed bytes for
        /// custom name and designator text. Keys up to SwapIdPair use the regular writers; the
        /// optional blocks and the three fields after them use ASCII-only writers.
        /// </summary>
        protected override void ExportPin(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // For a non-pin object nothing at all is written, not even an owner index, unlike most
            // exporters here, which emit the header before the cast.
            ISchDataPin lISchDataPin = argObject as ISchDataPin;
            if (lISchDataPin == null)
            {
                return;
            }
            // Because the graphical header is skipped, a pin record has no SelectionMemory,
            // UnionIndex, IsNotAccesible, IndexInSheet or GraphicallyLocked keys. Accessibility
            // and locking travel inside PinConglomerate instead.
            argSerializer.Export_LongInt(lISchDataPin.GetOwnerIndexForSave(), "OwnerIndex");
            argSerializer.Export_ShortInt(lISchDataPin.GetOwnerPartId(), "OwnerPartId");
            argSerializer.Export_Byte(lISchDataPin.GetOwnerPartDisplayMode(), "OwnerPartDisplayMode");
            // The four IEEE symbol slots are each narrowed to a byte, and ImportPin casts them
            // back to TIeeeSymbol. Their key names use the capitalisation "SymBol", which both
            // sides must keep.
            argSerializer.Export_Byte((byte)lISchDataPin.GetSymbolInnerEdge(), "SymBol_InnerEdge");
            argSerializer.Export_Byte((byte)lISchDataPin.GetSymbolOuterEdge(), "SymBol_OuterEdge");
            argSerializer.Export_Byte((byte)lISchDataPin.GetSymbolInner(), "SymBol_Inner");
            argSerializer.Export_Byte((byte)lISchDataPin.GetSymbolOuter(), "SymBol_Outer");
            argSerializer.Export_DynamicString(lISchDataPin.GetDescription(), "Description");
            argSerializer.Export_Byte((byte)lISchDataPin.GetFormalType(), "FormalType");
            // Electrical type has its own typed writer, while formal type just above is cast to a
            // byte.
            argSerializer.Export_PinElectrical(lISchDataPin.GetElectrical(), "Electrical");
            // PinConglomerate layout: bits 0 and 1 hold the orientation value cast to a byte, and
            // 4, 8, 16, 32, 64 and 128 add flags. Example: orientation value 1 on a hidden pin
            // that shows its name gives 1 + 4 + 8 = 13. An orientation value above 3 would spill
            // into the flag bits, since nothing masks it here.
            byte b;
            b = (byte)lISchDataPin.GetOrientation();
            if (lISchDataPin.GetIsHidden())
                b |= 4;

            if (lISchDataPin.GetShowName())
                b |= 8;

            if (lISchDataPin.GetShowDesignator())
                b |= 16;

            // Accessibility is stored negated. Bit 32 set means not accessible, so a conglomerate
            // of 0 reads back as accessible.
            if (!lISchDataPin.GetIsAccessible())
                b |= 32;

            // Bit 64 is written from the graphically-locked state, but ImportPin does not read it
            // and always clears that state on load.
            if (lISchDataPin.GetGraphicallyLocked())
                b |= 64;

            // Bit 128 carries the additional-list owner flag, which ImportPin restores from the
            // same bit.
            if (lISchDataPin.GetOwnerIndexForSaveAdditionalList())
                b |= 128;

            argSerializer.Export_Byte(b, "PinConglomerate");
            argSerializer.Export_Coord(lISchDataPin.GetPinLength(), "PinLength");
            argSerializer.Export_Coord(lISchDataPin.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataPin.GetLocation().Y, "Location.Y");
            argSerializer.Export_Color(lISchDataPin.GetColor(), "Color");
            argSerializer.Export_DynamicString(lISchDataPin.GetName(), "Name");
            argSerializer.Export_DynamicString(lISchDataPin.GetDesignator(), "Designator");
            // SwapIdPin, SwapIDPart and DefaultValue go through Export_String. SwapIdPair is the
            // first value written with an ASCII-only writer.
            argSerializer.Export_String(lISchDataPin.GetSwapIdPin(), "SwapIdPin");
            argSerializer.Export_String(lISchDataPin.GetSwapIdPartAndPartPin(), "SwapIDPart");
            argSerializer.Export_String(lISchDataPin.GetDefaultValue(), "DefaultValue");
            argSerializer.Export_ASCIIOnlyString(lISchDataPin.GetSwapIdPair(), "SwapIdPair");
            // The name conglomerate is written only when position mode or font mode is custom.
            // With both standard no key appears, and ImportPin's seed of 0 turns back into
            // standard for both. Layout: bit 0 custom position, bit 1 pivot anchor, bits 2 and 3
            // the relative rotation, bit 4 custom font. Example: custom position, pivot, rotation
            // 3 and custom font give 1 + 2 + 12 + 16 = 31.
            if ((lISchDataPin.GetNamePositionMode() == TPinItemMode.ePirM_Custom) || (lISchDataPin.GetNameFontMode() == TPinItemMode.ePirM_Custom))
            {
                b = 0;
                if (lISchDataPin.GetNamePositionMode() == TPinItemMode.ePirM_Custom)
                {
                    b |= 1;
                    if (lISchDataPin.GetNameCustomRotationAnchor() == TPinTextRotationAnchor.ePirTRA_Pivot)
                        b |= 0x2;

                    // The relative rotation is shifted into bits 2 and 3 and masked with 0xC, so
                    // only its low two bits survive. Value 3 becomes 12, and a value of 5 would
                    // become 4 and read back as 1.
                    b = (byte)(b | (((byte)lISchDataPin.GetNameCustomRotationRelative() << 2) & 0xC));
                }

                if (lISchDataPin.GetNameFontMode() == TPinItemMode.ePirM_Custom)
                    b |= 0x10;

                // The byte goes out before the optional values because ImportPin decides from its
                // bits whether to read the margin, font id and color keys that follow.
                argSerializer.Export_ASCIIOnlyByte(b, "PinName_PositionConglomerate");
                // The margin is written only for a custom position, which is exactly when
                // ImportPin finds bit 0 set and reads it.
                if (lISchDataPin.GetNamePositionMode() == TPinItemMode.ePirM_Custom)
                    argSerializer.Export_ASCIIOnlyCoord(lISchDataPin.GetNameCustomPositionMargin(), "Name_CustomPosition_Margin");

                if (lISchDataPin.GetNameFontMode() == TPinItemMode.ePirM_Custom)
                {
                    // A custom name font is stored as a font id plus its own color. Both are
                    // present only while the name font mode is custom, matching bit 4 of the byte
                    // above.
                    argSerializer.Export_ASCIIOnlyFontID(lISchDataPin.GetNameCustomFontID(), "Name_CustomFontID");
                    argSerializer.Export_ASCIIOnlyColor(lISchDataPin.GetNameCustomColor(), "Name_CustomColor");
                }
            }

            // The designator uses the same conditional packing as the name but under its own keys,
            // so the two custom text settings can be present independently.
            if ((lISchDataPin.GetDesignatorPositionMode() == TPinItemMode.ePirM_Custom) || (lISchDataPin.GetDesignatorFontMode() == TPinItemMode.ePirM_Custom))
            {
                b = 0;
                if (lISchDataPin.GetDesignatorPositionMode() == TPinItemMode.ePirM_Custom)
                {
                    b |= 1;
                    if (lISchDataPin.GetDesignatorCustomRotationAnchor() == TPinTextRotationAnchor.ePirTRA_Pivot)
                        b |= 0x2;

                    // Same layout as the name byte: bit 0 custom position, bit 1 pivot anchor,
                    // bits 2 and 3 relative rotation, bit 4 custom font.
                    b = (byte)(b | (((byte)lISchDataPin.GetDesignatorCustomRotationRelative() << 2) & 0xC));
                }

                if (lISchDataPin.GetDesignatorFontMode() == TPinItemMode.ePirM_Custom)
                    b |= 0x10;

                argSerializer.Export_ASCIIOnlyByte(b, "PinDesignator_PositionConglomerate");
                if (lISchDataPin.GetDesignatorPositionMode() == TPinItemMode.ePirM_Custom)
                    argSerializer.Export_ASCIIOnlyCoord(lISchDataPin.GetDesignatorCustomPositionMargin(), "Designator_CustomPosition_Margin");

                if (lISchDataPin.GetDesignatorFontMode() == TPinItemMode.ePirM_Custom)
                {
                    argSerializer.Export_ASCIIOnlyFontID(lISchDataPin.GetDesignatorCustomFontID(), "Designator_CustomFontID");
                    argSerializer.Export_ASCIIOnlyColor(lISchDataPin.GetDesignatorCustomColor(), "Designator_CustomColor");
                }
            }

            // The symbol line width is narrowed to a byte and cast back to TSize by ImportPin.
            argSerializer.Export_ASCIIOnlyByte((byte)lISchDataPin.GetSymbolLineWidth(), "SymBol_LineWidth");
            argSerializer.Export_ASCIIOnlyCoord(lISchDataPin.GetPinPackageLength(), "PinPackageLength");
            // Package length and propagation delay come after the optional blocks, so they follow
            // whichever name and designator keys were emitted.
            argSerializer.Export_ASCIIOnlyDouble(lISchDataPin.GetPropagationDelay(), "PinPropagationDelay");
            // The unique id is written only when the serializer is a SchDataSerializer whose file
            // id is eSchComponent. Other serializers and files leave it out, and ImportPin applies
            // the same test before reading it.
            SchDataSerializer lSchDataSerializer = argSerializer as SchDataSerializer;
            SchDataSerializer schDataSerializer = lSchDataSerializer;
            if ((lSchDataSerializer != null) && (schDataSerializer.GetFileId() == Rt_Schematic.TObjectId.eSchComponent))
            {
                argSerializer.Export_DynamicString(lISchDataPin.GetUniqueId(), "UniqueID");
            }
        }

        /// <summary>
        /// Reads the keys ExportPin writes, in the same order, and unpacks the flag bytes. Nearly
        /// every setter runs whether or not its key produced a value, so the pin's previous values
        /// are replaced by the seeds. The exceptions are the custom margins, the custom fonts and
        /// colors, and UniqueID, which are set only when their conditions hold.
        /// </summary>
        protected override void ImportPin(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ISchDataPin lISchDataPin = argObject as ISchDataPin;
            if (lISchDataPin == null)
            {
                return;
            }
            int lLongInt2 = 0;
            argSerializer.Import_LongInt(ref lLongInt2, "OwnerIndex");
            lISchDataPin.SetOwnerIndexForSave(lLongInt2);
            // The part id is seeded with -1 here, while ImportGraphicalObject seeds it with 0 for
            // other objects.
            int lShortInt2 = -1;
            argSerializer.Import_ShortInt(ref lShortInt2, "OwnerPartId");
            lISchDataPin.SetOwnerPartId((int)lShortInt2);
            byte lByte2 = 0;
            argSerializer.Import_Byte(ref lByte2, "OwnerPartDisplayMode");
            lISchDataPin.SetOwnerPartDisplayMode(lByte2);
            byte lByte4 = 0;
            argSerializer.Import_Byte(ref lByte4, "SymBol_InnerEdge");
            lISchDataPin.SetSymbolInnerEdge((TIeeeSymbol)lByte4);
            byte lByte6 = 0;
            argSerializer.Import_Byte(ref lByte6, "SymBol_OuterEdge");
            lISchDataPin.SetSymbolOuterEdge((TIeeeSymbol)lByte6);
            byte lByte8 = 0;
            argSerializer.Import_Byte(ref lByte8, "SymBol_Inner");
            lISchDataPin.SetSymbolInner((TIeeeSymbol)lByte8);
            byte lByte10 = 0;
            argSerializer.Import_Byte(ref lByte10, "SymBol_Outer");
            lISchDataPin.SetSymbolOuter((TIeeeSymbol)lByte10);
            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "Description");
            lISchDataPin.SetDescription(lString2);
            byte lByte12 = 0;
            argSerializer.Import_Byte(ref lByte12, "FormalType");
            // Formal type and the four symbols are cast from bytes, so any byte value is accepted
            // and stored as an enum value, including values the enums do not name.
            lISchDataPin.SetFormalType((TStdLogicState)lByte12);
            // Electrical type is seeded Passive, so that is what a pin gets when the serializer
            // leaves the value unset.
            TPinElectrical lTPinElectrical = TPinElectrical.ePirE_Passive;
            argSerializer.Import_PinElectrical(ref lTPinElectrical, "Electrical");
            lISchDataPin.SetElectrical(lTPinElectrical);
            // A seed of 0 gives orientation value 0, visible, no name, no designator and
            // accessible. Example: 45 = 32 + 8 + 4 + 1 gives orientation value 1, hidden true,
            // show name true, show designator false and accessible false.
            byte lByte13 = 0;
            argSerializer.Import_Byte(ref lByte13, "PinConglomerate");
            lISchDataPin.SetOrientation((TRotationBy90)(lByte13 & 3));
            lISchDataPin.SetIsHidden((lByte13 & 4) != 0);
            lISchDataPin.SetShowName((lByte13 & 8) != 0);
            lISchDataPin.SetShowDesignator((lByte13 & 16) != 0);
            lISchDataPin.SetIsAccessible((lByte13 & 32) == 0);
            // Graphical locking is always cleared here, whatever bit 64 of the conglomerate holds.
            lISchDataPin.SetGraphicallyLocked(false);
            lISchDataPin.SetOwnerIndexForSaveAdditionalList((lByte13 & 128) != 0);
            // Pin length is seeded with 30, unlike most coordinates in this class, which are
            // seeded with 0.
            int lValue = 30;
            argSerializer.Import_Coord(ref lValue, "PinLength");
            lISchDataPin.SetPinLength(lValue);
            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataPin.SetLocation(lTLocation);
            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "Color");
            lISchDataPin.SetColor(lColor2);
            // Name, designator and the two swap ids are seeded with the string "0"; default value
            // and swap pair are seeded empty.
            string lString3 = "0";
            argSerializer.Import_DynamicString(ref lString3, "Name");
            lISchDataPin.SetName(lString3);
            string lString4 = "0";
            argSerializer.Import_DynamicString(ref lString4, "Designator");
            lISchDataPin.SetDesignator(lString4);
            string lString5 = "0";
            argSerializer.Import_String(ref lString5, "SwapIdPin");
            lISchDataPin.SetSwapIdPin(lString5);
            string lString6 = "0";
            argSerializer.Import_DynamicString(ref lString6, "SwapIDPart");
            lISchDataPin.SetSwapIdPartAndPartPin(lString6);
            string lString7 = string.Empty;
            argSerializer.Import_DynamicString(ref lString7, "DefaultValue");
            lISchDataPin.SetDefaultValue(lString7);
            string lString8 = string.Empty;
            argSerializer.Import_ASCIIOnlyString(ref lString8, "SwapIdPair");
            lISchDataPin.SetSwapIdPair(lString8);
            // A seed of 0 means both modes become standard when the record has no name
            // conglomerate, which is the case ExportPin produces for a pin with standard name
            // text.
            byte lConglomerate3 = 0;
            argSerializer.Import_ASCIIOnlyByte(ref lConglomerate3, "PinName_PositionConglomerate");
            if ((lConglomerate3 & 1) != 0)
            {
                lISchDataPin.SetNamePositionMode(TPinItemMode.ePirM_Custom);

                // Bit 1 selects Pivot and its absence BottomLeft. Since ExportPin sets the bit
                // only for Pivot, any other anchor saved by a pin comes back as BottomLeft.
                TPinTextRotationAnchor lTPinTextRotationAnchor4 = (((int)(lConglomerate3 & 2) != 0) ? TPinTextRotationAnchor.ePirTRA_Pivot : TPinTextRotationAnchor.ePirTRA_BottomLeft);
                lISchDataPin.SetNameCustomRotationAnchor(lTPinTextRotationAnchor4);

                // Masking with 0xC and shifting right by 2 recovers the rotation. Example: byte 31
                // gives (31 & 12) >> 2 = 3.
                TRotationBy90 lTRotationBy4 = (TRotationBy90)(((int)lConglomerate3 & 0xC) >> 2);
                lISchDataPin.SetNameCustomRotationRelative(lTRotationBy4);
                // The margin is read only inside this branch, matching ExportPin, which writes it
                // only for a custom position.
                int lValue5 = 0;
                argSerializer.Import_ASCIIOnlyCoord(ref lValue5, "Name_CustomPosition_Margin");
                lISchDataPin.SetNameCustomPositionMargin(lValue5);
            }
            else
            {
                lISchDataPin.SetNamePositionMode(TPinItemMode.ePirM_Standard);
            }

            // Bit 4 decides the font mode on its own, so a custom font can appear without a custom
            // position and the other way round.
            if ((lConglomerate3 & 0x10) != 0)
            {
                lISchDataPin.SetNameFontMode(TPinItemMode.ePirM_Custom);
                int lValue7 = 0;
                argSerializer.Import_ASCIIOnlyFontID(ref lValue7, "Name_CustomFontID");
                lISchDataPin.SetNameCustomFontID(lValue7);
                uint lValue8 = 0;
                argSerializer.Import_ASCIIOnlyColor(ref lValue8, "Name_CustomColor");
                lISchDataPin.SetNameCustomColor(lValue8);
            }
            else
            {
                lISchDataPin.SetNameFontMode(TPinItemMode.ePirM_Standard);
            }

            // Same unpacking for the designator, with its own seed of 0 so a record without the
            // key gives standard designator modes.
            byte lConglomerate7 = 0;
            argSerializer.Import_ASCIIOnlyByte(ref lConglomerate7, "PinDesignator_PositionConglomerate");
            if ((lConglomerate7 & 1) != 0)
            {
                lISchDataPin.SetDesignatorPositionMode(TPinItemMode.ePirM_Custom);

                TPinTextRotationAnchor lTPinTextRotationAnchor8 = (((int)(lConglomerate7 & 2) != 0) ? TPinTextRotationAnchor.ePirTRA_Pivot : TPinTextRotationAnchor.ePirTRA_BottomLeft);
                lISchDataPin.SetDesignatorCustomRotationAnchor(lTPinTextRotationAnchor8);

                TRotationBy90 lTRotationBy8 = (TRotationBy90)(((int)lConglomerate7 & 0xC) >> 2);
                lISchDataPin.SetDesignatorCustomRotationRelative(lTRotationBy8);
                int lValue9 = 0;
                argSerializer.Import_ASCIIOnlyCoord(ref lValue9, "Designator_CustomPosition_Margin");
                lISchDataPin.SetDesignatorCustomPositionMargin(lValue9);
            }
            else
            {
                lISchDataPin.SetDesignatorPositionMode(TPinItemMode.ePirM_Standard);
            }

            if ((lConglomerate7 & 0x10) != 0)
            {
                lISchDataPin.SetDesignatorFontMode(TPinItemMode.ePirM_Custom);
                int lValue11 = 0;
                argSerializer.Import_ASCIIOnlyFontID(ref lValue11, "Designator_CustomFontID");
                lISchDataPin.SetDesignatorCustomFontID(lValue11);
                uint lValue12 = 0;
                argSerializer.Import_ASCIIOnlyColor(ref lValue12, "Designator_CustomColor");
                lISchDataPin.SetDesignatorCustomColor(lValue12);
            }
            else
            {
                lISchDataPin.SetDesignatorFontMode(TPinItemMode.ePirM_Standard);
            }

            byte lByte22 = 0;
            argSerializer.Import_ASCIIOnlyByte(ref lByte22, "SymBol_LineWidth");
            // The byte read is cast straight to TSize, undoing the narrowing in ExportPin.
            lISchDataPin.SetSymbolLineWidth((TSize)lByte22);
            int lValue14 = 0;
            argSerializer.Import_ASCIIOnlyCoord(ref lValue14, "PinPackageLength");
            lISchDataPin.SetPinPackageLength(lValue14);
            double lDouble2 = 0.0;
            argSerializer.Import_ASCIIOnlyDouble(ref lDouble2, "PinPropagationDelay");
            lISchDataPin.SetPropagationDelay(lDouble2);
            // Mirrors the export condition, so UniqueID is read only from component files through
            // a SchDataSerializer, and the pin keeps its current unique id otherwise.
            SchDataSerializer lSchDataSerializer2 = argSerializer as SchDataSerializer;
            SchDataSerializer schDataSerializer = lSchDataSerializer2;
            if ((lSchDataSerializer2 != null) && (schDataSerializer.GetFileId() == Rt_Schematic.TObjectId.eSchComponent))
            {
                string lString21 = string.Empty;
                argSerializer.Import_DynamicString(ref lString21, "UniqueID");
                lISchDataPin.SetUniqueId(lString21);
            }
        }

        /// <summary>
        /// Writes the port header and then its style, I/O type, alignment, geometry, colors, font
        /// and strings. ImportPort reads AreaColor and TextColor before FontID; each is looked up
        /// by its own key name.
        /// </summary>
        protected override void ExportPort(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataPort lISchDataPort = argObject as ISchDataPort;
            if (lISchDataPort == null)
                return;

            // The style is written as stored; ImportPort narrows it to one of two values when
            // reading.
            argSerializer.Export_PortArrowStyle(lISchDataPort.GetStyle(), "Style");
            argSerializer.Export_PortIO(lISchDataPort.GetIOType(), "IOType");
            argSerializer.Export_HorizontalAlign(lISchDataPort.GetAlignment(), "Alignment");
            argSerializer.Export_Coord(lISchDataPort.GetWidth(), "Width");
            argSerializer.Export_Coord(lISchDataPort.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataPort.GetLocation().Y, "Location.Y");
            argSerializer.Export_Color(lISchDataPort.GetColor(), "Color");
            argSerializer.Export_FontID(lISchDataPort.GetFontID(), "FontID");
            argSerializer.Export_Color(lISchDataPort.GetAreaColor(), "AreaColor");
            argSerializer.Export_Color(lISchDataPort.GetTextColor(), "TextColor");
            argSerializer.Export_DynamicString(lISchDataPort.GetName(), "Name");
            argSerializer.Export_DynamicString(lISchDataPort.GetHarnessType(), "HarnessType");
            argSerializer.Export_DynamicString(lISchDataPort.GetUniqueId(), "UniqueID");
            argSerializer.Export_Coord(lISchDataPort.GetHeight(), "Height");
            argSerializer.Export_Size(lISchDataPort.GetBorderWidth(), "BorderWidth");
            argSerializer.Export_Boolean(lISchDataPort.GetAutoSize(), "AutoSize");
        }

        /// <summary>
        /// Restores a port, normalising its arrow style and replacing a non-positive height with a
        /// large default before the setters run.
        /// </summary>
        protected override void ImportPort(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataPort lISchDataPort = argObject as ISchDataPort;
            if (lISchDataPort == null)
                return;

            TPortArrowStyle lTPortArrowStyle = TPortArrowStyle.ePortArrowStyle_None;
            argSerializer.Import_PortArrowStyle(ref lTPortArrowStyle, "Style");
            // Four styles, None, Right_Away, Right and Left_Within, collapse to None, and every
            // other value becomes Left_Away. A port saved with any other style therefore reloads
            // as Left_Away.
            lTPortArrowStyle = ((lTPortArrowStyle == TPortArrowStyle.ePortArrowStyle_None || lTPortArrowStyle == TPortArrowStyle.ePortArrowStyle_Right_Away ||
                lTPortArrowStyle == TPortArrowStyle.ePortArrowStyle_Right || lTPortArrowStyle == TPortArrowStyle.ePortArrowStyle_Left_Within) ?
                TPortArrowStyle.ePortArrowStyle_None : TPortArrowStyle.ePortArrowStyle_Left_Away);
            lISchDataPort.SetStyle(lTPortArrowStyle);

            TPortIO lTPortIO = TPortIO.ePortIO_Unspecified;
            argSerializer.Import_PortIO(ref lTPortIO, "IOType");
            lISchDataPort.SetIOType(lTPortIO);

            THorizontalAlign lTHorizontalAlign = THorizontalAlign.eHorzAlign_Left;
            argSerializer.Import_HorizontalAlign(ref lTHorizontalAlign, "Alignment");
            lISchDataPort.SetAlignment(lTHorizontalAlign);

            // Width is seeded with 50, the value a port keeps when the serializer leaves it unset.
            int lValue = 50;
            argSerializer.Import_Coord(ref lValue, "Width");
            lISchDataPort.SetWidth(lValue);

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataPort.SetLocation(pLocation);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataPort.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataPort.SetAreaColor(lColor2);

            uint lColor3 = 0;
            argSerializer.Import_Color(ref lColor3, "TextColor");
            lISchDataPort.SetTextColor(lColor3);

            // The font id is seeded with 1 here and in the other text objects; ImportPower is the
            // one that seeds 0.
            int lValue2 = 1;
            argSerializer.Import_FontID(ref lValue2, "FontID");
            lISchDataPort.SetFontID(lValue2);

            // The seed "Port" becomes the port's name when the serializer leaves the value
            // unchanged.
            string lString = "Port";
            argSerializer.Import_DynamicString(ref lString, "Name");
            lISchDataPort.SetName(lString);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "HarnessType");
            lISchDataPort.SetHarnessType(lString2);

            string lString3 = string.Empty;
            argSerializer.Import_DynamicString(ref lString3, "UniqueID");
            lISchDataPort.SetUniqueId(lString3);

            int num = 0;
            argSerializer.Import_Coord(ref num, "Height");
            // Any height of zero or below is replaced by 1000000. Example: 0 and -5 both become
            // 1000000, while 40 stays 40.
            num = ((num > 0) ? num : 1000000);
            lISchDataPort.SetHeight(num);

            // The border width seed is the smallest size, and AutoSize starts false.
            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "BorderWidth");
            lISchDataPort.SetBorderWidth(lTSize);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "AutoSize");
            lISchDataPort.SetAutoSize(lBoolean);
        }

        /// <summary>
        /// Junctions carry location, size, color, lock state and unique id after the header.
        /// </summary>
        protected override void ExportJunction(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataJunction lISchDataJunction = argObject as ISchDataJunction;
            if (lISchDataJunction == null)
                return;

            argSerializer.Export_Coord(lISchDataJunction.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataJunction.GetLocation().Y, "Location.Y");
            argSerializer.Export_Size(lISchDataJunction.GetSize(), "Size");
            argSerializer.Export_Color(lISchDataJunction.GetColor(), "Color");
            argSerializer.Export_Boolean(lISchDataJunction.GetLocked(), "Locked");
            argSerializer.Export_DynamicString(lISchDataJunction.GetUniqueId(), "UniqueID");
        }

        protected override void ImportJunction(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataJunction lISchDataJunction = argObject as ISchDataJunction;
            if (lISchDataJunction == null)
                return;

            TLocation lTLocation2;
            lTLocation2.X = 0;
            lTLocation2.Y = 0;
            argSerializer.Import_Coord(ref lTLocation2.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation2.Y, "Location.Y");
            lISchDataJunction.SetLocation(lTLocation2);

            // Despite its name this is an ordinary local, the seed for the junction size.
            TSize gSchStdJunctionSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref gSchStdJunctionSize, "Size");
            lISchDataJunction.SetSize(gSchStdJunctionSize);

            uint lColor3 = 0;
            argSerializer.Import_Color(ref lColor3, "Color");
            lISchDataJunction.SetColor(lColor3);

            // Locked is seeded true, so a junction whose record leaves it unset loads as locked.
            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "Locked");
            lISchDataJunction.SetLocked(lBoolean);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataJunction.SetUniqueId(lString);
        }

        /// <summary>
        /// Label records hold location, orientation, justification, color, font, text, mirroring
        /// and a URL. Hyperlinks reuse this method and its import twin unchanged.
        /// </summary>
        protected override void ExportLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataLabel lISchDataLabel = argObject as ISchDataLabel;
            if (lISchDataLabel == null)
                return;

            argSerializer.Export_Coord(lISchDataLabel.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataLabel.GetLocation().Y, "Location.Y");
            argSerializer.Export_RotationBy90(lISchDataLabel.GetOrientation(), "Orientation");
            argSerializer.Export_TextJustification(lISchDataLabel.GetJustification(), "Justification");
            argSerializer.Export_Color(lISchDataLabel.GetColor(), "Color");
            argSerializer.Export_FontID(lISchDataLabel.GetFontID(), "FontID");
            argSerializer.Export_DynamicString(lISchDataLabel.GetText(), "Text");
            argSerializer.Export_Boolean(lISchDataLabel.GetIsMirrored(), "IsMirrored");
            argSerializer.Export_DynamicString(lISchDataLabel.GetUrl(), "URL");
        }

        /// <summary>
        /// Reads label keys in export order and sets each value on the label right after reading
        /// it.
        /// </summary>
        protected override void ImportLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataLabel lISchDataLabel = argObject as ISchDataLabel;
            if (lISchDataLabel == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataLabel.SetLocation(lTLocation);

            // The orientation, justification and font seeds, eRotate0, eJustify_BottomLeft and 1,
            // are shared by all the text-like objects in this class.
            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataLabel.SetOrientation(lTRotationBy);

            TTextJustification lTTextJustification = TTextJustification.eJustify_BottomLeft;
            argSerializer.Import_TextJustification(ref lTTextJustification, "Justification");
            lISchDataLabel.SetJustification(lTTextJustification);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataLabel.SetColor(lColor);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataLabel.SetFontID(lValue);

            // The text is seeded with "Text", so a label read without that value shows that word
            // rather than an empty string.
            string lString = "Text";
            argSerializer.Import_DynamicString(ref lString, "Text");
            lISchDataLabel.SetText(lString);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsMirrored");
            lISchDataLabel.SetIsMirrored(lBoolean);

            // The URL is read last, mirroring ExportLabel; net labels put UniqueID in that final
            // slot instead.
            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "URL");
            lISchDataLabel.SetUrl(lString2);
        }

        /// <summary>
        /// Hyperlinks have no keys of their own and are written exactly as labels, so the object
        /// must satisfy ISchDataLabel for anything beyond the header to be saved.
        /// </summary>
        protected override void ExportHyperlink(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportLabel(argSerializer, argObject);
        }

        /// <summary>
        /// Reads a hyperlink as a label, the counterpart of ExportHyperlink.
        /// </summary>
        protected override void ImportHyperlink(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportLabel(argSerializer, argObject);
        }

        /// <summary>
        /// Same keys as a label, except that the final URL is replaced by UniqueID.
        /// </summary>
        protected override void ExportNetLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataNetLabel lISchDataNetLabel = argObject as ISchDataNetLabel;
            if (lISchDataNetLabel == null)
                return;

            argSerializer.Export_Coord(lISchDataNetLabel.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataNetLabel.GetLocation().Y, "Location.Y");
            argSerializer.Export_RotationBy90(lISchDataNetLabel.GetOrientation(), "Orientation");
            argSerializer.Export_TextJustification(lISchDataNetLabel.GetJustification(), "Justification");
            argSerializer.Export_Color(lISchDataNetLabel.GetColor(), "Color");
            argSerializer.Export_FontID(lISchDataNetLabel.GetFontID(), "FontID");
            argSerializer.Export_DynamicString(lISchDataNetLabel.GetText(), "Text");
            argSerializer.Export_Boolean(lISchDataNetLabel.GetIsMirrored(), "IsMirrored");
            argSerializer.Export_DynamicString(lISchDataNetLabel.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores a net label. Apart from the text seed and the final UniqueID key, this matches
        /// ImportLabel.
        /// </summary>
        protected override void ImportNetLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataNetLabel lISchDataNetLabel = argObject as ISchDataNetLabel;
            if (lISchDataNetLabel == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataNetLabel.SetLocation(lTLocation);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataNetLabel.SetOrientation(lTRotationBy);

            TTextJustification lTTextJustification = TTextJustification.eJustify_BottomLeft;
            argSerializer.Import_TextJustification(ref lTTextJustification, "Justification");
            lISchDataNetLabel.SetJustification(lTTextJustification);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataNetLabel.SetColor(lColor);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataNetLabel.SetFontID(lValue);

            // The seed "NetLabel" becomes the text when the serializer leaves the value unchanged.
            string lString = "NetLabel";
            argSerializer.Import_DynamicString(ref lString, "Text");
            lISchDataNetLabel.SetText(lString);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsMirrored");
            lISchDataNetLabel.SetIsMirrored(lBoolean);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "UniqueID");
            lISchDataNetLabel.SetUniqueId(lString2);
        }

        /// <summary>
        /// Sheet file name records add hidden state, auto positioning and text anchors to the
        /// label-like keys.
        /// </summary>
        protected override void ExportSheetFileName(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataSheetFileName lISchDataSheetFileName = argObject as ISchDataSheetFileName;
            if (lISchDataSheetFileName == null)
                return;

            argSerializer.Export_Coord(lISchDataSheetFileName.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataSheetFileName.GetLocation().Y, "Location.Y");
            argSerializer.Export_RotationBy90(lISchDataSheetFileName.GetOrientation(), "Orientation");
            argSerializer.Export_TextJustification(lISchDataSheetFileName.GetJustification(), "Justification");
            argSerializer.Export_Color(lISchDataSheetFileName.GetColor(), "Color");
            argSerializer.Export_FontID(lISchDataSheetFileName.GetFontID(), "FontID");
            argSerializer.Export_Boolean(lISchDataSheetFileName.GetIsHidden(), "IsHidden");
            argSerializer.Export_DynamicString(lISchDataSheetFileName.GetText(), "Text");
            argSerializer.Export_Boolean(lISchDataSheetFileName.GetIsMirrored(), "IsMirrored");
            // Auto positioning is stored negated under NotAutoPosition. An auto-positioned object
            // writes false, and the importer's seed of false also gives auto positioning.
            argSerializer.Export_Boolean(!lISchDataSheetFileName.GetAutoPosition(), "NotAutoPosition");
            argSerializer.Export_TextHorizontalAnchor(lISchDataSheetFileName.GetTextHorzAnchor(), "TextHorzAnchor");
            argSerializer.Export_TextVerticalAnchor(lISchDataSheetFileName.GetTextVertAnchor(), "TextVertAnchor");
        }

        /// <summary>
        /// Reads keys in export order and negates NotAutoPosition back into the auto-position
        /// setting.
        /// </summary>
        protected override void ImportSheetFileName(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataSheetFileName lISchDataSheetFileName = argObject as ISchDataSheetFileName;
            if (lISchDataSheetFileName == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataSheetFileName.SetLocation(lTLocation);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataSheetFileName.SetOrientation(lTRotationBy);

            TTextJustification lTTextJustification = TTextJustification.eJustify_BottomLeft;
            argSerializer.Import_TextJustification(ref lTTextJustification, "Justification");
            lISchDataSheetFileName.SetJustification(lTTextJustification);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataSheetFileName.SetColor(lColor);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataSheetFileName.SetFontID(lValue);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsHidden");
            lISchDataSheetFileName.SetIsHidden(lBoolean);

            // The text is seeded empty here, unlike labels and net labels, which seed placeholder
            // words.
            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "Text");
            lISchDataSheetFileName.SetText(lString);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "IsMirrored");
            lISchDataSheetFileName.SetIsMirrored(lBoolean2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "NotAutoPosition");
            lISchDataSheetFileName.SetAutoPosition(!lBoolean3);

            TTextHorzAnchor lTTextHorzAnchor = TTextHorzAnchor.eTextHAnchor_Left;
            argSerializer.Import_TextHorizontalAnchor(ref lTTextHorzAnchor, "TextHorzAnchor");
            lISchDataSheetFileName.SetTextHorzAnchor(lTTextHorzAnchor);

            TTextVertAnchor lTTextVertAnchor = TTextVertAnchor.eTextVAnchor_Top;
            argSerializer.Import_TextVerticalAnchor(ref lTTextVertAnchor, "TextVertAnchor");
            lISchDataSheetFileName.SetTextVertAnchor(lTTextVertAnchor);
        }

        /// <summary>
        /// Sheet names use exactly the same key set and order as sheet file names.
        /// </summary>
        protected override void ExportSheetName(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataSheetName lISchDataSheetName = argObject as ISchDataSheetName;
            if (lISchDataSheetName == null)
                return;

            argSerializer.Export_Coord(lISchDataSheetName.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataSheetName.GetLocation().Y, "Location.Y");
            argSerializer.Export_RotationBy90(lISchDataSheetName.GetOrientation(), "Orientation");
            argSerializer.Export_TextJustification(lISchDataSheetName.GetJustification(), "Justification");
            argSerializer.Export_Color(lISchDataSheetName.GetColor(), "Color");
            argSerializer.Export_FontID(lISchDataSheetName.GetFontID(), "FontID");
            argSerializer.Export_Boolean(lISchDataSheetName.GetIsHidden(), "IsHidden");
            argSerializer.Export_DynamicString(lISchDataSheetName.GetText(), "Text");
            argSerializer.Export_Boolean(lISchDataSheetName.GetIsMirrored(), "IsMirrored");
            argSerializer.Export_Boolean(!lISchDataSheetName.GetAutoPosition(), "NotAutoPosition");
            argSerializer.Export_TextHorizontalAnchor(lISchDataSheetName.GetTextHorzAnchor(), "TextHorzAnchor");
            argSerializer.Export_TextVerticalAnchor(lISchDataSheetName.GetTextVertAnchor(), "TextVertAnchor");
        }

        /// <summary>
        /// Counterpart of ExportSheetName, with identical seeds and the same negation of
        /// NotAutoPosition.
        /// </summary>
        protected override void ImportSheetName(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataSheetName lISchDataSheetName = argObject as ISchDataSheetName;
            if (lISchDataSheetName == null)
                return;

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataSheetName.SetLocation(pLocation);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataSheetName.SetOrientation(lTRotationBy);

            TTextJustification pJustification = TTextJustification.eJustify_BottomLeft;
            argSerializer.Import_TextJustification(ref pJustification, "Justification");
            lISchDataSheetName.SetJustification(pJustification);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataSheetName.SetColor(lColor);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataSheetName.SetFontID(lValue);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsHidden");
            lISchDataSheetName.SetIsHidden(lBoolean);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "Text");
            lISchDataSheetName.SetText(lString);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "IsMirrored");
            lISchDataSheetName.SetIsMirrored(lBoolean2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "NotAutoPosition");
            lISchDataSheetName.SetAutoPosition(!lBoolean3);

            TTextHorzAnchor lTTextHorzAnchor = TTextHorzAnchor.eTextHAnchor_Left;
            argSerializer.Import_TextHorizontalAnchor(ref lTTextHorzAnchor, "TextHorzAnchor");
            lISchDataSheetName.SetTextHorzAnchor(lTTextHorzAnchor);

            TTextVertAnchor lTTextVertAnchor = TTextVertAnchor.eTextVAnchor_Top;
            argSerializer.Import_TextVerticalAnchor(ref lTTextVertAnchor, "TextVertAnchor");
            lISchDataSheetName.SetTextVertAnchor(lTTextVertAnchor);
        }

        /// <summary>
        /// Polygons write their scalar keys first and then let the vertex list serialize itself
        /// through ExportToFile on the same serializer.
        /// </summary>
        protected override void ExportPolygon(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataPolygon lISchDataPolygon = argObject as ISchDataPolygon;
            if (lISchDataPolygon == null)
                return;

            argSerializer.Export_Size(lISchDataPolygon.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataPolygon.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataPolygon.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataPolygon.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataPolygon.GetTransparent(), "Transparent");
            // The vertex list writes its own keys, so the scalar keys before it must stay in front
            // to match the read order in ImportPolygon.
            lISchDataPolygon.GetVertices().ExportToFile(argSerializer);
        }

        /// <summary>
        /// Reads fill and line settings, then hands the serializer to the vertex list to rebuild
        /// the outline.
        /// </summary>
        protected override void ImportPolygon(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataPolygon lISchDataPolygon = argObject as ISchDataPolygon;
            if (lISchDataPolygon == null)
                return;

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataPolygon.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataPolygon.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataPolygon.SetAreaColor(lColor2);

            // IsSolid is seeded true and Transparent false, the same defaults used for rectangles
            // and ellipses.
            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataPolygon.SetIsSolid(lBoolean);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "Transparent");
            lISchDataPolygon.SetTransparent(lBoolean2);
            // The vertex list reads itself back from the same serializer. The boolean argument is
            // true in every vertex import in this class.
            lISchDataPolygon.GetVertices().ImportFromFile(argSerializer, true);
        }

        /// <summary>
        /// Polyline records split the line style in two: a basic LineStyle key that never holds
        /// DashDotted or higher, and a LineStyleExt key, written after the vertices, that holds the
        /// full value.
        /// </summary>
        protected override void ExportPolyline(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);

            ISchDataPolyline lISchDataPolyline = argObject as ISchDataPolyline;
            if (lISchDataPolyline == null)
                return;

            argSerializer.Export_Size(lISchDataPolyline.GetLineWidth(), "LineWidth");

            // Any style at or above DashDotted is written as Solid here so that LineStyle stays
            // within the lower range. The exact value travels in LineStyleExt.
            TLineStyle lTLineStyle = ((lISchDataPolyline.GetLineStyle() >= TLineStyle.eLineStyle_DashDotted) ? TLineStyle.eLineStyle_Solid : lISchDataPolyline.GetLineStyle());
            argSerializer.Export_LineStyle(lTLineStyle, "LineStyle");
            argSerializer.Export_LineShape(lISchDataPolyline.GetStartLineShape(), "StartLineShape");
            argSerializer.Export_LineShape(lISchDataPolyline.GetEndLineShape(), "EndLineShape");
            argSerializer.Export_Size(lISchDataPolyline.GetLineShapeSize(), "LineShapeSize");
            argSerializer.Export_Color(lISchDataPolyline.GetColor(), "Color");
            lISchDataPolyline.GetVertices().ExportToFile(argSerializer);
            // The style as stored, not the reduced one, goes into the extension key;
            // ImportLineStyleExt uses it to override the basic value.
            ExportLineStyleExt(argSerializer, lISchDataPolyline.GetLineStyle());
        }

        /// <summary>
        /// Reads the basic style early but applies it only after LineStyleExt has been read at the
        /// end, so the extended value can replace it.
        /// </summary>
        protected override void ImportPolyline(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataPolyline lISchDataPolyline = argObject as ISchDataPolyline;
            if (lISchDataPolyline == null)
                return;

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataPolyline.SetLineWidth(lTSize);

            // This style is not set yet; it waits for ImportLineStyleExt, which may raise it to
            // the extended value.
            TLineStyle lTLineStyle = TLineStyle.eLineStyle_Solid;
            argSerializer.Import_LineStyle(ref lTLineStyle, "LineStyle");

            TLineShape lTLineShape = TLineShape.eNoLineShape;
            argSerializer.Import_LineShape(ref lTLineShape, "StartLineShape");
            lISchDataPolyline.SetStartLineShape(lTLineShape);

            TLineShape lTLineShape2 = TLineShape.eNoLineShape;
            argSerializer.Import_LineShape(ref lTLineShape2, "EndLineShape");
            lISchDataPolyline.SetEndLineShape(lTLineShape2);

            TSize lTSize2 = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize2, "LineShapeSize");
            lISchDataPolyline.SetLineShapeSize(lTSize2);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataPolyline.SetColor(lColor);
            lISchDataPolyline.GetVertices().ImportFromFile(argSerializer, true);
            // Must follow the vertex import because ExportPolyline writes LineStyleExt after the
            // vertices.
            ImportLineStyleExt(argSerializer, ref lTLineStyle);
            lISchDataPolyline.SetLineStyle(lTLineStyle);
        }

        /// <summary>
        /// Beziers store only line width and color before their control points; there is no
        /// line-style or fill data.
        /// </summary>
        protected override void ExportBezier(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataBezier lISchDataBezier = argObject as ISchDataBezier;
            if (lISchDataBezier == null)
                return;

            argSerializer.Export_Size(lISchDataBezier.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataBezier.GetColor(), "Color");
            lISchDataBezier.GetVertices().ExportToFile(argSerializer);
        }

        /// <summary>
        /// Restores line width and color, then the control points through the vertex list.
        /// </summary>
        protected override void ImportBezier(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataBezier lISchDataBezier = argObject as ISchDataBezier;
            if (lISchDataBezier == null)
                return;

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataBezier.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataBezier.SetColor(lColor);
            lISchDataBezier.GetVertices().ImportFromFile(argSerializer, true);
        }

        /// <summary>
        /// Wires write the unique id before the vertex list; buses and signal harnesses write it
        /// after.
        /// </summary>
        protected override void ExportWire(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataWire lISchDataWire = argObject as ISchDataWire;
            if (lISchDataWire == null)
                return;

            argSerializer.Export_Size(lISchDataWire.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataWire.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataWire.GetUnderlineColor(), "UnderlineColor");
            argSerializer.Export_DynamicString(lISchDataWire.GetUniqueId(), "UniqueID");
            lISchDataWire.GetVertices().ExportToFile(argSerializer);
        }

        /// <summary>
        /// Reads the unique id before the vertices, matching ExportWire's order rather than
        /// ExportBus's.
        /// </summary>
        protected override void ImportWire(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataWire lISchDataWire = argObject as ISchDataWire;
            if (lISchDataWire == null)
                return;

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataWire.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataWire.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "UnderlineColor");
            lISchDataWire.SetUnderlineColor(lColor2);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataWire.SetUniqueId(lString);
            lISchDataWire.GetVertices().ImportFromFile(argSerializer, true);
        }

        /// <summary>
        /// Same keys as a wire, but the unique id follows the vertices, and ImportBus keeps that
        /// order.
        /// </summary>
        protected override void ExportBus(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataBus lISchDataBus = argObject as ISchDataBus;
            if (lISchDataBus == null)
                return;

            argSerializer.Export_Size(lISchDataBus.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataBus.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataBus.GetUnderlineColor(), "UnderlineColor");
            lISchDataBus.GetVertices().ExportToFile(argSerializer);
            argSerializer.Export_DynamicString(lISchDataBus.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores width, colors and vertices, then the unique id last, as ExportBus wrote them.
        /// </summary>
        protected override void ImportBus(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataBus lISchDataBus = argObject as ISchDataBus;
            if (lISchDataBus == null)
                return;

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataBus.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataBus.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "UnderlineColor");
            lISchDataBus.SetUnderlineColor(lColor2);
            lISchDataBus.GetVertices().ImportFromFile(argSerializer, true);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataBus.SetUniqueId(lString);
        }

        /// <summary>
        /// Writes parameter records. A parameter named ProbeValueDisplay, compared ignoring case,
        /// is saved with empty text, and three flags are stored negated. Designators reuse this
        /// method through ExportDesignator.
        /// </summary>
        protected override void ExportParameter(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataParameter lISchDataParameter = argObject as ISchDataParameter;
            if (lISchDataParameter == null)
                return;

            bool lIsHidden = lISchDataParameter.GetIsHidden();
            string lString = lISchDataParameter.GetText();
            // The match ignores case, so "probevaluedisplay" also blanks the saved text; the
            // in-memory parameter keeps its text.
            if (string.Equals(lISchDataParameter.GetName(), "ProbeValueDisplay", StringComparison.OrdinalIgnoreCase))
                lString = string.Empty;

            argSerializer.Export_Coord(lISchDataParameter.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataParameter.GetLocation().Y, "Location.Y");
            argSerializer.Export_RotationBy90(lISchDataParameter.GetOrientation(), "Orientation");
            argSerializer.Export_TextJustification(lISchDataParameter.GetJustification(), "Justification");
            argSerializer.Export_Color(lISchDataParameter.GetColor(), "Color");
            argSerializer.Export_FontID(lISchDataParameter.GetFontID(), "FontID");
            argSerializer.Export_Boolean(lIsHidden, "IsHidden");
            argSerializer.Export_DynamicString(lString, "Text");
            // The parameter kind and read-only state have typed writers; the name uses plain
            // Export_String rather than the dynamic string writer.
            argSerializer.Export_ParameterKind(lISchDataParameter.GetParamType(), "ParamType");
            argSerializer.Export_String(lISchDataParameter.GetName(), "Name");
            argSerializer.Export_Boolean(lISchDataParameter.GetShowName(), "ShowName");
            argSerializer.Export_ParameterReadOnlyState(lISchDataParameter.GetReadOnlyState(), "ReadOnlyState");
            argSerializer.Export_DynamicString(lISchDataParameter.GetUniqueId(), "UniqueID");
            argSerializer.Export_DynamicString(lISchDataParameter.GetDescription(), "Description");
            // Library sync, database sync and auto positioning are each stored as their negation
            // under a "Not" key. A true setting therefore writes false, the same value as the
            // importer's seed.
            argSerializer.Export_Boolean(!lISchDataParameter.GetAllowLibrarySynchronize(), "NotAllowLibrarySynchronize");
            argSerializer.Export_Boolean(!lISchDataParameter.GetAllowDatabaseSynchronize(), "NotAllowDatabaseSynchronize");
            argSerializer.Export_Boolean(!lISchDataParameter.GetAutoPosition(), "NotAutoPosition");
            argSerializer.Export_Boolean(lISchDataParameter.GetIsMirrored(), "IsMirrored");
            argSerializer.Export_TextHorizontalAnchor(lISchDataParameter.GetTextHorzAnchor(), "TextHorzAnchor");
            argSerializer.Export_TextVerticalAnchor(lISchDataParameter.GetTextVertAnchor(), "TextVertAnchor");
        }

        /// <summary>
        /// Reads parameter keys in export order. The three "Not" flags are negated back, so a
        /// record that lacks them yields sync allowed and auto positioning on.
        /// </summary>
        protected override void ImportParameter(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataParameter lISchDataParameter = argObject as ISchDataParameter;
            if (lISchDataParameter == null)
                return;

            TLocation lTLocation2;
            lTLocation2.X = 0;
            lTLocation2.Y = 0;
            argSerializer.Import_Coord(ref lTLocation2.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation2.Y, "Location.Y");
            lISchDataParameter.SetLocation(lTLocation2);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataParameter.SetOrientation(lTRotationBy);

            TTextJustification lTTextJustification = TTextJustification.eJustify_BottomLeft;
            argSerializer.Import_TextJustification(ref lTTextJustification, "Justification");
            lISchDataParameter.SetJustification(lTTextJustification);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataParameter.SetColor(lColor);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataParameter.SetFontID(lValue);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsHidden");
            lISchDataParameter.SetIsHidden(lBoolean);

            // The text is seeded with "*", which a parameter keeps if the serializer leaves the
            // text unset.
            string lString = "*";
            argSerializer.Import_DynamicString(ref lString, "Text");
            lISchDataParameter.SetText(lString);

            TParameterType lTParameterType = TParameterType.eParameterKind_Generic;
            argSerializer.Import_ParameterKind(ref lTParameterType, "ParamType");
            lISchDataParameter.SetParamType(lTParameterType);

            // The name uses the plain string reader, matching Export_String on the export side,
            // while text and description use the dynamic reader.
            string lString2 = string.Empty;
            argSerializer.Import_String(ref lString2, "Name");
            lISchDataParameter.SetName(lString2);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "ShowName");
            lISchDataParameter.SetShowName(lBoolean2);

            // The read-only state is seeded UserDefined and the kind Generic.
            TParameter_ReadOnlyState lTParameter_ReadOnlyState = TParameter_ReadOnlyState.ePrmRS_UserDefined;
            argSerializer.Import_ParameterReadOnlyState(ref lTParameter_ReadOnlyState, "ReadOnlyState");
            lISchDataParameter.SetReadOnlyState(lTParameter_ReadOnlyState);

            string lString3 = string.Empty;
            argSerializer.Import_DynamicString(ref lString3, "UniqueID");
            lISchDataParameter.SetUniqueId(lString3);

            string lString4 = string.Empty;
            argSerializer.Import_DynamicString(ref lString4, "Description");
            lISchDataParameter.SetDescription(lString4);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "NotAllowLibrarySynchronize");
            lISchDataParameter.SetAllowLibrarySynchronize(!lBoolean3);

            bool lBoolean4 = false;
            argSerializer.Import_Boolean(ref lBoolean4, "NotAllowDatabaseSynchronize");
            lISchDataParameter.SetAllowDatabaseSynchronize(!lBoolean4);

            bool lBoolean5 = false;
            argSerializer.Import_Boolean(ref lBoolean5, "NotAutoPosition");
            lISchDataParameter.SetAutoPosition(!lBoolean5);

            bool lBoolean6 = false;
            argSerializer.Import_Boolean(ref lBoolean6, "IsMirrored");
            lISchDataParameter.SetIsMirrored(lBoolean6);

            TTextHorzAnchor lTTextHorzAnchor = TTextHorzAnchor.eTextHAnchor_Left;
            argSerializer.Import_TextHorizontalAnchor(ref lTTextHorzAnchor, "TextHorzAnchor");
            lISchDataParameter.SetTextHorzAnchor(lTTextHorzAnchor);

            TTextVertAnchor lTTextVertAnchor = TTextVertAnchor.eTextVAnchor_Top;
            argSerializer.Import_TextVerticalAnchor(ref lTTextVertAnchor, "TextVertAnchor");
            lISchDataParameter.SetTextVertAnchor(lTTextVertAnchor);
        }

        /// <summary>
        /// Designators are written as parameters. When the designator is not auto-positioned, auto
        /// positioning is switched on only for the duration of ExportParameter, so NotAutoPosition
        /// is written as false, and an OverrideNotAutoPosition key set to true records the real
        /// state.
        /// </summary>
        protected override void ExportDesignator(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // The pattern match both tests and casts; anything else, including auto-positioned
            // designators, takes the plain parameter path.
            if (argObject is ISchDataDesignator lISchDataDesignator && !lISchDataDesignator.GetAutoPosition())
            {
                // This temporary change makes ExportParameter write NotAutoPosition as false,
                // whatever the real setting.
                lISchDataDesignator.SetAutoPosition(true);
                try
                {
                    ExportParameter(argSerializer, argObject);
                    // Written only on this branch, so the key is present exactly when the
                    // designator was not auto-positioned.
                    argSerializer.Export_Boolean(true, "OverrideNotAutoPosition");
                }
                finally
                {
                    // The finally block puts the real setting back even if an exception comes out
                    // of the export, so the in-memory designator ends up as it started.
                    lISchDataDesignator.SetAutoPosition(false);
                }
            }
            else
            {
                ExportParameter(argSerializer, argObject);
            }
        }

        /// <summary>
        /// Reads the parameter keys first and then lets OverrideNotAutoPosition decide auto
        /// positioning, replacing the value ImportParameter derived from NotAutoPosition.
        /// </summary>
        protected override void ImportDesignator(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportParameter(argSerializer, argObject);
            ISchDataDesignator lISchDataDesignator = argObject as ISchDataDesignator;
            if (lISchDataDesignator == null)
                return;

            // A missing override leaves false, which gives auto positioning on. Example: a record
            // written through the override branch holds true and reloads with auto positioning
            // off.
            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "OverrideNotAutoPosition");
            lISchDataDesignator.SetAutoPosition(!lBoolean);
        }

        /// <summary>
        /// Power objects write style and net-name visibility first, and the font id only when it is
        /// not 0. Cross-sheet connectors reuse this method.
        /// </summary>
        protected override void ExportPower(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataPower lISchDataPower = argObject as ISchDataPower;
            if (lISchDataPower == null)
                return;

            argSerializer.Export_PowerObjectStyle(lISchDataPower.GetStyle(), "Style");
            // Uses the WithDefault writer. ImportPower supplies a default that depends on the
            // style, true unless the style is in the ground type set.
            argSerializer.Export_Boolean_WithDefault(lISchDataPower.GetShowNetName(), "ShowNetName");
            argSerializer.Export_Coord(lISchDataPower.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataPower.GetLocation().Y, "Location.Y");
            argSerializer.Export_RotationBy90(lISchDataPower.GetOrientation(), "Orientation");
            argSerializer.Export_Color(lISchDataPower.GetColor(), "Color");

            // A font id of 0 is not written at all; ImportPower turns a failed font read back into
            // 0.
            if (lISchDataPower.GetFontID() != 0)
                argSerializer.Export_FontID(lISchDataPower.GetFontID(), "FontID");

            argSerializer.Export_DynamicString(lISchDataPower.GetText(), "Text");
            argSerializer.Export_Boolean(lISchDataPower.GetIsCrossSheetConnector(), "IsCrossSheetConnector");
            argSerializer.Export_DynamicString(lISchDataPower.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Reads style first because the ShowNetName default depends on it, then location,
        /// orientation, color, font, text and flags.
        /// </summary>
        protected override void ImportPower(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataPower lISchDataPower = argObject as ISchDataPower;
            if (lISchDataPower == null)
                return;

            TPowerObjectStyle lTPowerObjectStyle = TPowerObjectStyle.ePowerCircle;
            argSerializer.Import_PowerObjectStyle(ref lTPowerObjectStyle, "Style");
            lISchDataPower.SetStyle(lTPowerObjectStyle);

            // Styles in Rt_Schematic.Consts.cGroundTypeSet default to hiding the net name and all
            // others to showing it; the result seeds the ref variable and is also passed as the
            // default.
            bool flag = !Rt_Schematic.Consts.cGroundTypeSet.Contains(lTPowerObjectStyle);
            argSerializer.Import_Boolean_WithDefault(ref flag, "ShowNetName", flag);
            lISchDataPower.SetShowNetName(flag);

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataPower.SetLocation(lTLocation);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataPower.SetOrientation(lTRotationBy);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataPower.SetColor(lColor);

            int lValue = 0;
            // The return value of Import_FontID is checked, and a false result forces 0, the value
            // ExportPower omits. A power object without a FontID key therefore gets font id 0
            // rather than 1.
            if (!argSerializer.Import_FontID(ref lValue, "FontID"))
                lValue = 0;

            lISchDataPower.SetFontID(lValue);

            // The text is seeded with "VCC", which a power object keeps if the serializer leaves
            // the text unset.
            string lString = "VCC";
            argSerializer.Import_DynamicString(ref lString, "Text");
            lISchDataPower.SetText(lString);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsCrossSheetConnector");
            lISchDataPower.SetIsCrossSheetConnector(lBoolean);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "UniqueID");
            lISchDataPower.SetUniqueId(lString2);
        }

        /// <summary>
        /// Cross-sheet connectors have no keys of their own and are saved exactly as power objects,
        /// including IsCrossSheetConnector.
        /// </summary>
        protected override void ExportCrossSheetConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportPower(argSerializer, argObject);
        }

        /// <summary>
        /// Reads a cross-sheet connector through ImportPower, the counterpart of
        /// ExportCrossSheetConnector.
        /// </summary>
        protected override void ImportCrossSheetConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportPower(argSerializer, argObject);
        }

        /// <summary>
        /// No-ERC markers write location, color, orientation and symbol, then active and
        /// suppress-all through WithDefault writers. The error kinds and connection pairs are
        /// written only when not everything is suppressed.
        /// </summary>
        protected override void ExportNoERC(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataNoERC lISchDataNoERC = argObject as ISchDataNoERC;
            if (lISchDataNoERC == null)
                return;

            argSerializer.Export_Coord(lISchDataNoERC.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataNoERC.GetLocation().Y, "Location.Y");
            argSerializer.Export_Color(lISchDataNoERC.GetColor(), "Color");
            argSerializer.Export_RotationBy90(lISchDataNoERC.GetOrientation(), "Orientation");
            argSerializer.Export_NoERCSymbol(lISchDataNoERC.GetSymbol(), "Symbol");
            argSerializer.Export_Boolean_WithDefault(lISchDataNoERC.GetIsActive(), "IsActive");
            argSerializer.Export_Boolean_WithDefault(lISchDataNoERC.GetSuppressAll(), "SuppressAll");
            // With SuppressAll on, both suppression details are omitted, and ImportNoERC falls
            // back to its defaults for them.
            if (!lISchDataNoERC.GetSuppressAll())
            {
                TErrorKindSet tErrorKindSet = lISchDataNoERC.GetErrorKindSetToSuppress();
                argSerializer.Export_ErrorKindSet(ref tErrorKindSet, "ErrorKindSetToSuppress");
                // Connection pairs are flattened to one string through ExportToString; ImportNoERC
                // rebuilds them with ImportFromString.
                argSerializer.Export_String(lISchDataNoERC.GetConnectionPairsToSuppress().ExportToString(), "ConnectionPairsToSuppress");
            }
            argSerializer.Export_DynamicString(lISchDataNoERC.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores a no-ERC marker. Active and suppress-all default to true, the error kind set to
        /// cErrorKindSetCanSuppress, and empty connection pairs are handled by a separate rule.
        /// </summary>
        protected override void ImportNoERC(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataNoERC lISchDataNoERC = argObject as ISchDataNoERC;
            if (lISchDataNoERC == null)
                return;

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataNoERC.SetLocation(pLocation);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataNoERC.SetColor(lColor);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataNoERC.SetOrientation(lTRotationBy);

            TNoERCSymbol lTNoERCSymbol = TNoERCSymbol.eNoERCSymbol_Cross;
            argSerializer.Import_NoERCSymbol(ref lTNoERCSymbol, "Symbol");
            lISchDataNoERC.SetSymbol(lTNoERCSymbol);

            // The same variable acts as seed and default, so a record that omits IsActive yields
            // true.
            bool defaultValue = true;
            argSerializer.Import_Boolean_WithDefault(ref defaultValue, "IsActive", defaultValue);
            lISchDataNoERC.SetIsActive(defaultValue);

            // SuppressAll defaults to true; its value is needed again below to decide how an empty
            // pair string is treated.
            bool flag = true;
            argSerializer.Import_Boolean_WithDefault(ref flag, "SuppressAll", flag);
            lISchDataNoERC.SetSuppressAll(flag);

            // The set is built from RT_Workspace.Consts.cErrorKindSetCanSuppress and passed both
            // as target and default, so a record without the key ends with that full set.
            TErrorKindSet tErrorKindSet = new TErrorKindSet(RT_Workspace.Consts.cErrorKindSetCanSuppress);
            argSerializer.Import_ErrorKindSet_WithDefault(ref tErrorKindSet, "ErrorKindSetToSuppress", ref tErrorKindSet);
            lISchDataNoERC.SetErrorKindSetToSuppress(ref tErrorKindSet);

            string defaultValue1 = string.Empty;
            argSerializer.Import_String_WithDefault(ref defaultValue1, "ConnectionPairsToSuppress", string.Empty);
            // A non-empty pair string is parsed into the existing pair table; an empty string
            // leaves the table to the next rule.
            if (!string.IsNullOrEmpty(defaultValue1))
            {
                lISchDataNoERC.GetConnectionPairsToSuppress().ImportFromString(defaultValue1);
            }
            else
            {
                // With no pairs stored and suppress-all off, every pair is set to false. With
                // suppress-all on, the table is left as it was.
                if (!flag)
                {
                    lISchDataNoERC.GetConnectionPairsToSuppress().SetValueToAll(false);
                }
            }

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataNoERC.SetUniqueId(lString);
        }
    
        /// <summary>
        /// Rectangles write location and corner as four coordinates, then line width, colors and
        /// two fill flags.
        /// </summary>
        protected override void ExportRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataRectangle lISchDataRectangle = argObject as ISchDataRectangle;
            if (lISchDataRectangle == null)
                return;

            argSerializer.Export_Coord(lISchDataRectangle.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataRectangle.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataRectangle.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataRectangle.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Size(lISchDataRectangle.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataRectangle.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataRectangle.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataRectangle.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataRectangle.GetTransparent(), "Transparent");
        }

        /// <summary>
        /// Restores both corners, line width, colors and fill flags, with IsSolid seeded true and
        /// Transparent false.
        /// </summary>
        protected override void ImportRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataRectangle lISchDataRectangle = argObject as ISchDataRectangle;
            if (lISchDataRectangle == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataRectangle.SetLocation(lTLocation);

            // default(TLocation) already zeroes both fields, so the explicit assignments that
            // follow only restate the seed.
            TLocation lTLocation2 = default(TLocation);
            lTLocation2.X = 0;
            lTLocation2.Y = 0;
            argSerializer.Import_Coord(ref lTLocation2.X, "Corner.X");
            argSerializer.Import_Coord(ref lTLocation2.Y, "Corner.Y");
            lISchDataRectangle.SetCorner(lTLocation2);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataRectangle.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataRectangle.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataRectangle.SetAreaColor(lColor2);

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataRectangle.SetIsSolid(lBoolean);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "Transparent");
            lISchDataRectangle.SetTransparent(lBoolean2);
        }

        /// <summary>
        /// Round rectangles add the two corner radii after the corners and have no Transparent
        /// flag.
        /// </summary>
        protected override void ExportRoundRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataRoundRectangle lISchDataRoundRectangle = argObject as ISchDataRoundRectangle;
            if (lISchDataRoundRectangle == null)
                return;

            argSerializer.Export_Coord(lISchDataRoundRectangle.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataRoundRectangle.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataRoundRectangle.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataRoundRectangle.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Coord(lISchDataRoundRectangle.GetCornerXRadius(), "CornerXRadius");
            argSerializer.Export_Coord(lISchDataRoundRectangle.GetCornerYRadius(), "CornerYRadius");
            argSerializer.Export_Size(lISchDataRoundRectangle.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataRoundRectangle.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataRoundRectangle.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataRoundRectangle.GetIsSolid(), "IsSolid");
        }

        /// <summary>
        /// Restores a round rectangle; each corner radius is seeded with 20 rather than 0.
        /// </summary>
        protected override void ImportRoundRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataRoundRectangle lISchDataRoundRectangle = argObject as ISchDataRoundRectangle;
            if (lISchDataRoundRectangle == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataRoundRectangle.SetLocation(lTLocation);

            TLocation lTLocation2 = default(TLocation);
            lTLocation2.X = 0;
            lTLocation2.Y = 0;
            argSerializer.Import_Coord(ref lTLocation2.X, "Corner.X");
            argSerializer.Import_Coord(ref lTLocation2.Y, "Corner.Y");
            lISchDataRoundRectangle.SetCorner(lTLocation2);

            // Both radii are seeded with 20, so a round rectangle read without them still has
            // rounded corners.
            int defaultValue = 20;
            argSerializer.Import_Coord(ref defaultValue, "CornerXRadius");
            lISchDataRoundRectangle.SetCornerXRadius(defaultValue);

            int defaultValue2 = 20;
            argSerializer.Import_Coord(ref defaultValue2, "CornerYRadius");
            lISchDataRoundRectangle.SetCornerYRadius(defaultValue2);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataRoundRectangle.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataRoundRectangle.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataRoundRectangle.SetAreaColor(lColor2);

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataRoundRectangle.SetIsSolid(lBoolean);
        }

        /// <summary>
        /// Image records hold the frame, orientation, line width, color, fill, aspect and embed
        /// flags, and the file name. No pixel data is written here.
        /// </summary>
        protected override void ExportImage(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataImage lISchDataImage = argObject as ISchDataImage;
            if (lISchDataImage == null)
                return;

            argSerializer.Export_Coord(lISchDataImage.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataImage.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataImage.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataImage.GetCorner().Y, "Corner.Y");
            argSerializer.Export_RotationBy90(lISchDataImage.GetOrientation(), "Orientation");
            argSerializer.Export_Size(lISchDataImage.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataImage.GetColor(), "Color");
            argSerializer.Export_Boolean(lISchDataImage.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataImage.GetKeepAspect(), "KeepAspect");
            argSerializer.Export_Boolean(lISchDataImage.GetEmbedImage(), "EmbedImage");
            argSerializer.Export_DynamicString(lISchDataImage.GetFileName(), "FileName");
        }

        /// <summary>
        /// Restores the image frame and flags, then clears the image data so the object holds no
        /// stale picture after loading.
        /// </summary>
        protected override void ImportImage(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataImage lISchDataImage = argObject as ISchDataImage;
            if (lISchDataImage == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataImage.SetLocation(lTLocation);

            TLocation lTLocation2 = default(TLocation);
            lTLocation2.X = 0;
            lTLocation2.Y = 0;
            argSerializer.Import_Coord(ref lTLocation2.X, "Corner.X");
            argSerializer.Import_Coord(ref lTLocation2.Y, "Corner.Y");
            lISchDataImage.SetCorner(lTLocation2);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataImage.SetOrientation(lTRotationBy);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataImage.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataImage.SetColor(lColor);

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataImage.SetIsSolid(lBoolean);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "KeepAspect");
            lISchDataImage.SetKeepAspect(lBoolean2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "EmbedImage");
            lISchDataImage.SetEmbedImage(lBoolean3);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "FileName");
            lISchDataImage.SetFileName(lString);

            // Runs after FileName and EmbedImage are set, so the cleared image is left with its
            // new file name and embed setting.
            lISchDataImage.ClearData();
        }

        /// <summary>
        /// Lines use the same two-key line-style scheme as polylines: a reduced LineStyle and the
        /// full value in LineStyleExt, written last.
        /// </summary>
        protected override void ExportLine(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataLine lISchDataLine = argObject as ISchDataLine;
            if (lISchDataLine == null)
                return;

            argSerializer.Export_Coord(lISchDataLine.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataLine.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataLine.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataLine.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Size(lISchDataLine.GetLineWidth(), "LineWidth");

            // Styles below DashDotted are written unchanged and the rest as Solid, the same
            // reduction ExportPolyline applies.
            TLineStyle lTLineStyle =((lISchDataLine.GetLineStyle() < TLineStyle.eLineStyle_DashDotted) ? lISchDataLine.GetLineStyle() : TLineStyle.eLineStyle_Solid);
            argSerializer.Export_LineStyle(lTLineStyle, "LineStyle");
            argSerializer.Export_Color(lISchDataLine.GetColor(), "Color");
            // Written after Color, which is where ImportLine reads the extension before setting
            // the final style.
            ExportLineStyleExt(argSerializer, lISchDataLine.GetLineStyle());
        }

        /// <summary>
        /// Restores the line geometry and color, then applies the style once LineStyleExt has had
        /// the chance to raise it.
        /// </summary>
        protected override void ImportLine(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataLine lISchDataLine = argObject as ISchDataLine;
            if (lISchDataLine == null)
                return;

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataLine.SetLocation(pLocation);

            TLocation pCorner = default(TLocation);
            pCorner.X = 0;
            pCorner.Y = 0;
            argSerializer.Import_Coord(ref pCorner.X, "Corner.X");
            argSerializer.Import_Coord(ref pCorner.Y, "Corner.Y");
            lISchDataLine.SetCorner(pCorner);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataLine.SetLineWidth(lTSize);

            // Held back until ImportLineStyleExt has run, so the extension can replace this basic
            // value.
            TLineStyle lTLineStyle = TLineStyle.eLineStyle_Solid;
            argSerializer.Import_LineStyle(ref lTLineStyle, "LineStyle");

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataLine.SetColor(lColor);
            ImportLineStyleExt(argSerializer, ref lTLineStyle);
            lISchDataLine.SetLineStyle(lTLineStyle);
        }

        /// <summary>
        /// Bus entries write their unique id straight after the header, before the geometry, while
        /// ImportBusEntry reads it last.
        /// </summary>
        protected override void ExportBusEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataBusEntry lISchDataBusEntry = argObject as ISchDataBusEntry;
            if (lISchDataBusEntry == null)
                return;

            argSerializer.Export_DynamicString(lISchDataBusEntry.GetUniqueId(), "UniqueID");
            argSerializer.Export_Coord(lISchDataBusEntry.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataBusEntry.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataBusEntry.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataBusEntry.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Size(lISchDataBusEntry.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataBusEntry.GetColor(), "Color");
        }

        /// <summary>
        /// Restores the geometry, line width and color, then the unique id. Each value is looked up
        /// by its key name.
        /// </summary>
        protected override void ImportBusEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataBusEntry lISchDataBusEntry = argObject as ISchDataBusEntry;
            if (lISchDataBusEntry == null)
                return;

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataBusEntry.SetLocation(pLocation);

            TLocation pCorner = default(TLocation);
            pCorner.X = 0;
            pCorner.Y = 0;
            argSerializer.Import_Coord(ref pCorner.X, "Corner.X");
            argSerializer.Import_Coord(ref pCorner.Y, "Corner.Y");
            lISchDataBusEntry.SetCorner(pCorner);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataBusEntry.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataBusEntry.SetColor(lColor);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataBusEntry.SetUniqueId(lString);
        }

        /// <summary>
        /// Task holders contribute no keys, not even the shared header.
        /// </summary>
        protected override void ExportTaskHolder(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // Nothing to export.
        }

        /// <summary>
        /// Leaves the object untouched, matching ExportTaskHolder, which writes nothing.
        /// </summary>
        protected override void ImportTaskHolder(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // Nothing to import.
        }

        /// <summary>
        /// Text frames write the frame, colors, font, display flags, the encoded text and a text
        /// margin.
        /// </summary>
        protected override void ExportTextFrame(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataTextFrame lISchDataTextFrame = argObject as ISchDataTextFrame;
            if (lISchDataTextFrame == null)
                return;

            argSerializer.Export_Coord(lISchDataTextFrame.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataTextFrame.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataTextFrame.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataTextFrame.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Size(lISchDataTextFrame.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataTextFrame.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataTextFrame.GetAreaColor(), "AreaColor");
            argSerializer.Export_Color(lISchDataTextFrame.GetTextColor(), "TextColor");
            argSerializer.Export_FontID(lISchDataTextFrame.GetFontID(), "FontID");
            argSerializer.Export_Boolean(lISchDataTextFrame.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataTextFrame.GetShowBorder(), "ShowBorder");
            argSerializer.Export_HorizontalAlign(lISchDataTextFrame.GetAlignment(), "Alignment");
            argSerializer.Export_Boolean(lISchDataTextFrame.GetWordWrap(), "WordWrap");
            argSerializer.Export_Boolean(lISchDataTextFrame.GetClipToRect(), "ClipToRect");
            // The text goes through Export_Text as the frame's encoded form, and ImportTextFrame
            // hands it back through SetEncodedText without decoding it here.
            argSerializer.Export_Text(lISchDataTextFrame.GetEncodedText(), "Text");
            argSerializer.Export_Coord(lISchDataTextFrame.GetTextMargin(), "TextMargin");
        }

        /// <summary>
        /// Restores a text frame; alignment seeds to centered, word wrap and clipping to true, and
        /// the margin is read through a WithDefault reader with 5.
        /// </summary>
        protected override void ImportTextFrame(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataTextFrame lISchDataTextFrame = argObject as ISchDataTextFrame;
            if (lISchDataTextFrame == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataTextFrame.SetLocation(lTLocation);

            TLocation pCorner = default(TLocation);
            pCorner.X = 0;
            pCorner.Y = 0;
            argSerializer.Import_Coord(ref pCorner.X, "Corner.X");
            argSerializer.Import_Coord(ref pCorner.Y, "Corner.Y");
            lISchDataTextFrame.SetCorner(pCorner);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataTextFrame.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataTextFrame.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataTextFrame.SetAreaColor(lColor2);

            uint lColor3 = 0;
            argSerializer.Import_Color(ref lColor3, "TextColor");
            lISchDataTextFrame.SetTextColor(lColor3);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataTextFrame.SetFontID(lValue);

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataTextFrame.SetIsSolid(lBoolean);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "ShowBorder");
            lISchDataTextFrame.SetShowBorder(lBoolean2);

            // Text frames seed centered alignment, while ports seed left.
            THorizontalAlign lTHorizontalAlign = THorizontalAlign.eHorzAlign_Center;
            argSerializer.Import_HorizontalAlign(ref lTHorizontalAlign, "Alignment");
            lISchDataTextFrame.SetAlignment(lTHorizontalAlign);

            bool lBoolean3 = true;
            argSerializer.Import_Boolean(ref lBoolean3, "WordWrap");
            lISchDataTextFrame.SetWordWrap(lBoolean3);

            // WordWrap and ClipToRect are both seeded true, so a frame read without them wraps and
            // clips its text.
            bool lBoolean4 = true;
            argSerializer.Import_Boolean(ref lBoolean4, "ClipToRect");
            lISchDataTextFrame.SetClipToRect(lBoolean4);

            string lString = string.Empty;
            argSerializer.Import_Text(ref lString, "Text");
            lISchDataTextFrame.SetEncodedText(lString);

            int lValue2;
            // The WithDefault reader uses an out parameter and is given 5; notes use the same
            // reader with 500000.
            argSerializer.Import_Coord_WithDefault(out lValue2, "TextMargin", 5);
            lISchDataTextFrame.SetTextMargin(lValue2);

        }

        /// <summary>
        /// Sheet entries write the basic entry block through ExportBasicEntryObject, then I/O type,
        /// style and arrow kind as a string.
        /// </summary>
        protected override void ExportSheetEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportBasicEntryObject(argSerializer, argObject);
            ISchDataSheetEntry lISchDataSheetEntry = argObject as ISchDataSheetEntry;
            if (lISchDataSheetEntry == null)
                return;

            argSerializer.Export_PortIO(lISchDataSheetEntry.GetIOType(), "IOType");
            argSerializer.Export_PortArrowStyle(lISchDataSheetEntry.GetStyle(), "Style");
            // The arrow kind is converted to a string for storage, and ImportSheetEntry parses it
            // back with StringToArrowKind.
            argSerializer.Export_DynamicString(lISchDataSheetEntry.GetArrowKind().ArrowKindToString(), "ArrowKind");
        }

        /// <summary>
        /// Restores the basic entry block, then I/O type and arrow kind; the stored style is read
        /// but not applied.
        /// </summary>
        protected override void ImportSheetEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportBasicEntryObject(argSerializer, argObject);
            ISchDataSheetEntry lISchDataSheetEntry = argObject as ISchDataSheetEntry;
            if (lISchDataSheetEntry == null)
                return;

            TPortIO lTPortIO = TPortIO.ePortIO_Unspecified;
            argSerializer.Import_PortIO(ref lTPortIO, "IOType");
            lISchDataSheetEntry.SetIOType(lTPortIO);

            TPortArrowStyle lTPortArrowStyle = TPortArrowStyle.ePortArrowStyle_None;
            argSerializer.Import_PortArrowStyle(ref lTPortArrowStyle, "Style");
            // The style just read is not used, so every imported sheet entry gets style None.
            lISchDataSheetEntry.SetStyle(TPortArrowStyle.ePortArrowStyle_None);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "ArrowKind");
            // The entry's current arrow kind is passed to StringToArrowKind together with the
            // stored string.
            lISchDataSheetEntry.SetArrowKind(lString.StringToArrowKind(lISchDataSheetEntry.GetArrowKind()));
        }

        /// <summary>
        /// Harness entries write only the basic entry block.
        /// </summary>
        protected override void ExportHarnessEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportBasicEntryObject(argSerializer, argObject);
        }

        /// <summary>
        /// Reads the basic entry block and nothing else, matching ExportHarnessEntry.
        /// </summary>
        protected override void ImportHarnessEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportBasicEntryObject(argSerializer, argObject);
        }

        /// <summary>
        /// IEEE symbol records hold the symbol kind, location, scale factor, orientation, line
        /// width, color and mirroring.
        /// </summary>
        protected override void ExportSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataSymbol lISchDataSymbol = argObject as ISchDataSymbol;
            if (lISchDataSymbol == null)
                return;

            argSerializer.Export_IeeeSymbol(lISchDataSymbol.GetSymbol(), "Symbol");
            argSerializer.Export_Coord(lISchDataSymbol.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataSymbol.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataSymbol.GetScaleFactor(), "ScaleFactor");
            argSerializer.Export_RotationBy90(lISchDataSymbol.GetOrientation(), "Orientation");
            argSerializer.Export_Size(lISchDataSymbol.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataSymbol.GetColor(), "Color");
            // The mirror flag is stored under "Mirror", not the "IsMirrored" key used by labels
            // and parameters.
            argSerializer.Export_Boolean(lISchDataSymbol.GetIsMirrored(), "Mirror");
        }

        /// <summary>
        /// Restores an IEEE symbol, seeding the symbol with the enum's default value and the scale
        /// factor with 0.
        /// </summary>
        protected override void ImportSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataSymbol lISchDataSymbol = argObject as ISchDataSymbol;
            if (lISchDataSymbol == null)
                return;

            TIeeeSymbol lTIeeeSymbol = default(TIeeeSymbol);
            argSerializer.Import_IeeeSymbol(ref lTIeeeSymbol, "Symbol");
            lISchDataSymbol.SetSymbol(lTIeeeSymbol);

            TLocation lTLocation = default(TLocation);
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataSymbol.SetLocation(lTLocation);

            // The scale factor is read with the coordinate reader and seeded with 0.
            int lValue = 0;
            argSerializer.Import_Coord(ref lValue, "ScaleFactor");
            lISchDataSymbol.SetScaleFactor(lValue);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataSymbol.SetOrientation(lTRotationBy);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataSymbol.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataSymbol.SetColor(lColor);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "Mirror");
            lISchDataSymbol.SetIsMirrored(lBoolean);
        }

        /// <summary>
        /// Probes write location, color, orientation, name and unique id after the header.
        /// </summary>
        protected override void ExportProbe(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataProbe lISchDataProbe = argObject as ISchDataProbe;
            if (lISchDataProbe == null)
                return;

            argSerializer.Export_Coord(lISchDataProbe.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataProbe.GetLocation().Y, "Location.Y");
            argSerializer.Export_Color(lISchDataProbe.GetColor(), "Color");
            argSerializer.Export_RotationBy90(lISchDataProbe.GetOrientation(), "Orientation");
            argSerializer.Export_DynamicString(lISchDataProbe.GetName(), "Name");
            argSerializer.Export_DynamicString(lISchDataProbe.GetUniqueId(), "UniqueID");
        }

        protected override void ImportProbe(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataProbe lISchDataProbe = argObject as ISchDataProbe;
            if (lISchDataProbe == null)
                return;

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataProbe.SetLocation(pLocation);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataProbe.SetColor(lColor);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataProbe.SetOrientation(lTRotationBy);

            // The name is seeded with "Probe", which a probe keeps if the serializer leaves its
            // name unset.
            string lString = "Probe";
            argSerializer.Import_DynamicString(ref lString, "Name");
            lISchDataProbe.SetName(lString);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "UniqueID");
            lISchDataProbe.SetUniqueId(lString2);
        }

        /// <summary>
        /// High-level code entries are written exactly as sheet entries.
        /// </summary>
        protected override void ExportHighLevelCodeEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportSheetEntry(argSerializer, argObject);
        }

        /// <summary>
        /// Reads a high-level code entry through ImportSheetEntry, so its style is also reset to
        /// None.
        /// </summary>
        protected override void ImportHighLevelCodeEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportSheetEntry(argSerializer, argObject);
        }

        /// <summary>
        /// High-level code symbols are written exactly as sheet symbols, including the "$$$" unique
        /// id substitution.
        /// </summary>
        protected override void ExportHighLevelCodeSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportSheetSymbol(argSerializer, argObject);
        }

        /// <summary>
        /// Reads a high-level code symbol through ImportSheetSymbol.
        /// </summary>
        protected override void ImportHighLevelCodeSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportSheetSymbol(argSerializer, argObject);
        }

        /// <summary>
        /// Harness connector types use the same key set and order as sheet names and sheet file
        /// names.
        /// </summary>
        protected override void ExportHarnessConnectorType(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataHarnessConnectorType lISchDataHarnessConnectorType = argObject as ISchDataHarnessConnectorType;
            if (lISchDataHarnessConnectorType == null)
                return;

            argSerializer.Export_Coord(lISchDataHarnessConnectorType.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataHarnessConnectorType.GetLocation().Y, "Location.Y");
            argSerializer.Export_RotationBy90(lISchDataHarnessConnectorType.GetOrientation(), "Orientation");
            argSerializer.Export_TextJustification(lISchDataHarnessConnectorType.GetJustification(), "Justification");
            argSerializer.Export_Color(lISchDataHarnessConnectorType.GetColor(), "Color");
            argSerializer.Export_FontID(lISchDataHarnessConnectorType.GetFontID(), "FontID");
            argSerializer.Export_Boolean(lISchDataHarnessConnectorType.GetIsHidden(), "IsHidden");
            argSerializer.Export_DynamicString(lISchDataHarnessConnectorType.GetText(), "Text");
            argSerializer.Export_Boolean(lISchDataHarnessConnectorType.GetIsMirrored(), "IsMirrored");
            argSerializer.Export_Boolean(!lISchDataHarnessConnectorType.GetAutoPosition(), "NotAutoPosition");
            argSerializer.Export_TextHorizontalAnchor(lISchDataHarnessConnectorType.GetTextHorzAnchor(), "TextHorzAnchor");
            argSerializer.Export_TextVerticalAnchor(lISchDataHarnessConnectorType.GetTextVertAnchor(), "TextVertAnchor");
        }

        /// <summary>
        /// Counterpart of ExportHarnessConnectorType, with the same seeds and negated
        /// NotAutoPosition as the sheet name import.
        /// </summary>
        protected override void ImportHarnessConnectorType(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataHarnessConnectorType lISchDataHarnessConnectorType = argObject as ISchDataHarnessConnectorType;
            if (lISchDataHarnessConnectorType == null)
                return;

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataHarnessConnectorType.SetLocation(pLocation);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataHarnessConnectorType.SetOrientation(lTRotationBy);

            TTextJustification lTTextJustification = TTextJustification.eJustify_BottomLeft;
            argSerializer.Import_TextJustification(ref lTTextJustification, "Justification");
            lISchDataHarnessConnectorType.SetJustification(lTTextJustification);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataHarnessConnectorType.SetColor(lColor);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataHarnessConnectorType.SetFontID(lValue);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsHidden");
            lISchDataHarnessConnectorType.SetIsHidden(lBoolean);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "Text");
            lISchDataHarnessConnectorType.SetText(lString);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "IsMirrored");
            lISchDataHarnessConnectorType.SetIsMirrored(lBoolean2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "NotAutoPosition");
            lISchDataHarnessConnectorType.SetAutoPosition(!lBoolean3);

            TTextHorzAnchor lTTextHorzAnchor = TTextHorzAnchor.eTextHAnchor_Left;
            argSerializer.Import_TextHorizontalAnchor(ref lTTextHorzAnchor, "TextHorzAnchor");
            lISchDataHarnessConnectorType.SetTextHorzAnchor(lTTextHorzAnchor);

            TTextVertAnchor lTTextVertAnchor = TTextVertAnchor.eTextVAnchor_Top;
            argSerializer.Import_TextVerticalAnchor(ref lTTextVertAnchor, "TextVertAnchor");
            lISchDataHarnessConnectorType.SetTextVertAnchor(lTTextVertAnchor);
        }

        /// <summary>
        /// Sheet symbols write the rectangular container block and then their own keys. An empty
        /// unique id is replaced by "$$$" on the object itself before it is written.
        /// </summary>
        protected override void ExportSheetSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportRectangularEntryContainer(argSerializer, argObject);
            ISchDataSheetSymbol lISchDataSheetSymbol = argObject as ISchDataSheetSymbol;
            if (lISchDataSheetSymbol == null)
                return;

            // This changes the in-memory sheet symbol, not just the saved value, so after export
            // it keeps "$$$" as its unique id.
            if (string.IsNullOrEmpty(lISchDataSheetSymbol.GetUniqueId()))
                lISchDataSheetSymbol.SetUniqueId("$$$");

            argSerializer.Export_Boolean(lISchDataSheetSymbol.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataSheetSymbol.GetShowHiddenFields(), "ShowHiddenFields");
            // The unique id uses Export_String, and ImportSheetSymbol reads it with Import_String,
            // unlike the dynamic strings used for unique ids elsewhere.
            argSerializer.Export_String(lISchDataSheetSymbol.GetUniqueId(), "UniqueID");
            argSerializer.Export_DynamicString(lISchDataSheetSymbol.GetSymbolType().SheetSymbolTypeToString(), "SymbolType");
            argSerializer.Export_DynamicString(lISchDataSheetSymbol.GetDesignItemId(), "DesignItemId");
            argSerializer.Export_DynamicString(lISchDataSheetSymbol.GetSourceLibraryName(), "SourceLibraryName");
            argSerializer.Export_DynamicString(lISchDataSheetSymbol.GetVaultGUID(), "VaultGUID");
            argSerializer.Export_DynamicString(lISchDataSheetSymbol.GetItemGUID(), "ItemGUID");
            argSerializer.Export_DynamicString(lISchDataSheetSymbol.GetRevisionGUID(), "RevisionGUID");
        }

        /// <summary>
        /// Restores the container block and the sheet-symbol keys, substituting "$$$" for an empty
        /// unique id just as ExportSheetSymbol does.
        /// </summary>
        protected override void ImportSheetSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportRectangularEntryContainer(argSerializer, argObject);
            ISchDataSheetSymbol lISchDataSheetSymbol = argObject as ISchDataSheetSymbol;
            if (lISchDataSheetSymbol == null)
                return;

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataSheetSymbol.SetIsSolid(lBoolean);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "ShowHiddenFields");
            lISchDataSheetSymbol.SetShowHiddenFields(lBoolean2);

            string lUniqueId = string.Empty;
            argSerializer.Import_String(ref lUniqueId, "UniqueID");
            // Example: an empty or missing UniqueID becomes "$$$", and "ABC" stays "ABC".
            lUniqueId = string.IsNullOrEmpty(lUniqueId) ? "$$$" : lUniqueId;
            lISchDataSheetSymbol.SetUniqueId(lUniqueId);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "SymbolType");
            // The stored string is parsed with eVHRDL as the value passed to
            // StringToSheetSymbolType.
            lISchDataSheetSymbol.SetSymbolType(lString.StringToSheetSymbolType(TSheetSymbolType.eVHRDL));

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "DesignItemId");
            lISchDataSheetSymbol.SetDesignItemId(lString2);

            string lString3 = string.Empty;
            argSerializer.Import_DynamicString(ref lString3, "SourceLibraryName");
            lISchDataSheetSymbol.SetSourceLibraryName(lString3);

            string lString4 = string.Empty;
            argSerializer.Import_DynamicString(ref lString4, "VaultGUID");
            lISchDataSheetSymbol.SetVaultGUID(lString4);

            string lString5 = string.Empty;
            argSerializer.Import_DynamicString(ref lString5, "ItemGUID");
            lISchDataSheetSymbol.SetItemGUID(lString5);

            string lString6 = string.Empty;
            argSerializer.Import_DynamicString(ref lString6, "RevisionGUID");
            lISchDataSheetSymbol.SetRevisionGUID(lString6);
        }

        /// <summary>
        /// Harness connectors write the container block, the primary connection position, the side
        /// and the unique id.
        /// </summary>
        protected override void ExportHarnessConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportRectangularEntryContainer(argSerializer, argObject);
            ISchDataHarnessConnector lISchDataHarnessConnector = argObject as ISchDataHarnessConnector;
            if (lISchDataHarnessConnector == null)
                return;

            argSerializer.Export_Coord(lISchDataHarnessConnector.GetPrimaryConnectionPosition(), "PrimaryConnectionPosition");
            argSerializer.Export_LeftRightSide(lISchDataHarnessConnector.GetSide(), "HarnessConnectorSide");
            argSerializer.Export_DynamicString(lISchDataHarnessConnector.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores a harness connector; the primary connection position is seeded with 1000000 and
        /// the side with Left.
        /// </summary>
        protected override void ImportHarnessConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportRectangularEntryContainer(argSerializer, argObject);
            ISchDataHarnessConnector lISchDataHarnessConnector = argObject as ISchDataHarnessConnector;
            if (lISchDataHarnessConnector == null)
                return;

            int lValue = 1000000;
            argSerializer.Import_Coord(ref lValue, "PrimaryConnectionPosition");
            lISchDataHarnessConnector.SetPrimaryConnectionPosition(lValue);

            TLeftRightSide lTLeftRightSide = TLeftRightSide.eLeftRightSide_Left;
            argSerializer.Import_LeftRightSide(ref lTLeftRightSide, "HarnessConnectorSide");
            lISchDataHarnessConnector.SetSide(lTLeftRightSide);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataHarnessConnector.SetUniqueId(lString);
        }

        /// <summary>
        /// RTF links write the container block plus the RTF file name and a collapsed flag.
        /// </summary>
        protected override void ExportRTFLink(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportRectangularEntryContainer(argSerializer, argObject);
            ISchDataRTFLink lISchDataRTFLink = argObject as ISchDataRTFLink;
            if (lISchDataRTFLink == null)
                return;

            argSerializer.Export_DynamicString(lISchDataRTFLink.GetRTFFileName(), "FileNameRTF");
            argSerializer.Export_Boolean(lISchDataRTFLink.GetCollapsed(), "Collapsed");
        }

        /// <summary>
        /// Counterpart of ExportRTFLink; the file name seeds empty and Collapsed false.
        /// </summary>
        protected override void ImportRTFLink(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportRectangularEntryContainer(argSerializer, argObject);
            ISchDataRTFLink lISchDataRTFLink = argObject as ISchDataRTFLink;
            if (lISchDataRTFLink == null)
                return;

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "FileNameRTF");
            lISchDataRTFLink.SetRTFFileName(lString);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "Collapsed");
            lISchDataRTFLink.SetCollapsed(lBoolean);
        }

        /// <summary>
        /// Compile masks write the unique id first, before location and corner, while
        /// ImportCompileMask reads it last.
        /// </summary>
        protected override void ExportCompileMask(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataCompileMask lISchDataCompileMask = argObject as ISchDataCompileMask;
            if (lISchDataCompileMask == null)
                return;

            argSerializer.Export_DynamicString(lISchDataCompileMask.GetUniqueId(), "UniqueID");
            argSerializer.Export_Coord(lISchDataCompileMask.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataCompileMask.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataCompileMask.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataCompileMask.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Color(lISchDataCompileMask.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataCompileMask.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataCompileMask.GetCollapsed(), "Collapsed");
        }

        /// <summary>
        /// Restores the mask rectangle, colors and collapsed flag, then the unique id.
        /// </summary>
        protected override void ImportCompileMask(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataCompileMask lISchDataCompileMask = argObject as ISchDataCompileMask;
            if (lISchDataCompileMask == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataCompileMask.SetLocation(lTLocation);

            TLocation lTLocation2 = default(TLocation);
            lTLocation2.X = 0;
            lTLocation2.Y = 0;
            argSerializer.Import_Coord(ref lTLocation2.X, "Corner.X");
            argSerializer.Import_Coord(ref lTLocation2.Y, "Corner.Y");
            lISchDataCompileMask.SetCorner(lTLocation2);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataCompileMask.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataCompileMask.SetAreaColor(lColor2);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "Collapsed");
            lISchDataCompileMask.SetCollapsed(lBoolean);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataCompileMask.SetUniqueId(lString);
        }

        /// <summary>
        /// Notes write the same keys as text frames, plus Collapsed and Author.
        /// </summary>
        protected override void ExportNote(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataNote lISchDataNote = argObject as ISchDataNote;
            if (lISchDataNote == null)
                return;

            argSerializer.Export_Coord(lISchDataNote.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataNote.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataNote.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataNote.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Size(lISchDataNote.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataNote.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataNote.GetAreaColor(), "AreaColor");
            argSerializer.Export_Color(lISchDataNote.GetTextColor(), "TextColor");
            argSerializer.Export_FontID(lISchDataNote.GetFontID(), "FontID");
            argSerializer.Export_Boolean(lISchDataNote.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataNote.GetShowBorder(), "ShowBorder");
            argSerializer.Export_HorizontalAlign(lISchDataNote.GetAlignment(), "Alignment");
            argSerializer.Export_Boolean(lISchDataNote.GetWordWrap(), "WordWrap");
            argSerializer.Export_Boolean(lISchDataNote.GetClipToRect(), "ClipToRect");
            argSerializer.Export_Text(lISchDataNote.GetEncodedText(), "Text");
            argSerializer.Export_Coord(lISchDataNote.GetTextMargin(), "TextMargin");
            argSerializer.Export_Boolean(lISchDataNote.GetCollapsed(), "Collapsed");
            argSerializer.Export_DynamicString(lISchDataNote.GetAuthor(), "Author");
        }

        /// <summary>
        /// Restores a note. The stored line width, IsSolid and ShowBorder are read but replaced by
        /// fixed values, and the text margin defaults to 500000.
        /// </summary>
        protected override void ImportNote(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataNote lISchDataNote = argObject as ISchDataNote;
            if (lISchDataNote == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataNote.SetLocation(lTLocation);

            TLocation pCorner = default(TLocation);
            pCorner.X = 0;
            pCorner.Y = 0;
            argSerializer.Import_Coord(ref pCorner.X, "Corner.X");
            argSerializer.Import_Coord(ref pCorner.Y, "Corner.Y");
            lISchDataNote.SetCorner(pCorner);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            // The width just read is not used; every imported note gets eSize_Smallest.
            lISchDataNote.SetLineWidth(TSize.eSize_Smallest);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataNote.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataNote.SetAreaColor(lColor2);

            uint lColor3 = 0;
            argSerializer.Import_Color(ref lColor3, "TextColor");
            lISchDataNote.SetTextColor(lColor3);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "FontID");
            lISchDataNote.SetFontID(lValue);

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            // The stored IsSolid value is read but the note is always set solid.
            lISchDataNote.SetIsSolid(true);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "ShowBorder");
            // The stored ShowBorder value is read but the note always gets a border.
            lISchDataNote.SetShowBorder(true);

            THorizontalAlign lTHorizontalAlign = THorizontalAlign.eHorzAlign_Center;
            argSerializer.Import_HorizontalAlign(ref lTHorizontalAlign, "Alignment");
            lISchDataNote.SetAlignment(lTHorizontalAlign);

            bool lBoolean3 = true;
            argSerializer.Import_Boolean(ref lBoolean3, "WordWrap");
            lISchDataNote.SetWordWrap(lBoolean3);

            bool lBoolean4 = true;
            argSerializer.Import_Boolean(ref lBoolean4, "ClipToRect");
            lISchDataNote.SetClipToRect(lBoolean4);

            string lString = string.Empty;
            argSerializer.Import_Text(ref lString, "Text");
            lISchDataNote.SetEncodedText(lString);

            int lValue2;
            // The WithDefault reader is given 500000 here, versus 5 for text frames.
            argSerializer.Import_Coord_WithDefault(out lValue2, "TextMargin", 500000);

            lISchDataNote.SetTextMargin(lValue2);

            bool lBoolean5 = false;
            argSerializer.Import_Boolean(ref lBoolean5, "Collapsed");
            lISchDataNote.SetCollapsed(lBoolean5);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "Author");
            lISchDataNote.SetAuthor(lString2);
        }

        /// <summary>
        /// Map definers write only the data-object header, not the graphical one, then the
        /// interface designator and a counted list under keys DesImp0, DesImp1, and so on.
        /// </summary>
        protected override void ExportMapDefiner(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportDataObject(argSerializer, argObject);
            ISchDataMapDefiner lISchDataMapDefiner = argObject as ISchDataMapDefiner;
            if (lISchDataMapDefiner == null)
                return;

            argSerializer.Export_String(lISchDataMapDefiner.GetDesignatorInterface(), "DesIntf");
            ISchDataImplementationDesignatorList implementationDesignatorList = lISchDataMapDefiner.GetImplementationDesignatorList();

            // The count is written first so ImportMapDefiner knows how many indexed keys to read.
            argSerializer.Export_LongInt(implementationDesignatorList.GetCount(), "DesImpCount");
            int countImpleementationDesignator = implementationDesignatorList.GetCount();
            // Indexes run from 0, so a list of three entries produces DesImp0, DesImp1 and
            // DesImp2. The checked increment throws on overflow instead of wrapping.
            for (int i = 0; i < countImpleementationDesignator; i = checked(i + 1))
            {
                argSerializer.Export_String(implementationDesignatorList.GetValue(i), "DesImp" + i);
            }
        }

        /// <summary>
        /// Restores the designator interface, then rebuilds the designator list from DesImpCount
        /// and the indexed keys.
        /// </summary>
        protected override void ImportMapDefiner(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportDataObject(argSerializer, argObject);
            ISchDataMapDefiner lISchDataMapDefiner = argObject as ISchDataMapDefiner;
            if (lISchDataMapDefiner == null)
                return;

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "DesIntf");
            lISchDataMapDefiner.SetDesignatorInterface(lString);

            int lValue = 0;
            argSerializer.Import_LongInt(ref lValue, "DesImpCount");
            ISchDataImplementationDesignatorList implementationDesignatorList = lISchDataMapDefiner.GetImplementationDesignatorList();

            // The list is cleared before the loop so the stored entries replace the old ones
            // rather than being appended.
            implementationDesignatorList.Clear();
            // A count of 0 or less, including a missing count seeded with 0, leaves the list
            // empty.
            for (int i = 0; i < lValue; i = checked(i + 1))
            {
                string defaultValue = string.Empty;
                argSerializer.Import_String(ref defaultValue, "DesImp" + i);
                implementationDesignatorList.Add(defaultValue);
            }
        }

        /// <summary>
        /// Implementation maps contribute only the data-object header.
        /// </summary>
        protected override void ExportImplementationMap(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportDataObject(argSerializer, argObject);
        }

        /// <summary>
        /// Reads only the data-object header, matching ExportImplementationMap.
        /// </summary>
        protected override void ImportImplementationMap(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportDataObject(argSerializer, argObject);
        }

        /// <summary>
        /// Implementations write the data-object header, then description, model identity, a
        /// counted list of data file links, and flags. UseComponentLibrary is written under three
        /// keys.
        /// </summary>
        protected override void ExportImplementation(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportDataObject(argSerializer, argObject);
            ISchDataImplementation lISchDataImplementation = argObject as ISchDataImplementation;
            if (lISchDataImplementation == null)
                return;

            argSerializer.Export_DynamicString(lISchDataImplementation.GetDescription(), "Description");
            argSerializer.Export_Boolean(lISchDataImplementation.GetUseComponentLibrary(), "UseComponentLibrary");
            argSerializer.Export_String(lISchDataImplementation.GetModelName(), "ModelName");

            argSerializer.Export_String(lISchDataImplementation.GetModelType(), "ModelType");
            // The link count is written before the GUID keys and the link entries follow them;
            // ImportImplementation reads the count just before the links.
            argSerializer.Export_ShortInt(lISchDataImplementation.GetDatafileLinkList().GetCount(), "DatafileCount");
            argSerializer.Export_DynamicString(lISchDataImplementation.GetModelVaultGUID(), "ModelVaultGUID");
            argSerializer.Export_DynamicString(lISchDataImplementation.GetModelItemGUID(), "ModelItemGUID");
            argSerializer.Export_DynamicString(lISchDataImplementation.GetModelRevisionGUID(), "ModelRevisionGUID");
            ISchDataModelDatafileLinkList datafileLinkList = lISchDataImplementation.GetDatafileLinkList();
            int countDatafileLink = datafileLinkList.GetCount();
            // Each link i writes three keys suffixed with i: location, entity name and file kind.
            // Example: link 0 writes ModelDatafile0, ModelDatafileEntity0 and ModelDatafileKind0.
            for (int i = 0; i < countDatafileLink; i = checked(i + 1))
            {
                string text = i.ToString();
                ISch_ModelDatafileLink item = datafileLinkList.GetItem(i);
                argSerializer.Export_DynamicString(item.GetState_Location(), "ModelDatafile" + text);
                argSerializer.Export_DynamicString(item.GetState_EntityName(), "ModelDatafileEntity" + text);
                argSerializer.Export_DynamicString(item.GetState_FileKind(), "ModelDatafileKind" + text);
            }
            argSerializer.Export_Boolean(lISchDataImplementation.GetIsCurrent(), "IsCurrent");
            // The same UseComponentLibrary value is also written as DatalinksLocked and
            // DatabaseDatalinksLocked; ImportImplementation combines all three with OR.
            argSerializer.Export_Boolean(lISchDataImplementation.GetUseComponentLibrary(), "DatalinksLocked");
            argSerializer.Export_Boolean(lISchDataImplementation.GetUseComponentLibrary(), "DatabaseDatalinksLocked");
            argSerializer.Export_Boolean(lISchDataImplementation.GetIntegratedModel(), "IntegratedModel");
            argSerializer.Export_Boolean(lISchDataImplementation.GetDatabaseModel(), "DatabaseModel");
            argSerializer.Export_DynamicString(lISchDataImplementation.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores description, model identity, flags and GUIDs, then either a model location or
        /// the data file links. When a location is present, the list stays empty.
        /// </summary>
        protected override void ImportImplementation(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportDataObject(argSerializer, argObject);
            ISchDataImplementation lISchDataImplementation = argObject as ISchDataImplementation;
            if (lISchDataImplementation == null)
                return;

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "Description");
            lISchDataImplementation.SetDescription(lString);

            // Not applied yet; it is combined with the two lock keys further down.
            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "UseComponentLibrary");

            string lString2 = string.Empty;
            argSerializer.Import_String(ref lString2, "ModelName");
            lISchDataImplementation.SetModelName(lString2);

            string lString3 = string.Empty;
            argSerializer.Import_String(ref lString3, "ModelType");
            lISchDataImplementation.SetModelType(lString3);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "IsCurrent");
            lISchDataImplementation.SetIsCurrent(lBoolean2);

            bool defaultValue = false;
            argSerializer.Import_Boolean(ref defaultValue, "DatalinksLocked");
            bool defaultValue2 = false;
            argSerializer.Import_Boolean(ref defaultValue2, "DatabaseDatalinksLocked");
            // UseComponentLibrary becomes true if any of the three keys is true. Example: false,
            // true, false gives true.
            lISchDataImplementation.SetUseComponentLibrary(lBoolean || defaultValue || defaultValue2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "IntegratedModel");
            lISchDataImplementation.SetIntegratedModel(lBoolean3);

            bool lBoolean4 = false;
            argSerializer.Import_Boolean(ref lBoolean4, "DatabaseModel");
            lISchDataImplementation.SetDatabaseModel(lBoolean4);

            string lString4 = string.Empty;
            argSerializer.Import_DynamicString(ref lString4, "ModelVaultGUID");
            lISchDataImplementation.SetModelVaultGUID(lString4);

            string lString5 = string.Empty;
            argSerializer.Import_DynamicString(ref lString5, "ModelItemGUID");
            lISchDataImplementation.SetModelItemGUID(lString5);

            string lString6 = string.Empty;
            argSerializer.Import_DynamicString(ref lString6, "ModelRevisionGUID");
            lISchDataImplementation.SetModelRevisionGUID(lString6);

            string lString7 = string.Empty;
            argSerializer.Import_DynamicString(ref lString7, "UniqueID");
            lISchDataImplementation.SetUniqueId(lString7);

            // ModelLocation is read here even though ExportImplementation does not write it.
            string pLocationString = string.Empty;
            argSerializer.Import_DynamicString(ref pLocationString, "ModelLocation");
            lISchDataImplementation.SetLocation(pLocationString);

            ISchDataModelDatafileLinkList datafileLinkList = lISchDataImplementation.GetDatafileLinkList();
            // The link list is cleared before the location check, so an implementation with a
            // model location ends up with no links.
            datafileLinkList.Clear();
            // Any non-empty model location ends the import before DatafileCount is read.
            if (!string.IsNullOrEmpty(pLocationString))
            {
                return;
            }
            int lValue = 0;
            // The count is read with the short-integer reader, matching ExportImplementation's
            // Export_ShortInt.
            argSerializer.Import_ShortInt(ref lValue, "DatafileCount");
            int count = lValue;
            for (int i = 0; i < count; i++)
            {
                string text = i.ToString();
                string lString8 = string.Empty;
                argSerializer.Import_DynamicString(ref lString8, "ModelDatafile" + text);
                string lString9 = string.Empty;
                argSerializer.Import_DynamicString(ref lString9, "ModelDatafileEntity" + text);
                // An empty entity name falls back to the model name set earlier in this method.
                // That is why ModelName must be imported before this loop.
                lString9 = string.IsNullOrEmpty(lString9) ? lISchDataImplementation.GetModelName() : lString9;
                string lString10 = string.Empty;
                argSerializer.Import_DynamicString(ref lString10, "ModelDatafileKind" + text);
                // Each link is created by the list's AddNew, then filled with entity name,
                // location and file kind.
                ISch_ModelDatafileLink iSch_ModelDatafileLink = datafileLinkList.AddNew();
                iSch_ModelDatafileLink.SetState_EntityName(lString9);
                iSch_ModelDatafileLink.SetState_Location(lString8);
                iSch_ModelDatafileLink.SetState_FileKind(lString10);
            }
        }

        /// <summary>
        /// Implementation lists contribute only the graphical header.
        /// </summary>
        protected override void ExportImplementationList(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
        }

        /// <summary>
        /// Reads only the graphical header, matching ExportImplementationList.
        /// </summary>
        protected override void ImportImplementationList(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
        }

        /// <summary>
        /// Parameter lists contribute only the graphical header.
        /// </summary>
        protected override void ExportParameterList(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
        }

        /// <summary>
        /// Reads only the graphical header, matching ExportParameterList.
        /// </summary>
        protected override void ImportParameterList(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
        }

        /// <summary>
        /// Signal harnesses use the bus layout: width, two colors, vertices, then unique id.
        /// </summary>
        protected override void ExportSignalHarness(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataSignalHarness lISchDataSignalHarness = argObject as ISchDataSignalHarness;
            if (lISchDataSignalHarness == null)
                return;

            argSerializer.Export_Size(lISchDataSignalHarness.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataSignalHarness.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataSignalHarness.GetUnderlineColor(), "UnderlineColor");
            lISchDataSignalHarness.GetVertices().ExportToFile(argSerializer);
            argSerializer.Export_DynamicString(lISchDataSignalHarness.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Counterpart of ExportSignalHarness, reading the unique id after the vertices.
        /// </summary>
        protected override void ImportSignalHarness(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataSignalHarness lISchDataSignalHarness = argObject as ISchDataSignalHarness;
            if (lISchDataSignalHarness == null)
                return;

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataSignalHarness.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataSignalHarness.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "UnderlineColor");
            lISchDataSignalHarness.SetUnderlineColor(lColor2);
            lISchDataSignalHarness.GetVertices().ImportFromFile(argSerializer, true);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataSignalHarness.SetUniqueId(lString);
        }

        /// <summary>
        /// Parameter sets write location, color, orientation, name, style and unique id after the
        /// header.
        /// </summary>
        protected override void ExportParameterSet(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);

            ISchDataParameterSet lISchDataParameterSet = argObject as ISchDataParameterSet;
            if (lISchDataParameterSet == null)
                return;

            argSerializer.Export_Coord(lISchDataParameterSet.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataParameterSet.GetLocation().Y, "Location.Y");
            argSerializer.Export_Color(lISchDataParameterSet.GetColor(), "Color");
            argSerializer.Export_RotationBy90(lISchDataParameterSet.GetOrientation(), "Orientation");
            argSerializer.Export_DynamicString(lISchDataParameterSet.GetName(), "Name");
            argSerializer.Export_ParameterSetStyle(lISchDataParameterSet.GetStyle(), "Style");
            argSerializer.Export_DynamicString(lISchDataParameterSet.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores a parameter set; the name seeds to "Parameter Set" and the style to the enum's
        /// default value.
        /// </summary>
        protected override void ImportParameterSet(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataParameterSet lISchDataParameterSet = argObject as ISchDataParameterSet;
            if (lISchDataParameterSet == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataParameterSet.SetLocation(lTLocation);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataParameterSet.SetColor(lColor);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataParameterSet.SetOrientation(lTRotationBy);

            string lString = "Parameter Set";
            argSerializer.Import_DynamicString(ref lString, "Name");
            lISchDataParameterSet.SetName(lString);

            // The style is seeded with default(TParameterSetStyle), the enum's zero value.
            TParameterSetStyle lTParameterSetStyle = default(TParameterSetStyle);
            argSerializer.Import_ParameterSetStyle(ref lTParameterSetStyle, "Style");
            lISchDataParameterSet.SetStyle(lTParameterSetStyle);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "UniqueID");
            lISchDataParameterSet.SetUniqueId(lString2);
        }

        /// <summary>
        /// Templates save only a file name after the header.
        /// </summary>
        protected override void ExportTemplate(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataTemplate lISchDataTemplate = argObject as ISchDataTemplate;
            if (lISchDataTemplate == null)
                return;

            argSerializer.Export_String(lISchDataTemplate.GetFileName(), "FileName");
        }

        /// <summary>
        /// Restores the template file name with the plain string reader, matching Export_String.
        /// </summary>
        protected override void ImportTemplate(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataTemplate lISchDataTemplate = argObject as ISchDataTemplate;
            if (lISchDataTemplate == null)
                return;

            string lString = string.Empty;
            argSerializer.Import_String(ref lString, "FileName");
            lISchDataTemplate.SetFileName(lString);
        }

        /// <summary>
        /// Blankets write geometry, colors and collapsed flag, a reduced LineStyle, the vertex
        /// list, the full style in LineStyleExt, and the unique id last.
        /// </summary>
        protected override void ExportBlanket(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataBlanket lISchDataBlanket = argObject as ISchDataBlanket;
            if (lISchDataBlanket == null)
                return;

            argSerializer.Export_Coord(lISchDataBlanket.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataBlanket.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataBlanket.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataBlanket.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Size(lISchDataBlanket.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataBlanket.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataBlanket.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataBlanket.GetCollapsed(), "Collapsed");

            // Same reduction as lines and polylines: styles at or above DashDotted are written as
            // Solid and recovered from LineStyleExt.
            TLineStyle lTLineStyle = ((lISchDataBlanket.GetLineStyle() < TLineStyle.eLineStyle_DashDotted) ? lISchDataBlanket.GetLineStyle() : TLineStyle.eLineStyle_Solid);
            argSerializer.Export_LineStyle(lTLineStyle, "LineStyle");
            lISchDataBlanket.GetVertices().ExportToFile(argSerializer);
            ExportLineStyleExt(argSerializer, lISchDataBlanket.GetLineStyle());
            argSerializer.Export_DynamicString(lISchDataBlanket.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores a blanket. The unique id is read before the vertices, the outline is rebuilt
        /// from the rectangle when no vertices are stored, and the line style is settled last.
        /// </summary>
        protected override void ImportBlanket(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataBlanket lISchDataBlanket = argObject as ISchDataBlanket;
            if (lISchDataBlanket == null)
                return;

            TLocation pLocation;
            pLocation.X = 0;
            pLocation.Y = 0;
            argSerializer.Import_Coord(ref pLocation.X, "Location.X");
            argSerializer.Import_Coord(ref pLocation.Y, "Location.Y");
            lISchDataBlanket.SetLocation(pLocation);

            TLocation pCorner = default(TLocation);
            pCorner.X = 0;
            pCorner.Y = 0;
            argSerializer.Import_Coord(ref pCorner.X, "Corner.X");
            argSerializer.Import_Coord(ref pCorner.Y, "Corner.Y");
            lISchDataBlanket.SetCorner(pCorner);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataBlanket.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataBlanket.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataBlanket.SetAreaColor(lColor2);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "Collapsed");
            lISchDataBlanket.SetCollapsed(lBoolean);

            // Held back until the end, when ImportLineStyleExt may replace it.
            TLineStyle lTLineStyle = TLineStyle.eLineStyle_Solid;
            argSerializer.Import_LineStyle(ref lTLineStyle, "LineStyle");

            // Read before the vertices and the style extension, while ExportBlanket writes it
            // after both.
            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "UniqueID");
            lISchDataBlanket.SetUniqueId(lString);

            ISchDataVertices vertices = lISchDataBlanket.GetVertices();
            vertices.ImportFromFile(argSerializer, true);
            // With no stored vertices, four points are inserted at positions 1 to 4: the location
            // twice, then the corner twice. Example: location (0,0) and corner (100,50) give
            // (0,0), (0,0), (100,50), (100,50).
            if (vertices.Count() == 0)
            {
                vertices.Insert(1, pLocation);
                vertices.Insert(2, pLocation);
                vertices.Insert(3, pCorner);
                vertices.Insert(4, pCorner);
            }
            // The extension may raise the basic style, as in ImportLine and ImportPolyline.
            ImportLineStyleExt(argSerializer, ref lTLineStyle);
            lISchDataBlanket.SetLineStyle(lTLineStyle);
        }

        /// <summary>
        /// Rich text documents write their frame and fill keys, then the document content as a
        /// binary RTFStream.
        /// </summary>
        protected override void ExportRichTextDocument(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataRichTextDocument lISchDataRichTextDocument = argObject as ISchDataRichTextDocument;
            if (lISchDataRichTextDocument == null)
                return;

            argSerializer.Export_Coord(lISchDataRichTextDocument.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataRichTextDocument.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataRichTextDocument.GetCorner().X, "Corner.X");
            argSerializer.Export_Coord(lISchDataRichTextDocument.GetCorner().Y, "Corner.Y");
            argSerializer.Export_Size(lISchDataRichTextDocument.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataRichTextDocument.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataRichTextDocument.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataRichTextDocument.GetIsSolid(), "IsSolid");
            argSerializer.Export_Boolean(lISchDataRichTextDocument.GetShowBorder(), "ShowBorder");
            // The content comes from the ISchDataDataProvider view of the object;
            // ImportRichTextDocument stores it back through the same interface.
            argSerializer.Export_Binary(((ISchDataDataProvider)lISchDataRichTextDocument).GetData(), "RTFStream");
        }

        /// <summary>
        /// Restores the frame, colors and flags, then sets the binary content read from RTFStream.
        /// </summary>
        protected override void ImportRichTextDocument(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataRichTextDocument lISchDataRichTextDocument = argObject as ISchDataRichTextDocument;
            if (lISchDataRichTextDocument == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataRichTextDocument.SetLocation(lTLocation);

            TLocation pCorner = default(TLocation);
            pCorner.X = 0;
            pCorner.Y = 0;
            argSerializer.Import_Coord(ref pCorner.X, "Corner.X");
            argSerializer.Import_Coord(ref pCorner.Y, "Corner.Y");
            lISchDataRichTextDocument.SetCorner(pCorner);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataRichTextDocument.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataRichTextDocument.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataRichTextDocument.SetAreaColor(lColor2);

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "IsSolid");
            lISchDataRichTextDocument.SetIsSolid(lBoolean);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "ShowBorder");
            lISchDataRichTextDocument.SetShowBorder(lBoolean2);

            // Import_Binary uses an out parameter, so lBinary is whatever the serializer assigns,
            // and it goes straight to SetData.
            byte[] lBinary;
            argSerializer.Import_Binary(out lBinary, "RTFStream");
            ((ISchDataDataProvider)lISchDataRichTextDocument).SetData(lBinary);
        }

        /// <summary>
        /// Components write four identity keys before the graphical header, then placement,
        /// display, library and GUID keys, the kind spread over up to three bytes, and one name per
        /// display mode.
        /// </summary>
        protected override void ExportComponent(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ISchDataComponent lISchDataComponent = argObject as ISchDataComponent;
            if (lISchDataComponent == null)
                return;

            argSerializer.Export_DynamicString(lISchDataComponent.GetLibReference(), "LibReference");
            argSerializer.Export_String(lISchDataComponent.GetComponentDescription(), "ComponentDescription");
            argSerializer.Export_ShortInt(lISchDataComponent.GetPartCount(), "PartCount");
            argSerializer.Export_Byte((byte)lISchDataComponent.GetDisplayModeCount(), "DisplayModeCount");
            // The header follows LibReference, ComponentDescription, PartCount and
            // DisplayModeCount, the same position from which ImportComponent reads it.
            ExportGraphicalObject(argSerializer, argObject);
            argSerializer.Export_Coord(lISchDataComponent.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataComponent.GetLocation().Y, "Location.Y");
            argSerializer.Export_DisplayMode(lISchDataComponent.GetDisplayMode(), "DisplayMode");
            argSerializer.Export_Boolean(lISchDataComponent.GetIsMirrored(), "IsMirrored");
            argSerializer.Export_RotationBy90(lISchDataComponent.GetOrientation(), "Orientation");
            argSerializer.Export_ShortInt(lISchDataComponent.GetCurrentPartID(), "CurrentPartId");
            argSerializer.Export_Boolean(lISchDataComponent.GetShowHiddenFields(), "ShowHiddenFields");
            argSerializer.Export_Boolean(lISchDataComponent.GetShowHiddenPins(), "ShowHiddenPins");
            argSerializer.Export_DynamicString(lISchDataComponent.GetLibraryPath(), "LibraryPath");
            argSerializer.Export_DynamicString(lISchDataComponent.GetSourceLibraryName(), "SourceLibraryName");
            argSerializer.Export_DynamicString(lISchDataComponent.GetDatabaseTableName(), "DatabaseTableName");
            argSerializer.Export_DynamicString(lISchDataComponent.GetSheetPartFileName(), "SheetPartFileName");
            argSerializer.Export_DynamicString(lISchDataComponent.GetTargetFileName(), "TargetFileName");
            argSerializer.Export_String(lISchDataComponent.GetUniqueId(), "UniqueID");
            argSerializer.Export_Color(lISchDataComponent.GetAreaColor(), "AreaColor");
            argSerializer.Export_Color(lISchDataComponent.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataComponent.GetPinColor(), "PinColor");
            argSerializer.Export_Boolean(lISchDataComponent.GetOverideColors(), "OverideColors");
            argSerializer.Export_Boolean(lISchDataComponent.GetDisplayFieldNames(), "DisplayFieldNames");
            argSerializer.Export_Boolean(lISchDataComponent.GetDesignatorLocked(), "DesignatorLocked");
            argSerializer.Export_Boolean_WithDefault(lISchDataComponent.GetPartIdLocked(), "PartIDLocked");
            argSerializer.Export_Boolean(lISchDataComponent.GetPinsMoveable(), "PinsMoveable");
            argSerializer.Export_DynamicString(lISchDataComponent.GetAliasList().GetCommaText(), "AliasList");
            argSerializer.Export_Boolean(!lISchDataComponent.GetUseLibraryName(), "NotUseLibraryName");
            argSerializer.Export_Boolean(!lISchDataComponent.GetUseDBTableName(), "NotUseDBTableName");
            argSerializer.Export_DynamicString(lISchDataComponent.GetDesignItemId(), "DesignItemId");
            argSerializer.Export_DynamicString(lISchDataComponent.GetVaultGUID(), "VaultGUID");
            argSerializer.Export_DynamicString(lISchDataComponent.GetItemGUID(), "ItemGUID");
            argSerializer.Export_DynamicString(lISchDataComponent.GetRevisionGUID(), "RevisionGUID");
            argSerializer.Export_DynamicString(lISchDataComponent.GetSymbolVaultGUID(), "SymbolVaultGUID");
            argSerializer.Export_DynamicString(lISchDataComponent.GetSymbolItemGUID(), "SymbolItemGUID");
            argSerializer.Export_DynamicString(lISchDataComponent.GetSymbolRevisionGUID(), "SymbolRevisionGUID");
            argSerializer.Export_DynamicString(lISchDataComponent.GetGenericComponentTemplateGuid(), "GenericComponentTemplateGUID");
            argSerializer.Export_Boolean(lISchDataComponent.GetHasOnlyCurrentPartInfo(), "HasOnlyCurrentPartInfo");
            argSerializer.Export_ShortInt(lISchDataComponent.GetAllPinCount(), "AllPinCount");
            // The kind uses up to three bytes. A signal harness writes 0, 0 and its kind under
            // ComponentKind, ComponentKindVersion2 and ComponentKindVersion3. A harness connector
            // writes 0 and its kind under the first two. Any other kind goes under ComponentKind
            // only. ImportComponent prefers the later keys.
            if (lISchDataComponent.GetComponentKind() == TComponentKind.eComponentKind_SignalHarness)
            {
                argSerializer.Export_Byte(0, "ComponentKind");
                argSerializer.Export_Byte(0, "ComponentKindVersion2");
                argSerializer.Export_Byte((byte)TComponentKind.eComponentKind_SignalHarness, "ComponentKindVersion3");
            }
            else if (lISchDataComponent.GetComponentKind() == TComponentKind.eComponentKind_HarnessConnector)
            {
                argSerializer.Export_Byte(0, "ComponentKind");
                argSerializer.Export_Byte((byte)lISchDataComponent.GetComponentKind(), "ComponentKindVersion2");
            }
            else
            {
                argSerializer.Export_Byte((byte)lISchDataComponent.GetComponentKind(), "ComponentKind");
            }
            // One custom name per display mode, under keys suffixed with the mode index from 0.
            // ImportComponent loops using the DisplayModeCount it read earlier.
            for (byte b = 0; b < lISchDataComponent.GetDisplayModeCount(); b = checked((byte)unchecked(b + 1)))
            {
                string customDisplayModeName = lISchDataComponent.GetCustomDisplayModeName(b);
                argSerializer.Export_DynamicString(customDisplayModeName, "CustomDisplayModeName" + b);
            }
        }

        /// <summary>
        /// Restores a component in export order, with the header read after the four leading keys.
        /// It also splits an old combined database library name, and settles the kind from up to
        /// three bytes.
        /// </summary>
        protected override void ImportComponent(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ISchDataComponent lISchDataComponent = argObject as ISchDataComponent;
            if (lISchDataComponent == null)
                return;

            string lString = "*";
            argSerializer.Import_DynamicString(ref lString, "LibReference");
            lISchDataComponent.SetLibReference(lString);

            string lString2 = string.Empty;
            argSerializer.Import_String(ref lString2, "ComponentDescription");
            lISchDataComponent.SetComponentDescription(lString2);

            // Part count seeds to 1, and the current part id below also seeds to 1.
            int lValue = 1;
            argSerializer.Import_ShortInt(ref lValue, "PartCount");
            lISchDataComponent.SetPartCount(lValue);

            // This count is kept in b and reused at the end as the number of custom display mode
            // names to read.
            byte b = 1;
            argSerializer.Import_Byte(ref b, "DisplayModeCount");
            lISchDataComponent.SetDisplayModeCount(b);

            // The header is read at the same point where ExportComponent wrote it, after the four
            // identity keys.
            ImportGraphicalObject(argSerializer, argObject);
            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataComponent.SetLocation(lTLocation);

            byte lDisplayMode = 0;
            argSerializer.Import_DisplayMode(ref lDisplayMode, "DisplayMode");
            lISchDataComponent.SetDisplayMode(lDisplayMode);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsMirrored");
            lISchDataComponent.SetIsMirrored(lBoolean);

            TRotationBy90 lTRotationBy = TRotationBy90.eRotate0;
            argSerializer.Import_RotationBy90(ref lTRotationBy, "Orientation");
            lISchDataComponent.SetOrientation(lTRotationBy);

            int lValue2 = 1;
            argSerializer.Import_ShortInt(ref lValue2, "CurrentPartId");
            lISchDataComponent.SetCurrentPartID(lValue2);

            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "ShowHiddenFields");
            lISchDataComponent.SetShowHiddenFields(lBoolean2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "ShowHiddenPins");
            lISchDataComponent.SetShowHiddenPins(lBoolean3);

            string lString3 = "*";
            argSerializer.Import_DynamicString(ref lString3, "LibraryPath");
            lISchDataComponent.SetLibraryPath(lString3);

            string lString4 = "*";
            argSerializer.Import_DynamicString(ref lString4, "SourceLibraryName");
            lISchDataComponent.SetSourceLibraryName(lString4);

            string lString5 = string.Empty;
            argSerializer.Import_DynamicString(ref lString5, "DatabaseTableName");
            lISchDataComponent.SetDatabaseTableName(lString5);
            // A source library name holding ".DBLIB/" is split into the library and table parts,
            // which replace the values just set. Otherwise the imported names stay as they are.
            string pDBLibraryName;
            if (TryParseOldDBLibraryName(lString4, out pDBLibraryName, out lString5))
            {
                lISchDataComponent.SetSourceLibraryName(pDBLibraryName);
                lISchDataComponent.SetDatabaseTableName(lString5);
            }

            string lString6 = "*";
            argSerializer.Import_DynamicString(ref lString6, "SheetPartFileName");
            lISchDataComponent.SetSheetPartFileName(lString6);

            string lString7 = "*";
            argSerializer.Import_DynamicString(ref lString7, "TargetFileName");
            // An empty target file name becomes "*", the same value as the seed.
            lString7 = (string.IsNullOrEmpty(lString7) ? "*" : lString7);
            lISchDataComponent.SetTargetFileName(lString7);

            string lString8 = string.Empty;
            argSerializer.Import_String(ref lString8, "UniqueID");
            lISchDataComponent.SetUniqueId(lString8);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "AreaColor");
            lISchDataComponent.SetAreaColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "Color");
            lISchDataComponent.SetColor(lColor2);

            uint lColor3 = 0;
            argSerializer.Import_Color(ref lColor3, "PinColor");
            lISchDataComponent.SetPinColor(lColor3);

            bool lBoolean4 = false;
            argSerializer.Import_Boolean(ref lBoolean4, "OverideColors");
            lISchDataComponent.SetOverideColors(lBoolean4);

            bool lBoolean5 = false;
            argSerializer.Import_Boolean(ref lBoolean5, "DisplayFieldNames");
            lISchDataComponent.SetDisplayFieldNames(lBoolean5);

            bool lBoolean6 = false;
            argSerializer.Import_Boolean(ref lBoolean6, "DesignatorLocked");
            lISchDataComponent.SetDesignatorLocked(lBoolean6);

            bool pValue = false;
            // When PartIDLocked is absent, the designator-locked value read just above is passed
            // as the default.
            argSerializer.Import_Boolean_WithDefault(ref pValue, "PartIDLocked", lBoolean6);
            lISchDataComponent.SetPartIdLocked(pValue);

            bool lBoolean7 = false;
            argSerializer.Import_Boolean(ref lBoolean7, "PinsMoveable");
            lISchDataComponent.SetPinsMoveable(lBoolean7);

            string lString9 = string.Empty;
            argSerializer.Import_DynamicString(ref lString9, "AliasList");
            lISchDataComponent.GetAliasList().SetCommaText(lString9);

            bool lBoolean8 = false;
            argSerializer.Import_Boolean(ref lBoolean8, "NotUseLibraryName");
            lISchDataComponent.SetUseLibraryName(!lBoolean8);

            bool lBoolean9 = false;
            argSerializer.Import_Boolean(ref lBoolean9, "NotUseDBTableName");
            lISchDataComponent.SetUseDBTableName(!lBoolean9);

            string lString10 = string.Empty;
            argSerializer.Import_DynamicString(ref lString10, "DesignItemId");
            lISchDataComponent.SetDesignItemId(lString10);

            byte lByte = 0;
            argSerializer.Import_Byte(ref lByte, "ComponentKind");
            byte lByte2 = 0;
            argSerializer.Import_Byte(ref lByte2, "ComponentKindVersion2");
            byte lByte3 = 0;
            argSerializer.Import_Byte(ref lByte3, "ComponentKindVersion3");
            // A version-3 byte of 6 replaces the version-2 byte; then a version-2 byte of 5 or
            // more wins over ComponentKind. Example: bytes 0, 0, 6 give kind 6; bytes 2, 0, 0 give
            // kind 2, since 0 is below 5; bytes 0, 5, 0 give 5.
            if (lByte3 == (byte)6)
            {
                lByte2 = lByte3;
            }

            if (lByte2 >= (byte)5)
            {
                lISchDataComponent.SetComponentKind((TComponentKind)lByte2);
            }
            else
            {
                lISchDataComponent.SetComponentKind((TComponentKind)lByte);
            }

            string lString11 = string.Empty;
            argSerializer.Import_DynamicString(ref lString11, "VaultGUID");
            lISchDataComponent.SetVaultGUID(lString11);

            string lString12 = string.Empty;
            argSerializer.Import_DynamicString(ref lString12, "ItemGUID");
            lISchDataComponent.SetItemGUID(lString12);

            string lString13 = string.Empty;
            argSerializer.Import_DynamicString(ref lString13, "RevisionGUID");
            lISchDataComponent.SetRevisionGUID(lString13);

            string lString14 = string.Empty;
            argSerializer.Import_DynamicString(ref lString14, "SymbolVaultGUID");
            lISchDataComponent.SetSymbolVaultGUID(lString14);

            string lString15 = string.Empty;
            argSerializer.Import_DynamicString(ref lString15, "SymbolItemGUID");
            lISchDataComponent.SetSymbolItemGUID(lString15);

            string lString16 = string.Empty;
            argSerializer.Import_DynamicString(ref lString16, "SymbolRevisionGUID");
            lISchDataComponent.SetSymbolRevisionGUID(lString16);

            string lString17 = string.Empty;
            argSerializer.Import_DynamicString(ref lString17, "GenericComponentTemplateGUID");
            lISchDataComponent.SetGenericComponentTemplateGuid(lString17);

            bool lBoolean10 = false;
            argSerializer.Import_Boolean(ref lBoolean10, "HasOnlyCurrentPartInfo");
            lISchDataComponent.SetHasOnlyCurrentPartInfo(lBoolean10);

            int lValue3 = 0;
            argSerializer.Import_ShortInt(ref lValue3, "AllPinCount");
            lISchDataComponent.SetAllPinCount(lValue3);
            // Reads names for modes 0 to b - 1, where b is the DisplayModeCount read at the start
            // (seed 1), so the loop count follows the file, not the object.
            for (byte b2 = 0; b2 < b; b2 = checked((byte)unchecked(b2 + 1)))
            {
                string lString18 = string.Empty;
                argSerializer.Import_DynamicString(ref lString18, "CustomDisplayModeName" + b2);
                lISchDataComponent.SetCustomDisplayModeName(b2, lString18);
            }
        }

        /// <summary>
        /// Library documents start with the font table, then constant MBCS and BOC flags, then
        /// sheet and grid settings and GUIDs. They carry no per-object header.
        /// </summary>
        protected override void ExportLibrary(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ISchDataLibrary lISchDataLibrary = argObject as ISchDataLibrary;
            if (lISchDataLibrary == null)
                return;

            // Writing the font table first lets ImportLibrary build the font id translator before
            // any later font id is read.
            ExportStyleAndFontTable(argSerializer, lISchDataLibrary);
            // Both flags are always written as true; ImportLibrary passes whatever it reads to the
            // serializer's SetUseMBCS and SetIsBOC.
            argSerializer.Export_Boolean(true, "UseMBCS");
            argSerializer.Export_Boolean(true, "IsBOC");
            argSerializer.Export_DynamicString(lISchDataLibrary.GetDescription(), "Description");
            argSerializer.Export_SheetDocumentBorderStyle(lISchDataLibrary.GetDocumentBorderStyle(), "DocumentBorderStyle");
            argSerializer.Export_Byte((byte)lISchDataLibrary.GetSheetStyle(), "SheetStyle");
            argSerializer.Export_SheetOrientation(lISchDataLibrary.GetWorkspaceOrientation(), "WorkspaceOrientation");
            argSerializer.Export_Boolean(lISchDataLibrary.GetBorderOn(), "BorderOn");
            argSerializer.Export_Boolean(lISchDataLibrary.GetTitleBlockOn(), "TitleBlockOn");
            argSerializer.Export_LongInt(lISchDataLibrary.GetSheetNumberSpaceSize(), "SheetNumberSpaceSize");
            argSerializer.Export_Color(lISchDataLibrary.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataLibrary.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataLibrary.GetSnapGridOn(), "SnapGridOn");
            argSerializer.Export_Coord(lISchDataLibrary.GetSnapGridSize(), "SnapGridSize");
            argSerializer.Export_Boolean(lISchDataLibrary.GetVisibleGridOn(), "VisibleGridOn");
            argSerializer.Export_Coord(lISchDataLibrary.GetVisibleGridSize(), "VisibleGridSize");
            argSerializer.Export_Coord(lISchDataLibrary.GetCustomX(), "CustomX");
            argSerializer.Export_Coord(lISchDataLibrary.GetCustomY(), "CustomY");
            argSerializer.Export_Boolean(lISchDataLibrary.GetUseCustomSheet(), "UseCustomSheet");
            argSerializer.Export_Boolean(lISchDataLibrary.GetShowHiddenPins(), "ShowHiddenPins");
            // The reference-zone setting is saved negated under a key without "Not". Example:
            // zones on writes false, and ImportLibrary negates false back to on.
            argSerializer.Export_Boolean(!lISchDataLibrary.GetReferenceZonesOn(), "ReferenceZonesOn");
            argSerializer.Export_DisplayUnit(lISchDataLibrary.GetDisplayUnit(), "Display_Unit");
            argSerializer.Export_Boolean(lISchDataLibrary.GetAlwaysShowCD(), "AlwaysShowCD");
            argSerializer.Export_DynamicString(lISchDataLibrary.GetReleaseVaultGUID(), "ReleaseVaultGUID");
            argSerializer.Export_DynamicString(lISchDataLibrary.GetFolderGUID(), "FolderGUID");
            argSerializer.Export_DynamicString(lISchDataLibrary.GetLifeCycleDefinitionGUID(), "LifeCycleDefinitionGUID");
            argSerializer.Export_DynamicString(lISchDataLibrary.GetRevisionNamingSchemeGUID(), "RevisionNamingSchemeGUID");
        }

        /// <summary>
        /// Reads the font table, installs its translator on a SchDataSerializer, sets the
        /// serializer's MBCS and BOC modes, then restores library settings.
        /// </summary>
        protected override void ImportLibrary(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ISchDataLibrary lISchDataLibrary = argObject as ISchDataLibrary;
            if (lISchDataLibrary == null)
                return;

            // The translator is installed only when the serializer is a SchDataSerializer; with
            // any other serializer it is built and then dropped.
            FontIdTranslator translator = ImportStyleAndFontTable(argSerializer);
            SchDataSerializer lSchDataSerializer = argSerializer as SchDataSerializer;
            SchDataSerializer schDataSerializer = lSchDataSerializer;
            if (lSchDataSerializer != null)
            {
                schDataSerializer.SetFontIdTranlator(translator);
            }

            bool lBoolean2 = true;
            // UseMBCS defaults to true and BOC to false; both values configure the serializer
            // rather than the library.
            argSerializer.Import_Boolean_WithDefault(ref lBoolean2, "UseMBCS", true);
            argSerializer.SetUseMBCS(lBoolean2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "IsBOC");
            argSerializer.SetIsBOC(lBoolean3);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "Description");
            lISchDataLibrary.SetDescription(lString);

            TSheetDocumentBorderStyle lTSheetDocumentBorderStyle = TSheetDocumentBorderStyle.eBorderStyle_BothDigits;
            argSerializer.Import_SheetDocumentBorderStyle(ref lTSheetDocumentBorderStyle, "DocumentBorderStyle");
            lISchDataLibrary.SetDocumentBorderStyle(lTSheetDocumentBorderStyle);

            byte lTSheetStyle = 0;
            argSerializer.Import_Byte(ref lTSheetStyle, "SheetStyle");
            lISchDataLibrary.SetSheetStyle((TSheetStyle)lTSheetStyle);

            TSheetOrientation lTSheetOrientation = TSheetOrientation.eSheetOrientation_Landscape;
            argSerializer.Import_SheetOrientation(ref lTSheetOrientation, "WorkspaceOrientation");
            lISchDataLibrary.SetWorkspaceOrientation(lTSheetOrientation);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "BorderOn");
            lISchDataLibrary.SetBorderOn(lBoolean);

            bool lBoolean4 = false;
            argSerializer.Import_Boolean(ref lBoolean4, "TitleBlockOn");
            lISchDataLibrary.SetTitleBlockOn(lBoolean4);

            // The sheet number space size is read but not passed to the library.
            int lValue = 0;
            argSerializer.Import_LongInt(ref lValue, "SheetNumberSpaceSize");
            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataLibrary.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataLibrary.SetAreaColor(lColor2);

            bool lBoolean6 = true;
            argSerializer.Import_Boolean(ref lBoolean6, "SnapGridOn");
            lISchDataLibrary.SetSnapGridOn(lBoolean6);

            int lValue2 = 10;
            argSerializer.Import_Coord(ref lValue2, "SnapGridSize");
            lISchDataLibrary.SetSnapGridSize(lValue2);

            bool lBoolean8 = true;
            argSerializer.Import_Boolean(ref lBoolean8, "VisibleGridOn");
            lISchDataLibrary.SetVisibleGridOn(lBoolean8);

            int lValue3 = 10;
            argSerializer.Import_Coord(ref lValue3, "VisibleGridSize");
            lISchDataLibrary.SetVisibleGridSize(lValue3);

            // Both custom sheet dimensions are read into the same local, and neither reaches the
            // library, so this method leaves the library's CustomX and CustomY unchanged.
            int lValue4 = 0;
            argSerializer.Import_Coord(ref lValue4, "CustomX");
            argSerializer.Import_Coord(ref lValue4, "CustomY");
            bool lBoolean10 = true;
            argSerializer.Import_Boolean(ref lBoolean10, "UseCustomSheet");
            lISchDataLibrary.SetUseCustomSheet(lBoolean10);

            bool lBoolean11 = false;
            argSerializer.Import_Boolean(ref lBoolean11, "ShowHiddenPins");
            lISchDataLibrary.SetShowHiddenPins(lBoolean11);

            // Negated back to undo the negation in ExportLibrary.
            bool lBoolean12 = false;
            argSerializer.Import_Boolean(ref lBoolean12, "ReferenceZonesOn");
            lISchDataLibrary.SetReferenceZonesOn(!lBoolean12);

            // The unit is seeded eUnitAny, eMM is passed to the reader, and the result goes
            // through SchDataUtils.ConstraintUnit before being set.
            TUnit lTUnit = TUnit.eUnitAny;
            argSerializer.Import_DisplayUnit(ref lTUnit, "Display_Unit", TUnit.eMM);
            lISchDataLibrary.SetDisplayUnit(SchDataUtils.ConstraintUnit(lTUnit));

            bool lBoolean13 = false;
            argSerializer.Import_Boolean(ref lBoolean13, "AlwaysShowCD");
            lISchDataLibrary.SetAlwaysShowCD(lBoolean13);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "ReleaseVaultGUID");
            lISchDataLibrary.SetReleaseVaultGUID(lString2);

            string lString3 = string.Empty;
            argSerializer.Import_DynamicString(ref lString3, "FolderGUID");
            lISchDataLibrary.SetFolderGUID(lString3);

            string lString4 = string.Empty;
            argSerializer.Import_DynamicString(ref lString4, "LifeCycleDefinitionGUID");
            lISchDataLibrary.SetLifeCycleDefinitionGUID(lString4);

            string lString5 = string.Empty;
            argSerializer.Import_DynamicString(ref lString5, "RevisionNamingSchemeGUID");
            lISchDataLibrary.SetRevisionNamingSchemeGUID(lString5);
        }

        /// <summary>
        /// Sheet documents write the font table first, then grid, style, system font, border, zone,
        /// template, unit and GUID settings.
        /// </summary>
        protected override void ExportSheet(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ISchDataSheet lISchDataSheet = argObject as ISchDataSheet;
            if (lISchDataSheet == null)
                return;

            // Same font table setup as for libraries, so ImportSheet can translate font ids such
            // as SystemFont.
            ExportStyleAndFontTable(argSerializer, lISchDataSheet);
            argSerializer.Export_Boolean(true, "UseMBCS");
            argSerializer.Export_Boolean(true, "IsBOC");
            argSerializer.Export_Boolean(lISchDataSheet.GetHotSpotGridOn(), "HotSpotGridOn");
            argSerializer.Export_Coord(lISchDataSheet.GetHotSpotGridSize(), "HotSpotGridSize");
            argSerializer.Export_Byte((byte)lISchDataSheet.GetSheetStyle(), "SheetStyle");
            // The system font id goes through Export_FontID and so depends on the font table
            // written just before.
            argSerializer.Export_FontID(lISchDataSheet.GetSystemFont(), "SystemFont");
            argSerializer.Export_SheetDocumentBorderStyle(lISchDataSheet.GetDocumentBorderStyle(), "DocumentBorderStyle");
            argSerializer.Export_SheetOrientation(lISchDataSheet.GetWorkspaceOrientation(), "WorkspaceOrientation");
            argSerializer.Export_Boolean(lISchDataSheet.GetBorderOn(), "BorderOn");
            argSerializer.Export_Boolean(lISchDataSheet.GetTitleBlockOn(), "TitleBlockOn");
            argSerializer.Export_LongInt(lISchDataSheet.GetSheetNumberSpaceSize(), "SheetNumberSpaceSize");
            argSerializer.Export_Color(lISchDataSheet.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataSheet.GetAreaColor(), "AreaColor");
            argSerializer.Export_Boolean(lISchDataSheet.GetSnapGridOn(), "SnapGridOn");
            argSerializer.Export_Coord(lISchDataSheet.GetSnapGridSize(), "SnapGridSize");
            argSerializer.Export_Boolean(lISchDataSheet.GetVisibleGridOn(), "VisibleGridOn");
            argSerializer.Export_Coord(lISchDataSheet.GetVisibleGridSize(), "VisibleGridSize");
            argSerializer.Export_Coord(lISchDataSheet.GetCustomX(), "CustomX");
            argSerializer.Export_Coord(lISchDataSheet.GetCustomY(), "CustomY");
            argSerializer.Export_Boolean(lISchDataSheet.GetUseCustomSheet(), "UseCustomSheet");
            argSerializer.Export_Boolean(lISchDataSheet.GetShowHiddenPins(), "ShowHiddenPins");
            // Negated like the library's ReferenceZonesOn, and undone by ImportSheet.
            argSerializer.Export_Boolean(!lISchDataSheet.GetReferenceZonesOn(), "ReferenceZonesOn");
            argSerializer.Export_LongInt(lISchDataSheet.GetCustomXZones(), "CustomXZones");
            argSerializer.Export_LongInt(lISchDataSheet.GetCustomYZones(), "CustomYZones");
            argSerializer.Export_Coord(lISchDataSheet.GetCustomMarginWidth(), "CustomMarginWidth");
            argSerializer.Export_Boolean(lISchDataSheet.GetShowTemplateGraphics(), "ShowTemplateGraphics");
            argSerializer.Export_String(lISchDataSheet.GetTemplateFileName(), "TemplateFileName");
            argSerializer.Export_String(lISchDataSheet.GetTemplateVaultGUID(), "TemplateVaultGUID");
            argSerializer.Export_String(lISchDataSheet.GetTemplateItemGUID(), "TemplateItemGUID");
            argSerializer.Export_String(lISchDataSheet.GetTemplateRevisionGUID(), "TemplateRevisionGUID");
            argSerializer.Export_String(lISchDataSheet.GetTemplateVaultHRID(), "TemplateVaultHRID");
            argSerializer.Export_String(lISchDataSheet.GetTemplateRevisionHRID(), "TemplateRevisionHRID");
            argSerializer.Export_DisplayUnit(lISchDataSheet.GetDisplayUnit(), "Display_Unit");
            argSerializer.Export_ReferenceZoneStyle(lISchDataSheet.GetReferenceZoneStyle(), "ReferenceZoneStyle");
            argSerializer.Export_DynamicString(lISchDataSheet.GetReleaseVaultGUID(), "ReleaseVaultGUID");
            argSerializer.Export_DynamicString(lISchDataSheet.GetReleaseItemGUID(), "ReleaseItemGUID");
            argSerializer.Export_DynamicString(lISchDataSheet.GetItemRevisionGUID(), "ItemRevisionGUID");
            argSerializer.Export_DynamicString(lISchDataSheet.GetPropsVaultGUID(), "PropsVaultGUID");
            argSerializer.Export_DynamicString(lISchDataSheet.GetPropsRevisionGUID(), "PropsRevisionGUID");
        }

        /// <summary>
        /// Reads the font table, configures the serializer, then restores sheet settings with the
        /// seeds shown.
        /// </summary>
        protected override void ImportSheet(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ISchDataSheet lISchDataSheet = argObject as ISchDataSheet;
            if (lISchDataSheet == null)
                return;

            // As in ImportLibrary, the translator is installed only on a SchDataSerializer and has
            // to be in place before SystemFont is read.
            FontIdTranslator translator = ImportStyleAndFontTable(argSerializer);
            SchDataSerializer lSchDataSerializer = argSerializer as SchDataSerializer;
            SchDataSerializer schDataSerializer = lSchDataSerializer;
            if (lSchDataSerializer != null)
            {
                schDataSerializer.SetFontIdTranlator(translator);
            }

            bool lBoolean2 = true;
            argSerializer.Import_Boolean_WithDefault(ref lBoolean2, "UseMBCS", true);
            argSerializer.SetUseMBCS(lBoolean2);

            bool lBoolean3 = false;
            argSerializer.Import_Boolean(ref lBoolean3, "IsBOC");
            argSerializer.SetIsBOC(lBoolean3);

            bool lBoolean = true;
            argSerializer.Import_Boolean(ref lBoolean, "HotSpotGridOn");
            lISchDataSheet.SetHotSpotGridOn(lBoolean);

            // The hot spot grid size seeds to 8 and the sheet style byte to 6.
            int lValue = 8;
            argSerializer.Import_Coord(ref lValue, "HotSpotGridSize");
            lISchDataSheet.SetHotSpotGridSize(lValue);

            byte lTSheetStyle = 6;
            argSerializer.Import_Byte(ref lTSheetStyle, "SheetStyle");
            lISchDataSheet.SetSheetStyle((TSheetStyle)lTSheetStyle);

            int lValue2 = 1;
            argSerializer.Import_FontID(ref lValue2, "SystemFont");
            lISchDataSheet.SetSystemFont(lValue2);

            TSheetDocumentBorderStyle lTSheetDocumentBorderStyle = TSheetDocumentBorderStyle.eBorderStyle_BothDigits;
            argSerializer.Import_SheetDocumentBorderStyle(ref lTSheetDocumentBorderStyle, "DocumentBorderStyle");
            lISchDataSheet.SetDocumentBorderStyle(lTSheetDocumentBorderStyle);

            TSheetOrientation lTSheetOrientation = TSheetOrientation.eSheetOrientation_Landscape;
            argSerializer.Import_SheetOrientation(ref lTSheetOrientation, "WorkspaceOrientation");
            lISchDataSheet.SetWorkspaceOrientation(lTSheetOrientation);

            bool lBoolean4 = false;
            argSerializer.Import_Boolean(ref lBoolean4, "BorderOn");
            lISchDataSheet.SetBorderOn(lBoolean4);

            bool lBoolean5 = false;
            argSerializer.Import_Boolean(ref lBoolean5, "TitleBlockOn");
            lISchDataSheet.SetTitleBlockOn(lBoolean5);

            // The sheet number space size is read but not applied to the sheet.
            int lValue3 = 0;
            argSerializer.Import_LongInt(ref lValue3, "SheetNumberSpaceSize");
            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataSheet.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataSheet.SetAreaColor(lColor2);

            bool lBoolean7 = true;
            argSerializer.Import_Boolean(ref lBoolean7, "SnapGridOn");
            lISchDataSheet.SetSnapGridOn(lBoolean7);

            int lValue4 = 10;
            argSerializer.Import_Coord(ref lValue4, "SnapGridSize");
            lISchDataSheet.SetSnapGridSize(lValue4);

            bool lBoolean9 = true;
            argSerializer.Import_Boolean(ref lBoolean9, "VisibleGridOn");
            lISchDataSheet.SetVisibleGridOn(lBoolean9);

            int lValue5 = 10;
            argSerializer.Import_Coord(ref lValue5, "VisibleGridSize");
            lISchDataSheet.SetVisibleGridSize(lValue5);

            // Unlike ImportLibrary, the custom sheet dimensions are applied, with seeds of 1500
            // and 950.
            int lValue6 = 1500;
            argSerializer.Import_Coord(ref lValue6, "CustomX");
            lISchDataSheet.SetCustomX(lValue6);

            int lValue7 = 950;
            argSerializer.Import_Coord(ref lValue7, "CustomY");
            lISchDataSheet.SetCustomY(lValue7);

            bool lBoolean11 = true;
            argSerializer.Import_Boolean(ref lBoolean11, "UseCustomSheet");
            lISchDataSheet.SetUseCustomSheet(lBoolean11);

            bool lBoolean12 = false;
            argSerializer.Import_Boolean(ref lBoolean12, "ShowHiddenPins");
            lISchDataSheet.SetShowHiddenPins(lBoolean12);

            bool lBoolean13 = false;
            argSerializer.Import_Boolean(ref lBoolean13, "ReferenceZonesOn");
            lISchDataSheet.SetReferenceZonesOn(!lBoolean13);

            // Zone counts seed to 6 and 4, and the custom margin to 20.
            int lValue8 = 6;
            argSerializer.Import_LongInt(ref lValue8, "CustomXZones");
            lISchDataSheet.SetCustomXZones(lValue8);

            int lValue9 = 4;
            argSerializer.Import_LongInt(ref lValue9, "CustomYZones");
            lISchDataSheet.SetCustomYZones(lValue9);

            int lValue10 = 20;
            argSerializer.Import_Coord(ref lValue10, "CustomMarginWidth");
            lISchDataSheet.SetCustomMarginWidth(lValue10);

            bool lBoolean14 = false;
            argSerializer.Import_Boolean(ref lBoolean14, "ShowTemplateGraphics");
            lISchDataSheet.SetShowTemplateGraphics(lBoolean14);

            TUnit lTUnit = TUnit.eUnitAny;
            argSerializer.Import_DisplayUnit(ref lTUnit, "Display_Unit", TUnit.eMM);
            lISchDataSheet.SetDisplayUnit(SchDataUtils.ConstraintUnit(lTUnit));

            // The reference zone style is seeded and also passed to the reader as its default.
            TSheetReferenceZoneStyle lTSheetReferenceZoneStyle = TSheetReferenceZoneStyle.eReferenceZoneStyle_ARdotA0dots20;
            argSerializer.Import_ReferenceZoneStyle(ref lTSheetReferenceZoneStyle, "ReferenceZoneStyle", TSheetReferenceZoneStyle.eReferenceZoneStyle_ARdotA0dots20);
            lISchDataSheet.SetReferenceZoneStyle(lTSheetReferenceZoneStyle);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "ReleaseVaultGUID");
            lISchDataSheet.SetReleaseVaultGUID(lString);

            string lString2 = string.Empty;
            argSerializer.Import_DynamicString(ref lString2, "ReleaseItemGUID");
            lISchDataSheet.SetReleaseItemGUID(lString2);

            string lString3 = string.Empty;
            argSerializer.Import_DynamicString(ref lString3, "ItemRevisionGUID");
            lISchDataSheet.SetItemRevisionGUID(lString3);

            string lString4 = string.Empty;
            argSerializer.Import_String(ref lString4, "TemplateFileName");
            lISchDataSheet.SetTemplateFileName(lString4);

            string lString5 = string.Empty;
            argSerializer.Import_String(ref lString5, "TemplateVaultGUID");
            lISchDataSheet.SetTemplateVaultGUID(lString5);

            string lString6 = string.Empty;
            argSerializer.Import_String(ref lString6, "TemplateItemGUID");
            lISchDataSheet.SetTemplateItemGUID(lString6);

            string lString7 = string.Empty;
            argSerializer.Import_String(ref lString7, "TemplateRevisionGUID");
            lISchDataSheet.SetTemplateRevisionGUID(lString7);

            string lString8 = string.Empty;
            argSerializer.Import_String(ref lString8, "TemplateVaultHRID");
            lISchDataSheet.SetTemplateVaultHRID(lString8);

            string lString9 = string.Empty;
            argSerializer.Import_String(ref lString9, "TemplateRevisionHRID");
            lISchDataSheet.SetTemplateRevisionHRID(lString9);

            string lString10 = string.Empty;
            argSerializer.Import_String(ref lString10, "PropsVaultGUID");
            lISchDataSheet.SetPropsVaultGUID(lString10);

            string lString11 = string.Empty;
            argSerializer.Import_String(ref lString11, "PropsRevisionGUID");
            lISchDataSheet.SetPropsRevisionGUID(lString11);
        }

        /// <summary>
        /// Writes the header every object record starts with: owner index, negated accessibility,
        /// the additional-list flag and sheet index, plus IgnoreOnLoad only when set.
        /// </summary>
        private void ExportDataObject(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            argSerializer.Export_LongInt(argObject.GetOwnerIndexForSave(), "OwnerIndex");
            // Accessibility is saved negated under the key "IsNotAccesible", which
            // ImportDataObject must spell the same way.
            argSerializer.Export_Boolean(!argObject.GetIsAccessible(), "IsNotAccesible");
            argSerializer.Export_Boolean(argObject.GetOwnerIndexForSaveAdditionalList(), "OwnerIndexAdditionalList");
            argSerializer.Export_LongInt(argObject.GetIndexInSheetForSave(), "IndexInSheet");
            // Written only when true, so a false setting leaves no key and ImportDataObject's
            // false seed applies.
            if (argObject.GetIgnoreOnLoad())
                argSerializer.Export_Boolean(true, "IgnoreOnLoad");
        }

        /// <summary>
        /// Restores the data-object header; indexes seed to -1 and the additional-list flag to
        /// true.
        /// </summary>
        private void ImportDataObject(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // An owner index of -1 is what an object gets when the serializer leaves the value
            // unset.
            int lValue = -1;
            argSerializer.Import_LongInt(ref lValue, "OwnerIndex");
            argObject.SetOwnerIndexForSave(lValue);

            bool lBoolean = false;
            argSerializer.Import_Boolean(ref lBoolean, "IsNotAccesible");
            argObject.SetIsAccessible(!lBoolean);

            // The additional-list flag is seeded true, unlike the other header booleans.
            bool pValue = true;
            argSerializer.Import_Boolean(ref pValue, "OwnerIndexAdditionalList");
            argObject.SetOwnerIndexForSaveAdditionalList(pValue);

            int lValue2 = -1;
            argSerializer.Import_LongInt(ref lValue2, "IndexInSheet");
            argObject.SetIndexInSheetForSave(lValue2);

            // IgnoreOnLoad is reset to false whenever the key supplies nothing, matching an export
            // that omits it.
            bool lBoolean2 = false;
            argSerializer.Import_Boolean(ref lBoolean2, "IgnoreOnLoad");
            argObject.SetIgnoreOnLoad(lBoolean2);
        }

        /// <summary>
        /// Extends the data-object header with owner part id, part display mode, selection memory,
        /// union index and the graphically-locked flag.
        /// </summary>
        private void ExportGraphicalObject(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportDataObject(argSerializer, argObject);

            ISchDataGraphicalObject lISchDataGraphicalObject = argObject as ISchDataGraphicalObject;
            if (lISchDataGraphicalObject == null)
                return;

            // Written only when the object is an ISchDataGraphicalObject; other objects carry just
            // the data-object header.
            argSerializer.Export_ShortInt(lISchDataGraphicalObject.GetOwnerPartId(), "OwnerPartId");
            argSerializer.Export_Byte(lISchDataGraphicalObject.GetOwnerPartDisplayMode(), "OwnerPartDisplayMode");
            argSerializer.Export_Byte(lISchDataGraphicalObject.GetSelectionMemoryFlags(), "SelectionMemory");
            argSerializer.Export_LongInt(lISchDataGraphicalObject.GetUnionIndex(), "UnionIndex");
            argSerializer.Export_Boolean(lISchDataGraphicalObject.GetGraphicallyLocked(), "GraphicallyLocked");
        }

        /// <summary>
        /// Reads the graphical header after the data-object header; the locked flag is always
        /// cleared.
        /// </summary>
        private void ImportGraphicalObject(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportDataObject(argSerializer, argObject);
            ISchDataGraphicalObject lISchDataGraphicalObject = argObject as ISchDataGraphicalObject;
            if (lISchDataGraphicalObject == null)
                return;

            int lValue = 0;
            argSerializer.Import_ShortInt(ref lValue, "OwnerPartId");
            lISchDataGraphicalObject.SetOwnerPartId(lValue);

            byte lByte = 0;
            argSerializer.Import_Byte(ref lByte, "OwnerPartDisplayMode");
            lISchDataGraphicalObject.SetOwnerPartDisplayMode(lByte);

            byte lByte2 = 0;
            argSerializer.Import_Byte(ref lByte2, "SelectionMemory");
            lISchDataGraphicalObject.SetSelectionMemoryFlags(lByte2);

            int lValue2 = 0;
            argSerializer.Import_LongInt(ref lValue2, "UnionIndex");
            lISchDataGraphicalObject.SetUnionIndex(lValue2);
            // Graphical locking is always cleared on load, whatever GraphicallyLocked holds in the
            // record.
            lISchDataGraphicalObject.SetGraphicallyLocked(false);
        }

        /// <summary>
        /// Writes the full line style as an ASCII-only byte; the reduced value goes in the separate
        /// LineStyle key.
        /// </summary>
        private void ExportLineStyleExt(ISchDataSerializer argSerializer, TLineStyle argLineStyle)
        {
            argSerializer.Export_ASCIIOnlyByte((byte)argLineStyle, "LineStyleExt");
        }

        /// <summary>
        /// Raises the basic style to LineStyleExt when the extension holds a larger value. With a
        /// seed of 0, a missing extension never lowers the basic value.
        /// </summary>
        private void ImportLineStyleExt(ISchDataSerializer argSerializer, ref TLineStyle argLineStyle)
        {
            byte lConglomerate = 0;
            argSerializer.Import_ASCIIOnlyByte(ref lConglomerate, "LineStyleExt");
            // Example: basic 1 with extension 3 gives 3; basic 2 with extension 0 stays 2; equal
            // values leave it unchanged.
            if (lConglomerate > (int)argLineStyle)
            {
                argLineStyle = (TLineStyle)lConglomerate;
            }
        }

        /// <summary>
        /// Writes the block shared by sheet and harness entries: side, distance from top, three
        /// colors, font id, text style as a string, name, harness type and unique id.
        /// </summary>
        private void ExportBasicEntryObject(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataBasicEntry lISchDataBasicEntry = argObject as ISchDataBasicEntry;
            if (lISchDataBasicEntry == null)
                return;

            argSerializer.Export_LeftRightSide(lISchDataBasicEntry.GetSide(), "Side");
            // Distance from top has its own writer, ExportDistanceFromTop, rather than
            // Export_Coord.
            argSerializer.ExportDistanceFromTop(lISchDataBasicEntry.GetDistanceFromTop(), "DistanceFromTop");
            argSerializer.Export_Color(lISchDataBasicEntry.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataBasicEntry.GetAreaColor(), "AreaColor");
            argSerializer.Export_Color(lISchDataBasicEntry.GetTextColor(), "TextColor");
            argSerializer.Export_FontID(lISchDataBasicEntry.GetTextFontID(), "TextFontID");
            // The text style is stored as a string and parsed back in ImportBasicEntryObject, with
            // the entry's current style passed to the parser.
            argSerializer.Export_DynamicString(lISchDataBasicEntry.GetTextStyle().BusTextStyleToString(), "TextStyle");
            argSerializer.Export_DynamicString(lISchDataBasicEntry.GetName(), "Name");
            argSerializer.Export_DynamicString(lISchDataBasicEntry.GetHarnessType(), "HarnessType");
            argSerializer.Export_DynamicString(lISchDataBasicEntry.GetUniqueId(), "UniqueID");
        }

        /// <summary>
        /// Restores the entry block; side seeds to Left, distance to 0, font id to 1 and name to
        /// "0".
        /// </summary>
        private void ImportBasicEntryObject(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataBasicEntry lISchDataBasicEntry = argObject as ISchDataBasicEntry;
            if (lISchDataBasicEntry == null)
                return;

            TLeftRightSide lTLeftRightSide = TLeftRightSide.eLeftRightSide_Left;
            argSerializer.Import_LeftRightSide(ref lTLeftRightSide, "Side");
            lISchDataBasicEntry.SetSide(lTLeftRightSide);

            int num = 0;
            argSerializer.ImportDistanceFromTop(ref num, "DistanceFromTop");
            lISchDataBasicEntry.SetDistanceFromTop(num);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataBasicEntry.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataBasicEntry.SetAreaColor(lColor2);

            uint lColor3 = 0;
            argSerializer.Import_Color(ref lColor3, "TextColor");
            lISchDataBasicEntry.SetTextColor(lColor3);

            int lValue = 1;
            argSerializer.Import_FontID(ref lValue, "TextFontID");
            lISchDataBasicEntry.SetTextFontID(lValue);

            string lString = string.Empty;
            argSerializer.Import_DynamicString(ref lString, "TextStyle");
            // The entry's current text style is passed to StringToBusTextStyle along with the
            // stored string.
            lISchDataBasicEntry.SetTextStyle(lString.StringToBusTextStyle(lISchDataBasicEntry.GetTextStyle()));

            // The name is seeded with "0", as pin names are.
            string lString2 = "0";
            argSerializer.Import_DynamicString(ref lString2, "Name");
            lISchDataBasicEntry.SetName(lString2);

            string lString3 = string.Empty;
            argSerializer.Import_DynamicString(ref lString3, "HarnessType");
            lISchDataBasicEntry.SetHarnessType(lString3);

            string lString4 = string.Empty;
            argSerializer.Import_DynamicString(ref lString4, "UniqueID");
            lISchDataBasicEntry.SetUniqueId(lString4);
        }

        /// <summary>
        /// Writes the block shared by sheet symbols, harness connectors and RTF links: location, X
        /// and Y size, line width and two colors.
        /// </summary>
        private void ExportRectangularEntryContainer(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ExportGraphicalObject(argSerializer, argObject);
            ISchDataRectangularEntryContainer lISchDataRectangularEntryContainer = argObject as ISchDataRectangularEntryContainer;
            if (lISchDataRectangularEntryContainer == null)
                return;

            argSerializer.Export_Coord(lISchDataRectangularEntryContainer.GetLocation().X, "Location.X");
            argSerializer.Export_Coord(lISchDataRectangularEntryContainer.GetLocation().Y, "Location.Y");
            argSerializer.Export_Coord(lISchDataRectangularEntryContainer.GetXSize(), "XSize");
            argSerializer.Export_Coord(lISchDataRectangularEntryContainer.GetYSize(), "YSize");
            argSerializer.Export_Size(lISchDataRectangularEntryContainer.GetLineWidth(), "LineWidth");
            argSerializer.Export_Color(lISchDataRectangularEntryContainer.GetColor(), "Color");
            argSerializer.Export_Color(lISchDataRectangularEntryContainer.GetAreaColor(), "AreaColor");
        }

        /// <summary>
        /// Restores the container block; the sizes seed to 80 and 50.
        /// </summary>
        private void ImportRectangularEntryContainer(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            ImportGraphicalObject(argSerializer, argObject);
            ISchDataRectangularEntryContainer lISchDataRectangularEntryContainer = argObject as ISchDataRectangularEntryContainer;
            if (lISchDataRectangularEntryContainer == null)
                return;

            TLocation lTLocation;
            lTLocation.X = 0;
            lTLocation.Y = 0;
            argSerializer.Import_Coord(ref lTLocation.X, "Location.X");
            argSerializer.Import_Coord(ref lTLocation.Y, "Location.Y");
            lISchDataRectangularEntryContainer.SetLocation(lTLocation);

            // X size 80 and Y size 50 are what a container gets when the serializer leaves its
            // sizes unset.
            int lValue = 80;
            argSerializer.Import_Coord(ref lValue, "XSize");
            lISchDataRectangularEntryContainer.SetXSize(lValue);

            int lValue2 = 50;
            argSerializer.Import_Coord(ref lValue2, "YSize");
            lISchDataRectangularEntryContainer.SetYSize(lValue2);

            TSize lTSize = TSize.eSize_Smallest;
            argSerializer.Import_Size(ref lTSize, "LineWidth");
            lISchDataRectangularEntryContainer.SetLineWidth(lTSize);

            uint lColor = 0;
            argSerializer.Import_Color(ref lColor, "Color");
            lISchDataRectangularEntryContainer.SetColor(lColor);

            uint lColor2 = 0;
            argSerializer.Import_Color(ref lColor2, "AreaColor");
            lISchDataRectangularEntryContainer.SetAreaColor(lColor2);
        }

        /// <summary>
        /// Splits a combined "library.DBLIB/table" name. It returns false, with the library name
        /// unchanged and the table empty, when the input is null, empty or has no ".DBLIB/".
        /// </summary>
        private bool TryParseOldDBLibraryName(string libraryName, out string databaseLibraryName, out string databaseTableName)
        {
            // The out parameters are set first so both have defined values on every return path.
            databaseLibraryName = libraryName;
            databaseTableName = string.Empty;
            if (string.IsNullOrEmpty(libraryName))
            {
                return false;
            }
            // The search ignores case, so ".dblib/" also matches; the first occurrence is used.
            int num = libraryName.IndexOf(".DBLIB/", StringComparison.OrdinalIgnoreCase);
            if (num == -1)
            {
                return false;
            }
            // Keeps everything up to and including "DBLIB". Example: in "Parts.DBLIB/Resistors"
            // the match is at 5, so length 5 + 5 + 1 = 11 gives "Parts.DBLIB".
            databaseLibraryName = libraryName.Substring(0, num + "DBLIB".Length + 1);
            // Takes the rest after the slash. Example: start 5 + 7 = 12 and length 21 - 5 - 7 = 9
            // give "Resistors".
            databaseTableName = libraryName.Substring(num + ".DBLIB/".Length, libraryName.Length - num - ".DBLIB/".Length);
            return true;
        }

        /// <summary>
        /// Prepares the shared font manager for this document and writes the font table. The steps
        /// run in a fixed order: clear save flags, flag the document's fonts, build the export
        /// translation, then write.
        /// </summary>
        private void ExportStyleAndFontTable(ISchDataSerializer argSerializer, ISchDataDocument argDocument)
        {
            SchDataFontManager instance = SchDataFontManager.Instance;
            // Flags are cleared first so that only fonts flagged by this document are written.
            instance.ResetSaveFlags();
            // The document marks the font entries it uses; ExportFontTable writes only flagged
            // entries.
            argDocument.MarkFontEntryInFontTable();
            // Runs after flagging so the export translation is built from the document's flagged
            // fonts.
            instance.SetupTranslatorTableForExportToFile();
            ExportFontTable(argSerializer);
        }

        /// <summary>
        /// The import side has no preparation steps and reads the table straight into a new
        /// translator.
        /// </summary>
        private FontIdTranslator ImportStyleAndFontTable(ISchDataSerializer argSerializer)
        {
            return ImportFontTable(argSerializer);
        }

        /// <summary>
        /// Writes FontIdCount and then, for each flagged font, a group of keys numbered
        /// consecutively from 1, whatever the manager's own font ids are.
        /// </summary>
        private void ExportFontTable(ISchDataSerializer argSerializer)
        {
            SchDataFontManager instance = SchDataFontManager.Instance;
            // The count written is the manager's flagged count, and it must equal the number of
            // groups the loop writes, because ImportFontTable reads exactly that many.
            argSerializer.Export_ShortInt((short)instance.FlagedFontIdCount(), "FontIdCount");
            // Separate counter for the saved groups. Example: with fonts 1 to 5 and only 2 and 5
            // flagged, font 2 is saved as group 1 and font 5 as group 2.
            int num = 1;
            int fontCount = instance.GetFontCount();
            // Manager font ids run from 1 to GetFontCount inclusive.
            for (int i = 1; i <= fontCount; i = checked(i + 1))
            {
                if (instance.GetSaveFlag(i))
                {
                    string text = num.ToString();
                    argSerializer.Export_ShortInt(instance.GetSize(i), "Size" + text);
                    argSerializer.Export_ShortInt(instance.GetRotation(i), "Rotation" + text);
                    argSerializer.Export_Boolean(instance.GetUnderLine(i), "Underline" + text);
                    argSerializer.Export_Boolean(instance.GetItalic(i), "Italic" + text);
                    argSerializer.Export_Boolean(instance.GetBold(i), "Bold" + text);
                    argSerializer.Export_Boolean(instance.GetStrikeOut(i), "StrikeOut" + text);
                    argSerializer.Export_String(instance.GetFontName(i), "FontName" + text);
                    num = checked(num + 1);
                }
            }
        }

        /// <summary>
        /// Reads FontIdCount groups and maps each file number to a manager font id in a new
        /// FontIdTranslator, which it returns.
        /// </summary>
        private FontIdTranslator ImportFontTable(ISchDataSerializer argSerializer)
        {
            SchDataFontManager instance = SchDataFontManager.Instance;
            FontIdTranslator fontTranslator = new FontIdTranslator();
            // The new translator is handed to the manager's ResetFontIdTranslator before any
            // entries are added.
            instance.ResetFontIdTranslator(fontTranslator);
            int lValue = 0;
            argSerializer.Import_ShortInt(ref lValue, "FontIdCount");
            int num = lValue;
            int num2 = 1;
            // A count of 0 or less skips the loop and returns a translator with no entries added
            // here.
            while (num2 <= num)
            {
                string text = num2.ToString();
                int lValue2 = 0;
                argSerializer.Import_ShortInt(ref lValue2, "Size" + text);
                int lValue3 = 0;
                argSerializer.Import_ShortInt(ref lValue3, "Rotation" + text);
                bool lBoolean = false;
                argSerializer.Import_Boolean(ref lBoolean, "Underline" + text);
                bool lBoolean2 = false;
                argSerializer.Import_Boolean(ref lBoolean2, "Italic" + text);
                bool lBoolean3 = false;
                argSerializer.Import_Boolean(ref lBoolean3, "Bold" + text);
                bool lBoolean4 = false;
                argSerializer.Import_Boolean(ref lBoolean4, "StrikeOut" + text);
                string lString = string.Empty;
                argSerializer.Import_String(ref lString, "FontName" + text);
                // An empty or missing font name is replaced by "Times New Roman" before the
                // lookup.
                lString = (string.IsNullOrEmpty(lString) ? "Times New Roman" : lString);
                // Maps file number num2 to the id the manager returns for these attributes.
                // Example: if GetFontID returns 7 for the first group, file font 1 maps to 7.
                instance.SetFontIDInTranslator(num2, instance.GetFontID(lValue2, lValue3, lBoolean, lBoolean2, lBoolean3, lBoolean4, lString), fontTranslator);
                num2 = checked(num2 + 1);
            }
            // The caller installs this translator on a SchDataSerializer so later font ids read
            // from the file can be mapped.
            return fontTranslator;
        }
    }
}
