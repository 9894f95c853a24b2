/*
 * Keeps the tree of scopes and symbols that XJEase analysis builds for one project, together with
 * the fixed set of builtin variables and functions that the code can use. A single global scope is
 * the root of the tree. OpenScope, OpenExistingScope and CloseScope move a CurrentScope cursor
 * down and up one visibility level at a time, and most add, find and record calls are forwarded to
 * whichever scope the cursor points at. The constructor does not create builtins; CreateBuiltins
 * adds them to the cursor's scope, and ResetCircuitFile replaces the root, carries the device-file
 * scopes over and runs it again. Overload tables can be saved with GetGlobalOverloads and restored
 * with ReapplyGlobalOverloads, and Verify walks the whole tree in builds where TESTING_ENABLED is
 * defined.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.Parser.DocTags;


namespace MELMELIA.XJEase.Symbols
{
    /// <summary>Represents symbols that are in scope for a particular circuit</summary>
    internal class SymbolTable
    {
        /// <summary>
        /// The project whose file name gives the root scope its location in CreateGlobalScope and
        /// identifies circuit scopes in IsCircuitScope. It is set once in the constructor and never
        /// reassigned.
        /// </summary>
        private readonly Project m_project;

        /// <summary>All circuit-wide symbols available for the circuit the code is running against</summary>
        public Scope GlobalScope { get; private set; }

        /// <summary>The visibility level of the current scope in which we are declaring symbols</summary>
        public Scope CurrentLocalScope => CurrentScope.GetAncestorScope(Visibility.Local) ?? throw new InvalidOperationException("No LOCAL scope open");

        /// <summary>The scope for XJEase code we are currently analysing</summary>
        public Scope CurrentScope { get; private set; }

        /// <summary>
        /// All scopes under consideration
        /// </summary>
        public IEnumerable<Scope> Scopes => GlobalScope.Scopes;

        /// <summary>
        /// All global variables under consideration
        /// </summary>
        public IEnumerable<GlobalVariableSymbol> GlobalVariables => GlobalScope.Variables
            .Cast<GlobalVariableSymbol>()
            .Where(v => (v.Type == ExpressionType.Integer || v.Type == ExpressionType.String) && !v.IsReadOnly);

        /// <summary>Tracks included device files</summary>
        public IncludeFiles Includes { get; }

        /// <summary>
        /// Create a new SymbolTable for the given <paramref name="project"/>.
        /// </summary>
        /// <param name="project">The project for which we want a SymbolTable</param>
        public SymbolTable(Project project)
        {
            m_project = project;
            // Both properties start on the same new root, so the cursor begins at global level. No
            // builtins are added here, so builtin names exist in the table only after
            // CreateBuiltins has run.
            CurrentScope = GlobalScope = CreateGlobalScope();
            // Includes is built from the project's Io object and lasts as long as the table. In
            // this class only RemoveDeviceFile changes it.
            Includes = new IncludeFiles(project.Io);
        }

        /// <summary>
        /// Open a new scope lower in the visibility hierarchy than the current scope
        /// </summary>
        /// <param name="startLocation">Source code location where the new scope is starting</param>
        /// <param name="level">The scope visibility level</param>
        /// <param name="type">Any special behaviour of the new scope</param>
        /// <returns>The newly opened scope, which is also saved in <see cref="CurrentScope"/></returns>
        /// <exception cref="ArgumentException">If the new scope's level is invalid in the current scope</exception>
        public Scope OpenScope(FileLocation startLocation, Visibility level, ScopeType type)
        {
            // The requested level must be exactly one step below the cursor's level in
            // Visibility's numeric order. Skipping a level, or opening at the cursor's own level,
            // is rejected. Scopes therefore form a strict ladder from Global downward, and each
            // open must be balanced by a CloseScope.
            if (CurrentScope.Level + 1 != level)
            {
                throw new ArgumentException($"Cannot create scope with level {level} beneath level {CurrentScope.Level}");
            }

            // The cursor's scope becomes the parent. The child is appended to that parent's
            // Children before the cursor moves, so it stays reachable from GlobalScope for
            // FindScopeForLocation, Verify and ResetCircuitFile even after it is closed.
            Scope newScope = new Scope(startLocation, level, CurrentScope, type);
            CurrentScope.Children.Add(newScope);
            // This assigns and returns in one step. The caller gets the same object that
            // CurrentScope now holds, and the matching CloseScope takes the cursor back to the
            // parent.
            return CurrentScope = newScope;
        }

        /// <summary>
        /// Return to an existing scope lower in the visibility hierarchy than the current scope
        /// </summary>
        /// <param name="startLocation">Source code location where the new scope is starting</param>
        /// <param name="level">The scope visibility level</param>
        /// <param name="type">Any special behaviour of the new scope</param>
        /// <returns>The existing scope, which is also saved in <see cref="CurrentScope"/></returns>
        /// <exception cref="ArgumentException">If the new scope's level is invalid in the current scope</exception>
        public Scope OpenExistingScope(FileLocation startLocation, Visibility level, ScopeType type)
        {
            // The same one-level-down rule as in OpenScope. It is checked here as well because a
            // reused child is entered directly, without passing through OpenScope's check.
            if (CurrentScope.Level + 1 != level)
            {
                throw new ArgumentException($"Cannot create scope with level {level} beneath level {CurrentScope.Level}");
            }

            // Whether a child is reused depends on its IsMatch over location, level and type. Only
            // the cursor's direct children are searched, and the first match wins. Analysing the
            // same code again therefore re-enters the scope built last time instead of appending a
            // second copy.
            var existingScope = CurrentScope.Children.FirstOrDefault(sc => sc.IsMatch(startLocation, level, type));
            if (existingScope == null)
            {
                // When nothing matches, this falls back to creating and appending a new child.
                // OpenScope repeats the level check, which passes because it was just tested.
                return OpenScope(startLocation, level, type);
            }

            // Unlike OpenScope, nothing is appended here. The reused scope keeps whatever children
            // and symbols it already holds, and anything added next is added on top of them.
            CurrentScope = existingScope;
            return existingScope;
        }

        /// <summary>
        /// Close the current scope, returning to the next parent scope.
        /// </summary>
        /// <param name="endLine">The line number in the source file where the scope is ending</param>
        public void CloseScope(int endLine)
        {
            // The root has no parent. Refusing here stops CurrentScope from becoming null when
            // opens and closes are not balanced.
            if (CurrentScope.Level == Visibility.Global)
            {
                throw new InvalidOperationException("Cannot close global scope");
            }

            // Close runs on the scope being left, before the cursor moves, so the end line is
            // recorded on that scope and not on its parent.
            CurrentScope.Close(endLine);
            // Only the cursor moves. The closed scope stays in its parent's Children, so it can be
            // found later and re-entered with OpenExistingScope.
            CurrentScope = CurrentScope.Parent;
        }

        /// <summary>
        /// Close the current scope, and any parent that has a visibility level lower than or equal to the given level
        /// </summary>
        /// <param name="endLine">The line number in the source file where the scope is ending</param>
        public void CloseScopes(Visibility downTo, int endLine = 0)
        {
            // Closes one level on each pass until the cursor is at downTo or shallower. For
            // example, with the cursor two levels below downTo, CloseScope runs twice, both times
            // with the same endLine (0 when omitted). If the cursor is already at or above downTo,
            // nothing happens. A downTo below Global would reach the root and make CloseScope
            // throw.
            while (CurrentScope.Level > downTo)
            {
                CloseScope(endLine);
            }
        }

        /// <summary>
        /// Add a symbol corresponding to a variable declaration to the current scope
        /// </summary>
        /// <param name="decl">The symbol</param>
        public void AddVariableDeclaration(VariableSymbol decl)
        {
            // The symbol goes into the cursor's scope, not into a scope chosen by its own
            // Visibility, so the caller must have the right scope open first. Verify reports
            // variables whose visibility is deeper than the level of the scope that holds them.
            CurrentScope.AddVariable(decl);
        }

        /// <summary>Add variable symbols corresponding to bus declarations to current scope</summary>
        public void AddBusDeclarations(IEnumerable<VariableSymbol> symbols)
        {
            // The whole batch is passed to the cursor's scope in one AddBusses call. FindBus is
            // the matching lookup.
            CurrentScope.AddBusses(symbols);
        }

        /// <summary>
        /// Add a symbol corresponding to a function declaration to the current scope
        /// </summary>
        /// <param name="function">The symbol</param>
        public void AddFunctionDeclaration(FunctionSymbol function)
        {
            // Only Global and Device (Internal) levels are accepted here. None and LOCAL-level
            // function declarations throw.
            if (function.Visibility < Visibility.Global || function.Visibility > Visibility.Internal)
            {
                // The check happens before anything is added, so a rejected symbol leaves the
                // scope unchanged.
                throw new ArgumentException($"Invalid function visibility: {function.Visibility}");
            }

            // Every builtin function, including _SAFE, arrives through here. They therefore land
            // in whatever scope is current when CreateBuiltins runs, and several entries may share
            // one XJEase name as overloads.
            CurrentScope.AddFunction(function);
        }

        /// <summary>Remove function from the current scope</summary>
        public void RemoveFunction(FunctionSymbol function)
        {
            // The call targets the cursor's scope, so the scope that received the symbol through
            // AddFunctionDeclaration should be the current one when it is removed.
            CurrentScope.RemoveFunction(function);
        }

        /// <summary>
        /// Find the deepest scope enclosing the given file location
        /// </summary>
        /// <param name="location">File location to search for in the scope hierarchy</param>
        /// <returns>The <see cref="Scope"/> enclosing the location same as or further down in the hierarchy than <paramref name="location"/>, or <see langword="null"/> if no scope encloses the location</returns>
        public Scope FindScopeForLocation(FileLocation location)
        {
            // The search starts from the root, not from the cursor, so the result does not depend
            // on which scope happens to be open.
            return GlobalScope.FindScopeForLocation(location);
        }

        /// <summary>
        /// Find a function <see cref="FunctionSymbol"/> with the specified name in the current scope, or any of its ancestors
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>The matching functions, if found; <see langword="null"/> otherwise</returns>
        /// <remarks>
        /// Builtin functions can be defined at multiple scope levels, meaning this method may return more than one <see cref="FunctionSymbol"/>.
        /// Also, user defined functions can have more than one <see cref="FunctionSymbol"/> if they are overloaded.
        /// </remarks>
        public IEnumerable<FunctionSymbol> FindFunction(string name)
        {
            // The lookup starts at the cursor's scope. Overloads and builtins can yield several
            // symbols for one name, and the caller chooses among them.
            return CurrentScope.FindFunction(name);
        }

        /// <summary>
        /// Find a variable <see cref="VariableSymbol"/> with the specified name in the current scope, or any of its ancestors
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>The matching variable, if found; <see langword="null"/> otherwise</returns>
        public VariableSymbol FindVariable(string name)
        {
            // The lookup starts at the cursor, so the same name can resolve to different symbols
            // depending on which scope is open when this is called.
            return CurrentScope.FindVariable(name);
        }

        /// <summary>
        /// Find a bus <see cref="VariableSymbol"/> with the specified name in the current scope, or any of its ancestors
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>The matching bus, if found; <see langword="null"/> otherwise</returns>
        public VariableSymbol FindBus(string name)
        {
            // Bus names go through the scope's FindBus, not FindVariable, again starting from the
            // cursor's scope.
            return CurrentScope.FindBus(name);
        }

        /// <summary>
        /// Find a function <see cref="FunctionSymbol"/> with the specified name and visibility in the current scope
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <param name="level">Visibility of the function</param>
        /// <returns>The matching Xjase functions, if found; <see langword="null"/> otherwise</returns>
        /// <remarks>
        /// Builtin functions can be defined at multiple scope levels, meaning this method may return more than one <see cref="FunctionSymbol"/>.
        /// Also, user defined functions can have more than one <see cref="FunctionSymbol"/> if they are overloaded.
        /// </remarks>
        public IEnumerable<FunctionSymbol> GetFunction(string name, Visibility level)
        {
            // Unlike FindFunction, this takes a visibility level as well as the name, so callers
            // can ask for one level's symbols only.
            return CurrentScope.GetFunction(name, level);
        }

        /// <summary>
        /// Find a variable <see cref="VariableSymbol"/> with the specified name and visibility in the current scope
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <param name="level">Visibility of the variable</param>
        /// <returns>The matching variable, if found; <see langword="null"/> otherwise</returns>
        public VariableSymbol GetVariable(string name, Visibility level)
        {
            // CircuitName's getter and setter use this with Visibility.Global, whatever scope the
            // cursor is on at the time.
            return CurrentScope.GetVariable(name, level);
        }

        ///<summary>Record a function call</summary>
        public void RecordFunctionCall(FunctionCallSite call)
        {
            // The call site is stored on the cursor's scope, so it is attributed to the code
            // region being analysed at that moment.
            CurrentScope.RecordFunctionCall(call);
        }

        /// <summary>Record where a variable is used</summary>
        /// <param name="symbol">The variable symbol</param>
        /// <param name="lineNumber">The line number at which the variable was referenced</param>
        public void RecordVariableReference(VariableSymbol symbol, int lineNumber)
        {
            // The same rule as for function calls: the reference and its line belong to the
            // cursor's scope, whichever scope declared the symbol.
            CurrentScope.RecordVariableReference(symbol, lineNumber);
        }

        /// <summary>
        /// Record usage of a file from an IOFILE_READ, IOFILE_WRITE, INCLUDE or INCLUDE_ON_DEMAND directive
        /// </summary>
        public void RecordFileUse(string filename)
        {
            // The file is recorded by name on the cursor's scope only.
            CurrentScope.RecordFileUse(filename);
        }

        /// <summary>
        /// Find the <see cref="Scope"/> corresponding to the given device file
        /// </summary>
        public Scope FindDeviceFileScope(DeviceFile df)
        {
            // The match is made on the device file's ProjectFileName.
            string filename = df.FileName.ProjectFileName;
            // Only the root's direct children are searched, using PathsEqual rather than plain
            // string equality. The first matching child is returned, or null when no child
            // matches.
            return GlobalScope.Children.FirstOrDefault(c => c.Filename.PathsEqual(filename));
        }

        /// <summary>
        /// Detaches the device file's scope from the root, then drops the file from Includes. The
        /// Includes removal runs even when no scope was found, so both calls leave the table
        /// without that file.
        /// </summary>
        public void RemoveDeviceFile(DeviceFile df)
        {
            Scope firstScope = FindDeviceFileScope(df);
            if (firstScope != null)
            {
                // Only the first matching child is removed. The cursor is not moved by this
                // method.
                GlobalScope.Children.Remove(firstScope);
            }
            Includes.RemoveDeviceFile(df.FileName);
        }

        /// <summary>
        /// Reset the circuit file by starting a new global scope, removing any scope added by circuit files and copying non-circuit scopes to the new global scope
        /// </summary>
        public void ResetCircuitFile(CircuitCodeGenerator codeGen)
        {
            // The old root keeps its own variables and functions. None of them, builtins included,
            // carry over to the new root.
            var oldGlobalScope = GlobalScope;
            // A fresh root with no symbols. Builtins are recreated on it once the cursor has been
            // moved there.
            var newGlobalScope = CreateGlobalScope();
            // Copying non-circuit device scopes to new global scope
            var nonCircuitDeviceScopes = oldGlobalScope.Children.Where(sc => !IsCircuitScope(sc));
            // The Where query is deferred. It is evaluated here and again by AddRange, both times
            // over the old root's Children, which do not change in between. The predicate reads
            // only Level and Filename, so reparenting inside this loop does not change which
            // scopes it yields.
            foreach (var scope in nonCircuitDeviceScopes)
            {
                // Each kept scope now points at the new root, so CloseScope and ancestor lookups
                // made from inside it reach the new global symbols.
                scope.Parent = newGlobalScope;
            }
            // Circuit scopes (Internal level, with the project's own file name) are left behind
            // with the old root, along with their test-list children. Every other child of the old
            // root moves across in its original order.
            newGlobalScope.Children.AddRange(nonCircuitDeviceScopes);

            // Setting the new global scope as the scope for both CurrentScope and GlobalScope
            CurrentScope = GlobalScope = newGlobalScope;

            // Creating builtins in new global scope
            CreateBuiltins(codeGen);
        }

        internal Dictionary<string, IReadOnlyDictionary<uint, CodeMemberMethod>> GetGlobalOverloads()
        {
            // Maps each function name to its overload table, a read-only dictionary keyed by
            // unsigned numbers and holding generated CodeDom methods. Only functions of Global
            // visibility that have at least one overload are kept.
            var functionOverloads = new Dictionary<string, IReadOnlyDictionary<uint, CodeMemberMethod>>();
            foreach (var globalFunction in GlobalScope.Functions)
            {
                // Functions held by the root whose own Visibility is not Global are skipped.
                if (globalFunction.Visibility == Visibility.Global)
                {
                    var overloads = globalFunction.Overloads;
                    // Empty tables are left out, so a name missing from the result had nothing to
                    // restore.
                    if (overloads.Any())
                    {
                        // Dictionary.Add throws ArgumentException on a repeated key. Two
                        // Global-visibility symbols with the same name that both have overloads
                        // would therefore make this throw.
                        functionOverloads.Add(globalFunction.Name, overloads);
                    }
                }
            }
            return functionOverloads;
        }

        internal void ReapplyGlobalOverloads(Dictionary<string, IReadOnlyDictionary<uint, CodeMemberMethod>> functionOverloads)
        {
            // Each saved name is looked up on the current root, which after ResetCircuitFile is a
            // different object from the one the table was read from.
            foreach (var record in functionOverloads)
            {
                // Only the first symbol found for the name receives the table. Other symbols with
                // the same name are left unchanged.
                FunctionSymbol functionSymbol = GlobalScope.FindFunction(record.Key).FirstOrDefault();
                // When FirstOrDefault finds no symbol for a name, the null-conditional call skips
                // it, so names that are no longer declared are ignored.
                functionSymbol?.ReapplyGlobalOverloads(record.Value);
            }
        }

        /// <summary>
        /// Remove any Test List scopes from the global scope
        /// </summary>
        public void RemoveAllTestListScopes()
        {
            // Takes the first root child that is at Internal level with ScopeType.Circuit.
            // Test-list scopes are looked for only among that scope's direct children.
            var circuitScope = GlobalScope.Children.FirstOrDefault(sc => sc.Level == Visibility.Internal && sc.Type == ScopeType.Circuit);
            // It is valid for a circuit file to not contain any code
            if (circuitScope == null)
            {
                return;
            }
            // Walking from the end keeps the indices of unvisited children valid after RemoveAt.
            // For children [T, X, T], where T is a test list: i=2 removes the last, i=1 keeps X,
            // and i=0 removes the first, leaving [X]. A forward loop would skip whichever element
            // slid into a removed slot.
            for (int i = circuitScope.Children.Count - 1; i >= 0; i--)
            {
                if (circuitScope.Children[i].Type == ScopeType.TestList)
                {
                    circuitScope.Children.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Create variables for each config variable in the given file
        /// </summary>
        public void CreateConfigVariables(DeviceFile deviceFile, CodeGenerator codeGen)
        {
            // With no configuration entries, no symbols are created and codeGen is not asked for
            // any names.
            if (deviceFile.Configuration.Count == 0)
            {
                return;
            }

            foreach (var config in deviceFile.Configuration)
            {
                // Only a String base type gives a string symbol. Every other base type is declared
                // as Integer.
                var type = config.Type.BaseType == VariableType.String ? ExpressionType.String : ExpressionType.Integer;
                // Each symbol has Internal visibility, is located at the device file's
                // ProjectFileName, and gets its generated name from codeGen before it is added.
                var symbol = VariableSymbolFactory.MakeSymbol(config.Name, type, Visibility.Internal, null, 0, ExpressionType.Integer, 0, new FileLocation(deviceFile.FileName.ProjectFileName))
                    .AssignCodeName(codeGen);
                // The symbol is added through AddVariableDeclaration, so it lands in the cursor's
                // scope. The device file's scope must be current for these variables to belong to
                // it.
                AddVariableDeclaration(symbol);
            }
        }

        /// <summary>
        /// A root sits at Global level with no parent and type Circuit, and is located at the
        /// project's own file. The constructor and ResetCircuitFile both build their roots here.
        /// </summary>
        private Scope CreateGlobalScope() =>
            new Scope(new FileLocation(m_project.FileName), Visibility.Global, null, ScopeType.Circuit);

        /// <summary>
        /// Create <see cref="Scope"/>s and <see cref="IXJEaseSymbol"/>s for XJEase "builtin" functions and variables
        /// </summary>
        public void CreateBuiltins(CircuitCodeGenerator codeGen)
        {
            // Globals come first, then the builtin functions, then the test-list _SAFE function,
            // all added to the cursor's scope. ResetCircuitFile calls this right after moving the
            // cursor to its new root.
            CreateBuiltinGlobals();
            CreateBuiltinFunctions(codeGen);
            CreateTestListSafeFunction(codeGen);
        }

        /// <summary>
        /// Create a synthetic <c>_SAFE</c> function to be used only in <c>TEST_LIST</c> code
        /// </summary>
        private void CreateTestListSafeFunction(CodeGenerator codeGen)
        {
            // _SAFE takes a single Local integer named result, whose generated name codeGen
            // assigns.
            var args = new[]
            {
                VariableSymbolFactory.MakeInt("result", Visibility.Local).AssignCodeName(codeGen),
            };

            // Built from BuiltinTestFunction.Safe.Function with no compat version.
            // IsTestListFunction is set, as it is on the parameterless CONNTEST and the option
            // forms of RUNSTAPL and RUNSVF.
            var builtin = new BuiltinFunctionSymbol(BuiltinTestFunction.Safe.Function, compatVersion: null, "_SAFE", null, args)
            {
                IsTestListFunction = true,
            };

            // The doc-tag settings are applied before the symbol is declared, so it is fully
            // configured when it enters the scope.
            ApplyTestFunctionTag(builtin);

            // Goes through AddFunctionDeclaration, so its Visibility must pass the
            // Global-to-Internal range check there.
            AddFunctionDeclaration(builtin);
        }

        /// <summary>
        /// Apply the <c>@xjease_function</c> tag (if it's present in <paramref name="symbol"/>) to the provided <paramref name="symbol"/> instance.
        /// </summary>
        private static void ApplyTestFunctionTag(FunctionSymbol symbol)
        {
            // A new collection is made on each call and placed at the symbol's location.
            // CreateBuiltinFunctions instead shares one collection placed at FileLocation.Empty.
            var docTagCollection = new XJEaseFunctionDocTagCollection
            {
                Location = symbol.Location
            };

            // A single test-function tag, carrying the one argument defaultenabled, is the
            // collection's whole content.
            var tag = docTagCollection.CreateSubNode<TestFunctionTag>(symbol.Location);
            tag.AddArgument("defaultenabled");

            // Validate runs before the settings are copied onto the symbol, so the symbol only
            // ever receives a validated collection.
            docTagCollection.Validate();
            symbol.ApplyXJEaseDocSettings(docTagCollection);
        }

        /// <summary>
        /// Return the value of the hidden variable that will be assigned to
        /// MELMELIA_VERSION built in.
        /// </summary>
        private static IntValue GetVersionConstantValue()
        {
            // Packs four version fields into one 64-bit number, 16 bits each, with Major in the
            // highest bits. For fields 1, 2, 3 and 4 the result is 0x0001000200030004. Each field
            // is masked to its low 16 bits before shifting, so a field of 70000 (0x11170) keeps
            // only 0x1170, which is 4464, instead of spilling into the field above it.
            ulong encoded = (((ulong)MelmeliaVersion.Current.Major & 0xffff) << 48) |
                (((ulong)MelmeliaVersion.Current.Minor & 0xffff) << 32) |
                (((ulong)MelmeliaVersion.Current.Build & 0xffff) << 16) |
                ((ulong)MelmeliaVersion.Current.Revision & 0xffff);

            // The packed value is wrapped with a width argument of 64, matching the four 16-bit
            // fields.
            return new IntValue(encoded, 64);
        }

        /// <summary>
        /// Create a <see cref="VariableSymbol"/> instance for a builtin that
        /// will act as a constant.
        /// </summary>
        /// <param name="visibility">The Scope visibility for the
        /// builtin symbol. This will often be
        /// <see cref="Visibility.Global"/> for global builtins, but other
        /// scopes are possible, such as <see cref="Visibility.Device"/> for
        /// variables that change per device file under test</param>
        /// <para>
        /// All other parameters match those of
        /// <see cref="CreateBuiltin"/>.
        /// </para>
        private void CreateConstantBuiltin(
            string xjeaseName,
            string codeName,
            ExpressionType type,
            IXJEaseValue value,
            Visibility visibility,
            XJEaseCompatVersion version)
        {
            // The three Create*Builtin helpers build the symbol the same way and differ only in
            // the flag they set next.
            var symbol = CreateBuiltin(
                xjeaseName, codeName, type, value, visibility, version);

            // The constant builtins are CIRCUIT_NAME, the STAPL and SVF AUTOSKEW and RESET values,
            // and MELMELIA_VERSION.
            symbol.IsConstant = true;
            // The symbol is added to the cursor's scope whatever the visibility argument says, so
            // the receiving scope is decided by whichever scope is open.
            CurrentScope.AddVariable(symbol);
        }

        /// <summary>
        /// Create a <see cref="VariableSymbol"/> instance for a builtin that
        /// can't be directly changed by the user.
        /// </summary>
        /// <param name="visibility">The Scope visibility for the
        /// builtin symbol. This will often be
        /// <see cref="Visibility.Global"/> for global builtins, but other
        /// scopes are possible, such as <see cref="Visibility.Device"/> for
        /// variables that change per device file under test</param>
        /// <para>
        /// All other parameters match those of
        /// <see cref="CreateBuiltin"/>.
        /// </para>
        private void CreateReadOnlyBuiltin(
            string xjeaseName,
            string codeName,
            ExpressionType type,
            IXJEaseValue value,
            Visibility visibility,
            XJEaseCompatVersion version)
        {
            // Same construction as the constant and mutable helpers.
            var symbol = CreateBuiltin(
                xjeaseName, codeName, type, value, visibility, version);

            // IsReadOnly is one of the two conditions GlobalVariables filters on, so builtins made
            // here never appear in that list.
            symbol.IsReadOnly = true;
            // Added to the cursor's scope, like the other two helpers.
            CurrentScope.AddVariable(symbol);
        }

        /// <summary>
        /// Create a <see cref="VariableSymbol"/> instance for a builtin that
        /// can be changed by the user.
        /// </summary>
        /// <param name="visibility">The Scope visibility for the
        /// builtin symbol. This will often be
        /// <see cref="Visibility.Global"/> for global builtins, but other
        /// scopes are possible, such as <see cref="Visibility.Device"/> for
        /// variables that change per device file under test</param>
        /// <para>
        /// All other parameters match those of
        /// <see cref="CreateBuiltin"/>.
        /// </para>
        private void CreateMutableBuiltin(
            string xjeaseName,
            string codeName,
            ExpressionType type,
            IXJEaseValue value,
            Visibility visibility,
            XJEaseCompatVersion version)
        {
            // Same construction as the other two helpers.
            var symbol = CreateBuiltin(
                xjeaseName, codeName, type, value, visibility, version);

            // Among the global builtins, only *CONNTEST_PARM* and SERIAL_NUMBER are made this way.
            symbol.IsMutable = true;
            // Added to the cursor's scope, like the other two helpers.
            CurrentScope.AddVariable(symbol);
        }

        /// <summary>
        /// Create and return a <see cref="VariableSymbol"/> instance for a
        /// generic builtin.
        /// </summary>
        /// <param name="xjeaseName">The name of the variable in XJEase code</param>
        /// <param name="codeName">The name of the variable in generated code</param>
        /// <param name="type">The type of the variable</param>
        /// <param name="value">The initial value of the variable, or null</param>
        /// <param name="visibility">The Scope visibility for the
        /// builtin symbol. This will often be
        /// <see cref="Visibility.Global"/> for global builtins, but other
        /// scopes are possible, such as <see cref="Visibility.Device"/> for
        /// variables that change per device file under test</param>
        /// <param name="version">The minimum XJPack version required by code
        /// using this builtin</param>
        /// <returns><see cref="VariableSymbol"/> instance with the matching
        /// values</returns>
        private static VariableSymbol CreateBuiltin(
            string xjeaseName,
            string codeName,
            ExpressionType type,
            IXJEaseValue value,
            Visibility visibility,
            XJEaseCompatVersion version)
        {
            // The factory receives the XJEase name, type, visibility and initial value, two zero
            // arguments, and the compat version as introduced.
            var symbol = VariableSymbolFactory.MakeSymbol(
                xjeaseName, type, visibility, value, 0, 0, introduced: version);

            // CodeName is set directly to the fixed name the caller gives, instead of being
            // assigned by a code generator. Generated code can therefore refer to builtins by
            // stable names such as CircuitName or SerialNumber.
            symbol.CodeName = codeName;
            return symbol;
        }

        /// <summary>
        /// Conditional: calls to this method are compiled away unless TESTING_ENABLED is defined
        /// where the call is made.
        /// </summary>
        [Conditional("TESTING_ENABLED")]
        private static void ValidateBuiltin(
            string xjeaseName,
            ExpressionType type,
            IXJEaseValue value)
        {
            // Compares the initial value's runtime type with the declared expression type. For
            // each type, both the plain value class and its builder class are accepted.
            switch (type)
            {
                case ExpressionType.Integer:
                    Trace.Assert(
                        value is IntValue || value is IntValueBuilder,
                        $"Value for builtin {xjeaseName} is correct type");
                    break;

                case ExpressionType.String:
                    Trace.Assert(
                        value is StringValue || value is StringValueBuilder,
                        $"Value for builtin {xjeaseName} is correct type");
                    break;

                // Invalid, Bus and every other type are never valid for a builtin variable, so
                // Trace.Fail is raised whatever the value is.
                case ExpressionType.Invalid:
                case ExpressionType.Bus:
                default:
                    Trace.Fail($"{type} is an invalid type for builtin {xjeaseName}");
                    break;
            }
        }

        /// <summary>
        /// Conditional, like ValidateBuiltin: when TESTING_ENABLED is not defined at the call site,
        /// calls to Verify disappear.
        /// </summary>
        [Conditional("TESTING_ENABLED")]
        internal void Verify()
        {
            // The root is checked against Global, and each child afterwards against its own Level.
            Verify(GlobalScope, Visibility.Global);
        }

        [Conditional("TESTING_ENABLED")]
        private void Verify(Scope scope, Visibility level)
        {
            // Every input and output of every function in the scope must be Local and of type
            // String or Integer.
            foreach (var function in scope.Functions)
            {
                foreach (var arg in function.Inputs.Concat(function.Outputs))
                {
                    if (arg.Visibility != Visibility.Local)
                    {
                        Trace.Fail($"Function argument '{function.Name}.{arg.Name}' has visibility {arg.Visibility} rather than {Visibility.Local}");
                    }
                    // Array, bus, file and invalid types all fall into the failing branch.
                    switch (arg.Type)
                    {
                        case ExpressionType.String:
                        case ExpressionType.Integer:
                            break;
                        case ExpressionType.StringArray:
                        case ExpressionType.IntegerArray:
                        case ExpressionType.Invalid:
                        case ExpressionType.Bus:
                        case ExpressionType.File:
                        default:
                            Trace.Fail($"Function argument '{function.Name}.{arg.Name}' has unexpected type {arg.Type}");
                            break;
                    }
                }
            }
            // A variable may not have a visibility deeper than the level it is checked against,
            // except External and Undefined, which are allowed at any level.
            foreach (var symbol in scope.Variables)
            {
                if (symbol.Visibility > level &&
                    symbol.Visibility != Visibility.External &&
                    symbol.Visibility != Visibility.Undefined)
                {
                    Trace.Fail($"Variable '{symbol.Name}' with visibility {symbol.Visibility} exists at level {level}");
                }
            }
            // The recursion goes depth-first over the whole tree, so one call to Verify covers
            // every scope reachable from the root.
            foreach (var child in scope.Children)
            {
                Verify(child, child.Level);
            }
        }

        /// <summary>
        /// Sets up builtin functions for the given symbol table
        /// </summary>
        private void CreateBuiltinFunctions(CodeGenerator codeGen)
        {
            // One tag collection, with no source location, is shared by the three builtins flagged
            // as test-list functions: the parameterless CONNTEST and the option forms of RUNSTAPL
            // and RUNSVF.
            var builtinTestFunctionTagCollection = new XJEaseFunctionDocTagCollection();

            // The collection holds one test-function tag with the argument defaultenabled, the
            // same content ApplyTestFunctionTag builds for _SAFE.
            var tag = builtinTestFunctionTagCollection.CreateSubNode<TestFunctionTag>(FileLocation.Empty);
            tag.AddArgument("defaultenabled");

            // Validated once, before any symbol copies its settings.
            builtinTestFunctionTagCollection.Validate();

            // One empty array is reused for every declaration that has no inputs or no outputs.
            var none = Array.Empty<VariableSymbol>();

            // Each helper makes a new argument symbol and has codeGen assign its generated name,
            // so no two declarations share an argument object. String, integer, file, filename and
            // string-array arguments are Local.
            VariableSymbol StringArg(string name) => VariableSymbolFactory.MakeString(name, Visibility.Local).AssignCodeName(codeGen);
            VariableSymbol IntArg(string name) => VariableSymbolFactory.MakeInt(name, Visibility.Local).AssignCodeName(codeGen);
            VariableSymbol FileArg(string name) => VariableSymbolFactory.MakeFile(name, Visibility.Local).AssignCodeName(codeGen);
            VariableSymbol FilenameArg(string name) => VariableSymbolFactory.MakeFilename(name, Visibility.Local).AssignCodeName(codeGen);
            // String-array arguments pass 1 as the factory's extra argument.
            VariableSymbol StringArrayArg(string name) => VariableSymbolFactory.MakeStringArray(name, Visibility.Local, 1).AssignCodeName(codeGen);
            // Bus and input-value arguments are External, not Local. These are the only argument
            // kinds here that are not Local.
            VariableSymbol BusArg(string name) => VariableSymbolFactory.MakeBusRef(name, Visibility.External).AssignCodeName(codeGen);
            VariableSymbol InputValueArg(string name) => VariableSymbolFactory.MakeInputValue(name, Visibility.External).AssignCodeName(codeGen);

            //== Function Queries
            GetDeviceType();
            // Functions are declared in the order of this list. Overloads of one name, such as the
            // two GET_NET_FROM_PIN forms, are added one after another and stay separate symbols in
            // the scope.
            GetNetFromPinBus();
            GetNetFromPinString();
            GetPin();
            GetPinCountOnDevice();
            GetPinOnDevice();
            GetPinCountOnNet();
            GetPinOnNet();
            GetPinInfoBus();
            GetPinInfoString();
            Pinnum();
            // READABLE, then the three WRITEABLE overloads: bus only, bus plus integer, and bus
            // plus input value.
            Readable();
            Writeable();
            WriteableIntValue();
            WriteableInputValue();
            AbsolutePath();
            // File functions follow. FEOF and FERROR each have a bare form and a file-handle form,
            // and FWRITE has integer and string forms.
            Fclose();
            Feof();
            FeofFile();
            Ferror();
            FerrorFile();
            Fexists();
            Fgeti();
            Fgets();
            Flock();
            Fopen();
            Fseek();
            Ftell();
            Funlock();
            FwriteInt();
            FwriteString();
            // Link-printing functions: each singular name has a one-argument form and a
            // text-plus-reference form, and each plural name takes text and a string array.
            PrintDeviceLink();
            PrintDeviceLinkText();
            PrintDevicesLink();
            PrintNetLink();
            PrintNetLinkText();
            PrintNetsLink();
            PrintPinLink();
            PrintPinLinkText();
            PrintPinsLink();
            // The test-details group follows the same pattern as the print links, headed by
            // TEST_SUMMARY.
            TestSummary();
            TestDetailsDeviceLink();
            TestDetailsDeviceLinkText();
            TestDetailsDevicesLink();
            TestDetailsNetLink();
            TestDetailsNetLinkText();
            TestDetailsNetsLink();
            TestDetailsPinLink();
            TestDetailsPinLinkText();
            TestDetailsPinsLink();
            // Chain, connection-test, frequency, BSDL and JTAG queries, with CONNTEST in three
            // forms.
            CheckChain();
            Conntest();
            ConntestDebugLevel();
            ConntestCounts();
            ConntestResult();
            GetFreq();
            GetBrokenChainDetection();
            SetBrokenChainDetection();
            GetBsdlIdcode();
            GetBsdlIrCapture();
            GetBsdlIrLength();
            IsBsdlInstructionSupported();
            GetBsdlOpcode();
            GetJtagDevice();
            GetJtagDeviceCount();
            // The four SWD functions close the query group.
            SwdRawReceive();
            SwdRawSend();
            SwdRead();
            SwdWrite();

            // == System Functions
            Alert();
            // System functions begin here, after ALERT.
            Format();
            Getkey();
            GetOscOutputFrequency();
            Inputbox();
            InputboxCancel();
            InputboxImage();
            InputboxImageCancel();
            Messagebox();
            MessageboxImage();
            MessageboxAsync();
            MessageboxAsyncImage();
            NanoSleep();
            Now();
            // RUNSTAPL and RUNSVF each have a plain form and an options form, and only the options
            // forms are test-list functions.
            RunStapl();
            RunStaplOptions();
            RunSvf();
            RunSvfOptions();
            Sleep();
            // Eight dialog declarations: open and save, each with or without an initial path and
            // with or without a cancelled output.
            OpenFileDialog();
            OpenFileDialogPath();
            OpenFileDialogCancel();
            OpenFileDialogPathCancel();
            SaveFileDialog();
            SaveFileDialogPath();
            SaveFileDialogCancel();
            SaveFileDialogPathCancel();
            SystemCommand();
            Waitkey();
            // Character and number conversions, all taking one argument and returning one result.
            Asc();
            Bin();
            Char();
            Dec();
            Hex();
            Log();
            Strtoint();
            // Three queries keyed by a function name.
            HasPassed();
            HasRun();
            ResultOf();

            // The local functions below are declared after the calls that use them. C# allows this
            // because local functions can be called from anywhere in their enclosing method.
            void GetDeviceType()
            {
                // The first string is the XJEase name. The next two are further names the symbol
                // carries, here CircuitQuery and GetDeviceType, followed by the input and output
                // arguments.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_DEVICE_TYPE", "CircuitQuery", "GetDeviceType",
                    new[] { StringArg("deviceRef") }, new[] { StringArg("result") })
                {
                    // CompatVersion records the compat level of the declaration, and
                    // OriginallyInExpression is one of three Originally* flags. Which flags a
                    // declaration sets varies from overload to overload.
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void GetNetFromPinBus()
            {
                // Bus form of GET_NET_FROM_PIN, with no CompatDescription.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_NET_FROM_PIN", "CircuitQuery", "GetNetFromPin",
                    new[] { BusArg("bus") }, new[] { StringArg("netName") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_1,
                    OriginallyInExpression = true,
                });
            }

            void GetNetFromPinString()
            {
                // String-reference form, sharing the name and the CircuitQuery/GetNetFromPin pair
                // with the bus form. It has a later compat version and a CompatDescription naming
                // which form was used.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_NET_FROM_PIN", "CircuitQuery", "GetNetFromPin",
                    new[] { StringArg("pinRef") }, new[] { StringArg("netName") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_2_2,
                    CompatDescription = "The version of 'GET_NET_FROM_PIN' that takes a pin reference as a string has been used",
                    OriginallyInExpression = true,
                });
            }

            void GetPin()
            {
                // The XJEase name GET_PIN maps to GetPinFromBus and takes a bus, not a string.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_PIN", "CircuitQuery", "GetPinFromBus",
                    new[] { BusArg("bus") }, new[] { StringArg("pin") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_2,
                    OriginallyInExpression = true,
                });
            }

            void GetPinCountOnDevice()
            {
                // One string input and one integer count output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_PIN_COUNT_ON_DEVICE", "CircuitQuery", "GetPinCountOnDevice",
                    new[] { StringArg("deviceRef") }, new[] { IntArg("count") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void GetPinOnDevice()
            {
                // Takes a device reference and an index, and returns one string.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_PIN_ON_DEVICE", "CircuitQuery", "GetPinOnDevice",
                    new[] { StringArg("deviceRef"), IntArg("index") }, new[] { StringArg("pin") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void GetPinCountOnNet()
            {
                // Net counterpart of GET_PIN_COUNT_ON_DEVICE, with the same compat version.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_PIN_COUNT_ON_NET", "CircuitQuery", "GetPinCountOnNet",
                    new[] { StringArg("netRef") }, new[] { IntArg("count") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void GetPinOnNet()
            {
                // Net counterpart of GET_PIN_ON_DEVICE.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_PIN_ON_NET", "CircuitQuery", "GetPinOnNet",
                    new[] { StringArg("netRef"), IntArg("index") }, new[] { StringArg("pin") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void GetPinInfoBus()
            {
                // Returns three strings. Every declaration here with more than one output sets
                // only OriginallyInStatement2, never OriginallyInExpression.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_PIN_INFO", "CircuitQuery", "GetPinInfo",
                    new[] { BusArg("bus") }, new[] { StringArg("board"), StringArg("device"), StringArg("pinNum") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInStatement2 = true,
                });
            }

            void GetPinInfoString()
            {
                // String-reference form, with its own later compat version and CompatDescription,
                // like the second GET_NET_FROM_PIN.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_PIN_INFO", "CircuitQuery", "GetPinInfo",
                    new[] { StringArg("pinRef") }, new[] { StringArg("board"), StringArg("device"), StringArg("pinNum") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_2_2,
                    CompatDescription = "The version of 'GET_PIN_INFO' that takes a pin reference as a string has been used",
                    OriginallyInStatement2 = true,
                });
            }

            void Pinnum()
            {
                // PINNUM, READABLE and the single-argument WRITEABLE all use
                // XJEaseCompatVersion.Base.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PINNUM", "CircuitQuery", "Pinnum",
                    new[] { BusArg("bus") }, new[] { StringArg("pinNum") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Readable()
            {
                // One bus input and one integer result.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("READABLE", "CircuitQuery", "Readable",
                    new[] { BusArg("bus") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Writeable()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("WRITEABLE", "CircuitQuery", "Writeable",
                    new[] { BusArg("bus") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void WriteableIntValue()
            {
                // The three WRITEABLE forms share the CircuitQuery/Writeable pair. The two
                // two-argument forms share the WriteableValueParameter compat version.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("WRITEABLE", "CircuitQuery", "Writeable",
                    new[] { BusArg("bus"), IntArg("proposedValue") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.WriteableValueParameter,
                    OriginallyInExpression = true,
                });
            }

            void WriteableInputValue()
            {
                // Differs from the integer form only in its second argument, an External
                // input-value symbol.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("WRITEABLE", "CircuitQuery", "Writeable",
                    new[] { BusArg("bus"), InputValueArg("proposedValue") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.WriteableValueParameter,
                    OriginallyInExpression = true,
                });
            }

            void AbsolutePath()
            {
                // ABSOLUTE_PATH is the only function in the Io group here that takes and returns a
                // plain string.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("ABSOLUTE_PATH", "Io", "AbsolutePath",
                    new[] { StringArg("relativePath") }, new[] { StringArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_7_3,
                    OriginallyInExpression = true,
                });
            }

            void Fclose()
            {
                // FCLOSE has no outputs. Every declaration here with no outputs sets
                // OriginallyInStatement1 and never OriginallyInExpression.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FCLOSE", "Io", "Fclose",
                    new[] { FileArg("file") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement1 = true,
                });
            }

            void Feof()
            {
                // The bare FEOF. CanBeBare is set here; in this list it appears only on
                // declarations without inputs, though not on all of them.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FEOF", "Io", "Feof",
                    none, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                    CanBeBare = true,
                });
            }

            void FeofFile()
            {
                // File-handle FEOF. Only this form, file-handle FERROR and the parameterless
                // CONNTEST set all three Originally* flags. The CompatDescription tells it apart
                // from the bare form.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FEOF", "Io", "Feof",
                    new[] { FileArg("file") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    CompatDescription = "The version of 'FEOF' that takes a file handle has been used",
                    OriginallyInExpression = true,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void Ferror()
            {
                // Bare FERROR, flagged the same way as bare FEOF.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FERROR", "Io", "Ferror",
                    none, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                    CanBeBare = true,
                });
            }

            void FerrorFile()
            {
                // File-handle FERROR, mirroring file-handle FEOF, including its compat version.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FERROR", "Io", "Ferror",
                    new[] { FileArg("file") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    CompatDescription = "The version of 'FERROR' that takes a file handle has been used",
                    OriginallyInExpression = true,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void Fexists()
            {
                // Takes a file name as a string, not a file handle.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FEXISTS", "Io", "Fexists",
                    new[] { StringArg("filename") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_1_104,
                    OriginallyInExpression = true,
                });
            }

            void Fgeti()
            {
                // Takes a file handle and a width, and returns one integer.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FGETI", "Io", "Fgeti",
                    new[] { FileArg("file"), IntArg("width") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void Fgets()
            {
                // Reads into a string output from a file handle.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FGETS", "Io", "Fgets",
                    new[] { FileArg("file") }, new[] { StringArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void Flock()
            {
                // Takes a file handle and a mode, and returns an integer result.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FLOCK", "Io", "Flock",
                    new[] { FileArg("file"), IntArg("mode") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void Fopen()
            {
                // FOPEN is the only declaration here whose output is a file-typed argument. The
                // other file functions take such a handle as an input.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FOPEN", "Io", "Fopen",
                    new[] { StringArg("filename"), StringArg("mode") }, new[] { FileArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void Fseek()
            {
                // Three inputs and no outputs: a handle, an offset and an origin.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FSEEK", "Io", "Fseek",
                    new[] { FileArg("file"), IntArg("offset"), IntArg("origin") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement1 = true,
                });
            }

            void Ftell()
            {
                // FTELL is flagged only OriginallyInStatement2, although it has a single integer
                // output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FTELL", "Io", "Ftell",
                    new[] { FileArg("file") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void Funlock()
            {
                // FUNLOCK has no output, unlike FLOCK.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FUNLOCK", "Io", "Funlock",
                    new[] { FileArg("file") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement1 = true,
                });
            }

            void FwriteInt()
            {
                // The two FWRITE declarations use different member names, FwriteInt and
                // FwriteString, and differ in the type of the value argument. The other overload
                // sets here share one member name.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FWRITE", "Io", "FwriteInt",
                    new[] { FileArg("file"), IntArg("value") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void FwriteString()
            {
                // String form of FWRITE, with the same flags and compat version as the integer
                // form.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FWRITE", "Io", "FwriteString",
                    new[] { FileArg("file"), StringArg("value") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void PrintDeviceLink()
            {
                // Singular link forms take only the reference. The Text variants add a leading
                // text argument and share the member name.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_DEVICE_LINK", "Io", "PrintDeviceLink",
                    new[] { StringArg("deviceReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_2,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintDeviceLinkText()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_DEVICE_LINK", "Io", "PrintDeviceLink",
                    new[] { StringArg("text"), StringArg("deviceReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_2,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintDevicesLink()
            {
                // Plural link forms take text plus a string array of references.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_DEVICES_LINK", "Io", "PrintDevicesLink",
                    new[] { StringArg("text"), StringArrayArg("deviceReferences") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_2,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintNetLink()
            {
                // The net link functions use compat version v2_6_1, while the device and pin links
                // use v2_6_2.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_NET_LINK", "Io", "PrintNetLink",
                    new[] { StringArg("netName") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_1,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintNetLinkText()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_NET_LINK", "Io", "PrintNetLink",
                    new[] { StringArg("text"), StringArg("netName") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_1,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintNetsLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_NETS_LINK", "Io", "PrintNetsLink",
                    new[] { StringArg("text"), StringArrayArg("netNames") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_1,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintPinLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_PIN_LINK", "Io", "PrintPinLink",
                    new[] { StringArg("pinReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_2,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintPinLinkText()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_PIN_LINK", "Io", "PrintPinLink",
                    new[] { StringArg("text"), StringArg("pinReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_2,
                    OriginallyInStatement1 = true,
                });
            }

            void PrintPinsLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("PRINT_PINS_LINK", "Io", "PrintPinsLink",
                    new[] { StringArg("text"), StringArrayArg("pinReferences") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_6_2,
                    OriginallyInStatement1 = true,
                });
            }

            void TestSummary()
            {
                // TEST_SUMMARY and all nine TEST_DETAILS declarations share the v3_0_101 compat
                // version.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_SUMMARY", "Io", "TestSummary",
                    new[] { StringArg("summary") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsDeviceLink()
            {
                // The TEST_DETAILS functions repeat the PRINT link shapes, with their own member
                // names.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_DEVICE_LINK", "Io", "TestDetailsDeviceLink",
                    new[] { StringArg("deviceReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsDeviceLinkText()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_DEVICE_LINK", "Io", "TestDetailsDeviceLink",
                    new[] { StringArg("text"), StringArg("deviceReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsDevicesLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_DEVICES_LINK", "Io", "TestDetailsDevicesLink",
                    new[] { StringArg("text"), StringArrayArg("deviceReferences") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsNetLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_NET_LINK", "Io", "TestDetailsNetLink",
                    new[] { StringArg("netName") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsNetLinkText()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_NET_LINK", "Io", "TestDetailsNetLink",
                    new[] { StringArg("text"), StringArg("netName") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsNetsLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_NETS_LINK", "Io", "TestDetailsNetsLink",
                    new[] { StringArg("text"), StringArrayArg("netNames") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsPinLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_PIN_LINK", "Io", "TestDetailsPinLink",
                    new[] { StringArg("pinReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsPinLinkText()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_PIN_LINK", "Io", "TestDetailsPinLink",
                    new[] { StringArg("text"), StringArg("pinReference") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void TestDetailsPinsLink()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("TEST_DETAILS_PINS_LINK", "Io", "TestDetailsPinsLink",
                    new[] { StringArg("text"), StringArrayArg("pinReferences") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_101,
                    OriginallyInStatement1 = true,
                });
            }

            void CheckChain()
            {
                // CHECKCHAIN has no inputs but is not marked CanBeBare, unlike the other no-input
                // functions in this list that are marked.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("CHECKCHAIN", "Jtag", "CheckChain",
                    none, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void Conntest()
            {
                // The parameterless CONNTEST is built into a variable, not passed straight to
                // AddFunctionDeclaration, so that the shared test-function tag can be applied
                // first. Its later compat version and CompatDescription set it apart from the
                // debugLevel forms.
                var function = new BuiltinFunctionSymbol("CONNTEST", "Jtag", "Conntest",
                    none, new[] { IntArg("errors") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    CompatDescription = "XJEase code uses the parameterless 'CONNTEST' function",
                    OriginallyInExpression = true,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                    IsTestListFunction = true,
                };
                // Copies the shared tag settings onto the symbol before it is declared.
                function.ApplyXJEaseDocSettings(builtinTestFunctionTagCollection);
                AddFunctionDeclaration(function);
            }

            void ConntestDebugLevel()
            {
                // The two Base forms both take a debugLevel. This one returns only errors; the
                // next returns errors, nets and pins. Neither is a test-list function.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("CONNTEST", "Jtag", "Conntest",
                    new[] { IntArg("debugLevel") }, new[] { IntArg("errors") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void ConntestCounts()
            {
                // Same member and compat version as the single-output form, but with three integer
                // outputs.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("CONNTEST", "Jtag", "Conntest",
                    new[] { IntArg("debugLevel") }, new[] { IntArg("errors"), IntArg("nets"), IntArg("pins") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void ConntestResult()
            {
                // Takes an index and returns the matching error text.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("CONNTEST_RESULT", "Jtag", "ConntestResult",
                    new[] { IntArg("index") }, new[] { StringArg("errorText") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_1_107,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void GetFreq()
            {
                // GETFREQ maps to GetFrequency in the RawJtag group and may be used bare.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GETFREQ", "RawJtag", "GetFrequency",
                    none, new[] { IntArg("frequency") })
                {
                    CompatVersion = XJEaseCompatVersion.v1_4,
                    OriginallyInExpression = true,
                    OriginallyInStatement1 = true,
                    CanBeBare = true,
                });
            }

            void GetBrokenChainDetection()
            {
                // Getter half of a pair. Its setter below takes the same integer as input and
                // returns nothing.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_BROKEN_CHAIN_DETECTION", "RawJtag", "GetBrokenChainDetection",
                    none, new[] { IntArg("enabled") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void SetBrokenChainDetection()
            {
                // Setter half, with the same compat version as the getter.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SET_BROKEN_CHAIN_DETECTION", "RawJtag", "SetBrokenChainDetection",
                    new[] { IntArg("enabled") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInStatement1 = true,
                });
            }

            void GetBsdlIdcode()
            {
                // One device reference in, three integers out: mask, code and hasCode.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_BSDL_IDCODE", "JtagDeviceQuery", "GetIdcode",
                    new[] { StringArg("deviceRef") }, new[] { IntArg("mask"), IntArg("code"), IntArg("hasCode") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_104,
                    OriginallyInStatement2 = true,
                });
            }

            void GetBsdlIrCapture()
            {
                // Returns a mask and a capture value for one device reference.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_BSDL_IR_CAPTURE", "JtagDeviceQuery", "GetIrCapture",
                    new[] { StringArg("deviceRef") }, new[] { IntArg("mask"), IntArg("capture") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_104,
                    OriginallyInStatement2 = true,
                });
            }

            void GetBsdlIrLength()
            {
                // Single-output sibling of the other BSDL queries.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_BSDL_IR_LENGTH", "JtagDeviceQuery", "GetIrLength",
                    new[] { StringArg("deviceRef") }, new[] { IntArg("length") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_104,
                    OriginallyInExpression = true,
                });
            }

            void IsBsdlInstructionSupported()
            {
                // IS_BSDL_IR_SUPPORTED maps to IsInstructionSupported and takes a device reference
                // and an instruction name.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("IS_BSDL_IR_SUPPORTED", "JtagDeviceQuery", "IsInstructionSupported",
                    new[] { StringArg("deviceRef"), StringArg("instruction") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_104,
                    OriginallyInExpression = true,
                });
            }

            void GetBsdlOpcode()
            {
                // Same inputs as IS_BSDL_IR_SUPPORTED, returning an opcode.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_BSDL_IR_OPCODE", "JtagDeviceQuery", "GetOpcode",
                    new[] { StringArg("deviceRef"), StringArg("instruction") }, new[] { IntArg("opcode") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_104,
                    OriginallyInExpression = true,
                });
            }

            void GetJtagDevice()
            {
                // Takes a chain index and a device index, and returns one string.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_JTAG_DEVICE", "Jtag", "GetJtagDevice",
                    new[] { IntArg("chainIndex"), IntArg("deviceIndex") }, new[] { StringArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void GetJtagDeviceCount()
            {
                // Takes only the chain index and returns a count.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_JTAG_DEVICE_COUNT", "Jtag", "GetJtagDeviceCount",
                    new[] { IntArg("chainIndex") }, new[] { IntArg("count") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInExpression = true,
                });
            }

            void SwdRawReceive()
            {
                // All four SWD functions share the v3_11 compat version.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SWD_RAW_RECEIVE", "Swd", "RawReceive",
                    new[] { IntArg("length") }, new[] { IntArg("data") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_11,
                    OriginallyInStatement2 = true,
                });
            }

            void SwdRawSend()
            {
                // Sends a length and data, with no output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SWD_RAW_SEND", "Swd", "RawSend",
                    new[] { IntArg("length"), IntArg("data") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_11,
                    OriginallyInStatement1 = true,
                });
            }

            void SwdRead()
            {
                // Takes ap and address, and returns data.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SWD_READ", "Swd", "Read",
                    new[] { IntArg("ap"), IntArg("address") }, new[] { IntArg("data") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_11,
                    OriginallyInStatement2 = true,
                });
            }

            void SwdWrite()
            {
                // The write counterpart of SWD_READ, taking data as a third input and returning
                // nothing.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SWD_WRITE", "Swd", "Write",
                    new[] { IntArg("ap"), IntArg("address"), IntArg("data") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_11,
                    OriginallyInStatement1 = true,
                });
            }

            void Alert()
            {
                // ALERT has neither inputs nor outputs, so both slots use the shared empty array.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("ALERT", "Sys", "Alert",
                    none, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_1_10,
                    OriginallyInStatement1 = true,
                    CanBeBare = true,
                });
            }

            void Format()
            {
                // Takes an integer and a format string, and returns a string.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("FORMAT", "Sys", "Format",
                    new[] { IntArg("value"), StringArg("format") }, new[] { StringArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Getkey()
            {
                // GETKEY, NOW and WAITKEY are the Base-level no-input functions marked CanBeBare.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GETKEY", "Sys", "GetKey",
                    none, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                    CanBeBare = true,
                });
            }

            void GetOscOutputFrequency()
            {
                // No inputs, may be used bare, and flagged for both expression and
                // single-statement use.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("GET_OSC_OUTPUT_FREQ", "Sys", "GetOscOutputFrequency",
                    none, new[] { IntArg("frequency") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_11,
                    OriginallyInExpression = true,
                    OriginallyInStatement1 = true,
                    CanBeBare = true,
                });
            }

            void Inputbox()
            {
                // The four INPUTBOX forms combine an optional image file name with an optional
                // cancelled output. The forms without cancelled are OriginallyInExpression only,
                // and those with it are OriginallyInStatement2 only.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("INPUTBOX", "Sys", "InputBox",
                    new[] { StringArg("prompt"), StringArg("title"), StringArg("defaultInput") }, new[] { StringArg("input") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_3_102,
                    OriginallyInExpression = true,
                });
            }

            void InputboxCancel()
            {
                // Same inputs as the plain form, plus a cancelled integer output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("INPUTBOX", "Sys", "InputBox",
                    new[] { StringArg("prompt"), StringArg("title"), StringArg("defaultInput") }, new[] { StringArg("input"), IntArg("cancelled") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_3_102,
                    OriginallyInStatement2 = true,
                });
            }

            void InputboxImage()
            {
                // Adds imageFilename as a fourth input, with the v3_13 compat version.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("INPUTBOX", "Sys", "InputBox",
                    new[] { StringArg("prompt"), StringArg("title"), StringArg("defaultInput"), StringArg("imageFilename") }, new[] { StringArg("input") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInExpression = true,
                });
            }

            void InputboxImageCancel()
            {
                // Image form with the cancelled output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("INPUTBOX", "Sys", "InputBox",
                    new[] { StringArg("prompt"), StringArg("title"), StringArg("defaultInput"), StringArg("imageFilename") }, new[] { StringArg("input"), IntArg("cancelled") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInStatement2 = true,
                });
            }

            void Messagebox()
            {
                // Four inputs: message, title, icon and buttons. The image form below adds
                // imageFilename.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("MESSAGEBOX", "Sys", "MessageBox",
                    new[] { StringArg("message"), StringArg("title"), IntArg("icon"), IntArg("buttons") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v2_3_102,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void MessageboxImage()
            {
                // Image form of MESSAGEBOX, at v3_13.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("MESSAGEBOX", "Sys", "MessageBox",
                    new[] { StringArg("message"), StringArg("title"), IntArg("icon"), IntArg("buttons"), StringArg("imageFilename") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void MessageboxAsync()
            {
                // MESSAGEBOX_ASYNC takes the same inputs as MESSAGEBOX but has no output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("MESSAGEBOX_ASYNC", "Sys", "MessageBoxAsync",
                    new[] { StringArg("message"), StringArg("title"), IntArg("icon"), IntArg("buttons") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v2_5_101,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void MessageboxAsyncImage()
            {
                // Image form of MESSAGEBOX_ASYNC.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("MESSAGEBOX_ASYNC", "Sys", "MessageBoxAsync",
                    new[] { StringArg("message"), StringArg("title"), IntArg("icon"), IntArg("buttons"), StringArg("imageFilename") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void NanoSleep()
            {
                // Takes a single ns integer, with no output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("NANO_SLEEP", "Sys", "NanoSleep",
                    new[] { IntArg("ns") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.v3_0_102,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void Now()
            {
                // No inputs, an integer result, and may be used bare.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("NOW", "Sys", "Now",
                    none, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                    CanBeBare = true,
                });
            }

            void RunStapl()
            {
                // The first input is built by FilenameArg rather than StringArg, as in every
                // RUNSTAPL and RUNSVF form.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("RUNSTAPL", "Sys", "RunStapl",
                    new[] { FilenameArg("filename"), StringArg("action"), StringArg("devices") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void RunStaplOptions()
            {
                // The options form is a test-list function and receives the shared tag, like the
                // parameterless CONNTEST.
                var function = new BuiltinFunctionSymbol("RUNSTAPL", "Sys", "RunStapl",
                    new[] { FilenameArg("filename"), StringArg("action"), StringArg("devices"), IntArg("options") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                    IsTestListFunction = true,
                };
                // Settings are applied before the declaration, in the same order as for CONNTEST.
                function.ApplyXJEaseDocSettings(builtinTestFunctionTagCollection);
                AddFunctionDeclaration(function);
            }

            void RunSvf()
            {
                // Plain RUNSVF: a file name and devices, with no action argument, unlike RUNSTAPL.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("RUNSVF", "Sys", "RunSvf",
                    new[] { FilenameArg("filename"), StringArg("devices") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void RunSvfOptions()
            {
                // The options form of RUNSVF, flagged for test lists in the same way.
                var function = new BuiltinFunctionSymbol("RUNSVF", "Sys", "RunSvf",
                    new[] { FilenameArg("filename"), StringArg("devices"), IntArg("options") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                    IsTestListFunction = true,
                };
                function.ApplyXJEaseDocSettings(builtinTestFunctionTagCollection);
                AddFunctionDeclaration(function);
            }

            void Sleep()
            {
                // Takes a single ms integer, with no output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SLEEP", "Sys", "Sleep",
                    new[] { IntArg("ms") }, none)
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement1 = true,
                    OriginallyInStatement2 = true,
                });
            }

            void OpenFileDialog()
            {
                // All eight dialog declarations are at v3_13 and take a title and a string-array
                // of filters. Open forms map to ShowOpenFileDialog.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("OPEN_FILE_DIALOG", "Sys", "ShowOpenFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters") }, new[] { StringArg("filename") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void OpenFileDialogPath()
            {
                // Adds initialPath as a third input.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("OPEN_FILE_DIALOG", "Sys", "ShowOpenFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters"), StringArg("initialPath") }, new[] { StringArg("filename") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void OpenFileDialogCancel()
            {
                // Adds a cancelled output, and so is flagged OriginallyInStatement2 only.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("OPEN_FILE_DIALOG", "Sys", "ShowOpenFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters") }, new[] { StringArg("filename"), IntArg("cancelled") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInStatement2 = true,
                });
            }

            void OpenFileDialogPathCancel()
            {
                // Both the initialPath input and the cancelled output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("OPEN_FILE_DIALOG", "Sys", "ShowOpenFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters"), StringArg("initialPath") }, new[] { StringArg("filename"), IntArg("cancelled") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInStatement2 = true,
                });
            }

            void SaveFileDialog()
            {
                // Save forms mirror the open forms, mapping to ShowSaveFileDialog.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SAVE_FILE_DIALOG", "Sys", "ShowSaveFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters") }, new[] { StringArg("filename") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void SaveFileDialogPath()
            {
                // Save form with initialPath.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SAVE_FILE_DIALOG", "Sys", "ShowSaveFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters"), StringArg("initialPath") }, new[] { StringArg("filename") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInExpression = true,
                    OriginallyInStatement2 = true,
                });
            }

            void SaveFileDialogCancel()
            {
                // Save form with a cancelled output.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SAVE_FILE_DIALOG", "Sys", "ShowSaveFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters") }, new[] { StringArg("filename"), IntArg("cancelled") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInStatement2 = true,
                });
            }

            void SaveFileDialogPathCancel()
            {
                // Save form with both extras.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SAVE_FILE_DIALOG", "Sys", "ShowSaveFileDialog",
                    new[] { StringArg("title"), StringArrayArg("filters"), StringArg("initialPath") }, new[] { StringArg("filename"), IntArg("cancelled") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_13,
                    OriginallyInStatement2 = true,
                });
            }

            void SystemCommand()
            {
                // XJEase SYSTEM maps to System in the Sys group. It takes a command line and
                // returns an integer.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("SYSTEM", "Sys", "System",
                    new[] { StringArg("commandline") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInStatement2 = true,
                });
            }

            void Waitkey()
            {
                // No inputs, an integer result, and may be used bare.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("WAITKEY", "Sys", "WaitKey",
                    none, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                    CanBeBare = true,
                });
            }

            void Asc()
            {
                // One string in, one integer out.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("ASC", "Sys", "Asc",
                    new[] { StringArg("char") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Bin()
            {
                // BIN, DEC and HEX each take an integer and return a string.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("BIN", "Sys", "Bin",
                    new[] { IntArg("value") }, new[] { StringArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Char()
            {
                // Takes an integer and returns a string.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("CHAR", "Sys", "Char",
                    new[] { IntArg("ascii") }, new[] { StringArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Dec()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("DEC", "Sys", "Dec",
                    new[] { IntArg("value") }, new[] { StringArg("result") })
                {
                    // DEC is the only one of BIN, DEC and HEX that is not at Base.
                    CompatVersion = XJEaseCompatVersion.v3_4_103,
                    OriginallyInExpression = true,
                });
            }

            void Hex()
            {
                AddFunctionDeclaration(new BuiltinFunctionSymbol("HEX", "Sys", "Hex",
                    new[] { IntArg("value") }, new[] { StringArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Log()
            {
                // Integer in, integer out.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("LOG", "Sys", "Log",
                    new[] { IntArg("value") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void Strtoint()
            {
                // String in, integer out.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("STRTOINT", "Sys", "Strtoint",
                    new[] { StringArg("string") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.Base,
                    OriginallyInExpression = true,
                });
            }

            void HasPassed()
            {
                // HAS_PASSED, HAS_RUN and RESULTOF each take a function name as a string, return
                // an integer, and share the v3_5 compat version.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("HAS_PASSED", "Sys", "HasPassed",
                    new[] { StringArg("function") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_5,
                    OriginallyInExpression = true,
                });
            }

            void HasRun()
            {
                // Same shape as HAS_PASSED.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("HAS_RUN", "Sys", "HasRun",
                    new[] { StringArg("function") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_5,
                    OriginallyInExpression = true,
                });
            }

            void ResultOf()
            {
                // Same shape again, mapped to ResultOf.
                AddFunctionDeclaration(new BuiltinFunctionSymbol("RESULTOF", "Sys", "ResultOf",
                    new[] { StringArg("function") }, new[] { IntArg("result") })
                {
                    CompatVersion = XJEaseCompatVersion.v3_5,
                    OriginallyInExpression = true,
                });
            }
        }

        public StringValue CircuitName
        {
            // Reads the CIRCUIT_NAME builtin's initial value through GetVariable. The symbol must
            // be reachable, because a null lookup result is dereferenced, and its value must be a
            // StringValue for the cast.
            get => (StringValue)GetVariable("CIRCUIT_NAME", Visibility.Global).InitialValue;
            // Setting replaces the initial value on the existing symbol, even though CIRCUIT_NAME
            // is made as a constant builtin. No new symbol is created.
            set => GetVariable("CIRCUIT_NAME", Visibility.Global).InitialValue = value;
        }

        /// <summary>
        /// Declares 21 global builtin variables on the cursor's scope, each with a fixed generated
        /// name and compat version: six constants, two mutable and thirteen read-only.
        /// </summary>
        private void CreateBuiltinGlobals()
        {
            #region builtin CHAIN_DEVICES
            // Read-only integer starting at 0.
            CreateReadOnlyBuiltin(
                "CHAIN_DEVICES",
                "ChainDevices",
                ExpressionType.Integer,
                new IntValue(0),
                Visibility.Global,
                XJEaseCompatVersion.v2_2);
            #endregion builtin CHAIN_DEVICES

            #region builtin CIRCUIT_NAME
            // Starts empty. CircuitName's setter is how a value is put in.
            CreateConstantBuiltin(
                "CIRCUIT_NAME",
                "CircuitName",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Global,
                XJEaseCompatVersion.Base);
            #endregion builtin CIRCUIT_NAME

            #region builtin CONNTEST_PARM
            // The XJEase name includes the asterisks as written, while the generated name is
            // ConntestParm. The zero is passed as an unsigned literal.
            CreateMutableBuiltin(
                "*CONNTEST_PARM*",
                "ConntestParm",
                ExpressionType.Integer,
                new IntValue(0u),
                Visibility.Global,
                XJEaseCompatVersion.Base);
            #endregion builtin CONNTEST_PARM

            #region builtin CURRENT_TEST_FUNCTION
            // Test function and test group names both start empty and are read-only.
            CreateReadOnlyBuiltin(
                "CURRENT_TEST_FUNCTION",
                "CurrentTestFunction",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Global,
                XJEaseCompatVersion.v3_0_2);
            #endregion

            #region builtin CURRENT_TEST_GROUP
            CreateReadOnlyBuiltin(
                "CURRENT_TEST_GROUP",
                "CurrentTestGroup",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Global,
                XJEaseCompatVersion.v3_0_2);
            #endregion

            #region builtin FORMATTED_LOG_FILE_PATH
            // Both log-path builtins start as the text UNAVAILABLE rather than as an empty string.
            CreateReadOnlyBuiltin(
                "FORMATTED_LOG_FILE_PATH",
                "FormattedLogFilePath",
                ExpressionType.String,
                new StringValue("UNAVAILABLE"),
                Visibility.Global,
                XJEaseCompatVersion.v3_3_100);
            #endregion

            #region builtin LOG_FILE_PATH
            CreateReadOnlyBuiltin(
                "LOG_FILE_PATH",
                "LogFilePath",
                ExpressionType.String,
                new StringValue("UNAVAILABLE"),
                Visibility.Global,
                XJEaseCompatVersion.v3_0_2);
            #endregion

            #region builtin SERIAL_NUMBER
            // SERIAL_NUMBER is mutable and starts as the text NO SERIAL NUMBER.
            CreateMutableBuiltin(
                "SERIAL_NUMBER",
                "SerialNumber",
                ExpressionType.String,
                new StringValue("NO SERIAL NUMBER"),
                Visibility.Global,
                XJEaseCompatVersion.Base);
            #endregion builtin SERIAL_NUMBER

            #region builtin STAPL_AUTOSKEW
            // The STAPL and SVF pairs use the same values, 1 for AUTOSKEW and 2 for RESET. All
            // four are constants at v1_4.
            CreateConstantBuiltin(
                "STAPL_AUTOSKEW",
                "StaplAutoSkew",
                ExpressionType.Integer,
                new IntValue(1),
                Visibility.Global,
                XJEaseCompatVersion.v1_4);
            #endregion builtin STAPL_AUTOSKEW

            #region builtin STAPL_RESET
            CreateConstantBuiltin(
                "STAPL_RESET",
                "StaplReset",
                ExpressionType.Integer,
                new IntValue(2),
                Visibility.Global,
                XJEaseCompatVersion.v1_4);
            #endregion builtin STAPL_RESET

            #region builtin SVF_AUTOSKEW
            CreateConstantBuiltin(
                "SVF_AUTOSKEW",
                "SvfAutoSkew",
                ExpressionType.Integer,
                new IntValue(1),
                Visibility.Global,
                XJEaseCompatVersion.v1_4);
            #endregion builtin SVF_AUTOSKEW

            #region builtin SVF_RESET
            CreateConstantBuiltin(
                "SVF_RESET",
                "SvfReset",
                ExpressionType.Integer,
                new IntValue(2),
                Visibility.Global,
                XJEaseCompatVersion.v1_4);
            #endregion builtin SVF_RESET

            #region builtin TEST_PASS_COUNT
            // The pass and fail counts start from default(IntValue) rather than an explicit
            // IntValue, and share the TestCounting compat version.
            CreateReadOnlyBuiltin(
                "TEST_PASS_COUNT",
                "TestPassCount",
                ExpressionType.Integer,
                default(IntValue),
                Visibility.Global,
                XJEaseCompatVersion.TestCounting);
            #endregion builtin TEST_PASS_COUNT

            #region builtin TEST_FAIL_COUNT
            CreateReadOnlyBuiltin(
                "TEST_FAIL_COUNT",
                "TestFailCount",
                ExpressionType.Integer,
                default(IntValue),
                Visibility.Global,
                XJEaseCompatVersion.TestCounting);
            #endregion builtin TEST_FAIL_COUNT

            #region builtin XJLINK_NAME
            // The two XJLINK builtins share the v3_0_104 compat version. The name is a string and
            // the serial number an integer.
            CreateReadOnlyBuiltin(
                "XJLINK_NAME",
                "XJLinkName",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Global,
                XJEaseCompatVersion.v3_0_104);
            #endregion

            #region builtin XJLINK_SERIAL_NUMBER
            CreateReadOnlyBuiltin(
                "XJLINK_SERIAL_NUMBER",
                "XJLinkSerialNumber",
                ExpressionType.Integer,
                default(IntValue),
                Visibility.Global,
                XJEaseCompatVersion.v3_0_104);
            #endregion

            #region builtin XJPACK_PROJECT_VERSION
            // Read-only string starting empty.
            CreateReadOnlyBuiltin(
                "XJPACK_PROJECT_VERSION",
                "XJPackProjectVersion",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Global,
                XJEaseCompatVersion.v3_0_102);
            #endregion

            #region builtin XJRUNNER_TEST_MODE
            // Starts from default(IntValue) under its own compat version.
            CreateReadOnlyBuiltin(
                "XJRUNNER_TEST_MODE",
                "XJRunnerTestMode",
                ExpressionType.Integer,
                default(IntValue),
                Visibility.Global,
                XJEaseCompatVersion.XJRunnerTestMode);
            #endregion

            #region builtin XJRUNNER_USERNAME
            // Read-only string starting empty, at v2_5_101.
            CreateReadOnlyBuiltin(
                "XJRUNNER_USERNAME",
                "XJRunnerUsername",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Global,
                XJEaseCompatVersion.v2_5_101);
            #endregion

            #region builtin MELMELIA_VERSION
            // Computed on each CreateBuiltinGlobals call from the packed version described in
            // GetVersionConstantValue.
            CreateConstantBuiltin(
                "MELMELIA_VERSION",
                "MelmeliaVersion",
                ExpressionType.Integer,
                GetVersionConstantValue(),
                Visibility.Global,
                XJEaseCompatVersion.v2_2_109);
            #endregion

            #region builtin variant name
            // VARIANT_NAME is the only global builtin variable at v3_13.
            CreateReadOnlyBuiltin(
                "VARIANT_NAME",
                "VariantName",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Global,
                XJEaseCompatVersion.v3_13);
            #endregion
        }

        /// <summary>
        /// Create variables corresponding to the builtins in <see cref="ScopeType.Device"/> scopes
        /// </summary>
        public void CreateDeviceFileBuiltins()
        {
            #region builtin BOARD_NAME
            // Device-file builtins use Internal visibility and go into the cursor's scope, so this
            // is called with the device file's scope open. Called at the root, they would land
            // among the global symbols.
            CreateReadOnlyBuiltin(
                "BOARD_NAME",
                "BoardName",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Internal,
                XJEaseCompatVersion.Base);
            #endregion builtin BOARD_NAME

            #region builtin DEVICE_REF
            // Read-only and empty, like BOARD_NAME.
            CreateReadOnlyBuiltin(
                "DEVICE_REF",
                "DeviceRef",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Internal,
                XJEaseCompatVersion.Base);
            #endregion builtin DEVICE_REF

            #region builtin UNIQUE_DEVICE_REF
            // The third device builtin, with a later compat version than the other two.
            CreateReadOnlyBuiltin(
                "UNIQUE_DEVICE_REF",
                "UniqueDeviceRef",
                ExpressionType.String,
                new StringValue(""),
                Visibility.Internal,
                XJEaseCompatVersion.v3_3_12);
            #endregion
        }

        /// <summary>
        /// A circuit scope is one at Internal level whose Filename is PathsEqual to the project's
        /// file name. ResetCircuitFile drops these and keeps every other root child.
        /// </summary>
        private bool IsCircuitScope(Scope scope) =>
            scope.Level == Visibility.Internal && scope.Filename.PathsEqual(m_project.FileName);
    }
}
