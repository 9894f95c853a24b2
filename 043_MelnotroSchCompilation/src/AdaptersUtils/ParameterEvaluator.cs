/*
 * Returns a label's text, or an empty string when the text is null, unless a formula applies. A
 * "Description" formula, matched without regard to case, yields a non-empty owner description.
 * Formula-style text on a SchLabel is evaluated against project data found through the dynamic
 * compiler's watcher. Empty text, evaluation turned off or a "CalculateFormula" formula keep the
 * text.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.SignalCreator.Utils;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.AdaptersUtils;

public class ParameterEvaluator : IParameterEvaluator {
    public string Evaluate(ISch_Label label, bool evaluateFormula, string ownerDescription) {
        var result = label.GetState_Text() ?? string.Empty;
        if (result.Length > 0 & evaluateFormula) {
            var formula = label.GetState_Formula();
            if (!string.IsNullOrEmpty(formula) && !string.Equals(formula, "CalculateFormula")) {
                if (string.Equals(formula, "Description", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(ownerDescription)) {
                    return ownerDescription;
                }

                if (ParameterUtils.IsFormulaString(result) && label is SchLabel schLabel) {
                    if (IoCProvider.Resolve<ISchDynamicCompilatorExt>() is Compiler.DynamicCompilerChangesWatcher watcher) {
                        var schDocument = label.GetState_OwnerSchDocument();
                        // The project is located from the document's owning project path. A
                        // missing path, or a schematic not found in that project, returns the
                        // unevaluated text.
                        var document = watcher.GetOwnerProjectPath(schDocument?.GetState_DocumentName()) is { } projPath && !string.IsNullOrEmpty(projPath) ? watcher.GetOrAddProjectWatcher(projPath).GetProjectData() : null;
                        if (document?.GetSchematicByPath(schDocument.GetState_DocumentName()) is { } schDoc) {
                            return FormulaEvaluatorUtils.Evaluate(result, schLabel, document, schDoc);
                        }
                    }
                }
            }
        }

        return result;
    }
}
