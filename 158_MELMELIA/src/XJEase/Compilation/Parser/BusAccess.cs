/*
 * Describes one bus operation as a SetAccessType plus optional destination and source expressions,
 * each with an optional bit range. Instances come only from the static factories, and each factory
 * decides which fields are filled. The fields are read-only, so an access cannot change after it
 * is created.
 */
using System.CodeDom;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation.Parser
{
    internal class BusAccess : AccessBase
    {
        public readonly CodeExpression Dest;
        public readonly BitRangeExpression? DestRange;
        public readonly CodeExpression Source;
        public readonly BitRangeExpression? SourceRange;

        /// <summary>
        /// Private, so callers must pick a factory; every field left unset stays null.
        /// </summary>
        BusAccess(
            SetAccessType type,
            CodeExpression dest = null,
            BitRangeExpression? destRange = null,
            CodeExpression source = null,
            BitRangeExpression? sourceRange = null)
            : base(type)
        {
            Dest = dest;
            DestRange = destRange;
            Source = source;
            SourceRange = sourceRange;
        }

        /// <summary>
        /// A new instance on each read, with type None and every field null.
        /// </summary>
        public static BusAccess Invalid => new BusAccess(SetAccessType.None);

        /// <summary>
        /// The variable and its bit range go in Dest and the bus goes in Source. No factory here
        /// sets SourceRange.
        /// </summary>
        public static BusAccess InputRead(
            CodeExpression variable,
            BitRangeExpression? varRange,
            CodeExpression bus) =>
            new BusAccess(SetAccessType.InputRead, variable, varRange, bus);

        public static BusAccess Read(
            CodeExpression variable,
            BitRangeExpression? varRange,
            CodeExpression bus) =>
            new BusAccess(SetAccessType.Read, variable, varRange, bus);

        /// <summary>
        /// The bus is stored as Dest, and Source is null.
        /// </summary>
        public static BusAccess Input(CodeExpression bus) =>
            new BusAccess(SetAccessType.Input, bus);

        /// <summary>
        /// The bus is the destination and the expression is the source, with neither range set.
        /// </summary>
        public static BusAccess Write(CodeExpression bus, CodeExpression expression) =>
            new BusAccess(SetAccessType.Write, bus, null, expression);

        public override string ToString()
        {
            string destName = "";
            // Only field and variable references yield a name; any other expression kind, or null,
            // prints as empty.
            switch (Dest)
            {
                case CodeFieldReferenceExpression field:
                    destName = field?.FieldName ?? "";
                    break;
                case CodeVariableReferenceExpression variable:
                    destName = variable?.VariableName ?? "";
                    break;
            }

            // A range from bit 7 down to 0 prints as "[7..0]", using BitRangeExpression's
            // end..start format.
            string destRange = DestRange.HasValue ? $"[{DestRange}]" : "";

            string sourceName = "";
            switch (Source)
            {
                case CodeFieldReferenceExpression field:
                    sourceName = field?.FieldName ?? "";
                    break;
                case CodeVariableReferenceExpression variable:
                    sourceName = variable?.VariableName ?? "";
                    break;
            }

            string sourceRange = SourceRange.HasValue ? $"[{SourceRange}]" : "";

            return $"{Type}, dest {destName}{destRange}, source {sourceName}{sourceRange}";
        }
    }
}
