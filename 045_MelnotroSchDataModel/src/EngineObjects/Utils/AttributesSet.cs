/*
 * Builds one fixed set of TObjectAttribute values for each object kind, plus an array that places
 * those sets at fixed positions. Every named set contains the five members of
 * AttributesBasicContainer, either by copying it directly or by copying a set that did. Each set
 * then adds its own members through a collection initializer, or adds and removes members through
 * CreateAddSubtract. Static field initializers run in the order they are written, so each set must
 * be declared below any set it copies. ObjectAttributesSet comes last because it gathers the
 * finished sets. The fields are readonly references to mutable HashSet instances, and those
 * instances are shared by every caller.
 */
using Rt_Schematic;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    /// <summary>
    /// The class holds only static readonly fields and one private helper. Every initializer below
    /// runs before the first use of any field, and there is no per-instance state.
    /// </summary>
    public static class AttributesSet
    {

        /// <summary>
        /// Returns a new set equal to baseSet, plus add, minus subtract, and leaves all three
        /// arguments unchanged. Removal runs after addition, so an item listed in both add and
        /// subtract ends up absent. A null argument throws, and because this runs inside static
        /// field initializers, that exception would surface as a TypeInitializationException and
        /// leave the whole class unusable.
        /// </summary>
        private static HashSet<TObjectAttribute> CreateAddSubtract(HashSet<TObjectAttribute> baseSet, HashSet<TObjectAttribute> add, HashSet<TObjectAttribute> subtract)
        {
            // Copying first is what keeps baseSet intact. Shared bases such as AttributesTextFrame
            // and AttributesLabel feed several sets, and without the copy they would lose members
            // for every later user.
            var res = new HashSet<TObjectAttribute>(baseSet);
            // Add returns false and changes nothing for an item already in the copy, so overlap
            // between add and baseSet is harmless.
            foreach (var item in add)
            {
                res.Add(item);
            }

            // This loop must follow the add loop. With the order reversed, an item listed in both
            // add and subtract would survive instead of being removed. An item in subtract that is
            // not in the result is skipped by Remove without error.
            foreach (var item in subtract)
            {
                res.Remove(item);
            }

            return res;
        }

        /// <summary>
        /// Root of every named set in this class. No subtract list below names any of these five,
        /// so every derived set keeps all of them. Each derived set is an independent copy taken
        /// when it is built, so later run-time changes here do not reach sets already created.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesBasicContainer = new HashSet<TObjectAttribute>
        {
            TObjectAttribute.eObjectId,
            TObjectAttribute.eOwnerPartId,
            TObjectAttribute.eGraphicallyLocked,
            TObjectAttribute.eIsNotAccesible,
            TObjectAttribute.eUnitId
        };

        /// <summary>
        /// The copy constructor fills the new set with the five basic members before the
        /// initializer's Add calls run, which gives 5 + 9 = 14 members. This set is also the base
        /// of AttributesCollapsibleRectangle, so members added here flow into the compile mask and
        /// blanket sets unless their subtract lists remove them.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesRectangle = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eBorderWidth,
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eTransparent
        };

        /// <summary>
        /// Keeps the corner coordinates but, unlike the rectangle set, carries line width and line
        /// style instead of area colour, border width and fill flags, for 5 + 7 = 12 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesLine = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.eLineStyle
        };

        /// <summary>
        /// Same shape as the line set with eOwnerOfWire in place of eLineStyle, for 12 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesBusEntry = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eLineWidth
        };

        /// <summary>
        /// Describes the shape through a location, one radius and two angles rather than corner
        /// coordinates, for 12 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesArc = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eRadius,
            TObjectAttribute.eStartAngle,
            TObjectAttribute.eEndAngle,
            TObjectAttribute.eLineWidth
        };

        /// <summary>
        /// Differs from AttributesArc only by eSecondaryRadius, giving 13 members. The two sets are
        /// built separately, so a change to one is not carried to the other.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesEllipticalArc = new HashSet<TObjectAttribute>(AttributesBasicContainer)        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eRadius,
            TObjectAttribute.eSecondaryRadius,
            TObjectAttribute.eStartAngle,
            TObjectAttribute.eEndAngle,
            TObjectAttribute.eLineWidth
        };

        /// <summary>
        /// Rectangle-style members plus the two corner radii, for 15 members. It has no
        /// eTransparent, which AttributesRectangle includes.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesRoundRectangle = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eCornerXRadius,
            TObjectAttribute.eCornerYRadius,
            TObjectAttribute.eBorderWidth,
            TObjectAttribute.eIsSolid
        };

        /// <summary>
        /// Holds 15 members and carries eFileName and eEmbedImage alongside the corner coordinates,
        /// but it has no area colour or fill flag.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesImage = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eBorderWidth,
            TObjectAttribute.eKeepAspect,
            TObjectAttribute.eEmbedImage,
            TObjectAttribute.eFileName,
            TObjectAttribute.eShowBorder
        };

        /// <summary>
        /// Arc-style geometry plus fill members (eAreaColor, eIsSolid), with eBorderWidth in place
        /// of eLineWidth, for 14 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesPie = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eRadius,
            TObjectAttribute.eStartAngle,
            TObjectAttribute.eEndAngle,
            TObjectAttribute.eBorderWidth,
            TObjectAttribute.eIsSolid
        };

        /// <summary>
        /// Holds 5 + 14 = 19 members. It is the base of AttributesNote, and through that set of
        /// AttributesFsmNote, so it must stay declared above both. Edits here reach those two sets
        /// as well, minus the members AttributesNote subtracts.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesTextFrame = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eBorderWidth,
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eTransparent,
            TObjectAttribute.eWordWrap,
            TObjectAttribute.eText,
            TObjectAttribute.eTextFontId,
            TObjectAttribute.eTextHorizontalAlignment,
            TObjectAttribute.eClipToRect,
            TObjectAttribute.eShowBorder,
            TObjectAttribute.eTextMargin
        };

        /// <summary>
        /// Worked count: the 19 text frame members plus eIsCollapsed and eAuthor give 21, and
        /// removing eIsSolid, eBorderWidth and eShowBorder leaves 18. Because subtraction runs
        /// last, adding one of those three to the add list here would have no effect.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesNote = CreateAddSubtract(
            AttributesTextFrame,
            new HashSet<TObjectAttribute> 
            { 
                TObjectAttribute.eIsCollapsed, 
                TObjectAttribute.eAuthor 
            },
            new HashSet<TObjectAttribute> 
            { 
                TObjectAttribute.eIsSolid, 
                TObjectAttribute.eBorderWidth, 
                TObjectAttribute.eShowBorder 
            }
        );

        /// <summary>
        /// Copies the finished note set, so it inherits the three removals as well as the two
        /// additions. Adding eDescription brings it to 18 + 1 = 19 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesFsmNote =
            new HashSet<TObjectAttribute>(AttributesNote)
            {
                TObjectAttribute.eDescription
            };

        /// <summary>
        /// Holds 14 members. Unlike the text frame set, it has corner coordinates and eRTFData but
        /// no text, font or border width members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesRichTextDocument = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eShowBorder,
            TObjectAttribute.eRTFData
        };

        /// <summary>
        /// The rectangle set plus eIsCollapsed, for 15 members. It is not placed in
        /// ObjectAttributesSet; within this class it serves as the base of the compile mask and
        /// blanket sets, which are both declared after it as the initialization order requires.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesCollapsibleRectangle =
            new HashSet<TObjectAttribute>(AttributesRectangle)
            {
                TObjectAttribute.eIsCollapsed
            };

        /// <summary>
        /// The empty add set makes this a pure subtraction: 15 − 5 = 10 members. That leaves the
        /// basic five plus colour, area colour, the two location coordinates and eIsCollapsed.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesCompileMask = CreateAddSubtract(
            AttributesCollapsibleRectangle,
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute> { TObjectAttribute.eBorderWidth, TObjectAttribute.eIsSolid, TObjectAttribute.eTransparent, TObjectAttribute.eCornerX, TObjectAttribute.eCornerY }
            );

        /// <summary>
        /// Worked count: 15 + 1 − 4 = 12 members. Unlike the compile mask, it keeps eBorderWidth
        /// and gains eLineStyle.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesBlanket = CreateAddSubtract(
                AttributesCollapsibleRectangle,
                new HashSet<TObjectAttribute> { TObjectAttribute.eLineStyle },
                new HashSet<TObjectAttribute> { TObjectAttribute.eIsSolid, TObjectAttribute.eTransparent, TObjectAttribute.eCornerX, TObjectAttribute.eCornerY }
            );

        /// <summary>
        /// The shape comes from a location and two radii, with eLineWidth for the outline, for 14
        /// members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesEllipse = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eTransparent,
            TObjectAttribute.eRadius,
            TObjectAttribute.eSecondaryRadius
        };

        /// <summary>
        /// Holds 10 members: colour, location, eOwnerOfWire and eSize on top of the basic five.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesJunction = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eSize
        };

        /// <summary>
        /// This set and the polyline, wire and bus sets below have no location members; their
        /// geometry is carried by the four vertex coordinate members. This set has 14 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesPolygon = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eTransparent,
            TObjectAttribute.eVerticesX,
            TObjectAttribute.eVerticesY,
            TObjectAttribute.eVerticesXFrac,
            TObjectAttribute.eVerticesYFrac
        };

        /// <summary>
        /// Holds 15 members, adding line style and the start and end shape members to the vertex
        /// members, with no area colour or fill flag.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesPolyline = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.eLineStyle,
            TObjectAttribute.eStartLineShape,
            TObjectAttribute.eEndLineShape,
            TObjectAttribute.eLineShapeSize,
            TObjectAttribute.eVerticesX,
            TObjectAttribute.eVerticesY,
            TObjectAttribute.eVerticesXFrac,
            TObjectAttribute.eVerticesYFrac
        };

        /// <summary>
        /// Holds 12 members: colour, owner, line width and the vertex members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesWire = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.eVerticesX,
            TObjectAttribute.eVerticesY,
            TObjectAttribute.eVerticesXFrac,
            TObjectAttribute.eVerticesYFrac
        };

        /// <summary>
        /// Same contents as AttributesWire but built as a separate instance, so the two can be
        /// changed independently.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesBus = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.eVerticesX,
            TObjectAttribute.eVerticesY,
            TObjectAttribute.eVerticesXFrac,
            TObjectAttribute.eVerticesYFrac
        };

        /// <summary>
        /// A copy of AttributesBus taken when this initializer runs. It starts with the same 12
        /// members, and a later run-time change to either set is not seen by the other.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesHarness = new HashSet<TObjectAttribute>(AttributesBus);

        /// <summary>
        /// Only colour and line width beyond the basic five, for 7 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesBezier = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLineWidth
        };

        /// <summary>
        /// Holds 15 members. It is the base of the hyperlink, net label, designator and pin text
        /// sets, so it must stay declared above them, and edits here reach all four.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesLabel = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eText,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eJustification,
            TObjectAttribute.eAutoPosition,
            TObjectAttribute.eIsMirrored,
            TObjectAttribute.eFontId,
            TObjectAttribute.eHyperlink
        };

        /// <summary>
        /// An unmodified, independent copy of the label set that occupies its own slot in
        /// ObjectAttributesSet.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesHyperlink = new HashSet<TObjectAttribute>(AttributesLabel);

        /// <summary>
        /// Worked count: 15 + 1 − 3 = 13 members. The label set gains eOwnerOfWire and loses
        /// justification, auto position and mirroring.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesNetLabel = CreateAddSubtract(
            AttributesLabel,
            new HashSet<TObjectAttribute> { TObjectAttribute.eOwnerOfWire },
            new HashSet<TObjectAttribute> { TObjectAttribute.eJustification, TObjectAttribute.eAutoPosition, TObjectAttribute.eIsMirrored }
        );

        /// <summary>
        /// Worked count: 15 + 3 − 1 = 17 members. It keeps eJustification and eAutoPosition, which
        /// the net label set drops, and removes only eIsMirrored.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesDesignator = CreateAddSubtract(
            AttributesLabel,
            new HashSet<TObjectAttribute>
            {
                TObjectAttribute.eOwnerOfWire,
                TObjectAttribute.eShowName,
                TObjectAttribute.eAllowDbSynchronize
            },
            new HashSet<TObjectAttribute> { TObjectAttribute.eIsMirrored }
        );

        /// <summary>
        /// The 31 listed members plus the basic five give 36. There is no eColor, and none of the
        /// listed members overlaps the basic five.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSchComponent = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eIsMirrored,
            TObjectAttribute.eDisplayMode,
            TObjectAttribute.eDisplayModeCount,
            TObjectAttribute.ePartCount,
            TObjectAttribute.eLibraryReference,
            TObjectAttribute.eComponentDescription,
            TObjectAttribute.eIsCurrent,
            TObjectAttribute.eModelsLoaded,
            TObjectAttribute.eSourceDatabaseTableName,
            TObjectAttribute.eTargetDatabaseTableName,
            TObjectAttribute.eUniqueId,
            TObjectAttribute.eDatabaseDatalinkFile,
            TObjectAttribute.eFootprintIndex,
            TObjectAttribute.eComponentKind,
            TObjectAttribute.eLogicalDesignator,
            TObjectAttribute.eFieldStruct,
            TObjectAttribute.eFileName,
            TObjectAttribute.eComponentOptions,
            TObjectAttribute.eVariantParameters,
            TObjectAttribute.eDesignItemId,
            TObjectAttribute.eSimulation,
            TObjectAttribute.eSourceLibraryName,
            TObjectAttribute.eSymbolReference,
            TObjectAttribute.eVaultGuid,
            TObjectAttribute.eShowFootprintData,
            TObjectAttribute.eUseFootprintRuleVariant,
            TObjectAttribute.eComponentAuthor,
        };

        /// <summary>
        /// Holds 24 members, including both eAllowLibrarySynchronize and eAllowDbSynchronize and
        /// the visibility flags eIsHidden and eShowName.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesParameter = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eJustification,
            TObjectAttribute.eAutoPosition,
            TObjectAttribute.eReadOnlyState,
            TObjectAttribute.eParamType,
            TObjectAttribute.eDescription,
            TObjectAttribute.eIsRule,
            TObjectAttribute.eShowName,
            TObjectAttribute.eIsHidden,
            TObjectAttribute.eIsConfigurable,
            TObjectAttribute.eIsSystemParameter,
            TObjectAttribute.eText,
            TObjectAttribute.eAllowLibrarySynchronize,
            TObjectAttribute.eParameterSourceLocation,
            TObjectAttribute.eAllowDbSynchronize
        };

        /// <summary>
        /// Holds 12 members. It is the base of AttributesProbe, which is declared after it as the
        /// initialization order requires.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesParameterSet = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eName,
            TObjectAttribute.eParameterSetStyle,
            TObjectAttribute.eTextColor
        };

        /// <summary>
        /// A pure subtraction: 12 − 2 = 10 members, dropping eColor and eParameterSetStyle while
        /// eTextColor stays.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesProbe = CreateAddSubtract(
            AttributesParameterSet,
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute> { TObjectAttribute.eColor, TObjectAttribute.eParameterSetStyle }
        );

        /// <summary>
        /// Holds 19 members. AttributesOpenBusDesignator lists the same members but is built
        /// separately, so a change to one does not reach the other.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSheetName = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eJustification,
            TObjectAttribute.eAutoPosition,
            TObjectAttribute.eReadOnlyState,
            TObjectAttribute.eParamType,
            TObjectAttribute.eAllowDbSynchronize,
            TObjectAttribute.eDescription,
            TObjectAttribute.eText,
            TObjectAttribute.eShowName,
            TObjectAttribute.eFontId
        };

        /// <summary>
        /// Same shape as the sheet name set with eFileName in place of eFontId, for 19 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSheetFileName = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eText,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eJustification,
            TObjectAttribute.eAutoPosition,
            TObjectAttribute.eReadOnlyState,
            TObjectAttribute.eParamType,
            TObjectAttribute.eFileName,
            TObjectAttribute.eShowName,
            TObjectAttribute.eAllowDbSynchronize,
            TObjectAttribute.eDescription
        };

        /// <summary>
        /// Holds 18 members. It adds eHarnessType but, unlike the sheet name set, has neither
        /// eShowName nor eFontId.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesHarnessConnectorType = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eText,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eJustification,
            TObjectAttribute.eAutoPosition,
            TObjectAttribute.eReadOnlyState,
            TObjectAttribute.eParamType,
            TObjectAttribute.eHarnessType,
            TObjectAttribute.eAllowDbSynchronize,
            TObjectAttribute.eDescription

        };
        /// <summary>
        /// A bare copy of the basic five. It is a distinct instance, so adding to it changes
        /// neither AttributesBasicContainer nor AttributesSchLib.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSheet = new HashSet<TObjectAttribute>(AttributesBasicContainer);

        /// <summary>
        /// Another distinct copy of the basic five, independent of AttributesSheet.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSchLib = new HashSet<TObjectAttribute>(AttributesBasicContainer);

        /// <summary>
        /// Holds 14 members and has no colour member, unlike the designator set that follows.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesOpenBusComponent = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eName,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eLibraryReference,
            TObjectAttribute.eComponentKind,
            TObjectAttribute.eDesignItemId,
            TObjectAttribute.eBusEntryDistribution,
            TObjectAttribute.eBusStub
        };

        /// <summary>
        /// Holds 11 members: location, name, show name and the two secondary bus members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesOpenBusPort = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eName,
            TObjectAttribute.eSecondaryBusIds,
            TObjectAttribute.eShowName,
            TObjectAttribute.eSecondaryBusDistribution
        };

        /// <summary>
        /// Holds 9 members: location plus the two compiled key members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesOpenBusLink = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eCompiledHashKey,
            TObjectAttribute.eCompiledKeys
        };

        /// <summary>
        /// Holds 19 members, identical in content to AttributesSheetName.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesOpenBusDesignator = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eJustification,
            TObjectAttribute.eAutoPosition,
            TObjectAttribute.eReadOnlyState,
            TObjectAttribute.eParamType,
            TObjectAttribute.eAllowDbSynchronize,
            TObjectAttribute.eDescription,
            TObjectAttribute.eText,
            TObjectAttribute.eShowName,
            TObjectAttribute.eFontId
        };

        /// <summary>
        /// A bare copy of the basic five, placed in its own slot of ObjectAttributesSet.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AtrributesOpenBusPinGroup = new HashSet<TObjectAttribute>(AttributesBasicContainer);

        /// <summary>
        /// Holds 13 members. It is not placed in ObjectAttributesSet; within this class it is the
        /// shared base of the harness connector, sheet symbol and RTF link sets, which are all
        /// declared after it.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesRectangularEntryContainer = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eBorderWidth
        };
        /// <summary>
        /// Worked count: 13 + 4 = 17 members, adding the master entry location, connector side,
        /// harness type and the type-hiding flag.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesHarnessConnector = new HashSet<TObjectAttribute>(AttributesRectangularEntryContainer)
        {
            TObjectAttribute.eMasterEntryLocation,
            TObjectAttribute.eHarnessConnectorSide,
            TObjectAttribute.eHarnessType,
            TObjectAttribute.eHideHarnessConnectorType
        };

        /// <summary>
        /// Holds 14 members and has no location members. It is the base of AttributesHarnessEntry
        /// and AttributesSheetEntry, and through the latter of AttributesHighLevelCodeEntry.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesBasicEntry = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eTextFontId,
            TObjectAttribute.eText,
            TObjectAttribute.eTextStyle,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eSide,
            TObjectAttribute.eDistanceFromTop,
            TObjectAttribute.eName,
            TObjectAttribute.eHarnessType
        };
        /// <summary>
        /// An unmodified copy of the entry base, with 14 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesHarnessEntry = new HashSet<TObjectAttribute>(AttributesBasicEntry);

        /// <summary>
        /// Holds 14 members, including mirroring, eSymbol and eScaleFactor.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSymbol = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eIsMirrored,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.eSymbol,
            TObjectAttribute.eScaleFactor
        };

        /// <summary>
        /// Holds 12 members, including eIsActive and eSuppressAll.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesNoErc = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eNoErcSymbol,
            TObjectAttribute.eIsActive,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eSuppressAll
        };

        /// <summary>
        /// Holds 9 members: colour, location and eFontId on top of the basic five.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesErrorMarker = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eFontId
        };

        /// <summary>
        /// Holds more members than any other set in this class. Beyond the shared members, it lists
        /// the pin-specific members, including both eShowName and eIsHidden.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesPin = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eIsPinDiameterVisible,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eDescription,
            TObjectAttribute.eUniqueId,
            TObjectAttribute.ePinConglomerate,
            TObjectAttribute.ePinLength,
            TObjectAttribute.ePinElectricalType,
            TObjectAttribute.eName,
            TObjectAttribute.eIsHidden,
            TObjectAttribute.eShowName,
            TObjectAttribute.ePinDesignator,
            TObjectAttribute.eTextColor,
            TObjectAttribute.ePinNameSettingsEx,
            TObjectAttribute.ePinDesignatorSettingsEx,
            TObjectAttribute.ePinLongDescriptor,
            TObjectAttribute.ePinShortDescriptor,
            TObjectAttribute.ePinStubLength,
            TObjectAttribute.ePinFormalType,
            TObjectAttribute.ePinHotSwap,
            TObjectAttribute.ePinSymbolInnerEdge,
            TObjectAttribute.ePinSymbolOuterEdge,
            TObjectAttribute.ePinSymbolInner,
            TObjectAttribute.ePinSymbolOuter,
            TObjectAttribute.ePinSymbolLineWidth,
            TObjectAttribute.ePinOverridesGlobalElectricalType,
            TObjectAttribute.ePinFmtType,
            TObjectAttribute.ePinPinDebugName,
            TObjectAttribute.ePinPinDebuggerPort,
            TObjectAttribute.ePinDbIndependentPinId,
            TObjectAttribute.ePinSignalName,
            TObjectAttribute.ePinStubLengthMode,
            TObjectAttribute.ePinAlwaysDrawPinName,
            TObjectAttribute.ePinNetMergePhysicalPinNumber,
            TObjectAttribute.ePinToolPinId
        };

        /// <summary>
        /// Worked count: 15 + 1 − 1 = 15 members. The label set takes eShowName in place of
        /// eIsMirrored, so the count is unchanged.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesPinText = CreateAddSubtract(
            AttributesLabel,
            new HashSet<TObjectAttribute>
            {
                TObjectAttribute.eShowName
            },
            new HashSet<TObjectAttribute>
            {
                TObjectAttribute.eIsMirrored
            });

        /// <summary>
        /// Holds 22 members, with explicit eWidth and eHeight rather than corner coordinates.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesPort = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eTextFontId,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eWidth,
            TObjectAttribute.eHeight,
            TObjectAttribute.eAlignment,
            TObjectAttribute.eName,
            TObjectAttribute.eText,
            TObjectAttribute.eHarnessType,
            TObjectAttribute.eTextHorizontalAlignment,
            TObjectAttribute.eBorderWidth,
            TObjectAttribute.eIOType,
            TObjectAttribute.eStyle,
            TObjectAttribute.eTextColor
        };

        /// <summary>
        /// Holds 14 members, including eShowNetName and ePowerObjectStyle.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesPowerObject = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eFontId,
            TObjectAttribute.eText,
            TObjectAttribute.ePowerObjectStyle,
            TObjectAttribute.eShowNetName
        };

        /// <summary>
        /// Holds 12 members: colour, location, owner, orientation, font and the connector style.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesCrossSheetConnector = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eOwnerOfWire,
            TObjectAttribute.eOrientation,
            TObjectAttribute.eFontId,
            TObjectAttribute.eCrossSheetConnectorStyle
        };

        /// <summary>
        /// Worked count: 14 + 5 = 19 members. It is the base of AttributesHighLevelCodeEntry, which
        /// subtracts from this finished set, so it must stay declared above that set.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSheetEntry = new HashSet<TObjectAttribute>(AttributesBasicEntry)
        {
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eShowName,
            TObjectAttribute.eIOType,
            TObjectAttribute.eArrowKind,
            TObjectAttribute.eStyle
        };

        /// <summary>
        /// Worked count: 13 + 8 = 21 members. It is the base of AttributesHighLevelCodeSymbol.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesSheetSymbol = new HashSet<TObjectAttribute>(AttributesRectangularEntryContainer)
        {
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eSheetSymbolFillDownColor,
            TObjectAttribute.eBehaviorOnLargeDocument,
            TObjectAttribute.eDisplayRenamedFile,
            TObjectAttribute.eTextColor,
            TObjectAttribute.eSourceLibraryName,
            TObjectAttribute.eSymbolReference,
            TObjectAttribute.eVaultGuid
        };

        /// <summary>
        /// Worked count: 13 + 3 = 16 members, adding eOwnerRTFPartId, eIsCollapsed and eUniqueId to
        /// the entry container base.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesRtfLink = new HashSet<TObjectAttribute>(AttributesRectangularEntryContainer)
        {
            TObjectAttribute.eOwnerRTFPartId,
            TObjectAttribute.eIsCollapsed,
            TObjectAttribute.eUniqueId
        };

        /// <summary>
        /// Holds 14 members: fill members, font, location and the three task members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesTaskHolder = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eTextFontId,
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eTaskMetaData,
            TObjectAttribute.eTaskTextBlocks,
            TObjectAttribute.eTaskID
        };

        /// <summary>
        /// Worked count: 21 + 1 = 22 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesHighLevelCodeSymbol = new HashSet<TObjectAttribute>(AttributesSheetSymbol)
        {
            TObjectAttribute.eHighLevelCodeHandle
        };

        /// <summary>
        /// A subtraction only. eName and eHarnessType come from the entry base and are removed.
        /// eEntryIndex is not in AttributesSheetEntry, so Remove returns false for it. The result
        /// is 19 − 2 = 17 members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesHighLevelCodeEntry = CreateAddSubtract(AttributesSheetEntry, new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>
            {
                TObjectAttribute.eName,
                TObjectAttribute.eHarnessType,
                TObjectAttribute.eEntryIndex
            });

        /// <summary>
        /// The 16 listed members plus the basic five give 21.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesFsmState = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eLocationX,
            TObjectAttribute.eLocationY,
            TObjectAttribute.eName,
            TObjectAttribute.eText,
            TObjectAttribute.eTextFontId,
            TObjectAttribute.eFSMFillDownColor,
            TObjectAttribute.eBorderWidth,
            TObjectAttribute.eIsSolid,
            TObjectAttribute.eTransparent,
            TObjectAttribute.eCornerX,
            TObjectAttribute.eCornerY,
            TObjectAttribute.eCornerXRadius,
            TObjectAttribute.eColor,
            TObjectAttribute.eAreaColor,
            TObjectAttribute.eFSMIsDefault,
            TObjectAttribute.eFSMStateDepth
        };

        /// <summary>
        /// Holds 11 members. Its vertex, event and action members take the place of location
        /// members.
        /// </summary>
        public static readonly HashSet<TObjectAttribute> AttributesFsmTransition = new HashSet<TObjectAttribute>(AttributesBasicContainer)
        {
            TObjectAttribute.eColor,
            TObjectAttribute.eLineWidth,
            TObjectAttribute.FSMEventItems,
            TObjectAttribute.eFSMCondition,
            TObjectAttribute.FSMActionItems,
            TObjectAttribute.FSMTransitionVertices
        };

        /// <summary>
        /// A positional table in which each set's index is its only key. Index 0 and 1 hold empty
        /// sets, 2 is AttributesNote, 3 is AttributesProbe and 4 is AttributesRectangle, so
        /// inserting or removing an entry moves every later set to a new index. Fresh empty sets
        /// fill the remaining slots, so reading such a slot yields an empty set rather than null.
        /// The named entries are the same instances as the fields, not copies. This field must stay
        /// last, because a set declared below it would still be null when this array is built.
        /// </summary>
        public static readonly HashSet<TObjectAttribute>[] ObjectAttributesSet = new[]
        {
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            AttributesNote,
            AttributesProbe,
            AttributesRectangle,
            AttributesLine,
            new HashSet<TObjectAttribute>(),
            AttributesBusEntry,
            AttributesArc,
            AttributesEllipticalArc,
            AttributesRoundRectangle,
            AttributesImage,
            AttributesPie,
            AttributesTextFrame,
            AttributesRichTextDocument,
            AttributesEllipse,
            AttributesJunction,
            AttributesPolygon,
            AttributesPolyline,
            AttributesWire,
            AttributesBus,
            AttributesBezier,
            AttributesLabel,
            AttributesHyperlink,
            AttributesNetLabel,
            AttributesDesignator ,
            AttributesSchComponent ,
            AttributesParameter ,
            AttributesParameterSet ,
            new HashSet<TObjectAttribute>(),
            AttributesSheetName ,
            AttributesSheetFileName ,
            AttributesSheet ,
            AttributesSchLib ,
            AttributesSymbol ,
            AttributesNoErc ,
            AttributesErrorMarker ,
            AttributesPin ,
            AttributesPort ,
            AttributesPowerObject ,
            AttributesSheetEntry ,
            AttributesSheetSymbol ,
            new HashSet<TObjectAttribute>(),
            AttributesTaskHolder ,
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            AttributesCrossSheetConnector ,
            AttributesCompileMask ,
            AttributesOpenBusComponent ,
            AttributesOpenBusLink ,
            AttributesOpenBusDesignator ,
            AttributesHarnessConnector ,
            AttributesHarnessEntry ,
            AttributesHarnessConnectorType ,
            AttributesHarness ,
            AttributesOpenBusPort ,
            AttributesHighLevelCodeSymbol ,
            AttributesHighLevelCodeEntry ,
            AtrributesOpenBusPinGroup ,
            AttributesBlanket ,
            AttributesRtfLink ,
            AttributesFsmState ,
            AttributesFsmTransition ,
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            AttributesFsmNote ,
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
            new HashSet<TObjectAttribute>(),
        };
    }
}
