using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation.Parser
{
    /// <summary>
    /// Used to check and parse array initialisation.
    /// </summary>
    internal class ArrayExpression
    {
        public IEnumerable<CodeExpression> Initialisation { get; }
        public UInt32 Depth { get; }
        public ExpressionType Type { get; }

        /// <summary>
        /// Type can be Invalid only when an initialiser list was given, and the depth then comes
        /// from that list.
        /// </summary>
        public bool IsDepthWellDefined => this.Type != ExpressionType.Invalid;

        /// <summary>
        /// Wraps and checks the input to specify a language array.
        /// </summary>
        /// <param name="type">The array type.</param>
        /// <param name="depth">The array depth.</param>
        /// <param name="initialisation">The initialisation list if present.</param>
        public ArrayExpression(ExpressionType type, UInt32 depth, IEnumerable<CodeExpression> initialisation = null)
        {
            // Depth 0 would be a scalar, not an array.
            if (depth < 1)
            {
                throw new InternalCompilerException("Array has invalid depth");
            }

            // Only File, Integer and String arrays are built. Invalid is accepted only together
            // with an initialiser list.
            if (type != ExpressionType.File && type != ExpressionType.Integer && type != ExpressionType.String && (type != ExpressionType.Invalid || initialisation == null))
            { 
                throw new InternalCompilerException($"Array not valid for type {type}");
            }

            Depth = depth;
            Type = type;
            Initialisation = initialisation;

            if (Initialisation != null)
            {
                // Item1 is the error, Item2 the depth found and Item3 the element type found.
                var analysis = AnalyseInitialiser(Initialisation);
                var error = analysis.Item1;
                var depthAnalysis = analysis.Item2;
                var typeAnalysis = analysis.Item3;

                if (error == null)
                {
                    if (typeAnalysis != ExpressionType.Invalid)
                    {
                        if (depthAnalysis != Depth)
                        {
                            error = "Array initialisation depths mismatch.";
                        }

                        // This check runs after the depth check, so when both differ the types
                        // message is the one thrown.
                        if (typeAnalysis != Type)
                        {
                            error = "Array initialisation types mismatch.";
                        }
                    }
                    else
                    {
                        // Loose typing detected (from an array set command with null argument list)
                        // depthAnalysis cannot be a lesser value as it would have been caught in
                        // AnalyseInitialiser.
                        // Update all nodes that have undefined types (including this one) to the
                        // correct depth, and type from our declaration.

                        if (depthAnalysis > Depth)
                        {
                            error = "Array initialisation depths mismatch.";
                        }
                    }
                }

                // Analysis errors and declaration mismatches are raised through the same
                // exception. After this, loose items are stamped one level shallower than the
                // array, so a 3-deep declaration gives its items depth 2.
                if (error != null)
                {
                    throw new ArrayExpressionException(error);
                }

                // Do a pass to make list (sub)arrays are typed and deep enough
                UpdateNullArrays(Initialisation, Depth - 1);
            }
        }

        /// <summary>
        /// Wraps and checks the input to produce an array from an initialisation list.
        /// </summary>
        /// <param name="initialisation">The initialisation list to analyse.</param>
        public ArrayExpression(IEnumerable<CodeExpression> initialisation)
        {
            // Depth and Type come only from the list, with no declaration to check against, so
            // Type stays Invalid when every item is loosely typed. An empty list gives depth 0 and
            // Invalid without an error.
            Initialisation = initialisation;
            var analysis = AnalyseInitialiser(Initialisation);
            var error = analysis.Item1;
            var depthAnalysis = analysis.Item2;
            var typeAnalysis = analysis.Item3;

            if (error != null)
            {
                throw new ArrayExpressionException(error);
            }

            Depth = depthAnalysis;
            Type = typeAnalysis;
        }

        /// <summary>
        /// Used to wrap an initialisation value like array = [1, 2, 3].
        /// Changes the variable from an ArrayExpression with an object
        /// create instance.
        /// </summary>
        /// <returns>An instance of the c# code for de/referencing the array.</returns>
        public CodeExpression WrapInitialiser()
        {
            // A declaration without a list becomes new XJEaseArray<...>() of this depth, still
            // tagged with its array depth and type.
            if (Initialisation == null)
            {
                // This is a direct create instance expression and not an array intialistaion value (that allows mixing of types), wrap accordingly.
                var createObjExpr = new CodeObjectCreateExpression(this.GetCodeTypeReference(Depth)).OfXJEaseType(ExpressionType.Array);
                return ToCodeExpression(createObjExpr, Depth, Type, Initialisation);
            }

            return this.WrapInitialiser(Depth);
        }

        /// <summary>
        /// Used to wrap an initialisation value like array = [1, 2, 3].
        /// Changes the variable from an ArrayExpression with an object
        /// create instance.
        /// </summary>
        /// <param name="depth">The number of dimensions to wrap in to.</param>
        /// <returns>An instance of the c# code for de/referencing the array.</returns>
        public CodeExpression WrapInitialiser(UInt32 depth)
        {
            // Only list-based arrays can be wrapped this way.
            if (Initialisation == null)
            {
                throw new InvalidOperationException("Unexpected array initialiser called");
            }

            // Depth 0 produces a null literal tagged as Array.
            if (depth == 0)
            {
                return new CodePrimitiveExpression(null).OfXJEaseType(ExpressionType.Array);
            }

            var initialisation = new List<CodeExpression>();

            foreach (var item in Initialisation)
            {
                if (item.GetXJEaseType() != ExpressionType.Array)
                {
                    // Not an array expression, fine as is
                    initialisation.Add(item);
                }
                else if (item.GetArrayInitialisation() == null)
                {
                    // Weakly typed array found in list, apply create expression from array type of array of type array
                    var varSymbol = item.GetVariableSymbol();
                    // An array item with no list refers to an existing array. It becomes the
                    // constructor argument of a new XJEaseArray, typed from the variable's symbol
                    // when one is attached and otherwise from the item's own array metadata.
                    if (varSymbol != null)
                    {
                        var arrayExpr = new ArrayExpression(varSymbol.ArrayType, varSymbol.Depth);
                        initialisation.Add(new CodeObjectCreateExpression(arrayExpr.WrapDeclaration(), item));
                    }
                    else
                    {
                        //Provide at least the correct dimensioanlity to the create instance expression
                        var arrayExpr = new ArrayExpression(item.GetArrayType(), item.GetArrayDepth());
                        var createExpr = new CodeObjectCreateExpression(arrayExpr.WrapDeclaration(), item);
                        initialisation.Add(createExpr);
                    }
                }
                else
                {
                    // Nested literal lists are wrapped recursively, one level shallower than this
                    // array's Depth.
                    var arrayExpr = new ArrayExpression(Type, Depth - 1, item.GetArrayInitialisation());
                    initialisation.Add(arrayExpr.WrapInitialiser());
                }
            }

            // Emits XJEaseArray<...>.CreateArrayWithParams(items...), a static call on the array
            // type of the requested depth.
            var expr = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(this.GetCodeTypeReference(depth)),
                "CreateArrayWithParams",
                initialisation.ToArray()
            ).OfXJEaseType(ExpressionType.Array);

            return ToCodeExpression(expr, depth, Type, Initialisation);
        }

        /// <summary>
        /// Used to wrap an array declaration. Strips off the array initialisation list (if present) and
        /// returns an uninitialised, weakly typed XJEaseArray.
        /// </summary>
        /// <returns>An instance of the c# code for declaring the array type without an initialisation list.</returns>
        public CodeTypeReference WrapDeclaration()
        {
            return this.GetCodeTypeReference(Depth);
        }

        /// <summary>
        /// Used to wrap an array declaration. Strips off the array initialisation list (if present) and
        /// returns an uninitialised, weakly typed XJEaseArray.
        /// </summary>
        /// <param name="depth">The number of dimensions to wrap in to.</param>
        /// <returns>An instance of the c# code for declaring the array type without an initialisation list.</returns>
        public CodeTypeReference WrapDeclaration(UInt32 depth)
        {
            return this.GetCodeTypeReference(depth);
        }

        /// <summary>
        /// Outputs a string representation of the array expression.
        /// </summary>
        public override string ToString()
        {
            return $"Array depth={Depth}, type={Type.ToString()}, initialiser={(Initialisation != null ? "true" : "false")}";
        }

        public CodeExpression ToCodeExpression()
        {
            // Starts from a bare CodeExpression that carries only the array metadata.
            var result = new CodeExpression();
            return ToCodeExpression(result, this.Depth, this.Type, this.Initialisation);
        }

        /// <summary>
        /// Produces a CodeExpression instance that can be output.
        /// </summary>
        /// <param name="expr">The CodeExpression instance to extend.</param>
        /// <param name="depth">The array depth of the expression.</param>
        /// <param name="type">The array type of the expression.</param>
        /// <param name="initialiser">The initialisation list if any.</param>
        /// <returns>A CodeExpression that can be output.</returns>
        public static CodeExpression ToCodeExpression(CodeExpression expr, UInt32 depth, ExpressionType type, IEnumerable<CodeExpression> initialiser)
        {
            // Changes expr in place: it is tagged as Array and given depth, element type and list,
            // which this class reads back through GetArrayDepth, GetArrayType and
            // GetArrayInitialisation.
            expr.OfXJEaseType(ExpressionType.Array);
            expr.WithArrayDepth(depth);
            expr.WithArrayType(type);
            return expr.WithArrayInitialiser(initialiser);
        }

        /// <summary>
        /// Checks if this array has a reference to an array (as opposed to creating an instance).
        /// </summary>
        /// <returns>True if this has an array reference, false if purely an instance create.</returns>
        public bool HasArrayReferenceInitialiser()
        {
            return HasArrayReferenceInitialiser(Initialisation);
        }

        /// <summary>
        /// True when any level of the list, nested lists included, holds an array without its own
        /// list or an array indexer. A null list gives false.
        /// </summary>
        static bool HasArrayReferenceInitialiser(IEnumerable<CodeExpression> initialisationExprs)
        {
            if (initialisationExprs == null)
            {
                return false;
            }

            foreach (var item in initialisationExprs)
            {
                if (HasArrayReferenceInitialiser(item.GetArrayInitialisation()))
                {
                    return true;
                }

                if (item.GetXJEaseType() == ExpressionType.Array && item.GetArrayInitialisation() == null)
                {
                    return true;
                }

                if (item is CodeArrayIndexerExpression)
                {
                    return true;
                }
            }


            return false;
        }

        // Updates the null arrays in an init list (when the array is typed from another expression)
        void UpdateNullArrays(IEnumerable<CodeExpression> list, UInt32 depth)
        {
            // depth is the depth of the items at this level.
            if (list == null)
            {
                return;
            }

            foreach (var item in list)
            {
                // Items in a depth 1 list are scalars, so recursion stops above that level.
                if (item.GetXJEaseType() == ExpressionType.Array && depth > 1)
                {
                    this.UpdateNullArrays(item.GetArrayInitialisation(), depth - 1);
                }

                // Loose items (Invalid type) take the declared element type and this level's
                // depth, and typed items are left alone. This changes metadata on expressions
                // shared with the caller's list.
                if (item.GetXJEaseType() == ExpressionType.Array && item.GetArrayType() == ExpressionType.Invalid)
                {
                    item.WithArrayDepth(depth);
                    item.WithArrayType(this.Type);
                }
            }
        }

        /// <summary>
        /// Builds nested generic references. Depth 2 gives
        /// XJEaseArray&lt;XJEaseArray&lt;T&gt;&gt;, where T is the name from Type.ToCodeType(),
        /// and depth 0 gives T itself.
        /// </summary>
        CodeTypeReference GetCodeTypeReference(UInt32 depth)
        {
            if (depth == 0)
            {
                return new CodeTypeReference(this.Type.ToCodeType().Name);
            }

            return new CodeTypeReference("XJEaseArray", this.GetCodeTypeReference(depth - 1));
        }

        static (string, UInt32, ExpressionType) CreateError(string error)
            => (error, 0, ExpressionType.Invalid);

        /// <summary>
        /// Returns (error, depth, element type). A list holds either only scalars or only arrays,
        /// and scalars give depth 1 and must share one type. Typed array items must agree on depth
        /// and type, while loose ones only must not be deeper than the typed ones. The result is
        /// one level deeper than its items, so [[1, 2], [3]] gives depth 2.
        /// </summary>
        static (string, UInt32, ExpressionType) AnalyseInitialiser(IEnumerable<CodeExpression> items)
        {
            UInt32 depth = 0;
            ExpressionType type = ExpressionType.Invalid;

            bool arrayHit = false;
            bool typeHit = false;

            foreach (var item in items)
            {
                if (item.GetXJEaseType() == ExpressionType.Array)
                {
                    if (typeHit)
                    {
                        // Arrays after scalars count as a depth mismatch, and so do scalars after
                        // arrays further down.
                        return CreateError("Array initialisation depths mismatch.");
                    }

                    if (!arrayHit)
                    {
                        // First array found
                        depth = item.GetArrayDepth();
                        // The first array may itself be loose, with type Invalid.
                        type = item.GetArrayType();
                        arrayHit = true;
                        continue;
                    }

                    if (item.GetArrayType() == ExpressionType.Invalid)
                    {
                        if (type == ExpressionType.Invalid)
                        {
                            // While no item has a type, the deepest loose item sets the depth.
                            depth = Math.Max(item.GetArrayDepth(), depth);
                            continue;
                        }
                        // Found array with unknown type, hope it matches what we have so far
                        if (item.GetArrayDepth() > depth)
                        {
                            return CreateError("Array initialisation depths mismatch.");
                        }
                        continue;
                    }

                    if (type == ExpressionType.Invalid)
                    {
                        // A typed item that follows only loose ones must be at least as deep as
                        // all of them.
                        if (depth > item.GetArrayDepth())
                        {
                            return CreateError("Array initialisation depths mismatch.");
                        }

                        depth = item.GetArrayDepth();
                        type = item.GetArrayType();
                        continue;
                    }

                    // Further array(s) found, check depth and type
                    if (depth != item.GetArrayDepth())
                    {
                        return CreateError("Array initialisation depths mismatch.");
                    }

                    if (type != item.GetArrayType())
                    {
                        return CreateError("Array initialisation types mismatch.");
                    }
                }
                else
                {
                    // Normal type found
                    if (arrayHit)
                    {
                        // Mixing arrays and normal types??
                        return CreateError("Array initialisation depths mismatch.");
                    }

                    if (typeHit)
                    {
                        // Subsequent value, check type equality
                        if (type != item.GetXJEaseType())
                        {
                            return CreateError("Array initialisation types mismatch.");
                        }
                        continue;
                    }

                    // First value
                    type = item.GetXJEaseType();
                    depth = 1;
                    typeHit = true;
                }
            }

            // Array items add one level. A list of only scalars already set depth 1, and an empty
            // list stays at depth 0 with type Invalid.
            if (arrayHit)
            {
                depth++;
            }

            return (null, depth, type);
        }
    }

}
