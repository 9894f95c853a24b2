/*
 * Defines FunctionSymbol, the compiler's record of a function: its visibility, its input and
 * output parameters, and boolean facts packed as bits into the shared m_props field. The
 * classification properties use these to decide whether the function can be a test, post-test or
 * IsTrstFunction function. ApplyXJEaseDocSettings applies documentation tags and collects
 * warnings, and MatchArgumentTypes with CheckArray validates arguments, building messages through
 * MakeError and DisplayName. Resolved records the generated CodeDOM class and method, which
 * AddOverload and ReapplyGlobalOverloads then extend with overload methods keyed by a uint.
 * FunctionSymbolLocationComparer treats two symbols as equal when they are declared at the same
 * place.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Compilation.Parser.DocTags;

namespace MELMELIA.XJEase.Symbols
{
   public partial class FunctionSymbol : Symbol
   {
      public FunctionSymbol(string name, in FileLocation location = default, Visibility visibility = Visibility.None, bool isDeclaration = false,
         IEnumerable<VariableSymbol> inputs = null, IEnumerable<VariableSymbol> outputs = null) : base(name, location)
      {
         Visibility = visibility;

         // Null sequences become the shared empty list; any other sequence is copied with ToList,
         // so later changes to the caller's sequence are not seen.
         Inputs = (inputs == null) ? EmptyArgs : inputs.ToList();
         Outputs = (outputs == null) ? EmptyArgs : outputs.ToList();

         if (isDeclaration)
            IsDeclaration = true;

         // Every function starts in the default test list. A test function doc tag may later clear
         // this through ApplyXJEaseDocSettings.
         IsDefault = true;
      }

      //: Properties
      public bool IsDeclaration
      {
         get
         {
            return (m_props & SymbolProperty.IsDeclaration) != 0;
         }

         private set
         {
            m_props = m_props.SetFlag(SymbolProperty.IsDeclaration, value);
         }
      }

      internal bool IsWrapper
      {
         get
         {
            return (m_props & SymbolProperty.IsWrapper) != 0;
         }

         set
         {
            m_props = m_props.SetFlag(SymbolProperty.IsWrapper, value);
         }
      }

      internal bool IsExternalApi
      {
         get
         {
            return (m_props & SymbolProperty.IsExternalApi) != 0;
         }

         set
         {
            // Turning this on also turns on IsWrapper; turning it off leaves IsWrapper as it was.
            if (value)
               IsWrapper = true;

            m_props = m_props.SetFlag(SymbolProperty.IsExternalApi, value);
         }
      }

      public bool HasExplicitVisibility
      {
         get
         {
            return (m_props & SymbolProperty.HasExplicitVisibility) != 0;
         }

         internal set
         {
            m_props = m_props.SetFlag(SymbolProperty.HasExplicitVisibility, value);
         }
      }

      public bool IsTaggedTestFunction
      {
         get
         {
            return (m_props & SymbolProperty.IsTaggedTestFunction) != 0;
         }

         // Set only inside the class, by ApplyXJEaseDocSettings once a test function tag is
         // accepted.
         private set
         {
            m_props = m_props.SetFlag(SymbolProperty.IsTaggedTestFunction, value);
         }
      }

      public bool IsDefault
      {
         get
         {
            return (m_props & SymbolProperty.IsDefaultTestListFunction) != 0;
         }

         // Starts true from the constructor and is then overwritten only by an accepted test
         // function tag.
         private set
         {
            m_props = m_props.SetFlag(SymbolProperty.IsDefaultTestListFunction, value);
         }
      }

      public bool PotentialTestFunction
      {
         get
         {
            return IsPotentialTestFunction(out string _);
         }
      }

      public bool IsTrstFunction
      {
         get
         {
            // Built-in functions are excluded, so only non-built-in GLOBAL functions with no
            // parameters at all qualify.
            return Visibility == Visibility.Global && Inputs.Count == 0 && Outputs.Count == 0 && !IsBuiltIn;
         }
      }

      public bool IsPostTestFunction
      {
         get
         {
            // Checks stop at the first failure: GLOBAL and not built in, then two inputs and no
            // outputs, then both inputs INT; GLOBAL f(INT a, INT b)() passes.
            if (Visibility != Visibility.Global || IsBuiltIn)
               return false;

            if (Inputs.Count != 2 || Outputs.Count != 0)
               return false;

            if (Inputs[0].Type != ExpressionType.Integer || Inputs[1].Type != ExpressionType.Integer)
               return false;

            return true;
         }
      }

      public override string ToString()
      {
         return ToString(includeScope: true);
      }

      public string ToString(bool includeScope)
      {
         var sb = new StringBuilder();

         // With includeScope the visibility, a space and any [DECL] or [DGLOBAL] markers are
         // added; without it only the name and the two parenthesised lists, each parameter
         // rendered by its own ToString and joined with ", ".
         if (includeScope)
            sb.Append(Visibility).Append(" ");

         sb.Append(Name).Append("(");
         sb.Append(Inputs.StringJoin(", "));
         sb.Append(")(");
         sb.Append(Outputs.StringJoin(", "));
         sb.Append(")");

         if (includeScope)
         {
            if (IsDeclaration)
               sb.Append(" [DECL]");

            if (IsDevicePublic)
               sb.Append(" [DGLOBAL]");
         }
         return sb.ToString();
      }

      internal IEnumerable<Warning> ApplyXJEaseDocSettings(XJEaseFunctionDocTagCollection functionDocTags)
      {
         var warnings = new List<Warning>();

         // Compared to the Null sentinel with ==; when they match, no tag is applied and an empty
         // list is returned.
         if (functionDocTags == XJEaseFunctionDocTagCollection.Null)
            return warnings;

         TestFunctionTag testFunction = functionDocTags.GetTag<TestFunctionTag>();

         if (testFunction != null)
         {
            // An ineligible function keeps its earlier test-list settings and gets only a warning
            // carrying the reason text.
            if (!IsPotentialTestFunction(out string reason))
            {
               warnings.Add(new Warning(WarningId.InvalidDocTagValue, Location, Name.Sanitise(),
                                                      new TagHelpLink<TestFunctionTag>(), reason));
            }
            else
            {
               IsTaggedTestFunction = true;
               // The tag's IsDefault replaces the true value set by the constructor.
               IsDefault = testFunction.IsDefault;

               if (testFunction.HasGroupName)
               {
                  // A blank or whitespace group name is reported and TaggedGroupName stays
                  // unchanged.
                  if (string.IsNullOrWhiteSpace(testFunction.GroupName))
                  {
                     warnings.Add(new Warning(WarningId.InvalidDocTagValue, Location, Name.Sanitise(),
                                                            new TagHelpLink<GroupnameTag>(), "No group name has been supplied for this test function."));
                  }
                  else
                  {
                     TaggedGroupName = testFunction.GroupName;
                  }
               }
            }
         }

         // Summary, devices and param tags are applied whether or not a test function tag was
         // accepted.
         SummaryTag summaryTag = functionDocTags.GetTag<SummaryTag>();

         if (summaryTag != null)
            TaggedDescription = summaryTag.Description;

         DevicesTag devicesTag = functionDocTags.GetTag<DevicesTag>();

         if (devicesTag != null)
            TaggedDevices = devicesTag.Devices;

         IReadOnlyList<ParamTag> paramTags = functionDocTags.GetTags<ParamTag>();

         //: Warn about duplicate parameter names.
         paramTags.GroupBy(t => t.Name).Where(g => g.Count() > 1).ForEach(g =>
          warnings.Add(new Warning(WarningId.InvalidDocTagValue, Location, g.Key.Sanitise(),
                       new TagHelpLink<ParamTag>(), "This parameter has been tagged more than once.")));

         foreach (ParamTag param in paramTags)
         {
            // Inputs are searched before outputs, so a name shared by an input and an output
            // resolves to the input.
            VariableSymbol input = Inputs.FirstOrDefault(x => x.Name == param.Name);
            VariableSymbol output = Outputs.FirstOrDefault(x => x.Name == param.Name);

            if (input == null && output == null)
            {
               warnings.Add(new Warning(WarningId.InvalidDocTagValue, Location, param.Name.Sanitise(),
                  new TagHelpLink<ParamTag>(), $"No matching parameter found in the parameters of function {Name}."));
               // An unmatched tag is reported and skipped, so its description is not stored
               // anywhere.
               continue;
            }

            VariableSymbol symbol = input ?? output;

            if (param.IsFilename)
            {
               // The type check avoids the InvalidOperationException that the IsFilename setter
               // throws for non-STRING variables.
               if (symbol.Type == ExpressionType.String)
               {
                  symbol.IsFilename = true;
               }
               else
               {
                  warnings.Add(new Warning(WarningId.InvalidDocTagContext, Location,
                     new TagHelpLink<FilenameTag>(), $"Parameter \"{param.Name}\" of function \"{Name}\" is not of type STRING, which is required for the parameter to be marked as a filename."));
               }
            }

            // The description is stored even when the filename marking was refused above.
            symbol.TaggedDescription = param.Description;
         }

         return warnings;
      }

      internal IEnumerable<Error> MatchArgumentTypes(FileLocation location, IReadOnlyList<FunctionParameterType> inputs, IReadOnlyList<FunctionParameterType> outputs,
                                                                           ErrorCategory errorCategory, bool isDeclaration = false)
      {
         // errors stays null unless ErrorList.Add fills it through the ref; a null list is
         // replaced by an empty sequence at the end.
         List<Error> errors = null;

         // Count mismatches return at once, because the per-index loops below assume both lists
         // have the same length.
         if (inputs.Count != Inputs.Count)
         {
            ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": Incorrect number of input arguments."));
            return errors;
         }

         if (outputs.Count != Outputs.Count)
         {
            ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": Incorrect number of output arguments."));
            return errors;
         }

         // At most one error per parameter, chosen in order: type mismatch, then width mismatch
         // only for declarations, then the array checks; e.g. a STRING argument for an INT
         // parameter reports only the type error.
         for (int i = 0; i < Inputs.Count; i++)
         {
            if (inputs[i].Type != Inputs[i].Type)
            {
               ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": argument for parameter '{Inputs[i].Name}' is of type {inputs[i].Type.GetOutputFormat()} rather than {Inputs[i].Type.GetOutputFormat()}."));
            }
            else if (isDeclaration && inputs[i].Width != Inputs[i].Width)
            {
               ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": argument for parameter '{Inputs[i].Name}' has a different width specified."));
            }
            else if (inputs[i].Type == ExpressionType.Array)
            {
               CheckArray(ref errors, errorCategory, location, inputs[i], Inputs[i]);
            }
         }

         for (int i = 0; i < Outputs.Count; i++)
         {
            if (outputs[i].Type != Outputs[i].Type)
            {
               ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": argument for parameter '{Outputs[i].Name}' is of type {outputs[i].Type.GetOutputFormat()} rather than {Outputs[i].Type.GetOutputFormat()}."));
            }
            else if (isDeclaration && outputs[i].Width != Outputs[i].Width)
            {
               ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": argument for parameter '{Outputs[i].Name}' has a different width specified."));
            }
            else if (outputs[i].Type == ExpressionType.Array)
            {
               CheckArray(ref errors, errorCategory, location, outputs[i], Outputs[i]);
            }
         }

         return errors ?? Enumerable.Empty<Error>();
      }

      private void CheckArray(ref List<Error> errors, ErrorCategory errorCategory, FileLocation location, FunctionParameterType param, VariableSymbol symbol)
      {
         try
         {
            // If this constructor throws ArrayExpressionException, the catch below reports that
            // the initialisation does not match.
            var arrayExpression = new ArrayExpression(symbol.ArrayType, symbol.Depth, param.ArrayInitialisation);

            ExpressionType arrayType;
            uint depth;

            // A depth of 0 is treated as unknown, so type and depth are taken from the expression
            // built from the initialisation instead of from the argument.
            if (param.Depth == 0)
            {
               arrayType = arrayExpression.Type;
               depth = arrayExpression.Depth;
            }
            else
            {
               arrayType = param.ArrayType;
               depth = param.Depth;
            }

            // With a parameter of INT depth 2: Unknown depth 1 passes, Unknown depth 3 fails, INT
            // depth 1 fails because a known type needs the same depth, and STRING depth 2 reaches
            // the type check below and fails there.
            if ((arrayType == ExpressionType.Unknown && depth > symbol.Depth) ||
               (arrayType != ExpressionType.Unknown && depth != symbol.Depth))
            {
               ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": argument for parameter '{symbol.Name}' has an invalid array depth."));
            }
            else if (arrayType != ExpressionType.Unknown && arrayType != symbol.ArrayType)
            {
               ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": argument for parameter '{symbol.Name}' is of array type {arrayType.GetOutputFormat()} rather than {symbol.ArrayType.GetOutputFormat()}."));
            }
         }
         catch (ArrayExpressionException)
         {
            ErrorList.Add(ref errors, MakeError(errorCategory, location, $"Function ", DisplayName, $": initialisation for parameter '{symbol.Name}' does not match function argument."));
         }
      }

      private static Error MakeError(ErrorCategory errorCategory, FileLocation location, params FormattableString[] messageParts)
      {
         // At least one part is required; FormattableMessage.Construct joins parts such as
         // "Function ", DisplayName and the detail text into a single message.
         if (messageParts.Length == 0)
            throw new ArgumentException("No message provided", nameof(messageParts));

         FormattableString message = FormattableMessage.Construct(messageParts);

         return new Error(errorCategory, location, message);
      }

      internal virtual FormattableString DisplayName
      {
         get
         {
            return $"'{Name}' (defined at {Location.ToLink():I})";
         }
      }

      internal void Resolved(CodeTypeDeclaration @class, CodeMemberMethod method)
      {
         // Nothing is checked here; AddOverload and ReapplyGlobalOverloads depend on CodeClass
         // being set by this call first.
         CodeClass = @class;
         CodeMethod = method;
      }

      internal void AddOverload(uint key, CodeMemberMethod method)
      {
         if (m_overloads == null)
            m_overloads = new Dictionary<uint, CodeMemberMethod>();

         // A repeated key replaces the method stored before.
         m_overloads[key] = method;

         //: We must add any new function overload methods explicitly to the class, as we
         //: are changing the CodeMemberMethod when overloading the function.
         if (!CodeClass.Members.Contains(method))
            CodeClass.Members.Add(method);
      }

      internal IReadOnlyDictionary<uint, CodeMemberMethod> Overloads
      {
         get
         {
            // Creates the dictionary on first read, so callers get an empty dictionary rather than
            // null.
            return m_overloads ?? (m_overloads = new Dictionary<uint, CodeMemberMethod>());
         }
      }

      internal void ReapplyGlobalOverloads(IReadOnlyDictionary<uint, CodeMemberMethod> overloads)
      {
         // overloads must not be empty, because First throws on an empty sequence. Only the first
         // method's parameter count is compared: e.g. 2 inputs and 1 output need 3 CodeDOM
         // parameters, otherwise nothing is applied.
         CodeMemberMethod first = overloads.Values.First();

         if (first.Parameters.Count != Inputs.Count + Outputs.Count)
            return;

         foreach (KeyValuePair<uint, CodeMemberMethod> kv in overloads)
         {
            // Keys already present keep their current method, and only missing keys are added
            // through AddOverload.
            if (m_overloads == null || !m_overloads.ContainsKey(kv.Key))
               AddOverload(kv.Key, kv.Value);
         }
      }

      /// <summary>
      /// Protected virtual, so derived symbols may change the rules that PotentialTestFunction and
      /// ApplyXJEaseDocSettings rely on. Checks stop at the first failure: accessibility, explicit
      /// visibility when there are inputs, INT or STRING inputs, one INT output.
      /// </summary>
      protected virtual bool IsPotentialTestFunction(out string reasonWhyNot)
      {
         if (Visibility != Visibility.Global && (Visibility != Visibility.Internal || !IsDevicePublic))
         {
            reasonWhyNot = "The specified test function must be globally accessible.";
            return false;
         }

         if (Inputs.Count != 0 && !HasExplicitVisibility)
         {
            reasonWhyNot = "The test function with input parameters must be explicitly declared to be GLOBAL.";
            return false;
         }

         if (Inputs.Any(x => x.Type != ExpressionType.Integer && x.Type != ExpressionType.String))
         {
            reasonWhyNot = "The input parameters for the test function must be either an INT or STRING.";
            return false;
         }

         if (Outputs.Count != 1 || Outputs[0].Type != ExpressionType.Integer)
         {
            reasonWhyNot = "The test function must have a single INT output.";
            return false;
         }

         reasonWhyNot = string.Empty;
         return true;
      }

      /// <summary>
      /// Zero-capacity list shared by every symbol created without inputs or outputs.
      /// </summary>
      private static readonly IReadOnlyList<VariableSymbol> EmptyArgs = new List<VariableSymbol>(0);
   }

   /// <summary>
   /// Equates function symbols by where they are declared, not by object identity.
   /// </summary>
   public class FunctionSymbolLocationComparer : IEqualityComparer<FunctionSymbol>
   {
      public FunctionSymbolLocationComparer()
      {
      }

      public bool Equals(FunctionSymbol x, FunctionSymbol y)
      {
         // Two nulls count as equal; a single null never equals a symbol.
         if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
            return true;

         if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            return false;

         bool subLineEqual = false;

         if (!x.Location.HasSubLocation && !y.Location.HasSubLocation)
         {
            subLineEqual = true;
         }
         else if (x.Location.HasSubLocation && y.Location.HasSubLocation)
         {
            if (x.Location.SubLocation.LineNumber == y.Location.SubLocation.LineNumber)
               subLineEqual = true;
         }

         return PathUtils.PathsEqual(x.Location.Path, y.Location.Path) &&
                x.Location.LineNumber == y.Location.LineNumber &&
                subLineEqual;
      }

      public int GetHashCode(FunctionSymbol sym)
      {
         // A null symbol hashes to 1.
         if (ReferenceEquals(sym, null))
            return 1;

         // Combines the path, hashed through PathUtils.PathComparer, with the line number of the
         // Innermost location.
         var hashCode = new HashCode();

         hashCode.Add(sym.Location.Path, PathUtils.PathComparer);
         hashCode.Add(sym.Location.Innermost.LineNumber);

         return hashCode.ToHashCode();
      }

      /// <summary>
      /// The comparer holds no state, so one shared instance is enough.
      /// </summary>
      public static readonly FunctionSymbolLocationComparer Instance = new FunctionSymbolLocationComparer();
   }
}
