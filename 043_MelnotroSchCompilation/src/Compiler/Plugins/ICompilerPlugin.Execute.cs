/*
 * Declares a plugin step that returns nothing and reports only through the given result object.
 */
namespace Melnotro.Sch.Compilation.Compiler.Plugins
{
    interface ICompilerPlugin
    {
        void Execute(PluginsInput input, PluginsResult result);
    }
}
