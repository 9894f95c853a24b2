/*
 * Lists the states a calculator can be in, from ready to run through done.
 */
namespace Melnotro.LayerStackManager.Implementation.Editors
{
    internal enum CalculatorStatus
    {
        ReadyToRun,
        Running,
        TimeOut,
        Done
    }
}
