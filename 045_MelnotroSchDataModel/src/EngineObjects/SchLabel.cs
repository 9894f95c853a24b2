using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Base.Utils.FormulaEvaluator;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.Interfaces.Objects;
using NLog;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// A text placed on the sheet: text, font, orientation and justification live in the data
    /// object; the display-only state (overridden display string, superscript, mouse-over, measured
    /// size) lives on the wrapper.
    /// </summary>
    public class SchLabel : SchGraphicalObject, ISch_Label, ILabel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private string overrideDisplayString = string.Empty;
        private bool isDisplayStringOverridden;
        private bool isMouseOver;
        private bool formulaIsBeingCalculated;
        private string superscriptString = string.Empty;
        private int xSize;
        private int ySize;

        private SchDataLabel DataObject { get; }

        protected SchLabel(SchDataLabel dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? base.DataObject as SchDataLabel;
        }

        public static SchLabel Create(SchDataLabel dataObject)
        {
            var label = new SchLabel(dataObject);
            label.Init();
            return label;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eSchLabel;

        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            overrideDisplayString = string.Empty;
            isDisplayStringOverridden = false;
            isMouseOver = false;
            formulaIsBeingCalculated = false;
            superscriptString = string.Empty;
        }

        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            if (container is SchLabel label)
            {
                label.overrideDisplayString = overrideDisplayString;
                label.isDisplayStringOverridden = isDisplayStringOverridden;
                label.superscriptString = superscriptString;
                label.xSize = xSize;
                label.ySize = ySize;
            }
        }

        #region Text

        public override string GetState_Text() => DataObject.GetText();

        public override void SetState_Text(string text)
        {
            DataObject.SetText(text ?? string.Empty);
            SetState_xSizeySize();
        }

        public string GetState_Formula() => DataObject.GetFormulaText();

        /// <summary>
        /// The formula part of a text: what follows the leading "=", or an empty string when the
        /// text is not a formula.
        /// </summary>
        public string GetState_FormulaFromText(string text)
        {
            return FormulasUtils.IsFormulaString(text) ? text.Substring(1) : string.Empty;
        }

        /// <summary>
        /// The text, or for a formula ("=...") its value computed from the parameters of the
        /// enclosing object.
        /// </summary>
        public virtual string GetState_CalculatedValueString()
        {
            var text = GetState_Text();
            if (!FormulasUtils.IsFormulaString(text) || formulaIsBeingCalculated)
            {
                return text;
            }

            formulaIsBeingCalculated = true;
            try
            {
                var evaluator = new FormulaEvaluator(false);
                if (GetState_Container() is IParametrizedGroup group && !(group is ISchDocument))
                {
                    foreach (var parameter in SchIterator.GetObjects<ISchParameter>(group.GetSchDataContainer(), TLookupDepth.eLookupFirstLevel, TObjectId.eParameter))
                    {
                        evaluator.Add(parameter.GetState_Name(), parameter.GetState_Text());
                    }
                }
                evaluator.Add("CurrentFootprint", GetOwnerComponentCurrentFootprint());
                evaluator.Add("CalculateFormula", text);
                if (evaluator.Evaluate().TryGetValue("CalculateFormula", out var result))
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Evaluating formula");
            }
            finally
            {
                formulaIsBeingCalculated = false;
            }
            return string.Empty;
        }

        public virtual string GetState_SimpleCalculatedString() => GetState_CalculatedValueString();

        public virtual string GetState_DisplayString()
        {
            return isDisplayStringOverridden ? overrideDisplayString : GetState_CalculatedValueString();
        }

        public void SetState_OverrideDisplayString(string s) => overrideDisplayString = s ?? string.Empty;
        public string GetState_OverrideDisplayString() => overrideDisplayString;
        public void SetState_IsDisplayStringOverridden(bool value) => isDisplayStringOverridden = value;
        public bool GetState_IsDisplayStringOverridden() => isDisplayStringOverridden;
        public void SetState_FormulaIsBeingCalculated(bool value) => formulaIsBeingCalculated = value;
        public bool GetState_FormulaIsBeingCalculated() => formulaIsBeingCalculated;
        public void SetState_IsMouseOver(bool value) => isMouseOver = value;
        public bool GetState_IsMouseOver() => isMouseOver;

        public void SetState_SuperscriptString(string s) => superscriptString = s ?? string.Empty;
        public string GetState_SuperscriptString() => superscriptString;
        public virtual bool CanDisplaySuperScript() => false;
        public string GetState_SuperScriptDisplayString() => CanDisplaySuperScript() ? superscriptString : string.Empty;
        public int GetState_SuperscriptFontId() => GetState_DisplayFontId();

        protected virtual bool CanHyperlink() => GetState_ObjectId() == TObjectId.eHyperlink;
        public string GetState_Url() => CanHyperlink() ? DataObject.GetUrl() : string.Empty;

        /// <summary>
        /// Only labels that can carry a hyperlink keep the address.
        /// </summary>
        public void SetState_Url(string url)
        {
            if (CanHyperlink())
            {
                DataObject.SetUrl(url ?? string.Empty);
            }
        }

        /// <summary>
        /// Version control revisions are resolved by the host's version control server, which the
        /// data model does not reach.
        /// </summary>
        protected string GetVcsRevisionString() => string.Empty;

        #endregion

        #region Font, orientation and size

        public int GetState_FontId() => DataObject.GetFontID();

        public void SetState_FontId(int fontId)
        {
            DataObject.SetFontID(fontId);
            SetState_xSizeySize();
        }

        public virtual int GetState_DisplayFontId() => DataObject.GetFontID();
        public virtual uint GetState_DisplayColor() => GetState_Color();

        public TRotationBy90 GetState_Orientation() => DataObject.GetOrientation();

        public void SetState_Orientation(TRotationBy90 rotation)
        {
            DataObject.SetOrientation(rotation);
            UpDateFontFromOrientation();
        }

        public TRotationBy90 GetState_DrawOrientation()
        {
            return DataObject.GetDisplayOrientation(SchDataPreferences.Instance.GetDisplayStringsAsRotated());
        }

        public void UpDateFontFromOrientation()
        {
            DataObject.UpdateFontIDFromOrientation(SchDataPreferences.Instance.GetDisplayStringsAsRotated());
            SetState_xSizeySize();
        }

        public TTextJustification GetState_Justification() => DataObject.GetJustification();
        public void SetState_Justification(TTextJustification value) => DataObject.SetJustification(value);
        public bool GetState_IsMirrored() => DataObject.GetIsMirrored();
        public void SetState_IsMirrored(bool value) => DataObject.SetIsMirrored(value);
        public int GetState_XSize() => xSize;
        public int GetState_YSize() => ySize;
        public void SetState_XSize(int size) => xSize = size;
        public void SetState_YSize(int size) => ySize = size;

        /// <summary>
        /// Measures the display string with the display font.
        /// </summary>
        public override void SetState_xSizeySize()
        {
            var bounds = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(GetState_Location(), GetState_DisplayString(), GetState_DisplayFontId());
            xSize = Math.Abs(bounds.Right - bounds.Left);
            ySize = Math.Abs(bounds.Top - bounds.Bottom);
        }

        public virtual void CopyTo_DisplayAttributes(ILabel l)
        {
            l.SetState_FontId(GetState_FontId());
            l.SetState_Orientation(GetState_Orientation());
            l.SetState_Justification(GetState_Justification());
            l.SetState_IsMirrored(GetState_IsMirrored());
            l.SetState_Color(GetState_Color());
        }

        #endregion

        #region Owner component

        public ISchComponent GetOwnerComponent()
        {
            IBasicContainer container = GetState_Container();
            while (container != null && !(container is ISchComponent))
            {
                container = container.GetState_Container();
            }
            return container as ISchComponent;
        }

        public string GetOwnerComponentCurrentFootprint()
        {
            var footprint = (GetOwnerComponent() as SchComponent)?.GetState_ImplementationCurrentByModelType("PCBLIB");
            return footprint?.GetState_ModelName() ?? string.Empty;
        }

        public string GetOwnerDescription()
        {
            return (GetOwnerComponent() as SchComponent)?.GetState_ComponentDescription() ?? string.Empty;
        }

        #endregion
    }
}
