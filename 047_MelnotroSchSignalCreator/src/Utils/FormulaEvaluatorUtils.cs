/*
 * Evaluates a label's formula text by building one name-to-value table of the parameters in scope
 * and running it through FormulaEvaluator under a reserved name. Project options go in first, then
 * sheet parameters, then parameters of the label's containing group, then the label's footprint
 * and the formula itself, so a later source overwrites an earlier entry of the same name. Special
 * strings from ParameterUtils are added last, and any evaluation failure is logged and gives an
 * empty string.
 */
using TPrimitiveTypes = Rt_Schematic.TObjectId;
using Melnotro.Sch.Base.Utils.FormulaEvaluator;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.SignalCreator.Project;
using RT_SchDataModel;
using Rt_Schematic;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Melnotro.Sch.SignalCreator.Utils
{
    public static partial class FormulaEvaluatorUtils
    {
        public static string Evaluate(
            string formula,
            SchLabel schLabel,
            ProjectData projectData,
            SchematicData schematicData)
        {
            Dictionary<string, string> dictionary1 = new Dictionary<string, string>();
            string str = default!;
            foreach (string parametersName in projectData.GetOptions().GetParametersNames())
            {
                // Only options for which TryGetParameter succeeds are copied; str is reused as the
                // buffer for every name.
                if (projectData.GetOptions().TryGetParameter(parametersName, ref str))
                    dictionary1[parametersName] = str;
            }
            ISchDataSheet schData = schematicData.SchData;
            foreach (ISchDataParameter parameter in SchematicUtils.GetObjectsSafe<ISchDataParameter>(new Func<int>(schData.Count), new Func<int, ISchDataObject>(schData.GetAt)))
            {
                string parameterOverrideValue;
                // Built-in names such as CurrentDate get their computed value under logical
                // compilation with no hierarchy path; other sheet parameters use the display
                // override when set, else the stored text.
                if (ParameterUtils.TryGetParameterOverrideValue(parameter, schematicData, (HierarchyPath?)null, Model.CompilationType.eLogical, out parameterOverrideValue))
                    dictionary1[parameter.GetName()] = parameterOverrideValue;
                else if (parameter.GetOwner() is SCHInterfaces.ISchParameter schParameter)
                    dictionary1[parameter.GetName()] = schParameter.GetState_IsDisplayStringOverridden() ? schParameter.GetState_OverrideDisplayString() : schParameter.GetState_Text();
            }
            // Falls back to the original container when the label currently has none.
            SCHInterfaces.IBasicContainer containerOrSource = schLabel.GetState_Container() ?? schLabel.GetState_OriginalContainer();
            // Containers that are the document itself are skipped, so only group-level parameters
            // are added here.
            if (containerOrSource is SCHInterfaces.IParametrizedGroup parametrizedGroup && !(containerOrSource is SCHInterfaces.ISchDocument))
            {
                foreach (SCHInterfaces.ISchParameter objects in SchIterator.GetObjects<SCHInterfaces.ISchParameter>((ISchDataObject) parametrizedGroup.GetSchDataContainer(), default(TLookupDepth), TPrimitiveTypes.Parameter))
                    dictionary1[objects.GetState_Name()] = objects.GetState_Text();
            }
            dictionary1["CurrentFootprint"] = schLabel.GetOwnerComponentCurrentFootprint();
            // The formula is stored as an ordinary entry so the evaluator resolves it against all
            // the others; its result is read back under the same key.
            dictionary1["CalculateFormula"] = formula;
            IEnumerable<KeyValuePair<string, string>> source = ParameterUtils.CollectSpecialStringsParameters(projectData, (IReadOnlyDictionary<string, string>) dictionary1, schematicData);
            FormulaEvaluator formulaEvaluator = new FormulaEvaluator(false);
            // Concat does not deduplicate, so a special-string key already in the table is added
            // to the evaluator a second time, after the table's entry.
            IEnumerable<KeyValuePair<string, string>> keyValuePairs = dictionary1.Concat<KeyValuePair<string, string>>(source);
            foreach (KeyValuePair<string, string> keyValuePair in keyValuePairs)
                formulaEvaluator.Add(keyValuePair.Key, keyValuePair.Value);
            try
            {
                string result;
                // A missing result under the key falls through to the empty string, as an
                // exception does.
                if (formulaEvaluator.Evaluate().TryGetValue("CalculateFormula", out result))
                    return result;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error("Evaluating formulas", ex);
            }
            return string.Empty;
        }
    }
}
