/*
 * Models the pin defaults parsed from a set-default statement. SetDefault pairs a pin reference
 * with one of three outcomes, each made by its own factory: a value to assign, input mode, or
 * none. SetDefaultStatementInfo gathers the SetDefaults of one statement together with its line
 * number.
 */
using System.Collections.Generic;
using System.CodeDom;

using MELMELIA.ProjectClasses;
using MELMELIA.Common;
using MELMELIA.XJEase.Symbols;
using MELMELIA.ConnectionTest;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hardware;
using MELMELIA.XJEase.API;

namespace MELMELIA.XJEase.Compilation
{
    public sealed class SetDefault
    {
        // AST of expression which refers to a pin.
        public CodeExpression PinRef { get; }

        // AST of expression which is the thing to assign to the pin.
        public CodeExpression Assignment { get; }

        public bool IsInput { get; }

        public bool SetNone { get; }

        /// <summary>
        /// Private so that only the factories construct instances. Assignment is null unless the
        /// instance was made through CreateSetDefault.
        /// </summary>
        private SetDefault(CodeExpression pinRef, CodeExpression assignment, bool isInput = false, bool setNone = false)
        {
            this.PinRef = pinRef;
            this.Assignment = assignment;
            this.IsInput = isInput;
            this.SetNone = setNone;
        }

        public static SetDefault CreateSetDefault(CodeExpression pinRef, CodeExpression assignment)
        {
            return new SetDefault(pinRef, assignment);
        }

        public static SetDefault CreateSetDefaultInput(CodeExpression pinRef)
        {
            return new SetDefault(pinRef, null, true);
        }

        public static SetDefault CreateSetDefaultNone(CodeExpression pinRef)
        {
            return new SetDefault(pinRef, null, false, true);
        }
    }

    internal struct SetDefaultStatementInfo
    {
        public List<SetDefault> AllDefaults { get; }
        public int LineNo { get; }

        public SetDefaultStatementInfo(SetDefault @set, int lineNumber)
        {
            // A statement always starts with the first default it was created with.
            this.AllDefaults = new List<SetDefault>() { @set };
            this.LineNo = lineNumber;
        }

        /// <summary>
        /// Although this is a struct, every copy shares the same list. The added item is therefore
        /// visible through both the original and the returned copy.
        /// </summary>
        public SetDefaultStatementInfo AddDefaultSet(SetDefault @set)
        {
            this.AllDefaults.Add(@set);
            return this;
        }
    }
}
