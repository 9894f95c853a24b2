/*
 * Serializable description of a circuit-level test function. Its constructors cover a grouped
 * circuit test, a built-in test-list function, a post-testing or post-function hook, and a bare
 * name with no group. Each one passes the matching TestFunctionType to the base class.
 */
using System;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Runtime.Isolation
{
[Serializable]
internal class TestFunctionCircuit : TestFunction
{
    /// <summary>
    /// Set only by the factory for built-in function symbols; null otherwise.
    /// </summary>
    public string TargetFieldName { get; init; }


    public TestFunctionCircuit(RunnerTestGroup group, CircuitTestFunction runnerFunction, string codeName)
        : base(group, runnerFunction, TestFunctionType.Test, codeName)
    {
    }


    public TestFunctionCircuit(RunnerTestGroup group, BuiltinTestFunction runnerFunction, string codeName)
        : base(group, runnerFunction, TestFunctionType.Test, codeName)
    {
    }


    /// <summary>
    /// The function type comes from the runtime class of runnerFunction, so a PrePostFunction
    /// subclass other than the two handled below makes this constructor throw.
    /// </summary>
    public TestFunctionCircuit(PrePostFunction runnerFunction, string codeName)
        : base(runnerFunction, runnerFunction.Profile,
            DeterminePostFunctionType(runnerFunction), codeName)
    {
    }


    /// <summary>
    /// Only names are known here, so the type is None and no group or runner function is attached.
    /// </summary>
    public TestFunctionCircuit(string xjeaseName, string codeName)
        : base(xjeaseName, TestFunctionType.None, codeName)
    {
    }


    /// <summary>
    /// A PostTestingFunction maps to PostTesting and a PostFunctionFunction maps to PostFunction;
    /// anything else raises InvalidOperationException.
    /// </summary>
    private static TestFunctionType DeterminePostFunctionType(PrePostFunction function)
    {
        TestFunctionType result;
        if (function is PostTestingFunction)
            result = TestFunctionType.PostTesting;
        else if (function is PostFunctionFunction)
            result = TestFunctionType.PostFunction;
        else
            throw new InvalidOperationException("Unsupported type of PrePostFunction");

        return result;
    }
}
}
