/*
 * Creates compiler variable symbols. Each public factory fixes the expression type and a default
 * visibility, then calls MakeSymbol, which picks a global or function-scoped symbol class from the
 * visibility and fills in the shared properties; a few factories then adjust fields MakeSymbol
 * does not take. AssignCodeName asks the code generator for a code name and returns the same
 * symbol so the call can be chained.
 */
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Compilation;

namespace MELMELIA.XJEase.Symbols
{
    using System;
    using ProjectClasses;

    public static class VariableSymbolFactory
    {
        /// <summary>
        /// Builds a scalar integer symbol; a null initialValue is replaced with default for
        /// IntValue rather than passed on as null, and the array fields stay at Integer and depth
        /// 0.
        /// </summary>
        public static VariableSymbol MakeInt(
            string name,
            Visibility visibility = Visibility.None,
            IntValue? initialValue = null,
            uint width = 0,
            FileLocation location = new FileLocation(),
            bool isConstant = false,
            bool isReadOnly = false,
            bool isBuiltIn = false,
            bool isConfig = false)
        {
            return MakeSymbol(name,
                              ExpressionType.Integer,
                              visibility,
                              initialValue ?? default,
                              width,
                              ExpressionType.Integer,
                              0,
                              location,
                              isConstant,
                              isReadOnly,
                              isBuiltIn,
                              isConfig);
        }

        /// <summary>
        /// Same shape as MakeInt for strings; the unused array type is still Integer, with depth 0.
        /// </summary>
        public static VariableSymbol MakeString(
            string name,
            Visibility visibility = Visibility.None,
            StringValue? initialValue = null,
            uint width = 0,
            FileLocation location = new FileLocation(),
            bool isConstant = false,
            bool isReadOnly = false,
            bool isBuiltIn = false,
            bool isConfig = false)
        {
            return MakeSymbol(name,
                              ExpressionType.String,
                              visibility,
                              initialValue ?? default,
                              width,
                              ExpressionType.Integer,
                              0,
                              location,
                              isConstant,
                              isReadOnly,
                              isBuiltIn,
                              isConfig);
        }

        /// <summary>
        /// MakeSymbol is given Integer as array type, and the element type and depth are
        /// overwritten afterwards, so the symbol ends up a String array of the requested depth with
        /// no initial value.
        /// </summary>
        public static VariableSymbol MakeStringArray(
            string name,
            Visibility visibility = Visibility.None,
            uint arrayDepth = 1,
            FileLocation location = new FileLocation())
        {
            var symbol = MakeSymbol(name,
                                    ExpressionType.Array,
                                    visibility,
                                    width: 0,
                                    arrayType: ExpressionType.Integer,
                                    location: location);
            symbol.ArrayType = ExpressionType.String;
            symbol.Depth = arrayDepth;
            return symbol;
        }

        /// <summary>
        /// Builds a string symbol and flags it as a filename after creation; the name defaults to
        /// "filename".
        /// </summary>
        public static VariableSymbol MakeFilename(
            string name = "filename",
            Visibility visibility = Visibility.None,
            StringValue? initialValue = null,
            uint width = 0,
            FileLocation location = new FileLocation(),
            bool isConstant = false,
            bool isReadOnly = false,
            bool isBuiltIn = false,
            bool isConfig = false)
        {
            var symbol = MakeSymbol(name,
                                    ExpressionType.String,
                                    visibility,
                                    initialValue ?? default(StringValue),
                                    width,
                                    ExpressionType.Integer,
                                    0,
                                    location,
                                    isConstant,
                                    isReadOnly,
                                    isBuiltIn,
                                    isConfig);
            symbol.IsFilename = true;
            return symbol;
        }

        /// <summary>
        /// File symbols get no initial value or width, so InitialValue stays null.
        /// </summary>
        public static VariableSymbol MakeFile(
            string name,
            Visibility visibility = Visibility.None,
            FileLocation location = new FileLocation())
        {
            return MakeSymbol(name,
                              ExpressionType.File,
                              visibility,
                              width: 0,
                              location: location);
        }

        /// <summary>
        /// Visibility is fixed to Internal, so bus symbols always become GlobalVariableSymbol; the
        /// int width is cast to uint, so in an unchecked context -1 would become 4294967295.
        /// </summary>
        public static VariableSymbol MakeBus(string name, int width = 1, FileLocation location = new FileLocation())
        {
            return MakeSymbol(name,
                              ExpressionType.Bus,
                              Visibility.Internal,
                              width: (uint) width,
                              location: location);
        }

        /// <summary>
        /// Builds a bus symbol with width 0 whose default Function visibility makes it a
        /// FunctionVariableSymbol.
        /// </summary>
        public static VariableSymbol MakeBusRef(
            string name,
            Visibility visibility = Visibility.Function,
            FileLocation location = new FileLocation())
        {
            return MakeSymbol(name,
                              ExpressionType.Bus,
                              visibility,
                              width: 0,
                              location: location);
        }

        /// <summary>
        /// Same as MakeBusRef but with the Input expression type.
        /// </summary>
        public static VariableSymbol MakeInputValue(
            string name,
            Visibility visibility = Visibility.Function,
            FileLocation location = new FileLocation())
        {
            return MakeSymbol(name,
                              ExpressionType.Input,
                              visibility,
                              width: 0,
                              location: location);
        }

        /// <summary>
        /// Every factory above goes through here; the symbol class is chosen from the visibility,
        /// then all shared properties are set, with a null introduced meaning
        /// XJEaseCompatVersion.Base.
        /// </summary>
        internal static VariableSymbol MakeSymbol(
            string name,
            ExpressionType type,
            Visibility visibility = Visibility.None,
            IXJEaseValue initialValue = null,
            uint width = 0,
            ExpressionType arrayType = ExpressionType.Integer,
            uint depth = 0,
            in FileLocation location = default(FileLocation),
            bool isConstant = false,
            bool isReadOnly = false,
            bool isBuiltIn = false,
            bool isConfig = false,
            XJEaseCompatVersion introduced = null)
        {
            VariableSymbol symbol;

            // None, Internal and Global map to GlobalVariableSymbol; any other visibility, such as
            // Function, gets a FunctionVariableSymbol.
            switch (visibility)
            {
                case Visibility.None:
                case Visibility.Internal:
                // case Visibility.Constant:
                case Visibility.Global:
                    symbol = new GlobalVariableSymbol(name, width, location, type);
                    break;
                default:
                    symbol = new FunctionVariableSymbol(name, width, location, type);
                    break;
            }

            // Visibility and the flags are assigned after construction because the constructors
            // receive only name, width, location and type.
            symbol.Visibility = visibility;
            symbol.InitialValue = initialValue;
            symbol.IsConstant = isConstant;
            symbol.IsReadOnly = isReadOnly;
            symbol.IsBuiltIn = isBuiltIn;
            symbol.IsConfig = isConfig;
            symbol.ArrayType = arrayType;
            symbol.Depth = depth;
            symbol.Introduced = introduced ?? XJEaseCompatVersion.Base;
            return symbol;
        }

        /// <summary>
        /// Stores the generator's code name on the symbol and returns the same instance, so a
        /// factory call can be chained with it.
        /// </summary>
        internal static VariableSymbol AssignCodeName(this VariableSymbol symbol, CodeGenerator codeGen)
        {
            symbol.CodeName = codeGen.MakeVariableCodeName(symbol);

            return symbol;
        }
    }
}
