/*
 * Supplies the member options and one factory that the AutoMapper setup in
 * SerializationConfiguration uses to move drawing documents between the in-memory model and the V1
 * serialization data classes. When data is written, the Use methods stamp fixed values, and the
 * Map methods flatten each page's nested SheetProperties onto flat page data members. When data is
 * read, CreatePage does the reverse, building a page from PageData and filling its SheetProperties
 * by hand. The When methods add conditions, so a destination member is only mapped when its source
 * member is non-null; otherwise AutoMapper skips that member and the destination keeps the value
 * it already had. MapModuleEntryIds reduces a connection group's module entries to their ids.
 */
using System;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Mapping;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using AutoMapper;
using DrawingDocumentData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DrawingDocumentData;
using ConnectionGroupDrawingDocumentItemData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.ConnectionGroupDrawingDocumentItemData;
using DocumentData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DocumentData;
using HarnessDrawingDocumentItemData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.HarnessDrawingDocumentItemData;
using ModuleDrawingDocumentItemData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.ModuleDrawingDocumentItemData;
using NetDrawingDocumentItemData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.NetDrawingDocumentItemData;
using DrawingDocumentItemData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DrawingDocumentItemData;
using CoverData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.CoverData;
using DocumentDefaultData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DocumentDefaultData;
using DrawingDocumentOptionsData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DrawingDocumentOptionsData;
using PageData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PageData;
using PageSizingMode = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page.PageSizingMode;
using PrimitiveDefaultArcData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultArcData;
using PrimitiveDefaultCableConnectionData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultCableConnectionData;
using PrimitiveDefaultDimensionData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultDimensionData;
using PrimitiveDefaultDirectConnectionData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultDirectConnectionData;
using PrimitiveDefaultEllipseData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultEllipseData;
using PrimitiveDefaultHarnessConnectionData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultHarnessConnectionData;
using PrimitiveDefaultHarnessPrimitiveData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultHarnessPrimitiveData;
using PrimitiveDefaultLinkedPropertySourceData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultLinkedPropertySourceData;
using PrimitiveDefaultModuleData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultModuleData;
using PrimitiveDefaultModuleEntryData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultModuleEntryData;
using PrimitiveDefaultNetData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultNetData;
using PrimitiveDefaultNoteData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultNoteData;
using PrimitiveDefaultPolyLineData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultPolyLineData;
using PrimitiveDefaultPowerPortData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultPowerPortData;
using PrimitiveDefaultRectangleData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultRectangleData;
using PrimitiveDefaultRoundedRectangleData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultRoundedRectangleData;
using PrimitiveDefaultTextData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultTextData;
using PrimitiveDefaultWireConnectionData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PrimitiveDefaultWireConnectionData;
using BorderData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.BorderData;
using SheetFormatData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.SheetFormatData;


namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
    public partial class SerializationConfiguration : ConfigurationStore
    {
        /// <summary>
        /// Ignores the source object and writes the constant 1 into the target member, so every
        /// document mapped with this option gets format version 1, whatever the source holds.
        /// </summary>
        private static void UseFormatVersion(IMemberConfigurationExpression<DrawingDocument> opts)
        {
            opts.UseValue(1);
        }

        /// <summary>
        /// DateTime.UtcNow is read once, when this method runs, and that single value is handed to
        /// UseValue; this line does not read the clock again for each mapping.
        /// </summary>
        private static void UseCurrentUtcTime(IMemberConfigurationExpression<DrawingDocument> opts)
        {
            opts.UseValue(DateTime.UtcNow);
        }

        /// <summary>
        /// Flattens the nested SheetProperties.HorizontalZoneCount onto the page data member; the
        /// other Map methods below for DrawingDocumentPage follow the same pattern, one sheet
        /// property each.
        /// </summary>
        private static void MapHorizontalZoneCount(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.HorizontalZoneCount);
        }

        /// <summary>
        /// Supplies the WPF Size value from SheetProperties; how it becomes the stored width and
        /// height is left to the mapping configured for that member type.
        /// </summary>
        private static void MapSize(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.Size);
        }

        /// <summary>
        /// Supplies SheetProperties.Margin, which may be null, because CreatePage stores null when
        /// the data has no margin.
        /// </summary>
        private static void MapMargin(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.Margin);
        }

        private static void MapTemplateFileName(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.TemplateFileName);
        }

        /// <summary>
        /// Reads SheetProperties.PageSizingMode; on the way back, CreatePage fills this property
        /// from the data's SheetSizingMode member, so the two names belong to one value.
        /// </summary>
        private static void MapPageSizingMode(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.PageSizingMode);
        }

        private static void MapVerticalZoneCount(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.VerticalZoneCount);
        }

        private static void MapStandardSizeName(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.StandardSizeName);
        }

        private static void MapShowZones(IMemberConfigurationExpression<DrawingDocumentPage> opts)
        {
            opts.MapFrom(i => i.SheetProperties.ShowZones);
        }

        /// <summary>
        /// Builds a page from stored data, keeping its Id through the constructor, then copies each
        /// sheet setting into SheetProperties; it undoes the flattening done by the Map methods
        /// above.
        /// </summary>
        private static DrawingDocumentPage CreatePage(PageData data)
        {
            var page = new DrawingDocumentPage(data.Id);
            // A missing Size becomes default(Size), a 0 by 0 size, instead of null; for example,
            // Width 210 and Height 297 become new Size(210, 297). A negative width or height makes
            // the WPF Size constructor throw.
            page.SheetProperties.Size = data.Size == null
                ? default(Size)
                : new Size(data.Size.Width, data.Size.Height);
            page.SheetProperties.HorizontalZoneCount = data.HorizontalZoneCount;
            page.SheetProperties.VerticalZoneCount = data.VerticalZoneCount;
            page.SheetProperties.TemplateFileName = data.TemplateFileName;
            // The data member is named SheetSizingMode while the model property is PageSizingMode;
            // both hold the same setting.
            page.SheetProperties.PageSizingMode = data.SheetSizingMode;
            page.SheetProperties.StandardSizeName = data.StandardSizeName;
            page.SheetProperties.ShowZones = data.ShowZones;
            // Unlike Size, a missing Margin stays null. The four values are passed in the order
            // Top, Left, Bottom, Right, so that order must match the Margin constructor.
            page.SheetProperties.Margin = data.Margin != null
                ? new Margin(data.Margin.Top, data.Margin.Left, data.Margin.Bottom, data.Margin.Right)
                : null;
            return page;
        }

        /// <summary>
        /// Lets a stored options record without a sheet color leave the target's existing sheet
        /// color in place, instead of overwriting it with null.
        /// </summary>
        private static void WhenSheetColorSet(IMemberConfigurationExpression<DrawingDocumentOptionsData> opts)
        {
            opts.Condition(i => i.SheetColor != null);
        }

        /// <summary>
        /// Same rule for the border color: a null BorderColor in the data skips the member.
        /// </summary>
        private static void WhenBorderColorSet(IMemberConfigurationExpression<DrawingDocumentOptionsData> opts)
        {
            opts.Condition(i => i.BorderColor != null);
        }

        /// <summary>
        /// Same rule for the grid color.
        /// </summary>
        private static void WhenGridColorSet(IMemberConfigurationExpression<DrawingDocumentOptionsData> opts)
        {
            opts.Condition(i => i.GridColor != null);
        }

        /// <summary>
        /// Maps the document's default arc settings only when the data contains them, so an absent
        /// Arc block keeps whatever default the target already holds.
        /// </summary>
        private static void WhenArcSet(IMemberConfigurationExpression<DocumentDefaultData> opts)
        {
            opts.Condition(i => i.Arc != null);
        }

        /// <summary>
        /// Same rule for the Region block of the document defaults.
        /// </summary>
        private static void WhenRegionSet(IMemberConfigurationExpression<DocumentDefaultData> opts)
        {
            opts.Condition(i => i.Region != null);
        }

        /// <summary>
        /// For module defaults, the designator and title are each copied only when present, so one
        /// missing value does not clear it on the target.
        /// </summary>
        private static void WhenModuleDesignatorSet(IMemberConfigurationExpression<PrimitiveDefaultModuleData> opts)
        {
            opts.Condition(i => i.Designator != null);
        }

        private static void WhenModuleTitleSet(IMemberConfigurationExpression<PrimitiveDefaultModuleData> opts)
        {
            opts.Condition(i => i.Title != null);
        }

        /// <summary>
        /// The designator conditions from here through the power port all follow one rule: a null
        /// Designator in the data skips the member, and the target keeps its own value.
        /// </summary>
        private static void WhenModuleEntryDesignatorSet(IMemberConfigurationExpression<PrimitiveDefaultModuleEntryData> opts)
        {
            opts.Condition(i => i.Designator != null);
        }

        private static void WhenDirectConnectionDesignatorSet(IMemberConfigurationExpression<PrimitiveDefaultDirectConnectionData> opts)
        {
            opts.Condition(i => i.Designator != null);
        }

        private static void WhenWireConnectionDesignatorSet(IMemberConfigurationExpression<PrimitiveDefaultWireConnectionData> opts)
        {
            opts.Condition(i => i.Designator != null);
        }

        private static void WhenCableConnectionDesignatorSet(IMemberConfigurationExpression<PrimitiveDefaultCableConnectionData> opts)
        {
            opts.Condition(i => i.Designator != null);
        }

        private static void WhenHarnessConnectionDesignatorSet(IMemberConfigurationExpression<PrimitiveDefaultHarnessConnectionData> opts)
        {
            opts.Condition(i => i.Designator != null);
        }

        private static void WhenPowerPortDesignatorSet(IMemberConfigurationExpression<PrimitiveDefaultPowerPortData> opts)
        {
            opts.Condition(i => i.Designator != null);
        }

        /// <summary>
        /// Font style defaults are kept on the target when the data has none; this applies to
        /// linked property sources here and to text below.
        /// </summary>
        private static void WhenLinkedPropertySourceFontStyleSet(IMemberConfigurationExpression<PrimitiveDefaultLinkedPropertySourceData> opts)
        {
            opts.Condition(i => i.FontStyle != null);
        }

        private static void WhenTextFontStyleSet(IMemberConfigurationExpression<PrimitiveDefaultTextData> opts)
        {
            opts.Condition(i => i.FontStyle != null);
        }

        /// <summary>
        /// Note defaults carry two separate font styles, title and element, and each is checked on
        /// its own, so data can set one and leave the other as it was.
        /// </summary>
        private static void WhenNoteTitleFontStyleSet(IMemberConfigurationExpression<PrimitiveDefaultNoteData> opts)
        {
            opts.Condition(i => i.TitleFontStyle != null);
        }

        private static void WhenNoteElementFontStyleSet(IMemberConfigurationExpression<PrimitiveDefaultNoteData> opts)
        {
            opts.Condition(i => i.ElementFontStyle != null);
        }

        /// <summary>
        /// A null Elements collection skips the member entirely; an empty, non-null collection
        /// still passes the condition and is mapped.
        /// </summary>
        private static void WhenNoteElementsSet(IMemberConfigurationExpression<PrimitiveDefaultNoteData> opts)
        {
            opts.Condition(i => i.Elements != null);
        }

        /// <summary>
        /// Stores a connection group's module entries as their ids only. Entry order is kept and
        /// duplicates are not removed, and an empty ModuleEntries gives an empty array. ToArray
        /// builds the result at once, so the stored array is not tied to later changes in the
        /// source collection.
        /// </summary>
        private static void MapModuleEntryIds(IMemberConfigurationExpression<ConnectionGroupDrawingDocumentItem> opts)
        {
            opts.MapFrom(i => i.ModuleEntries.Select(c => c.Id).ToArray());
        }
    }
}
