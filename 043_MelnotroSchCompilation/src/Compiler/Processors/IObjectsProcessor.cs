/*
 * Declares a processing step that returns nothing, so any effect must be a change to the shared
 * compilation state.
 */
namespace Melnotro.Sch.Compilation.Compiler.Processors
{
    interface IObjectsProcessor
    {
        void Process(CompilationState compilationState);
    }
}
