using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils.FormulaEvaluator;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_SchDataModel;

namespace Melnotro.Sch.SignalCreator.Utils
{
    public static partial class FormulaEvaluatorUtils
    {
        /// <summary>
        /// Evaluates the formula values of the provider's parameters in the context of the sheet at
        /// the given hierarchy path (project options, then sheet parameters, then the provider's own
        /// parameters) and stores each result back into its parameter.
        /// </summary>
        public static void Evaluate(ParametersProvider parametersProvider, ProjectData projectData, SchematicData schematicData,
            HierarchyPath hierarchyPath)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string str = default!;
            foreach (string parametersName in projectData.GetOptions().GetParametersNames())
            {
                if (projectData.GetOptions().TryGetParameter(parametersName, ref str))
                    values[parametersName] = str;
            }

            ISchDataSheet schData = schematicData?.SchData;
            if (schData != null)
            {
                foreach (ISchDataParameter parameter in SchematicUtils.GetObjectsSafe<ISchDataParameter>(new Func<int>(schData.Count), new Func<int, ISchDataObject>(schData.GetAt)))
                {
                    if (ParameterUtils.TryGetParameterOverrideValue(parameter, schematicData, hierarchyPath, parametersProvider.CompilationType, out string overrideValue))
                        values[parameter.GetName()] = overrideValue;
                    else if (parameter.GetOwner() is SCHInterfaces.ISchParameter schParameter)
                        values[parameter.GetName()] = schParameter.GetState_IsDisplayStringOverridden() ? schParameter.GetState_OverrideDisplayString() : schParameter.GetState_Text();
                }
            }

            foreach (var pair in parametersProvider.Map)
                values[pair.Key] = pair.Value.Value;

            var formulaEvaluator = new FormulaEvaluator(false);
            foreach (var pair in values.Concat(ParameterUtils.CollectSpecialStringsParameters(projectData, values, schematicData)))
                formulaEvaluator.Add(pair.Key, pair.Value);

            try
            {
                Dictionary<string, string> results = formulaEvaluator.Evaluate();
                foreach (var pair in parametersProvider.Map)
                {
                    if (ParameterUtils.IsFormulaString(pair.Value.Value) && results.TryGetValue(pair.Key, out string result))
                        pair.Value.SetValue(result);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error("Evaluating formulas", ex);
            }
        }
    }
}
