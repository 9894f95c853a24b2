/*
 * Turns testlist conditions and arguments into generated CodeDom methods, and adds statements that
 * register those methods with the circuit. Each condition or new argument produces two things. The
 * first is a parameterless method that returns the compiled expression, which is collected in
 * Methods. The second is an "AddCondition" or "AddArgument" call that is appended to the statement
 * collection supplied by the caller. Clear empties both outputs and the set of seen argument ids.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Evaluation;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Builds the various bits of code that are needed to run the currently loaded testlist.
    /// </summary>
    internal class TestListFragments
    {
        private readonly CircuitCodeGenerator m_codeGen;
        /// <summary>
        /// The caller owns this collection, so the registration statements land directly in it, and
        /// Clear empties the caller's collection as well.
        /// </summary>
        private readonly CodeStatementCollection m_statements;
        private readonly List<CodeMemberMethod> m_methods = new List<CodeMemberMethod>();
        /// <summary>
        /// Holds the argument ids already emitted, so an argument that appears more than once gets
        /// only one method and one registration.
        /// </summary>
        private readonly HashSet<int> m_seenArguments = new HashSet<int>();

        public IEnumerable<CodeMemberMethod> Methods
        {
            get { return m_methods; }
        }

        /// <summary>
        /// Numbers the condition methods: the first is Condition1, the next Condition2. Clear does
        /// not reset it, so numbering carries on after a Clear.
        /// </summary>
        private int m_conditionCounter = 1;

        public TestListFragments(CircuitCodeGenerator codeGenerator, CodeStatementCollection statements)
        {
            m_codeGen = codeGenerator;
            m_statements = statements;
        }

        public void Clear()
        {
            m_statements.Clear();
            m_methods.Clear();
            m_seenArguments.Clear();
        }

        public void AddCondition(RunnerCondition condition)
        {
            var method = CreateMethod(condition);
            m_methods.Add(method);

            var statement = CreateInitialiser(condition, method);
            m_statements.Add(statement);
        }

        private CodeMemberMethod CreateMethod(RunnerCondition condition)
        {
            // The post-increment uses the current value and then advances it; with the counter at
            // 1 this yields "Condition1" and leaves 2.
            var name = string.Format("Condition{0}", m_conditionCounter++);

            var statement = new CodeMethodReturnStatement(condition.CompilationState.Expression);

            var method = new CodeMemberMethod
            {
                Name = name,
                ReturnType = new CodeTypeReference(typeof(bool))
            };

            method.Statements.Add(statement);
            // The generated method's comment is the condition name with each '*' replaced by '_'.
            method.Comments.Add(new CodeCommentStatement(condition.Name.Replace('*', '_')));

            return method;
        }

        private CodeStatement CreateInitialiser(RunnerCondition condition, CodeMemberMethod method)
        {
            // The registration passes the condition name as a literal, plus a reference to the
            // generated method on this, so the circuit can call it later by that name.
            return m_codeGen.InvokeCircuitMethod(
                "AddCondition",
                new CodePrimitiveExpression(condition.Name),
                new CodeMethodReferenceExpression(CodeGenerator.ThisExpression, method.Name)).ToStatement();
        }

        public void AddArgument(TestFunctionArgument arg)
        {
            // A repeated id returns at once, leaving the methods and statements unchanged.
            if (m_seenArguments.Contains(arg.Id))
                return;
            m_seenArguments.Add(arg.Id);

            var method = CreateMethod(arg);
            m_methods.Add(method);

            var statement = CreateInitialiser(arg, method);
            m_statements.Add(statement);
        }

        private static CodeMemberMethod CreateMethod(TestFunctionArgument arg)
        {
            // The argument's type is mapped to an XJEase type and then to a code type, whose Name
            // becomes the cast target below.
            var codeType = arg.Type
                .ToXJEaseType()
                .ToCodeType();

            var statement = new CodeMethodReturnStatement(
                new CodeCastExpression(codeType.Name, arg.CompilationState.Expression));

            // The name comes from the id, not a counter, so id 7 gives "Argument7"; the duplicate
            // check keeps these names unique.
            var name = string.Format("Argument{0}", arg.Id);
            var method = new CodeMemberMethod
            {
                Name = name,
                ReturnType = new CodeTypeReference(typeof(IXJEaseValue))
            };
            method.Statements.Add(statement);
            method.Comments.Add(new CodeCommentStatement(string.Format("Argument id {0}: {1}", arg.Id, arg.Text)));

            return method;
        }

        private CodeStatement CreateInitialiser(TestFunctionArgument arg, CodeMemberMethod method)
        {
            return m_codeGen.InvokeCircuitMethod(
                "AddArgument",
                new CodePrimitiveExpression(arg.Id),
                new CodeMethodReferenceExpression(CodeGenerator.ThisExpression, method.Name)).ToStatement();
        }
    }
}
