/*
 * Represents a schematic parameter as text on top of a SchDataParameter. Its name, description,
 * read-only state, type and sync flags are read from and written to that data object, and the text
 * is resized after any change that alters what is shown. Display methods build the shown text in
 * layers: rule parameters show their description, system parameter names resolve to live values
 * such as time, date, document or project through GetSystemParameterValueByName, and an attached
 * variant option can override font and colour and append a suffix. The variant option lives only
 * in this object; CopyFieldsTo copies it and DestroyObject clears it.
 */
using System;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Extensions;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using SCHInterfaces;
using RT_ClientServerInterface;
using RT_Workspace;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using System.IO;
using Rt_Schematic;
using Consts = RT_Workspace.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchParameter : SchComplexText, ISch_Parameter, ISchParameter
	{
		/// <summary>
		/// Holds the display overrides for the current variant. It is not stored in the data
		/// object, so CopyFieldsTo must carry it over explicitly.
		/// </summary>
		private IVariantOption variantOption;
		/// <summary>
		/// Returns null if the base data object is not a SchDataParameter, because the cast uses
		/// "as".
		/// </summary>
		public SchDataParameter DataObject
		{
			get
			{
				return base.GetDataObject() as SchDataParameter;
			}
		}
		/// <summary>
		/// HandleAfterImportEvent sets this to true for one legacy import case.
		/// </summary>
		public bool Loaded { get; set; }

		protected SchParameter(SchDataParameter dataObject) : base(dataObject)
		{
		}
		/// <summary>
		/// Builds a fresh data object with no owner and the parameter object id.
		/// </summary>
		public static SchParameter Create()
		{
			return SchParameter.Create(new SchDataParameter(null, TObjectId.eParameter));
		}
		/// <summary>
		/// The constructor is protected, so this is the entry point, and Init must run before the
		/// object is used.
		/// </summary>
		public static SchParameter Create(SchDataParameter dataObject)
		{
			SchParameter result = new SchParameter(dataObject);
			result.Init();
			return result;
		}

		/// <summary>
		/// Detaches the variant option before the base teardown runs.
		/// </summary>
		public override void DestroyObject()
		{
			SetState_VariantOption(null);
			base.DestroyObject();
		}

		public void SetState_ReadOnlyState(TParameter_ReadOnlyState r)
		{
			DataObject.SetReadOnlyState(r);
		}
		public void SetState_Description(string s)
		{
			DataObject.SetDescription(s);
		}
		public void SetState_AllowLibrarySynchronize(bool b)
		{
			DataObject.SetAllowLibrarySynchronize(b);
		}
		public void SetState_AllowDatabaseSynchronize(bool b)
		{
			DataObject.SetAllowDatabaseSynchronize(b);
		}
		/// <summary>
		/// The request is ignored without error when the name is read-only. Otherwise the size is
		/// recomputed, because the name may be part of the displayed text.
		/// </summary>
		public void SetState_Name(string s)
		{
			if (!GetState_NameIsReadOnly())
			{
				DataObject.SetName(s);
				SetState_xSizeySize();
			}
		}
		/// <summary>
		/// Toggling this adds or removes the "Name: " prefix in GetState_DisplayString, so the text
		/// extents must be recomputed.
		/// </summary>
		public void SetState_ShowName(bool n)
		{
			DataObject.SetShowName(n);
			SetState_xSizeySize();
		}
		/// <summary>
		/// An out-of-range type throws. Setting the current value again skips both the write and
		/// the resize.
		/// </summary>
		public void SetState_ParamType(TParameterType n)
		{
			if (!n.IsInRange()) throw new ArgumentOutOfRangeException("n");
			if (GetState_ParamType() != n)
			{
				DataObject.SetParamType(n);
				SetState_xSizeySize();
			}
		}

		public TParameter_ReadOnlyState GetState_ReadOnlyState()
		{
			return DataObject.GetReadOnlyState();
		}
		public string GetState_Description()
		{
			return DataObject.GetDescription();
		}
		public bool GetState_AllowLibrarySynchronize()
		{
			return DataObject.GetAllowLibrarySynchronize();
		}
		public bool GetState_AllowDatabaseSynchronize()
		{
			return DataObject.GetAllowDatabaseSynchronize();
		}
		public string GetState_Name()
		{
			return DataObject.GetName();
		}
		public bool GetState_ShowName()
		{
			return DataObject.GetShowName();
		}
		public TParameterType GetState_ParamType()
		{
			return DataObject.GetParamType();
		}
		/// <summary>
		/// True for NameReadOnly or AllReadOnly; ValueReadOnly alone does not lock the name.
		/// </summary>
		public bool GetState_NameIsReadOnly()
		{
			return DataObject.GetReadOnlyState().OneOf(TParameter_ReadOnlyState.eParameter_NameReadOnly, TParameter_ReadOnlyState.eParameter_AllReadOnly);
		}
		public bool GetState_ValueIsReadOnly()
		{
			return DataObject.GetReadOnlyState().OneOf(TParameter_ReadOnlyState.eParameter_ValueReadOnly, TParameter_ReadOnlyState.eParameter_AllReadOnly);
		}
		/// <summary>
		/// Matches the local rule name case-insensitively. Rule parameters display their
		/// description instead of their value, and never get the name prefix.
		/// </summary>
		public bool GetState_IsRule()
		{
			string b = Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_LocalRuleName];
			return string.Equals(DataObject.GetName(), b, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Case-insensitive match against every known system parameter name.
		/// </summary>
		public bool GetState_IsSystemParameter()
		{
			string name = DataObject.GetName();
			return Consts.cSystemParameterNames.Values.Any((string n) => n.Equals(name, StringComparison.OrdinalIgnoreCase));
		}
		/// <summary>
		/// Current variation and variation name need an exact match, while the service pack name
		/// only needs to be a prefix. A null name yields false through the ?? fallback.
		/// </summary>
		public bool GetState_IsConfigurable()
		{
			string b = Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_CurrentVariation];
			string b2 = Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_VariationName];
			string b3 = Consts.cSystemParameterNames[TSystemParameterKind.eDesignRuleReportServicePack];
			string name = DataObject.GetName();
			return (string.Equals(name, b, StringComparison.OrdinalIgnoreCase) || string.Equals(name, b2, StringComparison.OrdinalIgnoreCase) || (name?.StartsWith(b3, StringComparison.OrdinalIgnoreCase) ?? false));
		}

		/// <summary>
		/// Does nothing unless the target is also a parameter.
		/// </summary>
		public void CopyTo_PreferenceAttributes(ILabel l)
		{
			ISchParameter tgt = (l as ISchParameter);
			if (tgt != null)
			{
				tgt.SetState_ReadOnlyState(this.DataObject.GetReadOnlyState());
				tgt.SetState_ShowName(this.GetState_ShowName());
				tgt.SetState_Autoposition(this.GetState_Autoposition());
				tgt.SetState_AllowDatabaseSynchronize(this.GetState_AllowDatabaseSynchronize());
				tgt.SetState_Justification(this.GetState_Justification());
			}
		}
		public void SetState_VariantOption(IVariantOption v)
		{
			variantOption = v;
		}
		public IVariantOption GetState_VariantOption()
		{
			return variantOption;
		}
		/// <summary>
		/// Variant font overrides apply only when the option says to modify text. The font
		/// orientation comes from RotateBy90Angle, indexed by the draw orientation.
		/// </summary>
		public override int GetState_DisplayFontId()
		{
			bool flag = this.variantOption != null && this.variantOption.DM_SCHParamModifyText();
			if (flag)
			{
				return SchDataFontManager.Instance.GetFontID(this.variantOption.DM_SCHParamSize(), Melnotro.Sch.DataModel.EngineObjects.Utils.GeometryUtils.RotateBy90Angle[(int)base.GetState_DrawOrientation()], this.variantOption.DM_SCHParamUnderline(), this.variantOption.DM_SCHParamItalic(), this.variantOption.DM_SCHParamBold(), this.variantOption.DM_SCHParamStrikeOut(), this.variantOption.DM_SCHParamFontName());
			}
			return base.GetState_DisplayFontId();
		}
		/// <summary>
		/// Same rule as the font: the variant colour wins only while the option modifies text.
		/// </summary>
		public override uint GetState_DisplayColor()
		{
			bool flag = this.variantOption != null && this.variantOption.DM_SCHParamModifyText();
			if (flag)
			{
				return this.variantOption.DM_SCHParamColor();
			}
			return base.GetState_DisplayColor();
		}
		public override void CopyTo_DisplayAttributes(ILabel l)
		{
			base.CopyTo_DisplayAttributes(l);
			ISchParameter tgt = l as ISchParameter;
			if (tgt != null)
			{
				tgt.SetState_ShowName(this.GetState_ShowName());
			}
		}
		protected override bool CanHyperlink()
		{
			return true;
		}
		/// <summary>
		/// Order matters here: resolve the value (rule description, then system value including VCS
		/// revision and build number), fall back to the base text, add the name prefix, then the
		/// variant suffix. For example, name "Title", stored text "Amp", ShowName on and suffix
		/// "(alt)" give "Title: Amp (alt)".
		/// </summary>
		public override string GetState_DisplayString()
		{
			string text = null;
			bool flag = this.GetState_IsRule();
			if (flag)
			{
				text = this.DataObject.GetDescription();
			}
			else
			{
				ISchDocument ownerDocumentExt = base.GetOwnerDocumentExt();
				bool flag2 = ownerDocumentExt != null;
				if (flag2)
				{
					text = this.GetSystemParameterValueByName(this.DataObject.GetName(), ownerDocumentExt, false);
				}
			}
			text = (text ?? base.GetState_DisplayString());
			bool flag3 = this.DataObject.GetShowName() && !this.GetState_IsRule();
			if (flag3)
			{
				text = this.DataObject.GetName() + ": " + text;
			}
			bool flag4 = this.variantOption != null && this.variantOption.DM_SCHParamModifyText();
			if (flag4)
			{
				string text2 = this.variantOption.DM_SCHParamSuffix();
				bool flag5 = !string.IsNullOrEmpty(text2);
				if (flag5)
				{
					text = text + " " + text2;
				}
			}
			return text;
		}
		/// <summary>
		/// Resolves only the basic system values and adds no name prefix or variant suffix.
		/// </summary>
		public override string GetState_CalculatedValueString()
		{
			string text = null;
			bool flag = this.GetState_IsRule();
			if (flag)
			{
				text = this.DataObject.GetDescription();
			}
			else
			{
				ISchDocument ownerDocumentExt = base.GetOwnerDocumentExt();
				bool flag2 = ownerDocumentExt != null;
				if (flag2)
				{
					text = this.GetSystemParameterValueByName(this.DataObject.GetName(), ownerDocumentExt, true);
				}
			}
			return text ?? base.GetState_CalculatedValueString();
		}
		/// <summary>
		/// Resolves values the same way as GetState_CalculatedValueString.
		/// </summary>
		public override string GetState_SimpleCalculatedString()
		{
			string text = null;
			bool flag = this.GetState_IsRule();
			if (flag)
			{
				text = this.DataObject.GetDescription();
			}
			else
			{
				ISchDocument ownerDocumentExt = base.GetOwnerDocumentExt();
				bool flag2 = ownerDocumentExt != null;
				if (flag2)
				{
					text = this.GetSystemParameterValueByName(this.DataObject.GetName(), ownerDocumentExt, true);
				}
			}
			return text ?? base.GetState_SimpleCalculatedString();
		}
		/// <summary>
		/// Compares the name case-insensitively against each system parameter and returns the first
		/// match's value, or null so that callers fall back to the stored text. VCS revision and
		/// build number are checked only when onlyForBasicOnes is false and no basic name matched.
		/// </summary>
		private string GetSystemParameterValueByName(string name, ISchDocument doc, bool onlyForBasicOnes = true)
		{
			string result = null;
			bool flag = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_CurrentTime], StringComparison.OrdinalIgnoreCase);
			if (flag)
			{
				result = RtUtilEx.GetCurrentTimeString();
			}
			else
			{
				bool flag2 = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_CurrentDate], StringComparison.OrdinalIgnoreCase);
				if (flag2)
				{
					result = RtUtilEx.GetCurrentDateString();
				}
				else
				{
					bool flag3 = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_DocumentName], StringComparison.OrdinalIgnoreCase);
					if (flag3)
					{
						result = Path.GetFileName(doc.GetState_DocumentName());
					}
					else
					{
						bool flag4 = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_DocumentFullPathAndName], StringComparison.OrdinalIgnoreCase);
						if (flag4)
						{
							// In NoGUI mode the full-path parameter shows only the file name.
							bool flag5 = ClientUtils.Instance.SupportsUIFeature("NoGUI", false);
							if (flag5)
							{
								result = Path.GetFileName(doc.GetState_DocumentName());
							}
							else
							{
								result = doc.GetState_DocumentName();
							}
						}
						else
						{
							bool flag6 = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_DocumentModifiedDate], StringComparison.OrdinalIgnoreCase);
							if (flag6)
							{
								result = RtUtilEx.GetFileDateString(doc.GetState_DocumentName());
							}
							else
							{
								bool flag7 = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_ProjectName], StringComparison.OrdinalIgnoreCase);
								if (flag7)
								{
									result = Path.GetFileName(doc.GetOwnerProjectFullPath());
								}
							}
						}
					}
				}
			}
			if (result == null && !onlyForBasicOnes)
			{
				bool flag8 = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_VCS_Revision], StringComparison.OrdinalIgnoreCase);
				if (flag8)
				{
					result = base.GetVcsRevisionString();
				}
				else
				{
					bool flag9 = string.Equals(name, Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_BuildNumber], StringComparison.OrdinalIgnoreCase);
					if (flag9)
					{
						result = RtUtilEx.GetCurrentProductFullBuild();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The target gets the same variant option reference, not a copy.
		/// </summary>
		protected override void CopyFieldsTo(SchBasicContainer container)
		{
			base.CopyFieldsTo(container);
			SchParameter p;
			if ((p = (container as SchParameter)) != null)
			{
				p.SetState_VariantOption(variantOption);
			}
		}
		/// <summary>
		/// The identifier is the full display string, including any name prefix and variant suffix.
		/// </summary>
		public override string GetState_IdentifierString()
		{
			return this.GetState_DisplayString();
		}
		public override bool Import_FromUser()
		{
			throw new NotImplementedException(GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
		}
		/// <summary>
		/// Needs the current view to be a graphical view and the focused project to expose
		/// IProjectProperties. It then runs the parameter variation form for this parameter on the
		/// physical sheet, and returns false if any step is unavailable.
		/// </summary>
		public override bool Import_FromUserInPhysicalDocument()
		{
			IClient client = DXP.GlobalVars.Client;
			using (ComWrapperExt<IServerDocumentView> componentView = new ComWrapperExt<IServerDocumentView>(client.GetCurrentView(), client, false))
			{
				ISCH_GraphicalViewInterface gView;
				if ((gView = (componentView.Value as ISCH_GraphicalViewInterface)) != null)
				{
					string physicalSheetName = gView.GetState_PhysicalSheetName();
					IWorkspace workspace = (DXP.GlobalVars.DXPWorkSpace as IWorkspace);
					using (ComWrapperExt<IProject> prj = new ComWrapperExt<IProject>(workspace?.DM_FocusedProject(), workspace, false))
					{
						IProjectProperties projProp;
						bool result;
						if ((projProp = (prj.Value as IProjectProperties)) != null)
						{
							result = projProp.DM_RunParameterVariationForm(this, physicalSheetName);
							return result;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Editable only when the focused project has a current variant and this parameter belongs,
		/// now or originally, to a component.
		/// </summary>
		public override bool IsEditableInPhysicalDocument()
		{
			IWorkspace workspace = (DXP.GlobalVars.DXPWorkSpace as IWorkspace);
			using (ComWrapperExt<IProject> prj = new ComWrapperExt<IProject>(workspace?.DM_FocusedProject(), workspace, false))
			{
				using (ComWrapperExt<IProjectVariant> variant = new ComWrapperExt<IProjectVariant>(prj.Value?.DM_CurrentProjectVariant(), prj.Value, false))
				{
					return variant.Value != null && (this.GetState_Container() is ISchComponent || this.GetState_OriginalContainer() is ISchComponent);
				}
			}
		}

		public override void ExportToDebug()
		{
			OutputDebug(GetState_ObjectIdString() + " " + DataObject.GetName() + " " + GetState_Text());
		}

		public override TObjectId GetState_ObjectId()
		{
			return TObjectId.eParameter;
		}

		/// <summary>
		/// For format 3.0 files, a parameter named "Netlist" (case-insensitive) that is first in
		/// the sheet's save order is flagged as Loaded.
		/// </summary>
		public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
		{
			base.HandleAfterImportEvent(fileFormatVersion);

			if (fileFormatVersion == TFileFormatVersion.eFileFormatVersion_3_0
				&& GetState_IndexInSheetForSave() == 0
				&& string.Equals(GetState_Name(), "Netlist", StringComparison.OrdinalIgnoreCase)
			)
			{
				Loaded = true;
			}
		}
	}
}
