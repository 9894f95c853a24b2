/*
 * Creates parameters and evaluates formulas relative to a document. A DocumentPhysicalAdapter
 * gives the physical context, its schematic plus its hierarchy path; any other document gives the
 * logical context with an empty path.
 */
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Schematic;
using RT_SchDataModel;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    public static class DocumentAdapterUtils
    {
        /// <summary>
        /// Makes a hidden, standalone parameter with the given name. A value is set only when the
        /// document supplies an override; otherwise ParameterInfo keeps its default.
        /// </summary>
        public static ParameterInfo CreateParameterInfo(string dataParameterName, DocumentAdapter ownerDocument)
        {
            SchDataParameter schDataParameter = new SchDataParameter(null, TObjectId.eParameter);
            schDataParameter.SetIsHidden(true);
            schDataParameter.SetName(dataParameterName);

            ParameterInfo parameterInfo = new ParameterInfo((ISchDataParameter)schDataParameter, false);

            if (TryGetParameterOverrideValue(schDataParameter, ownerDocument, out string value))
            {
                parameterInfo.SetValue(value);
            }

            return parameterInfo;
        }

        public static bool TryGetParameterOverrideValue(
            ISchDataParameter dataParameter,
            DocumentAdapter ownerDocument,
            out string parameterOverrideValue)
        {
            // A null ownerDocument is not a physical adapter, so it reaches the logical branch and
            // fails there on ownerDocument.Schematic.
            return ownerDocument is DocumentPhysicalAdapter physicalDocument ?
                ParameterUtils.TryGetParameterOverrideValue(dataParameter, physicalDocument.Schematic, physicalDocument.HierarchyPath, CompilationType.Physical, out parameterOverrideValue) :
                ParameterUtils.TryGetParameterOverrideValue(dataParameter, ownerDocument.Schematic, HierarchyPath.Empty, CompilationType.Logical, out parameterOverrideValue);
        }

        public static void EvaluateParameters(ParametersProvider parametersProvider,
            DocumentAdapter ownerDocument)
        {
            // Formulas use the same physical-or-logical path choice as the override lookup.
            HierarchyPath path = ownerDocument is DocumentPhysicalAdapter physicalDoc ? physicalDoc.HierarchyPath : HierarchyPath.Empty;

            FormulaEvaluatorUtils.Evaluate(parametersProvider, ownerDocument.Project.ProjectData, ownerDocument.Schematic, path);
        }
    }
}
