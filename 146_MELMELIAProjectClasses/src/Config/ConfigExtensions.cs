/*
 * Lets a visitor walk a sequence of variables by calling Accept on each one in enumeration order.
 */
using System.Collections.Generic;
using MELMELIA.ProjectClasses.Settings.Variables;

namespace MELMELIA.ProjectClasses.Config
{
    public static class ConfigExtensions
    {
        public static void Visit(this IEnumerable<Variable> variables, IVariableListVisitor visitor)
        {
            foreach (Variable var in variables)
            {
                var.Accept(visitor);
            }
        }
    }
}
