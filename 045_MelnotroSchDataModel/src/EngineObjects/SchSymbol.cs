/*
 * Wraps an IEEE symbol data object as a graphical schematic object. The symbol kind, orientation,
 * mirror flag, line width and scale factor are all stored on SchDataSymbol and read back through
 * it. Create constructs the object and then calls Init, so defaults are applied after
 * construction. SetFromParameters and AddFieldsToHash map these fields to named parameters, and
 * rotation and mirroring update both the stored flags and the position.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.SymbolData;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.DataModel.VisualisationPolicy;
using Rt_Schematic;
using rt_basic;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchSymbol : SchGraphicalObject, ISch_Symbol, SCHInterfaces.ISymbol
	{
		public SchDataSymbol DataObject
		{
			// Casts the base data object, giving null if it is not a SchDataSymbol.
			get { return GetDataObject() as SchDataSymbol; }
		}

		protected SchSymbol(SchDataSymbol dataObject)
			: base(dataObject)
		{
		}

		public static SchSymbol Create(SchDataSymbol dataObject)
		{
			var symbol = new SchSymbol(dataObject);
			symbol.Init();
			return symbol;
		}

		#region Protected methods

		/// <summary>
		/// Always call AFTER constructor, which allows to use virtual methods.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			var unitSystem = SchDataPreferences.Instance.GetDefaultUnitSystem();
			// Defaults use the unit system from the preferences; CreatedByDataObject is passed
			// through to SetState_Default.
			this.SetState_Default(unitSystem, true, CreatedByDataObject);
		}

		protected override bool SetFromParameters(Dictionary<string, string> parameters)
		{
			// The non-short-circuit | makes every Process call run even after one returns true,
			// and the result is true if the base or any call returns true. Orientation and
			// LineWidth arrive as ints and are cast to their types without range checks.
			return base.SetFromParameters(parameters)
				| ParameterUtils.Process(parameters, "ScaleFactor", new Action<int>((int v) => DataObject.SetScaleFactor(v)))
				| ParameterUtils.Process(parameters, "Orientation", new Action<int>((int v) => DataObject.SetOrientation((TRotationBy90)v)))
				| ParameterUtils.Process(parameters, "LineWidth", new Action<int>((int v) => DataObject.SetLineWidth((TSize)v)));
		}

		#endregion

		public override TObjectId GetState_ObjectId()
		{
			return TObjectId.eSymbol;
		}

		public override void AddFieldsToHash(IList<string> parameters)
		{
			base.AddFieldsToHash(parameters);
			// These are appended after the base class fields; the keys and their order form this
			// object's part of the hash list.
			this.AddFieldToHash(parameters, "Orientation", DataObject.GetOrientation());
			this.AddFieldToHash(parameters, "Symbol", DataObject.GetSymbol());
			this.AddFieldToHash(parameters, "IsMirrored", DataObject.GetIsMirrored());
			this.AddFieldToHash(parameters, "LineWidth", DataObject.GetLineWidth());
			this.AddFieldToHash(parameters, "ScaleFactor", DataObject.GetScaleFactor());
		}

		public override string GetState_Text()
		{
			return RtSchematicExt.GetStateString_IeeeSymbol(DataObject.GetSymbol());
		}

        public override void Mirror(TLocation axisLocation)
        {
            base.Mirror(axisLocation);
            // The base call mirrors the position. The flag is toggled rather than set, so
            // mirroring twice restores the original appearance.
            DataObject.SetIsMirrored(!DataObject.GetIsMirrored());
        }

        public override Basic.TCoordRect GetState_OwnBoundingRectangle()
        {
            // The rectangle is computed fresh on each call from location, orientation, mirror
            // flag, symbol kind and scale, so any of the setters below changes it.
            return new SymbolData().GetSymbolBoundingRectangle(GetState_Location(), DataObject.GetOrientation(), 
                DataObject.GetIsMirrored(), DataObject.GetSymbol(), DataObject.GetScaleFactor());
        }

        public override void RotateBy90(TLocation center, TRotationBy90 rotateBy)
        {
            // Adds the two quarter-turn values and subtracts 4 once if the sum passes eRotate270,
            // wrapping it back into the four orientations. The location is then rotated about
            // center separately.
            int num = (int) DataObject.GetOrientation() + (int) rotateBy;
            if (num > (int) TRotationBy90.eRotate270)
            {
                num -= 4;
            }

            DataObject.SetOrientation((TRotationBy90) num);
            TLocation state_Location = GetState_Location();
            state_Location = GeometryUtils.RotateLocation(center, rotateBy, state_Location);
            SetState_Location(state_Location);
        }

        public override TLocation GetState_CenterLocation()
        {
            // The anchor location is reported as the centre.
            return GetState_Location();
        }

	    #region Implementation of ISymbol

	    public void SetState_Orientation(TRotationBy90 value)
	    {
	        // The ISymbol setters write straight to the data object with no validation here.
	        DataObject.SetOrientation(value);
	    }

	    public void SetState_Symbol(TIeeeSymbol value)
	    {
	        DataObject.SetSymbol(value);
	    }

	    public void SetState_IsMirrored(bool value)
	    {
	        DataObject.SetIsMirrored(value);
	    }

	    public void SetState_LineWidth(TSize value)
	    {
	        DataObject.SetLineWidth(value);
	    }

	    public void SetState_ScaleFactor(int value)
	    {
	        DataObject.SetScaleFactor(value);
	    }

	    public TRotationBy90 GetState_Orientation()
	    {
	        return DataObject.GetOrientation();
	    }

	    public TIeeeSymbol GetState_Symbol()
	    {
	        return DataObject.GetSymbol();
	    }

	    public bool GetState_IsMirrored()
	    {
	        return DataObject.GetIsMirrored();
	    }

	    public TSize GetState_LineWidth()
	    {
	        return DataObject.GetLineWidth();
	    }

	    public int GetState_ScaleFactor()
	    {
	        return DataObject.GetScaleFactor();
	    }

	    #endregion
	}
}
