/*
 * Engine object for a sheet symbol: a rectangle that owns two fixed text fields, the sheet file
 * name and the sheet name, plus sheet entries along its sides and child parameters. Most state
 * getters and setters forward to the SchDataSheetSymbol data object, while the symbol's own text,
 * identifier and increment operations go to the sheet-name field. Create builds the object and
 * runs Init, which applies defaults only when the object was not created from stored data.
 * Rotation moves the body, swaps its sizes, remaps each entry's side and distance, and then
 * re-stacks the auto-positioned fields.
 */
using System;
using System.Collections.Generic;
using Melnotro.Dxp.Interfaces;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using rt_basic;
using RT_Library;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;
using SCHInterfaces;
using TLocation = rt_basic.TLocation;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchSheetSymbol : SchRectangularEntryContainer, ISchSheetSymbol
    {
        /// <summary>
        /// The "as" cast yields null when the base data object is not a SchDataSheetSymbol.
        /// </summary>
        public SchDataSheetSymbol DataObject => GetDataObject() as SchDataSheetSymbol;

        /// <summary>
        /// Both fields are set once in the constructor; GetFieldObjects hands them to the base
        /// class, and the text, identifier and offset methods read them directly.
        /// </summary>
        private readonly SchSheetFileName sheetFileName;
        private readonly SchSheetName sheetName;
        
        protected SchSheetSymbol(SchDataSheetSymbol dataObject) : base(dataObject)
        {
            // Reuses the engine object that already owns the data child when it has the matching
            // type; otherwise a new one is built through Create.
            sheetFileName = DataObject.GetSheetFileName().GetOwner() as SchSheetFileName ?? SchSheetFileName.Create((SchDataSheetFileName)DataObject.GetSheetFileName());
            sheetName = DataObject.GetSheetName().GetOwner() as SchSheetName ?? SchSheetName.Create((SchDataSheetName)DataObject.GetSheetName());
        }

        public static SchSheetSymbol Create(SchDataSheetSymbol dataObject)
        {
            var result = new SchSheetSymbol(dataObject);
            result.Init();
            return result;
        }

        protected override void Init()
        {
            base.Init();
            // Passing CreatedByDataObject as byDataObject means objects loaded from stored data
            // keep their field texts and positions; only freshly created symbols get the defaults.
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eSheetSymbol;
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | makes every Process call run even after an earlier one
            // returns true, so all listed parameters are applied; the result is true if any call
            // returned true.
            return base.SetFromParameters(parameters) |
                   Utils.ParameterUtils.Process(parameters, "IsSolid", DataObject.SetIsSolid, DataObject.GetIsSolid) |
                   Utils.ParameterUtils.Process(parameters, "ShowHiddenFields", DataObject.SetShowHiddenFields, GetState_ShowHiddenFields) |
                   Utils.ParameterUtils.Process(parameters, "SheetFileName", GetState_SchSheetFileName().SetState_Text) |
                   Utils.ParameterUtils.Process(parameters, "SheetName", GetState_SchSheetName().SetState_Text);
        }

        public override void IncrementString(string incStringA, string incStringB, bool removeLeadingZero)
        {
            // Incrementing a sheet symbol changes only its sheet-name text; the file name is left
            // as it is.
            GetState_SheetName().IncrementString(incStringA, incStringB, removeLeadingZero);
        }

        public override string GetState_Text()
        {
            return sheetName.GetState_Text();
        }

        public override void SetState_Text(string text)
        {
            sheetName.SetState_Text(text);
        }

        public override void OffsetParameters_Default()
        {
            // Fields are stacked along Y from the symbol's location, each visible auto-positioned
            // field shifting the next by its own YSize: with Y 1000, file name YSize 100 and name
            // YSize 80, the file name goes to 1000, the name to 1100 and the first parameter to
            // 1180. Hidden or manually placed fields are skipped and take no space.
            var x = GetState_Location().X;
            var y = GetState_Location().Y;
            
            var fileName = GetState_SheetFileName();
            if (!fileName.GetState_IsHidden() && fileName.GetState_Autoposition())
            {
                fileName.MoveToXY(x, y);
                y += fileName.GetState_YSize();
            }
            
            var name = GetState_SheetName();
            if (!name.GetState_IsHidden() && name.GetState_Autoposition())
            {
                name.MoveToXY(x, y);
                y += name.GetState_YSize();
            }
            
            // Parameters among the child objects are stacked after the two fixed fields, in
            // iterator order.
            foreach (var parameter in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eChildObjects, TObjectId.eParameter))
            {
                if (!parameter.GetState_IsHidden() && parameter.GetState_Autoposition())
                {
                    parameter.MoveToXY(x, y);
                    y += parameter.GetState_YSize();
                }
            }
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            if (!byDataObject)
            {
                // The fields get the same positions their own SetState_Default would choose: file
                // name at the location, sheet name shifted by the unit's default offset.
                sheetFileName.SetState_Default(unit);
                sheetFileName.MoveToXY(GetState_Location().X, GetState_Location().Y);
                sheetName.SetState_Default(unit);
                sheetName.MoveToXY(GetState_Location().X, GetState_Location().Y + Consts.cDefaultSheetFileNamePosition[unit]);
                SetOwnerContainerForFieldObjects();
            }
        }

        protected override void GetFieldObjects(ICollection<SchBasicContainer> list)
        {
            base.GetFieldObjects(list);
            // The base list comes first, then the file name and sheet name; both are always
            // present, which is why HasFieldObjects returns true unconditionally.
            list.Add(sheetFileName);
            list.Add(sheetName);
        }

        protected override bool HasFieldObjects()
        {
            return true;
        }

        public override void RotateBy90(TLocation center, TRotationBy90 rotateBy)
        {
            // The location is read before base.RotateBy90 so the pre-rotation corner is rotated
            // around center here; it is then corrected with the sizes, which are still the
            // unrotated ones at that point.
            var location = GetState_Location();
            base.RotateBy90(center, rotateBy);
            location = GeometryUtils.RotateLocation(center, rotateBy, location);

            // Example for eRotateBy180 with XSize 100 and YSize 50: the rotated corner is moved by
            // X - 100 and Y + 50.
            switch (rotateBy)
            {
                case TRotationBy90.eRotateBy90:
                    location.Y += GetState_XSize();
                    break;
                case TRotationBy90.eRotateBy180:
                    location.X -= GetState_XSize();
                    location.Y += GetState_YSize();
                    break;
                case TRotationBy90.eRotateBy270:
                    location.X -= GetState_YSize();
                    break;
            }

            SetState_Location(location);

            // Quarter turns swap width and height; a half turn keeps them.
            if (rotateBy == TRotationBy90.eRotateBy90 || rotateBy == TRotationBy90.eRotateBy270)
            {
                var xSize = GetState_XSize();
                SetState_XSize(GetState_YSize());
                SetState_YSize(xSize);
            }
            
            // Read after the swap, so the entry distances below are mirrored against the rotated
            // dimensions.
            var xSize_ = GetState_XSize();
            var ySize_ = GetState_YSize();
            
            // A 90-degree turn moves entries from left to top, top to right, right to bottom and
            // bottom to left, and the distance is mirrored where the switch shows it. For example,
            // after a 180 turn a left entry at DistanceFromTop 10 on a symbol with YSize 50
            // becomes a right entry at 40.
            foreach (var entry in GetState_AllSheetEntrys2())
            {
                switch (entry.GetState_Side())
                {
                    case TLeftRightSide.eSheetLeftSide:
                        switch (rotateBy)
                        {
                            case TRotationBy90.eRotateBy90:
                                entry.SetState_Side(TLeftRightSide.eSheetTopSide);
                                break;
                            case TRotationBy90.eRotateBy180:
                                entry.SetState_Side(TLeftRightSide.eSheetRightSide);
                                entry.SetState_DistanceFromTop(ySize_ - entry.GetState_DistanceFromTop());
                                break;
                            case TRotationBy90.eRotateBy270:
                                entry.SetState_Side(TLeftRightSide.eSheetBottomSide);
                                entry.SetState_DistanceFromTop(xSize_ - entry.GetState_DistanceFromTop());
                                break;
                        }
                        break;
                    
                    case TLeftRightSide.eSheetRightSide:
                        switch (rotateBy)
                        {
                            case TRotationBy90.eRotateBy90:
                                entry.SetState_Side(TLeftRightSide.eSheetBottomSide);
                                break;
                            case TRotationBy90.eRotateBy180:
                                entry.SetState_Side(TLeftRightSide.eSheetLeftSide);
                                entry.SetState_DistanceFromTop(ySize_ - entry.GetState_DistanceFromTop());
                                break;
                            case TRotationBy90.eRotateBy270:
                                entry.SetState_Side(TLeftRightSide.eSheetTopSide);
                                entry.SetState_DistanceFromTop(xSize_ - entry.GetState_DistanceFromTop());
                                break;
                        }
                        break;
                    
                    case TLeftRightSide.eSheetBottomSide:
                        switch (rotateBy)
                        {
                            case TRotationBy90.eRotateBy90:
                                entry.SetState_Side(TLeftRightSide.eSheetLeftSide);
                                entry.SetState_DistanceFromTop(ySize_ - entry.GetState_DistanceFromTop());
                                break;
                            case TRotationBy90.eRotateBy180:
                                entry.SetState_Side(TLeftRightSide.eSheetTopSide);
                                entry.SetState_DistanceFromTop(xSize_ - entry.GetState_DistanceFromTop());
                                break;
                            case TRotationBy90.eRotateBy270:
                                entry.SetState_Side(TLeftRightSide.eSheetRightSide);
                                break;
                        }
                        break;
                    
                    case TLeftRightSide.eSheetTopSide:
                        switch (rotateBy)
                        {
                            case TRotationBy90.eRotateBy90:
                                entry.SetState_Side(TLeftRightSide.eSheetRightSide);
                                entry.SetState_DistanceFromTop(ySize_ - entry.GetState_DistanceFromTop());
                                break;
                            case TRotationBy90.eRotateBy180:
                                entry.SetState_Side(TLeftRightSide.eSheetBottomSide);
                                entry.SetState_DistanceFromTop(xSize_ - entry.GetState_DistanceFromTop());
                                break;
                            case TRotationBy90.eRotateBy270:
                                entry.SetState_Side(TLeftRightSide.eSheetLeftSide);
                                break;
                        }
                        break;
                    
                    default:
                        // A side value outside the four handled ones throws here, after the body
                        // has already been rotated and resized.
                        throw new ArgumentOutOfRangeException($"Unhandled value for sheet entry side: {entry.GetState_Side()}");
                }
                
                // Recomputes the entry's coordinates from its new side and distance against this
                // symbol's new location and size.
                entry.SetLocationFromSideAndDistanceFromTop(this);
            }
            
            // Re-stacks fields and parameters from the new location.
            OffsetParameters_Default();
        }

        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var location = GetState_Location();
            // The location is the top-left corner: with location (1000, 5000), XSize 200 and YSize
            // 300 the rectangle is Left 1000, Top 5000, Right 1200, Bottom 4700.
            var result = new TCoordRect
            {
                Left = location.X,
                Top = location.Y
            };
            if (IsMultichannel())
            {
                // A multichannel symbol's box is extended by this fixed gap on both the right and
                // bottom edges.
                int gap = 400000;
                result.Right = location.X + GetState_XSize() + gap;
                result.Bottom = location.Y - GetState_YSize() - gap;
            }
            else
            {
                result.Right = location.X + GetState_XSize();
                result.Bottom = location.Y - GetState_YSize();
            }
            return result;
        }

        public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleAfterImportEvent(fileFormatVersion);
            
            // Only the Flint file format version gets this step. Both fields recompute fonts from
            // their orientation, the sheet name recalculates its size, and a hidden string
            // parameter named Description is added with the sheet-name text.
            if (fileFormatVersion == TFileFormatVersion.eFileFormat_Flint)
            {
                sheetFileName.UpDateFontFromOrientation();
                sheetName.UpDateFontFromOrientation();
                sheetName.SetState_xSizeySize();
                var parameter = AddParameter(TParameterType.eString, "Description", sheetName.GetState_Text());
                var location = sheetName.GetState_Location();
                // Places the parameter one sheet-name height along Y from the name, the same step
                // OffsetParameters_Default uses; ShowName is set, but IsHidden keeps it invisible.
                location.Y += sheetName.GetState_YSize();
                parameter.SetState_Location(location);
                parameter.SetState_ShowName(true);
                parameter.SetState_IsHidden(true);
            }
        }

        public override string GetState_PopupString()
        {
            // Symbols with no owner document, or whose object id is not in the connective set,
            // show no popup text.
            if (GetOwnerDocumentExt() == null || !RtSchematicExt.ConnectiveObjectsSet.Contains(GetState_ObjectId()))
            {
                return string.Empty;
            }

            // Object-type label followed by the identifier, such as the label then "Top (sub1)".
            var result = RtSchematicExt.GetStateStringObjectId[(int)GetState_ObjectId()] + " " + GetState_IdentifierString();
            if (GetState_CompilationMasked())
            {
                result += "\nRemoved by Compilation Mask";
            }

            // The error line is added only when the error kind is not Ok, error display is enabled
            // and the error text is non-empty.
            if (GetState_ErrorKind() == TErrorKind.Ok || !GetState_DisplayError() || GetState_ErrorString().Length == 0)
            {
                return result;
            }

            return result + "\n" + GetState_ErrorString();
        }

        public override string GetState_IdentifierString()
        {
            // Sheet name, then the file name in parentheses: name "Top" with file "sub1" gives
            // "Top (sub1)".
            return sheetName.GetState_Text() + " (" + sheetFileName.GetState_Text() + ")";
        }

        public override string GetState_ContextHelpTopicName()
        {
            // A device symbol gets its topic whatever its GUIDs; otherwise both vault and revision
            // GUIDs must be non-empty for the managed topic, and either one empty falls back to
            // the base topic.
            if (GetState_SymbolType() == TSheetSymbolType.DEVICE_SHEET_SYMBOL)
            {
                return "DeviceSheetSymbol";
            }

            return DataObject.GetVaultGUID().Length != 0 && DataObject.GetRevisionGUID().Length != 0 ? "ManagedSheetSymbol" : base.GetState_ContextHelpTopicName();
        }

        public override int GetState_MinBorderGap()
        {
            // The gap comes from the owner document's unit system, not from the default preference
            // unit that Init uses.
            var unitSystem = SchInterfaces.GetOwnerDocumentUnitSystem(this);
            return Consts.cMinSheetSymbolBorderGap[unitSystem];
        }

        public virtual void SetState_IsSolid(bool value)
        {
            DataObject.SetIsSolid(value);
        }
        
        public virtual void SetState_ShowHiddenFields(bool value)
        {
            DataObject.SetShowHiddenFields(value);
        }
        
        public Rt_Schematic.ISch_SheetName GetState_SchSheetName()
        {
            return sheetName;
        }

        public Rt_Schematic.ISch_SheetEntry CreateEntry()
        {
            var doc = GetOwnerDocumentExt();
            // The new entry is a copy of the global template for the document's unit system; with
            // no template the method returns null and the symbol is unchanged.
            var entry = ObjectsFactory.Instance.GetGlobalCopy<SchSheetEntry>(TObjectId.eSheetEntry, doc.GetState_UnitSystem());
            if (entry == null)
            {
                return null;
            }

            //Set matching DistanceFromTop to position new sheetentry
            var maxDistanceFromTop = 0;
            // Places the new entry one snap-grid step beyond the furthest existing entry on any
            // side: distances 10 and 30 with a grid of 10 give 40, and with no entries the
            // distance is the grid size itself.
            foreach (var sheetEntry in GetState_AllSheetEntrys2())
            {
                maxDistanceFromTop = Math.Max(maxDistanceFromTop, sheetEntry.GetState_DistanceFromTop());
            }

            maxDistanceFromTop += doc.GetState_SnapGridSize();
            entry.SetState_DistanceFromTop(maxDistanceFromTop);
            
            // The entry is added before its location is derived from this symbol's geometry, so
            // the resize that follows takes the new entry into account.
            AddContainedObject(entry);
            entry.SetLocationFromSideAndDistanceFromTop(this);
            AdjustSizeToEncloseAllSheetEntries(doc);
            return entry;
        }

        public void DeleteEntry(Rt_Schematic.ISch_SheetEntry entry)
        {
            RemoveContainedObject(entry as IBasicContainer);
        }
        
        public string GetState_SchSheetFullPath()
        {
            return RtSchematicExt.ConvertSheetFileNameToFullPath_DeviceSheet(sheetFileName.GetState_Text());
        }

        public bool SelectSchSheetFileName(out string fileName)
        {
            // With no owner document, the helper receives a null path.
            var path = GetOwnerDocumentExt()?.GetState_DocumentName();
            return SchDataModel.Instance.Helper.SheetSymbol_SelectSchSheetFileName(this, path, out fileName);
        }

        public void UpdateToLatestRevision()
        {
        }

        public virtual void SetState_SymbolType(TSheetSymbolType value)
        {
            DataObject.SetSymbolType( value);
        }
        
        public virtual void SetState_DesignItemId(string value)
        {
            DataObject.SetDesignItemId(value);
        }
        
        public virtual void SetState_SourceLibraryName(string value)
        {
            DataObject.SetSourceLibraryName(value);
        }
        
        public virtual void SetState_VaultGUID(string value)
        {
            DataObject.SetVaultGUID(value);
        }
        
        public virtual void SetState_ItemGUID(string value)
        {
            DataObject.SetItemGUID(value);
        }
        
        public virtual void SetState_RevisionGUID(string value)
        {
            DataObject.SetRevisionGUID(value);
        }

        public virtual bool GetState_IsSolid()
        {
            return DataObject.GetIsSolid();
        }

        public Rt_Schematic.ISch_SheetFileName GetState_SchSheetFileName()
        {
            return sheetFileName;
        }

        public virtual bool GetState_ShowHiddenFields()
        {
            return DataObject.GetShowHiddenFields();
        }
        
        public virtual TSheetSymbolType GetState_SymbolType()
        {
            return DataObject.GetSymbolType();
        }
        
        public virtual string GetState_DesignItemId()
        {
            return DataObject.GetDesignItemId();
        }
        
        public virtual string GetState_SourceLibraryName()
        {
            return DataObject.GetSourceLibraryName();
        }
        
        public virtual TLibIdentifierKind GetState_LibIdentifierKind()
        {
            return RtLibraryExt.GetLibIdentifierKindFromIdentifier(DataObject.GetSourceLibraryName());
        }
        
        public virtual string GetState_LibraryIdentifier()
        {
            return RtLibraryExt.CalculateLibraryIdentifier(GetState_LibIdentifierKind(), DataObject.GetSourceLibraryName(), string.Empty);
        }

        public SCHInterfaces.ISheetFileName GetState_SheetFileName()
        {
            return sheetFileName;
        }
        
        public SCHInterfaces.ISheetName GetState_SheetName()
        {
            return sheetName;
        }

        public virtual string GetState_VaultGUID()
        {
            return DataObject.GetVaultGUID();
        }
        
        public virtual string GetState_ItemGUID()
        {
            return DataObject.GetItemGUID();
        }
        
        public virtual string GetState_RevisionGUID()
        {
            return DataObject.GetRevisionGUID();
        }

        public string GetState_SheetFileNamesAsText()
        {
            return sheetFileName.GetState_Text();
        }

        public bool IsMultichannel()
        {
            // True only when the name starts with "repeat" in any case, contains "(", and its
            // first ")" is not before its first "(": "Repeat(X,1,4)" is true, while "repeat X" and
            // "REPEAT)X(" are false.
            var sheetName = GetState_SheetName().GetState_Text();
            if (!sheetName.StartsWith("repeat", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var i = sheetName.IndexOf("(", StringComparison.Ordinal);
            if (i == -1)
            {
                return false;
            }

            var i2 = sheetName.IndexOf(")", StringComparison.Ordinal);
            return i2 != -1 && !(i2 < i);
        }

        public override void ToggleIOType()
        {
            foreach (var entry in GetState_AllSheetEntrys2())
            {
                entry.ToggleIOType();
            }
        }

        public int CalculateWidthToFit(ISchDocument schDoc)
        {
            // Sums the widest left-side entry and the widest right-side entry, ignoring top and
            // bottom entries: left widths 30 and 50 with a right width of 40 give 90, and no side
            // entries give 0.
            var leftMax = 0;
            var rightMax = 0;

            foreach (var entry in GetState_AllSheetEntrys2())
            {
                if (!entry.GetState_Side().OneOf(TLeftRightSide.eSheetLeftSide, TLeftRightSide.eSheetRightSide))
                {
                    continue;
                }

                var rect = ((SchSheetEntry)entry).CalculateBoundingRectangle(schDoc);
                if (entry.GetState_Side() == TLeftRightSide.eSheetLeftSide)
                {
                    leftMax = Math.Max(leftMax, rect.Width());
                }
                else
                {
                    rightMax = Math.Max(rightMax, rect.Width());
                }
            }

            return leftMax + rightMax;
        }

        public virtual void ChangeSymbolType(TSheetSymbolType type)
        {
            // The type is always stored; every type except image also resets the area color to a
            // fixed value.
            DataObject.SetSymbolType(type);

            if (type != TSheetSymbolType.IMAGE_SHEET_SYMBOL)
            {
                SetState_AreaColor(10942152u);
            }
        }
    }
}
