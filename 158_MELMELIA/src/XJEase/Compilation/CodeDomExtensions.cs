/*
 * Provides sequence-based AddRange helpers for four CodeDOM collection types, each adding elements
 * one at a time in enumeration order, and a helper that tags a generated method with
 * XJEaseCodeAttribute carrying a name.
 */
using System.CodeDom;
using System.Collections.Generic;

using MELMELIA.XJEase.Target;


namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Extended methods for <see cref="System.CodeDom"/>-collections. In .NET 3.5 the
    /// <c>AddRange</c> methods do not exist, so we reimplement them as extension methods.
    /// </summary>
    internal static class CodeDomExtensions
    {
        /// <summary>
        /// The sequence is enumerated once; a null sequence throws from the foreach before anything
        /// is added, and a failure midway leaves the earlier elements in the collection.
        /// </summary>
        public static void AddRange(this CodeExpressionCollection collection, IEnumerable<CodeExpression> expressions)
        {
            foreach (var e in expressions)
            {
                collection.Add(e);
            }
        }

        public static void AddRange(this CodeParameterDeclarationExpressionCollection collection, IEnumerable<CodeParameterDeclarationExpression> parameters)
        {
            foreach (var p in parameters)
            {
                collection.Add(p);
            }
        }


        public static void AddRange(this CodeStatementCollection collection, IEnumerable<CodeStatement> statements)
        {
            foreach (var s in statements)
            {
                collection.Add(s);
            }
        }


        public static void AddRange(this CodeTypeMemberCollection collection, IEnumerable<CodeTypeMember> members)
        {
            foreach (var m in members)
            {
                collection.Add(m);
            }
        }


        /// <summary>
        /// Adds a new attribute on every call, so calling it twice on one method gives two
        /// attributes.
        /// </summary>
        public static void ApplyXJEaseCodeAttribute(this CodeMemberMethod method, string methodName)
        {
            CodeAttributeDeclaration attr = new CodeAttributeDeclaration(new CodeTypeReference(typeof(XJEaseCodeAttribute)));
            // The name is the attribute's sole positional argument, written as a string literal.
            attr.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(methodName)));
            method.CustomAttributes.Add(attr);
        }
    }
}
