namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    /// <summary> Event handler, called for each individual test performed in a project run </summary>
    /// <param name="testIndex"> The index to the ScriptingInfo.TestList </param>
    /// <param name="functionIndex"> The index to the function being run if the test contains multiple e.g. </param>
    /// <param name="runTest"> The result of the test </param>
    public delegate void RunTestHandler(int testIndex, int functionIndex, RunTest runTest);
}
