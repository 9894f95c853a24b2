/*
 * Holds one schematic component: library, vault and symbol identifiers, part and display-mode
 * settings, a designator, a comment and a list of parameters, plus child implementations and pins.
 * Children are reached with SchDataIterator limited to direct children and filtered by the
 * object-id sets in SchDataConsts. Current implementations are cached in
 * currentImplementationList, which only RebuildCurrentImplementationList refills;
 * FindCurrentImplementationByModelType and ValidateImplementationsCurrentState call it so the
 * cache matches the children. Saving moves the implementations into a temporary implementation
 * list and then back again. SetUniqueId keeps the replaced id so callers can read it later.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects.Types;
using Melnotro.Sch.DataModel.Preferences;
using NLog;
using RT_SchDataModel;
using Rt_Schematic;
using Sch_Data_Model_Utils;
using System;
using System.Linq;
using Melnotro.Sch.DataModel.Interfaces;
using RT_Workspace;
using Melnotro.DotNetSupport;
using rt_basic;

namespace Melnotro.Sch.DataModel.Objects
{
	public class SchDataComponent : SchDataParametrizedGroup, ISchDataComponent, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject, IKeepPreviousUniqueId
	{
		/// <summary>
		/// Builds the alias list, the "Comment" parameter, the "Designator", a dummy parameter, a
		/// sheet-file-name parameter and eight blank parameters, all with a null owner. Scalar and
		/// string fields keep the language defaults (0, false, null) until SetDefault runs.
		/// </summary>
		public SchDataComponent(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
			this.aliasList = new SchDataAliasList();
			this.comment = new SchDataParameter(null, TObjectId.eParameter);
			this.comment.SetName("Comment");
			this.designator = new SchDataDesignator(null, TObjectId.eDesignator);
			this.designator.SetName("Designator");
			this.dummyParameter = new SchDataParameter(null, TObjectId.eParameter);
			this.sheetFileNameParameter = new SchDataParameter(null, TObjectId.eParameter);
			this.currentImplementationList = new SchDataObjectList();
			this.customDisplayModeName = new Dictionary<byte, string>();
			this.parameterList = new SchDataObjectList();
			// Eight blank parameters are created up front, and SetDisplayFieldNames later walks
			// over each of them.
			for (int i = 0; i < 8; i++)
			{
				SchDataParameter schDataParameter = new SchDataParameter(null, TObjectId.eParameter);
				this.parameterList.Add(schDataParameter);
			}
		}

		/// <summary>
		/// Copies by reference, so the new component shares aliasList, parameterList,
		/// currentImplementationList, the custom display-mode name dictionary, and the comment,
		/// designator and other parameter objects with the source. Editing any of them through one
		/// component changes the other; value fields and strings are independent.
		/// </summary>
		public SchDataComponent(SchDataComponent dataComponent) : base(dataComponent)
		{
			this.aliasList = dataComponent.aliasList;
			this.currentImplementationList = dataComponent.currentImplementationList;
			this.parameterList = dataComponent.parameterList;
			this.allPinCount = dataComponent.allPinCount;
			this.comment = dataComponent.comment;
			this.componentDescription = dataComponent.componentDescription;
			this.componentKind = dataComponent.componentKind;
			this.currentPartID = dataComponent.currentPartID;
			this.databaseTableName = dataComponent.databaseTableName;
			this.designator = dataComponent.designator;
			this.designatorLocked = dataComponent.designatorLocked;
			this.designItemId = dataComponent.designItemId;
			this.displayFieldNames = dataComponent.displayFieldNames;
			this.displayMode = dataComponent.displayMode;
			this.displayModeCount = dataComponent.displayModeCount;
			this.dummyParameter = dataComponent.dummyParameter;
			this.filePosition = dataComponent.filePosition;
			this.footprint = dataComponent.footprint;
			this.genericComponentTemplateGuid = dataComponent.genericComponentTemplateGuid;
			this.hasOnlyCurrentPartInfo = dataComponent.hasOnlyCurrentPartInfo;
			this.isMirrored = dataComponent.isMirrored;
			this.itemGUID = dataComponent.itemGUID;
			this.libraryPath = dataComponent.libraryPath;
			this.libReference = dataComponent.libReference;
			this.orientation = dataComponent.orientation;
			this.overideColors = dataComponent.overideColors;
			this.partCount = dataComponent.partCount;
			this.partIdLocked = dataComponent.partIdLocked;
			this.pinColor = dataComponent.pinColor;
			this.pinsMoveable = dataComponent.pinsMoveable;
			this.revisionGUID = dataComponent.revisionGUID;
			this.sheetFileNameParameter = dataComponent.sheetFileNameParameter;
			this.sheetPartFileName = dataComponent.sheetPartFileName;
			this.showHiddenFields = dataComponent.showHiddenFields;
			this.showHiddenPins = dataComponent.showHiddenPins;
			this.sourceLibraryName = dataComponent.sourceLibraryName;
			this.symbolItemGUID = dataComponent.symbolItemGUID;
			this.symbolRevisionGUID = dataComponent.symbolRevisionGUID;
			this.symbolVaultGUID = dataComponent.symbolVaultGUID;
			this.targetFileName = dataComponent.targetFileName;
			this.useDBTableName = dataComponent.useDBTableName;
			this.useLibraryName = dataComponent.useLibraryName;
			this.vaultGUID = dataComponent.vaultGUID;
			this.customDisplayModeName = dataComponent.customDisplayModeName;
			this.uniqueIdPrevious = dataComponent.uniqueIdPrevious;
		}

		/// <summary>
		/// Appends a display mode and selects it: a count of 1 becomes 2 and displayMode becomes 1.
		/// </summary>
		public void AddDisplayMode()
		{
			this.displayModeCount += 1;
			this.displayMode = (byte)(this.displayModeCount - 1);
		}

		public ISchDataAliasList GetAliasList()
		{
			return this.aliasList;
		}

		public int GetAllPinCount()
		{
			return this.allPinCount;
		}

		public ISchDataParameter GetComment()
		{
			return this.comment;
		}

		public string GetComponentDescription()
		{
			return this.componentDescription;
		}

		public TComponentKind GetComponentKind()
		{
			return this.componentKind;
		}

		public int GetCurrentPartID()
		{
			return this.currentPartID;
		}

		public string GetDatabaseTableName()
		{
			return this.databaseTableName;
		}

		public ISchDataDesignator GetDesignator()
		{
			return this.designator;
		}

		public bool GetDesignatorLocked()
		{
			return this.designatorLocked;
		}

		public string GetDesignItemId()
		{
			return this.designItemId;
		}

		public bool GetDisplayFieldNames()
		{
			return this.displayFieldNames;
		}

		public byte GetDisplayMode()
		{
			return this.displayMode;
		}

		public int GetDisplayModeCount()
		{
			return this.displayModeCount;
		}

		public ISchDataParameter GetDummyParameter()
		{
			return this.dummyParameter;
		}

		public int GetFilePosition()
		{
			return this.filePosition;
		}

		public string GetFootprint()
		{
			return this.footprint;
		}

		public string GetGenericComponentTemplateGuid()
		{
			return this.genericComponentTemplateGuid;
		}

		public bool GetHasOnlyCurrentPartInfo()
		{
			return this.hasOnlyCurrentPartInfo;
		}

		public bool GetIsMirrored()
		{
			return this.isMirrored;
		}

		public string GetItemGUID()
		{
			return this.itemGUID;
		}

		public string GetLibraryPath()
		{
			return this.libraryPath;
		}

		public string GetLibReference()
		{
			return this.libReference;
		}

		public TRotationBy90 GetOrientation()
		{
			return this.orientation;
		}

		public bool GetOverideColors()
		{
			return this.overideColors;
		}

		public ISchDataObjectList GetParameterList()
		{
			return this.parameterList;
		}

		public int GetPartCount()
		{
			return this.partCount;
		}

		public bool GetPartIdLocked()
		{
			return this.partIdLocked;
		}

		public uint GetPinColor()
		{
			return this.pinColor;
		}

		public bool GetPinsMoveable()
		{
			return this.pinsMoveable;
		}

		public string GetRevisionGUID()
		{
			return this.revisionGUID;
		}

		public ISchDataParameter GetSheetFileNameParameter()
		{
			return this.sheetFileNameParameter;
		}

		public string GetSheetPartFileName()
		{
			return this.sheetPartFileName;
		}

		public bool GetShowHiddenFields()
		{
			return this.showHiddenFields;
		}

		public bool GetShowHiddenPins()
		{
			return this.showHiddenPins;
		}

		public string GetSourceLibraryName()
		{
			return this.sourceLibraryName;
		}

		public string GetSymbolItemGUID()
		{
			return this.symbolItemGUID;
		}

		public string GetSymbolRevisionGUID()
		{
			return this.symbolRevisionGUID;
		}

		public string GetSymbolVaultGUID()
		{
			return this.symbolVaultGUID;
		}

		public string GetTargetFileName()
		{
			return this.targetFileName;
		}

		public bool GetUseDBTableName()
		{
			return this.useDBTableName;
		}

		public bool GetUseLibraryName()
		{
			return this.useLibraryName;
		}

		public string GetVaultGUID()
		{
			return this.vaultGUID;
		}

		public string GetUniqueIdPrevious()
		{
			return this.uniqueIdPrevious;
		}

		/// <summary>
		/// Clears the cache and then adds each direct child in ImplementationObjectSet that is an
		/// ISchDataImplementation reporting GetIsCurrent. Implementations nested deeper than direct
		/// children are not collected.
		/// </summary>
		public void RebuildCurrentImplementationList()
		{
			this.currentImplementationList.Clear();
			SchDataIterator schDataIterator = new SchDataIterator(this);
			schDataIterator.SetDepth(TLookupDepth.eDirectChildren);
			schDataIterator.AddObjectIdFilter(SchDataConsts.ImplementationObjectSet);
			foreach (ISchDataObject schDataObject in schDataIterator)
			{
				ISchDataImplementation schDataImplementation = schDataObject as ISchDataImplementation;
				if (schDataImplementation != null && schDataImplementation.GetIsCurrent())
				{
					this.currentImplementationList.Add(schDataImplementation);
				}
			}
		}

		/// <summary>
		/// The old id is read before the base setter runs and is compared with the id read back
		/// afterwards. Example: "A" to "B" stores "A" as previous; "" to "B" and "A" to "A" leave
		/// the previous id unchanged.
		/// </summary>
		public override void SetUniqueId(string argValue)
		{
			string uniqueId = this.GetUniqueId();
			base.SetUniqueId(argValue);
			if (!string.IsNullOrEmpty(uniqueId) && !uniqueId.Equals(this.GetUniqueId()))
			{
				this.uniqueIdPrevious = uniqueId;
			}
		}

		public void SetAllPinCount(int argValue)
		{
			this.allPinCount = argValue;
		}

		public void SetComment(ISchDataParameter argValue)
		{
			this.comment = argValue;
		}

		public void SetComponentDescription(string argValue)
		{
			this.componentDescription = argValue;
		}

		public void SetComponentKind(TComponentKind argValue)
		{
			this.componentKind = argValue;
		}

		public virtual void SetCurrentPartID(int argValue)
		{
			this.currentPartID = argValue;
		}

		public void SetDatabaseTableName(string argValue)
		{
			this.databaseTableName = argValue;
		}

		public void SetDesignator(ISchDataDesignator argValue)
		{
			this.designator = argValue;
		}

		public void SetDesignatorLocked(bool argValue)
		{
			this.designatorLocked = argValue;
		}

		/// <summary>
		/// Surrounding whitespace is removed; null stays null.
		/// </summary>
		public void SetDesignItemId(string argValue)
		{
			this.designItemId = argValue?.Trim();
		}

		/// <summary>
		/// Sets the flag on the comment and on each entry of parameterList that is an
		/// ISchDataParameter; other entries are skipped, and the designator is left unchanged.
		/// </summary>
		public void SetDisplayFieldNames(bool argValue)
		{
			this.displayFieldNames = argValue;
			this.comment.SetShowName(this.displayFieldNames);
			int num = this.parameterList.Count();
			for (int i = 0; i < num; i++)
			{
				if (this.parameterList.Get(i) is ISchDataParameter schDataParameter)
				{
					schDataParameter.SetShowName(this.displayFieldNames);
				}
			}
		}

		public void SetDisplayMode(byte argValue)
		{
			this.displayMode = argValue;
		}

		public void SetDisplayModeWithCheck(byte argValue)
		{
			// Caps the mode at the last valid index: with displayModeCount 3, an argument of 5
			// gives 2, while 1 stays 1.
			this.displayMode = (byte)((argValue > this.displayModeCount - 1) ? (this.displayModeCount - 1) : argValue);
		}

		public void SetDisplayModeCount(int argValue)
		{
			this.displayModeCount = argValue;
		}

		public void SetDummyParameter(ISchDataParameter argValue)
		{
			this.dummyParameter = argValue;
		}

		public void SetFilePosition(int argValue)
		{
			this.filePosition = argValue;
		}

		/// <summary>
		/// Replaces any name already stored for the same mode.
		/// </summary>
		public void SetCustomDisplayModeName(byte argDisplayMode, string argValue)
		{
			this.customDisplayModeName[argDisplayMode] = argValue;
		}

		/// <summary>
		/// A mode that was never named yields an empty string, not null.
		/// </summary>
		public string GetCustomDisplayModeName(byte argDisplayMode)
		{
			string result;
			if (!this.customDisplayModeName.TryGetValue(argDisplayMode, out result))
			{
				result = string.Empty;
			}
			return result;
		}

		public void SetGenericComponentTemplateGuid(string argValue)
		{
			this.genericComponentTemplateGuid = argValue;
		}

		public void SetFootprint(string argValue)
		{
			this.footprint = argValue;
		}

		public void SetHasOnlyCurrentPartInfo(bool argValue)
		{
			this.hasOnlyCurrentPartInfo = argValue;
		}

		public void SetIsMirrored(bool argValue)
		{
			this.isMirrored = argValue;
		}

		public void SetItemGUID(string argValue)
		{
			this.itemGUID = argValue;
		}

		public void SetLibraryPath(string argValue)
		{
			this.libraryPath = argValue;
		}

		/// <summary>
		/// Surrounding whitespace is removed; null stays null.
		/// </summary>
		public void SetLibReference(string argValue)
		{
			this.libReference = argValue?.Trim();
		}

		public void SetOrientation(TRotationBy90 argValue)
		{
			this.orientation = argValue;
		}

		public void SetOverideColors(bool argValue)
		{
			this.overideColors = argValue;
		}

		public void SetPartCount(int argValue)
		{
			this.partCount = argValue;
		}

		public void SetPartIdLocked(bool argValue)
		{
			this.partIdLocked = argValue;
		}

		public void SetPinColor(uint argValue)
		{
			this.pinColor = argValue;
		}

		public void SetPinsMoveable(bool argValue)
		{
			this.pinsMoveable = argValue;
		}

		public void SetRevisionGUID(string argValue)
		{
			this.revisionGUID = argValue;
		}

		public void SetSheetFileNameParameter(ISchDataParameter argValue)
		{
			this.sheetFileNameParameter = argValue;
		}

		public void SetSheetPartFileName(string argValue)
		{
			this.sheetPartFileName = argValue;
		}

		public void SetShowHiddenFields(bool argValue)
		{
			this.showHiddenFields = argValue;
		}

		public void SetShowHiddenPins(bool argValue)
		{
			this.showHiddenPins = argValue;
		}

		public void SetSourceLibraryName(string argValue)
		{
			this.sourceLibraryName = argValue;
		}

		public void SetSymbolItemGUID(string argValue)
		{
			this.symbolItemGUID = argValue;
		}

		public void SetSymbolRevisionGUID(string argValue)
		{
			this.symbolRevisionGUID = argValue;
		}

		public void SetSymbolVaultGUID(string argValue)
		{
			this.symbolVaultGUID = argValue;
		}

		public void SetTargetFileName(string argValue)
		{
			this.targetFileName = argValue;
		}

		public void SetUseDBTableName(bool argValue)
		{
			this.useDBTableName = argValue;
		}

		public void SetUseLibraryName(bool argValue)
		{
			this.useLibraryName = argValue;
		}

		public void SetVaultGUID(string argValue)
		{
			this.vaultGUID = argValue;
		}

		public void ResetUniqueIdPrevious()
		{
			this.uniqueIdPrevious = string.Empty;
		}

		/// <summary>
		/// The base objects are processed first, then the designator, then the comment, all with
		/// the same filter.
		/// </summary>
		public override void ProcessFieldObjects(ISchDataObjectProcessor processor, ISchDataObjectFilter filter)
		{
			base.ProcessFieldObjects(processor, filter);
			processor.ProcessObject(this.designator, filter);
			processor.ProcessObject(this.comment, filter);
		}

		/// <summary>
		/// Detaches each direct implementation child into a temporary list, so the base call writes
		/// the component without them. The owner index is set to the entry count of argBaseList
		/// before the base adds anything; with 4 entries already present it is 4. The
		/// implementation list is written after the component, and its items are then moved back to
		/// this component, so the children are restored once the method returns.
		/// </summary>
		public override void AddToListForSave(ISchDataObjectList argBaseList, ISchDataObjectList argAdditionalList)
		{
			SchDataImplementationList schDataImplementationList = new SchDataImplementationList(null, TObjectId.eImplementationList);
			SchDataIterator schDataIterator = new SchDataIterator(this);
			schDataIterator.SetDepth(TLookupDepth.eDirectChildren);
			schDataIterator.AddObjectIdFilter(SchDataConsts.ImplementationObjectSet);
			foreach (object obj in schDataIterator)
			{
				ISchDataObject objectToAdd = (ISchDataObject)obj;
				schDataImplementationList.Add(objectToAdd);
				this.Remove(objectToAdd);
			}
			schDataImplementationList.SetOwnerIndexForSave(argBaseList.Count());
			base.AddToListForSave(argBaseList, argAdditionalList);
			schDataImplementationList.AddToListForSave(argBaseList, argAdditionalList);
			SchDataIterator schDataIterator2 = new SchDataIterator(schDataImplementationList);
			schDataIterator2.SetDepth(TLookupDepth.eDirectChildren);
			schDataIterator2.AddObjectIdFilter(SchDataConsts.ImplementationObjectSet);
			foreach (object obj2 in schDataIterator2)
			{
				ISchDataObject objectToAdd2 = (ISchDataObject)obj2;
				schDataImplementationList.Remove(objectToAdd2);
				this.Add(objectToAdd2);
			}
		}

		/// <summary>
		/// Goes through SetLocation with (0, 0) rather than writing a field.
		/// </summary>
		public void ResetReferenceLocation()
		{
			TLocation argLocation;
			argLocation.X = 0;
			argLocation.Y = 0;
			this.SetLocation(argLocation);
		}

		public void ResetOrientation()
		{
			this.orientation = TRotationBy90.e0Rotate;
		}

		/// <summary>
		/// Copies each hidden direct-child pin's name into its hidden net name; visible pins are
		/// not changed.
		/// </summary>
		public void SetHiddenNetForHiddenPins()
		{
			SchDataIterator schDataIterator = new SchDataIterator(this);
			schDataIterator.SetDepth(TLookupDepth.eDirectChildren);
			schDataIterator.AddObjectIdFilter(SchDataConsts.PinObjectSet);
			foreach (ISchDataObject schDataObject in schDataIterator)
			{
				ISchDataPin schDataPin = schDataObject as ISchDataPin;
				if (schDataPin != null && schDataPin.GetIsHidden())
				{
					schDataPin.SetHiddenNetName(schDataPin.GetName());
				}
			}
		}

		/// <summary>
		/// Clears the caller's list first, so it holds only this call's matches. Model types are
		/// matched ordinal and case-insensitively, among direct children only.
		/// </summary>
		public void FillImplementationListByModelType(string argModelType, ISchDataObjectList argList)
		{
			argList.Clear();
			SchDataIterator schDataIterator = new SchDataIterator(this);
			schDataIterator.SetDepth(TLookupDepth.eDirectChildren);
			schDataIterator.AddObjectIdFilter(SchDataConsts.ImplementationObjectSet);
			foreach (ISchDataObject schDataObject in schDataIterator)
			{
				ISchDataImplementation schDataImplementation = schDataObject as ISchDataImplementation;
				if (schDataImplementation != null && string.Equals(schDataImplementation.GetModelType(), argModelType, StringComparison.OrdinalIgnoreCase))
				{
					argList.Add(schDataImplementation);
				}
			}
		}

		/// <summary>
		/// Rebuilds the cache so the answer reflects the children's current flags, then returns the
		/// first current implementation whose model type matches case-insensitively, or null if
		/// none does.
		/// </summary>
		public ISchDataImplementation FindCurrentImplementationByModelType(string argModelType)
		{
			this.RebuildCurrentImplementationList();
			for (int i = 0; i < this.currentImplementationList.Count(); i++)
			{
				if (this.currentImplementationList.Get(i) is ISchDataImplementation schDataImplementation && string.Equals(schDataImplementation.GetModelType(), argModelType, StringComparison.OrdinalIgnoreCase))
				{
					return schDataImplementation;
				}
			}
			return null;
		}

		/// <summary>
		/// For each distinct model type, leaves exactly one implementation current. Example: three
		/// "SIM" implementations with two marked current are all cleared and the first one met is
		/// marked; if exactly one was current, none is changed. The cache is rebuilt at the end.
		/// </summary>
		public void ValidateImplementationsCurrentState()
		{
			SchDataObjectList schDataObjectList = new SchDataObjectList();
			List<string> list = new List<string>();
			SchDataIterator schDataIterator = new SchDataIterator(this);
			schDataIterator.SetDepth(TLookupDepth.eDirectChildren);
			schDataIterator.AddObjectIdFilter(SchDataConsts.ImplementationObjectSet);
			foreach (object obj in schDataIterator)
			{
				ISchDataObject schDataObject = (ISchDataObject)obj;
				ISchDataImplementation schDataImplementation = schDataObject as ISchDataImplementation;
				if (schDataImplementation != null)
				{
					// A null model type becomes "", which FillImplementationListByModelType does
					// not match against a null type. The list is then empty, and the else branch
					// marks this first implementation current. Later types that also map to "" are
					// skipped by the seen-list check.
					string text = (schDataImplementation.GetModelType() ?? string.Empty).ToUpper();
					if (!list.Contains(text))
					{
						list.Add(text);
						this.FillImplementationListByModelType(text, schDataObjectList);
						// The single match is this implementation itself, so it becomes current.
						if (schDataObjectList.Count() == 1)
						{
							schDataImplementation.SetIsCurrent(true);
						}
						else
						{
							int num = 0;
							for (int i = 0; i < schDataObjectList.Count(); i++)
							{
								if ((schDataObjectList.Get(i) as ISchDataImplementation).GetIsCurrent())
								{
									num++;
								}
							}
							// Zero or several current flags are both treated as invalid.
							if (num != 1)
							{
								for (int i = 0; i < schDataObjectList.Count(); i++)
								{
									(schDataObjectList.Get(i) as ISchDataImplementation).SetIsCurrent(false);
								}
								schDataImplementation.SetIsCurrent(true);
							}
						}
					}
				}
			}
			this.RebuildCurrentImplementationList();
		}

		/// <summary>
		/// Each spatial object the iterator yields is made accessible only if its object id is in
		/// the always-accessible set. ePin is added to that set only when pinsMoveable is true, so
		/// pins stay inaccessible otherwise.
		/// </summary>
		public void UpdatePrimitivesAccessibility()
		{
			// Works on a copy, so adding ePin below leaves the shared set unchanged.
			TObjectId[] array = SchDataConsts.ComponentAlwaysAccessibleObjectIdSet.Clone() as TObjectId[];
			if (this.pinsMoveable)
			{
				Array.Resize<TObjectId>(ref array, array.Length + 1);
				array[array.Length - 1] = TObjectId.ePin;
			}
			SchDataIterator schDataIterator = new SchDataIterator(this);
			schDataIterator.AddObjectIdFilter(SchDataConsts.SpatialObjectSet);
			foreach (ISchDataObject schDataObject in schDataIterator)
			{
				schDataObject.SetIsAccessible(array.Contains(schDataObject.GetObjectID()));
			}
		}

		/// <summary>
		/// A target that is not an ISchDataComponent receives only the base fields. Values go
		/// through the target's setters, so its own SetDisplayFieldNames also updates its
		/// parameters, and SetDesignItemId and SetLibReference trim. The alias list is assigned
		/// into the target's own list rather than shared. The comment, designator, parameters,
		/// footprint, allPinCount and previous unique id are not copied here.
		/// </summary>
		public override void CopyFieldsTo(ISchDataObject argDataObject)
		{
			base.CopyFieldsTo(argDataObject);
			ISchDataComponent schDataComponent = argDataObject as ISchDataComponent;
			if (schDataComponent == null)
			{
				return;
			}
			// SetDisplayMode is used instead of SetDisplayModeWithCheck, so the mode is not capped
			// against the target's old count, which is set on the next line.
			schDataComponent.SetDisplayMode(this.displayMode);
			schDataComponent.SetDisplayModeCount(this.displayModeCount);
			schDataComponent.SetCurrentPartID(this.currentPartID);
			schDataComponent.SetPartCount(this.partCount);
			schDataComponent.SetShowHiddenPins(this.showHiddenPins);
			schDataComponent.SetDisplayFieldNames(this.displayFieldNames);
			schDataComponent.SetOrientation(this.orientation);
			schDataComponent.SetDesignatorLocked(this.designatorLocked);
			schDataComponent.SetPartIdLocked(this.partIdLocked);
			schDataComponent.SetPinsMoveable(this.pinsMoveable);
			schDataComponent.SetPinColor(this.pinColor);
			schDataComponent.SetOverideColors(this.overideColors);
			schDataComponent.SetIsMirrored(this.isMirrored);
			schDataComponent.SetShowHiddenFields(this.showHiddenFields);
			schDataComponent.SetComponentKind(this.componentKind);
			schDataComponent.SetLibraryPath(this.libraryPath);
			schDataComponent.SetSourceLibraryName(this.sourceLibraryName);
			schDataComponent.SetDatabaseTableName(this.databaseTableName);
			schDataComponent.SetUseLibraryName(this.useLibraryName);
			schDataComponent.SetUseDBTableName(this.useDBTableName);
			schDataComponent.SetDesignItemId(this.designItemId);
			schDataComponent.SetLibReference(this.libReference);
			schDataComponent.SetSheetPartFileName(this.sheetPartFileName);
			schDataComponent.SetTargetFileName(this.targetFileName);
			schDataComponent.SetComponentDescription(this.componentDescription);
			schDataComponent.SetFilePosition(this.filePosition);
			schDataComponent.SetVaultGUID(this.vaultGUID);
			schDataComponent.SetItemGUID(this.itemGUID);
			schDataComponent.SetRevisionGUID(this.revisionGUID);
			schDataComponent.SetSymbolVaultGUID(this.symbolVaultGUID);
			schDataComponent.SetSymbolItemGUID(this.symbolItemGUID);
			schDataComponent.SetSymbolRevisionGUID(this.symbolRevisionGUID);
			schDataComponent.GetAliasList().Assign(this.aliasList);
			schDataComponent.SetHasOnlyCurrentPartInfo(this.hasOnlyCurrentPartInfo);
			schDataComponent.SetGenericComponentTemplateGuid(this.genericComponentTemplateGuid);
			// Copies names for modes 0 to displayModeCount - 1; a mode with no name is written to
			// the target as an empty string.
			for (byte b = 0; b < this.displayModeCount; b += 1)
			{
				schDataComponent.SetCustomDisplayModeName(b, this.GetCustomDisplayModeName(b));
			}
		}

		/// <summary>
		/// Library path, source library name, lib reference, sheet part file name and target file
		/// name become "*". The component starts with one part (part 1 current), one display mode
		/// (mode 0), part id locked and pins fixed. Pin, border and fill colors come from the color
		/// preferences singleton.
		/// </summary>
		public override void SetDefault(TUnitSystem argUnit)
		{
			base.SetDefault(argUnit);
			this.libraryPath = SchDataComponent.DefaultLibReference;
			this.sourceLibraryName = SchDataComponent.DefaultLibReference;
			this.databaseTableName = string.Empty;
			this.useLibraryName = true;
			this.useDBTableName = true;
			this.designItemId = string.Empty;
			this.libReference = SchDataComponent.DefaultLibReference;
			this.sheetPartFileName = SchDataComponent.DefaultLibReference;
			this.targetFileName = SchDataComponent.DefaultLibReference;
			this.overideColors = false;
			this.isMirrored = false;
			this.orientation = TRotationBy90.e0Rotate;
			this.partCount = 1;
			this.currentPartID = 1;
			this.showHiddenFields = false;
			this.showHiddenPins = false;
			this.displayFieldNames = false;
			this.filePosition = 0;
			this.displayModeCount = 1;
			this.displayMode = 0;
			this.designatorLocked = false;
			this.partIdLocked = true;
			this.pinsMoveable = false;
			this.componentKind = TComponentKind.eComponentKind_Normal;
			this.vaultGUID = string.Empty;
			this.itemGUID = string.Empty;
			this.revisionGUID = string.Empty;
			this.symbolVaultGUID = string.Empty;
			this.symbolItemGUID = string.Empty;
			this.symbolRevisionGUID = string.Empty;
			this.componentDescription = string.Empty;
			this.pinColor = SchDataColorPreferences.Instance.GetPin();
			this.genericComponentTemplateGuid = string.Empty;
			this.SetColor(SchDataColorPreferences.Instance.GetRectBorder());
			this.SetAreaColor(SchDataColorPreferences.Instance.GetRectFill());
			this.uniqueIdPrevious = string.Empty;
		}

		/// <summary>
		/// Always true for components.
		/// </summary>
		public override bool HandleNeeded()
		{
			return true;
		}

		/// <summary>
		/// The value SetDefault writes to the library and file name fields.
		/// </summary>
		public const string DefaultLibReference = "*";

		/// <summary>
		/// Readonly, but the copy constructor shares it with the source component.
		/// </summary>
		private readonly ISchDataAliasList aliasList;

		/// <summary>
		/// Filled only by RebuildCurrentImplementationList, so it can be out of date after children
		/// or their current flags change.
		/// </summary>
		private readonly ISchDataObjectList currentImplementationList;

		/// <summary>
		/// Starts with eight blank parameters from the constructor.
		/// </summary>
		private readonly ISchDataObjectList parameterList;

		private int allPinCount;

		private ISchDataParameter comment;

		private string componentDescription;

		private TComponentKind componentKind;

		private int currentPartID;

		private string databaseTableName;

		private ISchDataDesignator designator;

		private bool designatorLocked;

		private string designItemId;

		private bool displayFieldNames;

		/// <summary>
		/// Index of the shown display mode; SetDisplayModeWithCheck caps it at displayModeCount -
		/// 1.
		/// </summary>
		private byte displayMode;

		private int displayModeCount;

		private ISchDataParameter dummyParameter;

		private int filePosition;

		private string footprint;

		private bool hasOnlyCurrentPartInfo;

		private bool isMirrored;

		private string itemGUID;

		private string libraryPath;

		private string libReference;

		private TRotationBy90 orientation;

		private bool overideColors;

		private int partCount;

		private bool partIdLocked;

		private uint pinColor;

		private bool pinsMoveable;

		private string revisionGUID;

		private ISchDataParameter sheetFileNameParameter;

		private string sheetPartFileName;

		private bool showHiddenFields;

		private bool showHiddenPins;

		private string sourceLibraryName;

		private string symbolItemGUID;

		private string symbolRevisionGUID;

		private string symbolVaultGUID;

		private string targetFileName;

		private bool useDBTableName;

		private bool useLibraryName;

		private string vaultGUID;

		/// <summary>
		/// Set by SetUniqueId when the id changes; cleared by ResetUniqueIdPrevious and SetDefault.
		/// </summary>
		private string uniqueIdPrevious;

		/// <summary>
		/// Keyed by display-mode index; CopyFieldsTo copies only the keys below displayModeCount.
		/// </summary>
		private Dictionary<byte, string> customDisplayModeName;

		private string genericComponentTemplateGuid;
	}
}
