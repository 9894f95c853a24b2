/*
 * Checks whether a source expression can be assigned to an array variable that has been indexed
 * some number of times, and records any problem in ErrorMessage instead of throwing. When the
 * target is indexed fewer times than the array's declared depth, the source must be an array of
 * the remaining depth and of the same element type. Otherwise the source must match the element
 * type itself. Subclasses can add checks on the validated source through RunAdditionalChecks,
 * which is only reached for array-typed sources.
 */
using System;
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation.Parser
{
    class ArrayAssignmentCheck
    {
        protected readonly ExpressionType m_arrayType;
        protected readonly UInt32 m_arrayDepth;
        protected readonly UInt32 m_targetDepth;
        protected readonly CodeExpression m_source;

        /// <summary>
        /// Stays null when Run found no problem or has not been called yet.
        /// </summary>
        public string ErrorMessage { get;  private set; }

        public ArrayAssignmentCheck(ExpressionType arrayType, UInt32 arrayDepth, UInt32 targetDepth, CodeExpression source)
        {
            m_arrayType = arrayType;
            m_arrayDepth = arrayDepth;
            m_targetDepth = targetDepth;
            m_source = source;
        }

        public void Run()
        {
            // No source expression, nothing can be checked
            if (m_source == null)
            {
                // ErrorMessage stays null, so a missing source counts as assignable.
                return;
            }

            ExpressionType checkType;
            if (m_targetDepth < m_arrayDepth)
            {
                // Can be array to array assignment depending on dimensions and types
                checkType = ExpressionType.Array;

                // The source must supply the dimensions left after indexing: an array of depth 3
                // indexed once gives sourceDepth 2. This is at least 1 here, because targetDepth
                // is below arrayDepth.
                UInt32 sourceDepth = m_arrayDepth - m_targetDepth;
                try
                {
                    if (m_source.GetXJEaseType() == ExpressionType.Array)
                    {
                        // Building the ArrayExpression validates the source's initialisation list
                        // against the declared type and sourceDepth, and throws
                        // ArrayExpressionException on a mismatch.
                        var source = new ArrayExpression(m_arrayType, sourceDepth, m_source.GetArrayInitialisation());
                        RunAdditionalChecks(source);
                    }

                    // An array type other than Invalid means the source carries array metadata, so
                    // its depth and element type can be compared directly.
                    if (m_source.GetArrayType() != ExpressionType.Invalid)
                    {
                        if (m_source.GetArrayDepth() != sourceDepth)
                        {
                            throw new ArrayExpressionException("Array dimensions mismatch.");
                        }

                        if (m_arrayType != m_source.GetArrayType())
                        {
                            throw new ArrayExpressionException("Array types mismatch.");
                        }
                    }
                }
                catch (ArrayExpressionException ex)
                {
                    // Returning here keeps the first message, so the final type comparison cannot
                    // replace it.
                    ErrorMessage = ex.Message;
                    return;
                }
            }
            else
            {
                // Only check types as its not an array to array assignment
                checkType = m_arrayType;
            }

            // In the array-to-array case checkType is Array, so any non-array source fails here.
            // Otherwise the source's type must equal the element type.
            if (checkType != m_source.GetXJEaseType())
            {
                ErrorMessage = $"Cannot assign {m_source.GetXJEaseType().GetOutputFormat()} type expression to {checkType.GetOutputFormat()} type variable.";
            }
        }

        /// <summary>
        /// Base implementation does nothing; it only runs for sources of array type.
        /// </summary>
        protected virtual void RunAdditionalChecks(ArrayExpression expression)
        {
        }
    }
}
