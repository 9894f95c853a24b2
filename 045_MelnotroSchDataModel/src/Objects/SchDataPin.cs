using System;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using RT_WSMEntities;
using RT_Workspace;
using Rt_Schematic;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B3 RID: 179
	public class SchDataPin : SchDataParametrizedGroup, ISchDataPin, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x060008E7 RID: 2279 RVA: 0x00007F51 File Offset: 0x00006151
		public SchDataPin(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
		}

		// Token: 0x060008E8 RID: 2280 RVA: 0x00007F68 File Offset: 0x00006168
		public string GetDefaultValue()
		{
			return this.defaultValue;
		}

		// Token: 0x060008E9 RID: 2281 RVA: 0x00007F70 File Offset: 0x00006170
		public string GetDescription()
		{
			return this.description;
		}

		// Token: 0x060008EA RID: 2282 RVA: 0x00007F78 File Offset: 0x00006178
		public string GetDesignator()
		{
			return this.designator;
		}

		// Token: 0x060008EB RID: 2283 RVA: 0x00007F80 File Offset: 0x00006180
		public uint GetDesignatorCustomColor()
		{
			return this.designatorCustomColor;
		}

		// Token: 0x060008EC RID: 2284 RVA: 0x00007F88 File Offset: 0x00006188
		public int GetDesignatorCustomFontID()
		{
			return this.designatorCustomFontID;
		}

		// Token: 0x060008ED RID: 2285 RVA: 0x00007F90 File Offset: 0x00006190
		public int GetDesignatorCustomPositionMargin()
		{
			return this.designatorCustomPositionMargin;
		}

		// Token: 0x060008EE RID: 2286 RVA: 0x00007F98 File Offset: 0x00006198
		public TPinTextRotationAnchor GetDesignatorCustomRotationAnchor()
		{
			return this.designatorCustomRotationAnchor;
		}

		// Token: 0x060008EF RID: 2287 RVA: 0x00007FA0 File Offset: 0x000061A0
		public TRotationBy90 GetDesignatorCustomRotationRelative()
		{
			return this.designatorCustomRotationRelative;
		}

		// Token: 0x060008F0 RID: 2288 RVA: 0x00007FA8 File Offset: 0x000061A8
		public TPinItemMode GetDesignatorFontMode()
		{
			return this.designatorFontMode;
		}

		// Token: 0x060008F1 RID: 2289 RVA: 0x00007FB0 File Offset: 0x000061B0
		public TPinItemMode GetDesignatorPositionMode()
		{
			return this.designatorPositionMode;
		}

		// Token: 0x060008F2 RID: 2290 RVA: 0x00007FB8 File Offset: 0x000061B8
		public TPinElectrical GetElectrical()
		{
			return this.electrical;
		}

		// Token: 0x060008F3 RID: 2291 RVA: 0x00007fc0 File Offset: 0x000061c0
		public TStdLogicState GetFormalType()
		{
			return this.formalType;
		}

		// Token: 0x060008F4 RID: 2292 RVA: 0x00007FC8 File Offset: 0x000061C8
		public string GetHiddenNetName()
		{
			return this.hiddenNetName;
		}

		// Token: 0x060008F5 RID: 2293 RVA: 0x00007FD0 File Offset: 0x000061D0
		public bool GetIsHidden()
		{
			return this.isHidden;
		}

		// Token: 0x060008F6 RID: 2294 RVA: 0x00007FD8 File Offset: 0x000061D8
		public string GetName()
		{
			return this.name;
		}

		// Token: 0x060008F7 RID: 2295 RVA: 0x00007FE0 File Offset: 0x000061E0
		public uint GetNameCustomColor()
		{
			return this.nameCustomColor;
		}

		// Token: 0x060008F8 RID: 2296 RVA: 0x00007FE8 File Offset: 0x000061E8
		public int GetNameCustomFontID()
		{
			return this.nameCustomFontID;
		}

		// Token: 0x060008F9 RID: 2297 RVA: 0x00007FF0 File Offset: 0x000061F0
		public int GetNameCustomPositionMargin()
		{
			return this.nameCustomPositionMargin;
		}

		// Token: 0x060008FA RID: 2298 RVA: 0x00007FF8 File Offset: 0x000061F8
		public TPinItemMode GetNameFontMode()
		{
			return this.nameFontMode;
		}

		// Token: 0x060008FB RID: 2299 RVA: 0x00008000 File Offset: 0x00006200
		public TPinItemMode GetNamePositionMode()
		{
			return this.namePositionMode;
		}

		// Token: 0x060008FC RID: 2300 RVA: 0x00008008 File Offset: 0x00006208
		public TPinTextRotationAnchor GetNameCustomRotationAnchor()
		{
			return this.nameCustomRotationAnchor;
		}

		// Token: 0x060008FD RID: 2301 RVA: 0x00008010 File Offset: 0x00006210
		public TRotationBy90 GetNameCustomRotationRelative()
		{
			return this.nameCustomRotationRelative;
		}

		// Token: 0x060008FE RID: 2302 RVA: 0x00008018 File Offset: 0x00006218
		public TRotationBy90 GetOrientation()
		{
			return this.orientation;
		}

		// Token: 0x060008FF RID: 2303 RVA: 0x00008020 File Offset: 0x00006220
		public int GetPinLength()
		{
			return this.pinLength;
		}

		// Token: 0x06000900 RID: 2304 RVA: 0x00008028 File Offset: 0x00006228
		public int GetPinPackageLength()
		{
			return this.pinPackageLength;
		}

		// Token: 0x06000901 RID: 2305 RVA: 0x00008030 File Offset: 0x00006230
		public bool GetShowDesignator()
		{
			return this.showDesignator;
		}

		// Token: 0x06000902 RID: 2306 RVA: 0x00008038 File Offset: 0x00006238
		public bool GetShowName()
		{
			return this.showName;
		}

		// Token: 0x06000903 RID: 2307 RVA: 0x00008040 File Offset: 0x00006240
		public string GetSwapIdPair()
		{
			return this.swapIdPair;
		}

		// Token: 0x06000904 RID: 2308 RVA: 0x00008048 File Offset: 0x00006248
		public string GetSwapIdPartAndPartPin()
		{
			return this.swapIdPartAndPartPin;
		}

		// Token: 0x06000905 RID: 2309 RVA: 0x00008050 File Offset: 0x00006250
		public string GetSwapIdPin()
		{
			return this.swapIdPin;
		}

		// Token: 0x06000906 RID: 2310 RVA: 0x00008058 File Offset: 0x00006258
		public TIeeeSymbol GetSymbolInner()
		{
			return this.symbolInner;
		}

		// Token: 0x06000907 RID: 2311 RVA: 0x00008060 File Offset: 0x00006260
		public TIeeeSymbol GetSymbolInnerEdge()
		{
			return this.symbolInnerEdge;
		}

		// Token: 0x06000908 RID: 2312 RVA: 0x00008068 File Offset: 0x00006268
		public TSize GetSymbolLineWidth()
		{
			return this.symbolLineWidth;
		}

		// Token: 0x06000909 RID: 2313 RVA: 0x00008070 File Offset: 0x00006270
		public TIeeeSymbol GetSymbolOuter()
		{
			return this.symbolOuter;
		}

		// Token: 0x0600090A RID: 2314 RVA: 0x00008078 File Offset: 0x00006278
		public TIeeeSymbol GetSymbolOuterEdge()
		{
			return this.symbolOuterEdge;
		}

		// Token: 0x0600090B RID: 2315 RVA: 0x00008080 File Offset: 0x00006280
		public void SetDefaultValue(string argValue)
		{
			this.defaultValue = argValue;
		}

		// Token: 0x0600090C RID: 2316 RVA: 0x00008089 File Offset: 0x00006289
		public void SetDescription(string argValue)
		{
			this.description = argValue;
		}

		// Token: 0x0600090D RID: 2317 RVA: 0x00008093 File Offset: 0x00006293
		public void SetDesignator(string argValue)
		{
			// Null is stored as an empty string, so the designator is never null after this call.
			// The other string setters store null as given.
			this.designator = (argValue ?? string.Empty);
		}

		// Token: 0x0600090E RID: 2318 RVA: 0x000080A6 File Offset: 0x000062A6
		public void SetDesignatorCustomColor(uint argValue)
		{
			this.designatorCustomColor = argValue;
		}

		// Token: 0x0600090F RID: 2319 RVA: 0x000080AF File Offset: 0x000062AF
		public void SetDesignatorCustomFontID(int argValue)
		{
			this.designatorCustomFontID = argValue;
		}

		// Token: 0x06000910 RID: 2320 RVA: 0x000080B8 File Offset: 0x000062B8
		public void SetDesignatorCustomPositionMargin(int argValue)
		{
			this.designatorCustomPositionMargin = argValue;
		}

		// Token: 0x06000911 RID: 2321 RVA: 0x000080C1 File Offset: 0x000062C1
		public void SetDesignatorFontMode(TPinItemMode argValue)
		{
			this.designatorFontMode = argValue;
		}

		// Token: 0x06000912 RID: 2322 RVA: 0x000080CA File Offset: 0x000062CA
		public void SetDesignatorCustomRotationRelative(TRotationBy90 argValue)
		{
			this.designatorCustomRotationRelative = argValue;
		}

		// Token: 0x06000913 RID: 2323 RVA: 0x000080D3 File Offset: 0x000062D3
		public void SetDesignatorCustomRotationAnchor(TPinTextRotationAnchor argValue)
		{
			this.designatorCustomRotationAnchor = argValue;
		}

		// Token: 0x06000914 RID: 2324 RVA: 0x000080DC File Offset: 0x000062DC
		public void SetDesignatorPositionMode(TPinItemMode argValue)
		{
			this.designatorPositionMode = argValue;
		}

		// Token: 0x06000915 RID: 2325 RVA: 0x000080E5 File Offset: 0x000062E5
		public void SetElectrical(TPinElectrical argValue)
		{
			this.electrical = argValue;
		}

		// Token: 0x06000916 RID: 2326 RVA: 0x000080ee File Offset: 0x000062ee
		public void SetFormalType(TStdLogicState argValue)
		{
			this.formalType = argValue;
		}

		// Token: 0x06000917 RID: 2327 RVA: 0x000080f7 File Offset: 0x000062f7
		public void SetHiddenNetName(string argValue)
		{
			this.hiddenNetName = argValue;
		}

		// Token: 0x06000918 RID: 2328 RVA: 0x00008100 File Offset: 0x00006300
		public void SetIsHidden(bool argValue)
		{
			this.isHidden = argValue;
		}

		// Token: 0x06000919 RID: 2329 RVA: 0x00008109 File Offset: 0x00006309
		public void SetName(string argValue)
		{
			this.name = argValue;
		}

		// Token: 0x0600091A RID: 2330 RVA: 0x00008112 File Offset: 0x00006312
		public void SetNameCustomColor(uint argValue)
		{
			this.nameCustomColor = argValue;
		}

		// Token: 0x0600091B RID: 2331 RVA: 0x0000811B File Offset: 0x0000631B
		public void SetNameCustomFontID(int argValue)
		{
			this.nameCustomFontID = argValue;
		}

		// Token: 0x0600091C RID: 2332 RVA: 0x00008124 File Offset: 0x00006324
		public void SetNameCustomPositionMargin(int argValue)
		{
			this.nameCustomPositionMargin = argValue;
		}

		// Token: 0x0600091D RID: 2333 RVA: 0x0000812D File Offset: 0x0000632D
		public void SetNameCustomRotationAnchor(TPinTextRotationAnchor argValue)
		{
			this.nameCustomRotationAnchor = argValue;
		}

		// Token: 0x0600091E RID: 2334 RVA: 0x00008136 File Offset: 0x00006336
		public void SetNameCustomRotationRelative(TRotationBy90 argValue)
		{
			this.nameCustomRotationRelative = argValue;
		}

		// Token: 0x0600091F RID: 2335 RVA: 0x0000813F File Offset: 0x0000633F
		public void SetNameFontMode(TPinItemMode argValue)
		{
			this.nameFontMode = argValue;
		}

		// Token: 0x06000920 RID: 2336 RVA: 0x00008148 File Offset: 0x00006348
		public void SetNamePositionMode(TPinItemMode argValue)
		{
			this.namePositionMode = argValue;
		}

		// Token: 0x06000921 RID: 2337 RVA: 0x00008151 File Offset: 0x00006351
		public void SetOrientation(TRotationBy90 argValue)
		{
			this.orientation = argValue;
		}

		// Token: 0x06000922 RID: 2338 RVA: 0x0000815A File Offset: 0x0000635A
		public void SetPinLength(int argValue)
		{
			this.pinLength = argValue;
		}

		// Token: 0x06000923 RID: 2339 RVA: 0x00008163 File Offset: 0x00006363
		public void SetPinPackageLength(int argValue)
		{
			this.pinPackageLength = argValue;
		}

		// Token: 0x06000924 RID: 2340 RVA: 0x0000816C File Offset: 0x0000636C
		public void SetShowDesignator(bool argValue)
		{
			this.showDesignator = argValue;
		}

		// Token: 0x06000925 RID: 2341 RVA: 0x00008175 File Offset: 0x00006375
		public void SetShowName(bool argValue)
		{
			this.showName = argValue;
		}

		// Token: 0x06000926 RID: 2342 RVA: 0x0000817E File Offset: 0x0000637E
		public void SetSwapIdPair(string argValue)
		{
			this.swapIdPair = argValue;
		}

		// Token: 0x06000927 RID: 2343 RVA: 0x00008187 File Offset: 0x00006387
		public void SetSwapIdPartAndPartPin(string argValue)
		{
			this.swapIdPartAndPartPin = argValue;
		}

		// Token: 0x06000928 RID: 2344 RVA: 0x00008190 File Offset: 0x00006390
		public void SetSwapIdPin(string argValue)
		{
			this.swapIdPin = argValue;
		}

		// Token: 0x06000929 RID: 2345 RVA: 0x00008199 File Offset: 0x00006399
		public void SetSymbolInner(TIeeeSymbol argValue)
		{
			this.symbolInner = argValue;
		}

		// Token: 0x0600092A RID: 2346 RVA: 0x000081a2 File Offset: 0x000063a2
		public void SetSymbolInnerEdge(TIeeeSymbol argValue)
		{
			this.symbolInnerEdge = argValue;
		}

		// Token: 0x0600092B RID: 2347 RVA: 0x000081ab File Offset: 0x000063ab
		public void SetSymbolLineWidth(TSize argValue)
		{
			this.symbolLineWidth = argValue;
		}

		// Token: 0x0600092C RID: 2348 RVA: 0x000081b4 File Offset: 0x000063b4
		public void SetSymbolOuter(TIeeeSymbol argValue)
		{
			this.symbolOuter = argValue;
		}

		// Token: 0x0600092D RID: 2349 RVA: 0x000081bd File Offset: 0x000063bd
		public void SetSymbolOuterEdge(TIeeeSymbol argValue)
		{
			this.symbolOuterEdge = argValue;
		}

		// Token: 0x0600092E RID: 2350 RVA: 0x00021D44 File Offset: 0x0001FF44
		public override void AddToListForSave(ISchDataObjectList argBaseList, ISchDataObjectList argAdditionalList)
		{
			// If the top-most container is not a document, both library checks below are false. In
			// that case only the hidden net name and harness entry steps take effect.
			ISchDataDocument schDataDocument = base.GetTopMostContainer() as ISchDataDocument;
			// Selection memory is saved only when some flag is set and the pin sits in a library
			// document. A flag value of zero adds nothing.
			bool flag = this.GetSelectionMemoryFlags() != 0 && schDataDocument != null && schDataDocument.GetObjectID() == TObjectId.eSchLib;
			if (flag)
			{
				// The extra parameters are created without an owner and added to the pin as
				// children. They are added before the base save call at the end of this method
				// runs.
				SchDataParameter schDataParameter = new SchDataParameter(null, TObjectId.eSchParameter);
				schDataParameter.SetName("PinSelectionMemory");
				schDataParameter.SetText(this.GetSelectionMemoryFlags().ToString());
				// Each extra parameter gets its own freshly generated unique id, separate from the
				// pin's id.
				schDataParameter.SetUniqueId(SchDataUtils.GenerateNewUniqueId());
				this.Add(schDataParameter);
			}
			// A null or empty hidden net name writes no parameter. SetDefault leaves this field
			// empty, so a default pin adds none.
			bool flag2 = !string.IsNullOrEmpty(this.hiddenNetName);
			if (flag2)
			{
				SchDataParameter schDataParameter2 = new SchDataParameter(null, TObjectId.eSchParameter);
				schDataParameter2.SetName("HiddenNetName");
				schDataParameter2.SetText(this.hiddenNetName);
				schDataParameter2.SetUniqueId(SchDataUtils.GenerateNewUniqueId());
				this.Add(schDataParameter2);
			}
			// The pin's own unique id is written only in library documents. It is skipped when the
			// id equals "$$$", compared in any letter case.
			bool flag3 = !string.Equals(this.GetUniqueId(), "$$$", StringComparison.OrdinalIgnoreCase) && schDataDocument != null && schDataDocument.GetObjectID() == TObjectId.eSchLib;
			if (flag3)
			{
				SchDataParameter schDataParameter3 = new SchDataParameter(null, TObjectId.eSchParameter);
				schDataParameter3.SetName("PinUniqueId");
				schDataParameter3.SetText(this.GetUniqueId());
				// This parameter is hidden and placed at the pin's current location, unlike the
				// two parameters above.
				schDataParameter3.SetIsHidden(true);
				schDataParameter3.SetLocation(this.GetLocation());
				schDataParameter3.SetUniqueId(SchDataUtils.GenerateNewUniqueId());
				this.Add(schDataParameter3);
			}
			// A harness entry parameter is removed while the base save runs, so the base save does
			// not see it, and is added back afterwards.
			ISchDataParameter parameterByName = this.GetParameterByName("OPENBUS~HarnessEntry");
			bool flag4 = parameterByName != null;
			if (flag4)
			{
				this.Remove(parameterByName);
			}
			// The finally block restores the removed parameter even if the base save throws.
			// Without it, a failed save would leave the pin without that parameter.
			try
			{
				base.AddToListForSave(argBaseList, argAdditionalList);
			}
			finally
			{
				bool flag5 = parameterByName != null;
				if (flag5)
				{
					this.Add(parameterByName);
				}
			}
		}

		// Token: 0x0600092F RID: 2351 RVA: 0x000081c6 File Offset: 0x000063c6
		public override void MarkFontEntryInFontTable()
		{
			// The event is raised before the font modes are read. Anything its handler changes on
			// this pin decides which fonts are flagged below.
			this.UpdateDataFromOwner();
			// A custom font id is flagged for saving only while its item uses the custom-set mode.
			// Under the inspector-based mode the stored id is left out of the font table.
			bool flag = this.nameFontMode == TPinItemMode.eMode_CustomSet;
			if (flag)
			{
				SchDataFontManager.Instance.SetSaveFlag(this.nameCustomFontID);
			}
			bool flag2 = this.designatorFontMode == TPinItemMode.eMode_CustomSet;
			if (flag2)
			{
				SchDataFontManager.Instance.SetSaveFlag(this.designatorCustomFontID);
			}
			// The base call runs last and flags whatever fonts the base type uses, after the name
			// and designator fonts.
			base.MarkFontEntryInFontTable();
		}

		// Token: 0x06000930 RID: 2352 RVA: 0x00021E74 File Offset: 0x00020074
		public override void CopyFieldsTo(ISchDataObject argDataObject)
		{
			// Base fields first. A target that is not a pin receives only those. Every pin field
			// has to be listed here, or the target keeps its own old value for the missing field.
			// That includes propagation delay, whose accessors sit apart from the others.
			base.CopyFieldsTo(argDataObject);
			ISchDataPin schDataPin = argDataObject as ISchDataPin;
			bool flag = schDataPin == null;
			if (!flag)
			{
				schDataPin.SetFormalType(this.formalType);
				schDataPin.SetDefaultValue(this.defaultValue);
				schDataPin.SetDescription(this.description);
				schDataPin.SetName(this.name);
				// Because this goes through SetDesignator, a null designator arrives on the target
				// as an empty string.
				schDataPin.SetDesignator(this.designator);
				schDataPin.SetShowName(this.showName);
				schDataPin.SetShowDesignator(this.showDesignator);
				schDataPin.SetElectrical(this.electrical);
				schDataPin.SetPinLength(this.pinLength);
				schDataPin.SetOrientation(this.orientation);
				schDataPin.SetIsHidden(this.isHidden);
				schDataPin.SetSymbolInner(this.symbolInner);
				schDataPin.SetSymbolOuter(this.symbolOuter);
				schDataPin.SetSymbolInnerEdge(this.symbolInnerEdge);
				schDataPin.SetSymbolOuterEdge(this.symbolOuterEdge);
				schDataPin.SetSymbolLineWidth(this.symbolLineWidth);
				schDataPin.SetSwapIdPin(this.swapIdPin);
				schDataPin.SetSwapIdPair(this.swapIdPair);
				schDataPin.SetSwapIdPartAndPartPin(this.swapIdPartAndPartPin);
				schDataPin.SetPinPackageLength(this.pinPackageLength);
				schDataPin.SetPropagationDelay(this.pinPropagationDelay);
				schDataPin.SetHiddenNetName(this.hiddenNetName);
				schDataPin.SetNamePositionMode(this.namePositionMode);
				schDataPin.SetNameCustomPositionMargin(this.nameCustomPositionMargin);
				schDataPin.SetNameCustomRotationRelative(this.nameCustomRotationRelative);
				schDataPin.SetNameCustomRotationAnchor(this.nameCustomRotationAnchor);
				schDataPin.SetNameFontMode(this.nameFontMode);
				schDataPin.SetNameCustomFontID(this.nameCustomFontID);
				schDataPin.SetNameCustomColor(this.nameCustomColor);
				schDataPin.SetDesignatorPositionMode(this.designatorPositionMode);
				schDataPin.SetDesignatorCustomPositionMargin(this.designatorCustomPositionMargin);
				schDataPin.SetDesignatorCustomRotationRelative(this.designatorCustomRotationRelative);
				schDataPin.SetDesignatorCustomRotationAnchor(this.designatorCustomRotationAnchor);
				schDataPin.SetDesignatorFontMode(this.designatorFontMode);
				schDataPin.SetDesignatorCustomFontID(this.designatorCustomFontID);
				schDataPin.SetDesignatorCustomColor(this.designatorCustomColor);
			}
		}

		// Token: 0x06000931 RID: 2353 RVA: 0x00022070 File Offset: 0x00020270
		public override void SetDefault(TUnitSystem argUnit)
		{
			// Base defaults run first. The pin colour set at the end of this method overrides any
			// colour the base assigned.
			base.SetDefault(argUnit);
			this.name = "0";
			this.designator = "0";
			this.orientation = TRotationBy90.eRotate0;
			this.electrical = TPinElectrical.ePinElectricalPassive;
			this.isHidden = false;
			this.hiddenNetName = string.Empty;
			this.showName = true;
			this.showDesignator = true;
			// The default length is read from a table indexed by the unit system and cast to int,
			// so it differs per unit system.
			this.pinLength = (int)Consts.cDefaultPinLength[argUnit];
			this.formalType = TStdLogicState.eStdLogic_U;
			this.defaultValue = string.Empty;
			this.description = string.Empty;
			this.symbolInner = TIeeeSymbol.eIeeeSymbolNone;
			this.symbolOuter = TIeeeSymbol.eIeeeSymbolNone;
			this.symbolInnerEdge = TIeeeSymbol.eIeeeSymbolNone;
			this.symbolOuterEdge = TIeeeSymbol.eIeeeSymbolNone;
			this.symbolLineWidth = TSize.eZero;
			this.swapIdPin = string.Empty;
			this.swapIdPair = string.Empty;
			// The default is the separator text "|&|" alone, with nothing before or after it.
			this.swapIdPartAndPartPin = "|&|";
			this.pinPackageLength = 0;
			this.pinPropagationDelay = 0.0;
			this.namePositionMode = TPinItemMode.eMode_InspectorBased;
			this.nameCustomRotationRelative = TRotationBy90.eRotate0;
			this.nameCustomRotationAnchor = TPinTextRotationAnchor.ePinTextRotationAnchor_Left;
			this.nameFontMode = TPinItemMode.eMode_InspectorBased;
			// Both custom font ids default to the horizontal system font. They only reach the font
			// table once their font mode is switched to custom-set.
			this.nameCustomFontID = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
			this.designatorPositionMode = TPinItemMode.eMode_InspectorBased;
			this.designatorCustomRotationRelative = TRotationBy90.eRotate0;
			this.designatorCustomRotationAnchor = TPinTextRotationAnchor.ePinTextRotationAnchor_Left;
			this.designatorFontMode = TPinItemMode.eMode_InspectorBased;
			this.designatorCustomFontID = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
			// Margins and colours are read from the preferences at the time of this call and
			// stored as plain values. Later preference changes do not alter an existing pin.
			this.nameCustomPositionMargin = SchDataPreferences.Instance.GetPinNameMargin();
			this.nameCustomColor = SchDataColorPreferences.Instance.GetPin();
			this.designatorCustomPositionMargin = SchDataPreferences.Instance.GetPinNumberMargin();
			this.designatorCustomColor = SchDataColorPreferences.Instance.GetPin();
			// The pin's own colour and both custom text colours all start from the same pin
			// preference colour.
			this.SetColor(SchDataColorPreferences.Instance.GetPin());
		}

		// Token: 0x06000932 RID: 2354 RVA: 0x00004BFF File Offset: 0x00002DFF
		public override bool HandleNeeded()
		{
			return true;
		}

		// Token: 0x06000933 RID: 2355 RVA: 0x0002223C File Offset: 0x0002043C
		private void UpdateDataFromOwner()
		{
			// The pin itself is passed as the event source, together with the document save
			// format.
			SchDataImportExportEvent value = new SchDataImportExportEvent(TFileFormatVersion.eDocumentSaveFormat);
			SchDataModel.Instance.HandleEvent(this, 1, value);
		}

		// Token: 0x06000934 RID: 2356 RVA: 0x000081ec File Offset: 0x000063ec
		public double GetPropagationDelay()
		{
			return this.pinPropagationDelay;
		}

		// Token: 0x06000935 RID: 2357 RVA: 0x000081f4 File Offset: 0x000063f4
		public void SetPropagationDelay(double argValue)
		{
			this.pinPropagationDelay = argValue;
		}

		// Token: 0x04000401 RID: 1025
		private const string SwapIdPartInfoSeparator = "|&|";

		// Token: 0x04000402 RID: 1026
		private string defaultValue;

		// Token: 0x04000403 RID: 1027
		private string description;

		// Token: 0x04000404 RID: 1028
		private string designator;

		// Token: 0x04000405 RID: 1029
		private TPinElectrical electrical;

		// Token: 0x04000406 RID: 1030
		private TStdLogicState formalType;

		// Token: 0x04000407 RID: 1031
		private string hiddenNetName;

		// Token: 0x04000408 RID: 1032
		private bool isHidden;

		// Token: 0x04000409 RID: 1033
		private string name;

		// Token: 0x0400040A RID: 1034
		private TRotationBy90 orientation;

		// Token: 0x0400040B RID: 1035
		private int pinLength;

		// Token: 0x0400040C RID: 1036
		private int pinPackageLength;

		// Token: 0x0400040D RID: 1037
		private double pinPropagationDelay;

		// Token: 0x0400040E RID: 1038
		private bool showDesignator;

		// Token: 0x0400040F RID: 1039
		private bool showName;

		// Token: 0x04000410 RID: 1040
		private string swapIdPair;

		// Token: 0x04000411 RID: 1041
		private string swapIdPartAndPartPin;

		// Token: 0x04000412 RID: 1042
		private string swapIdPin;

		// Token: 0x04000413 RID: 1043
		private TIeeeSymbol symbolInner;

		// Token: 0x04000414 RID: 1044
		private TIeeeSymbol symbolInnerEdge;

		// Token: 0x04000415 RID: 1045
		private TSize symbolLineWidth;

		// Token: 0x04000416 RID: 1046
		private TIeeeSymbol symbolOuter;

		// Token: 0x04000417 RID: 1047
		private TIeeeSymbol symbolOuterEdge;

		// Token: 0x04000418 RID: 1048
		private uint nameCustomColor;

		// Token: 0x04000419 RID: 1049
		private int nameCustomFontID;

		// Token: 0x0400041A RID: 1050
		private int nameCustomPositionMargin;

		// Token: 0x0400041B RID: 1051
		private TRotationBy90 nameCustomRotationRelative;

		// Token: 0x0400041C RID: 1052
		private TPinTextRotationAnchor nameCustomRotationAnchor;

		// Token: 0x0400041D RID: 1053
		private TPinItemMode nameFontMode;

		// Token: 0x0400041E RID: 1054
		private TPinItemMode namePositionMode;

		// Token: 0x0400041F RID: 1055
		private uint designatorCustomColor;

		// Token: 0x04000420 RID: 1056
		private int designatorCustomFontID;

		// Token: 0x04000421 RID: 1057
		private int designatorCustomPositionMargin;

		// Token: 0x04000422 RID: 1058
		private TRotationBy90 designatorCustomRotationRelative;

		// Token: 0x04000423 RID: 1059
		private TPinTextRotationAnchor designatorCustomRotationAnchor;

		// Token: 0x04000424 RID: 1060
		private TPinItemMode designatorFontMode;

		// Token: 0x04000425 RID: 1061
		private TPinItemMode designatorPositionMode;

		// Token: 0x04000426 RID: 1062
		public const byte MaskUseCustomPosition = 1;

		// Token: 0x04000427 RID: 1063
		public const byte MaskCustomPositionAnchorToComponent = 2;

		// Token: 0x04000428 RID: 1064
		public const byte MaskCustomPositionRotation = 12;

		// Token: 0x04000429 RID: 1065
		public const byte MaskUseCustomFont = 16;

		// Token: 0x0400042A RID: 1066
		public const byte MaskOrientation = 3;

		// Token: 0x0400042B RID: 1067
		public const byte MaskIsHidden = 4;

		// Token: 0x0400042C RID: 1068
		public const byte MaskShowName = 8;

		// Token: 0x0400042D RID: 1069
		public const byte MaskShowDesignator = 16;

		// Token: 0x0400042E RID: 1070
		public const byte MaskIsAccessible = 32;

		// Token: 0x0400042F RID: 1071
		public const byte MaskGraphicallyLocked = 64;

		// Token: 0x04000430 RID: 1072
		public const byte MaskOwnerIndexAdditionalList = 128;

		// Token: 0x04000431 RID: 1073
		public const byte OffsetCustomPositionRotation = 2;
	}
}
