/*
 * Represents a template reference that keeps its file name in SchDataTemplate. It also holds a
 * vault GUID and a revision GUID as plain fields on the instance, outside the data object. Those
 * GUIDs are filled from the VaultGUID and RevisionGUID parameters or from their setters, and
 * CopyFieldsTo carries them to copies. The object has no geometry: its bounding rectangle is the
 * default max/min rectangle, and its text is the file name.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Common;
using Melnotro.Sch.DataModel.DocumentPath;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.ContainerWalker;
using Melnotro.Sch.DataModel.EngineObjects.Utils.TransformCoordinates;
using Melnotro.Sch.DataModel.GUID;
using Melnotro.Sch.DataModel.Imports;
using Melnotro.Sch.DataModel.Items;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchTemplate : SchGraphicalObject, ISch_Template, SCHInterfaces.ITemplate
	{
		/// <summary>
		/// These are not stored in the data object, so only the setters, SetFromParameters and
		/// CopyFieldsTo move them; they are null until set.
		/// </summary>
		private string vaultGuid;
		private string revisionGuid;

		public SchDataTemplate DataObject
		{
			get { return GetDataObject() as SchDataTemplate; }
		}

		protected SchTemplate(SchDataTemplate dataObject)
			: base(dataObject)
		{
		}

		public static SchTemplate Create(SchDataTemplate dataObject)
		{
			var template = new SchTemplate(dataObject);
			template.Init();
			return template;
		}

		#region Protected methods

		/// <summary>
		/// Always call AFTER constructor, which allows to use virtual methods.
		/// </summary>
		protected override void Init()
		{
		    base.Init();
		    var unitSystem = SchDataPreferences.Instance.GetDefaultUnitSystem();
		    this.SetState_Default(unitSystem, true, CreatedByDataObject);
		}

		protected override bool SetFromParameters(Dictionary<string, string> parameters)
		{
			// The non-short-circuit | processes all three keys. FileName goes to the data object,
			// while the GUIDs only update the fields above.
			return base.SetFromParameters(parameters)
				| ParameterUtils.Process(parameters, "FileName", new Action<string>(DataObject.SetFileName))
				| ParameterUtils.Process(parameters, "VaultGUID", new Action<string>((string v) => vaultGuid = v))
				| ParameterUtils.Process(parameters, "RevisionGUID", new Action<string>((string v) => revisionGuid = v));
		}

        #endregion

        #region ISchematic_Template Members

        public void SetState_FileName(string value)
		{
			this.DataObject.SetFileName(value);
		}

		public string GetState_FileName()
		{
			return this.DataObject.GetFileName();
		}

		public void SetRevisionGuid(string value)
		{
			this.revisionGuid = value;
		}

		public void SetVaultGuid(string value)
		{
			this.vaultGuid = value;
		}

		public string GetRevisionGuid()
		{
			return this.revisionGuid;
		}

		public string GetVaultGuid()
		{
			return this.vaultGuid;
		}
		
		#endregion

		#region ISchematic_Primitive Members

		public override string GetState_Text()
		{
			return this.DataObject.GetFileName();
		}

		protected override void CopyFieldsTo(SchBasicContainer container)
		{
			base.CopyFieldsTo(container);
			var target = container as SchTemplate;
			if (target != null)
			{
				// The GUIDs are copied only when the target is a SchTemplate; other targets
				// receive just the base fields.
				target.vaultGuid = vaultGuid;
				target.revisionGuid = revisionGuid;
			}
		}

		public override Basic.TCoordRect GetState_OwnBoundingRectangle()
		{
			// Returns the default rectangle unchanged, the same value an empty vertex set gives,
			// so the template adds no extent.
			return RtSchematicExt.DefaultMaxMinRect;
		}

		public override TObjectId GetState_ObjectId()
		{
			return TObjectId.eTEMPLATE;
		}

		public override bool Import_FromUser()
		{
			// User import is always refused.
			return false;
		}

		#endregion
	}
}
