/*
 * Maps a runner test function to the TestFunction that will execute it. Create stores its
 * arguments in fields and then calls runnerFunction.Visit(this), so exactly one visitor method
 * runs for the concrete kind. That method resolves a symbol and sets m_function, or leaves it
 * null. Create throws when no function was produced.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Runtime.Isolation
{
internal class TestFunctionFactory : IRunnerTestFunctionVisitor
{
    /// <summary>
    /// These fields hold the arguments of the current Create call for the visitor methods, which
    /// receive only the runner function.
    /// </summary>
    private Project m_project;
    private RunnerTestGroup m_group;
    private TestFunction m_function;
    private List<FunctionParameterType> m_inputTypes;
    private List<FunctionParameterType> m_outputTypes;
    private SymbolTable m_symbols;
    private IEnumerable<TestDevice> m_testDevices;

    public TestFunction Create(RunnerTestGroup group,
        RunnerTestFunction runnerFunction,
        IEnumerable<IXJEaseValue> inputs,
        IEnumerable<IXJEaseValue> outputs,
        Project project,
        SymbolTable symbols,
        IEnumerable<TestDevice> testDevices
    )
    {
        m_group = group.AgainstNull(nameof(group));
        m_project = project.AgainstNull(nameof(project));
        m_symbols = symbols.AgainstNull(nameof(symbols));
        m_testDevices = testDevices.AgainstNull(nameof(testDevices));
        m_inputTypes = inputs.Select(FunctionParameterType.Create).ToList();
        m_outputTypes = outputs.Select(FunctionParameterType.Create).ToList();
        // This reset ensures that a result from an earlier call can never be returned when the
        // current visit finds nothing.
        m_function = null;

        runnerFunction.Visit(this);

        if (m_function == null)
        {
            throw new XJEaseException($"Unable to find test function {runnerFunction}");
        }

        return m_function;
    }


    void IRunnerTestFunctionVisitor.VisitCircuitFunction(CircuitTestFunction function)
    {
        // Overloads of the global function are matched against the parameter types built from the
        // actual input and output values.
        var fs = m_symbols.GetFunction(function.Function, Visibility.Global).SelectFunctionOverload(m_inputTypes,
            m_outputTypes);

        if (fs == null)
        {
            return;
        }

        // A built-in symbol also carries the field name that the runtime needs, so it is copied
        // onto the new test function.
        if (fs is BuiltinFunctionSymbol builtin)
        {
            m_function = new TestFunctionCircuit(m_group, function, fs.CodeName)
            {
                TargetFieldName = builtin.TargetFieldName
            };
        }
        else
        {
            m_function = new TestFunctionCircuit(m_group, function, fs.CodeName);
        }
    }


    void IRunnerTestFunctionVisitor.VisitDeviceFunction(DeviceTestFunction function)
    {
        // Unresolved device functions are resolved against the project first. Any resolve error is
        // logged, and the visit ends without a result, which makes Create throw.
        if (!function.Resolved)
        {
            var resolveErrors = function.Resolve(m_project);
            if (resolveErrors.Any())
            {
                // Error messages are joined with a line break and a tab; for example, errors "A"
                // and "B" give "A\r\n\tB".
                var resolveErrorsMessage = resolveErrors.Select(e => e.Message).StringJoin("\r\n\t");
                OutputSource.Log.WriteLine($"VisitDeviceFunction resolve failed : {resolveErrorsMessage}");
                return;
            }
        }

        var cpt = function.Device.NCComponent;
        // The test device is found by comparing its component with the function's component. No
        // match, or a match without a device file, ends the visit.
        var td = m_testDevices.FirstOrDefault(td => td.NCComponent == cpt);

        if (td?.DeviceFile == null)
        {
            return;
        }

        var s = m_symbols.FindDeviceFileScope(td.DeviceFile);
        if (s == null)
        {
            return;
        }

        // Only the first internal-visibility symbol of that name in the device file scope is
        // considered, and it is used only when marked device-public.
        var fs = s.GetFunction(function.Function, Visibility.Internal).FirstOrDefault();
        if (fs is { IsDevicePublic: true })
        {
            m_function = new TestFunctionDevice(m_group, function, fs.CodeName);
        }
    }


    void IRunnerTestFunctionVisitor.VisitBuiltinTestFunction(BuiltinTestFunction function)
    {
        // Only built-in symbols flagged as test-list functions are candidates, and overload
        // selection then runs on that filtered list.
        var functions = m_symbols.GetFunction(function.Function, Visibility.Global)
            .OfType<BuiltinFunctionSymbol>()
            .Where(f => f.IsTestListFunction)
            .ToList();

        var fs = functions.SelectFunctionOverload(m_inputTypes, m_outputTypes);

        if (fs != null)
        {
            m_function = new TestFunctionCircuit(m_group, function, fs.CodeName)
            {
                TargetFieldName = fs.TargetFieldName
            };
        }
    }


    void IRunnerTestFunctionVisitor.VisitPrePostFunction(PrePostFunction function)
    {
        // Pre and post functions take the first global symbol with that name, without any overload
        // matching.
        var fs = m_symbols.GetFunction(function.Function, Visibility.Global).FirstOrDefault();
        if (fs != null)
        {
            m_function = new TestFunctionCircuit(function, fs.CodeName);
        }
    }
}
}
