/*
 * Adapts a module document item and its logical module to the IModuleDrawingObject interface used
 * by the property panel. Reads become lookups on the model, and writes become property commands on
 * the document's command context. SelectProject sends a local project file to SetSource, or
 * reloads the cached revision list for a managed project and passes the newest entry to
 * SetRevisionImpl. SetRevisionImpl checks that revision out and then calls DoSetSource, which also
 * refreshes the SourceId parameter and the default board in one transaction. Size edits are
 * snapped to the grid and replayed through a module drawing tool, and entry merge, split, add and
 * remove run as CommandBuilder multi-commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Helpers.RenderEngine.PrimitiveRenderers;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Editors.File;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using DXP;
using DXP.Viewers;
using Rt_EDMS;
using RT_Workspace;
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.Template;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Editors.Parameters;
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.External.DesignerObjects;
using Melnotro.Designer.SystemDesign.Helpers;
using System.Reflection;
using Melnotro.Controls.Wpf;
using Melnotro.Designer.SystemDesign.Services.DialogDirector;
using static Basic.DotNetHelpers;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Module
{
    using Module = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules.Module;

    public class ModuleDrawingObjectAdapter : LineStyleHolderDrawingObjectAdapter<ModuleDocumentItem>, IModuleDrawingObject
    {
        /// <summary>
        /// Handle index given to the drawing tool's Resize in ResizeModule; SetWidth and SetHeight
        /// keep TopLeft fixed and move only this opposite corner.
        /// </summary>
        private const int BottomRightIndex = 2;

        /// <summary>
        /// Category name passed to the choose-project dialog's Run in SelectProject.
        /// </summary>
        private const string ThisPcCategory = "ThisPcCategory";

        /// <summary>
        /// Maps lower-case file extensions to file-dialog filter strings; SelectProject accepts an
        /// unmanaged project file only if its lower-cased extension is one of these keys.
        /// </summary>
        private readonly Dictionary<string, string> fileExtensionToFileFilter = new Dictionary<string, string>(2);
        /// <summary>
        /// Document kinds accepted for a managed project in SelectProject, compared with SameText.
        /// </summary>
        private readonly string[] supportedProjectTypes = new[] { "PCBPROJECT", "SystemDesign" };

        /// <summary>
        /// Revisions of the managed project, built lazily by GetRevisionList and rebuilt by
        /// SelectProject when a different managed project is chosen; null means not loaded yet.
        /// </summary>
        private List<AssemblyRevision> assemblyRevisions;

        /// <summary>
        /// Looked up once in the constructor and reused on every GetDesignator call.
        /// </summary>
        private readonly LinkedPropertyDocumentItem designatorProperty;
        private readonly LinkedPropertyDocumentItem titleProperty;

        public ModuleDrawingObjectAdapter(ModuleDocumentItem module, DrawingDocumentAdapter document)
            : base(module, module.LogicalObject, document)
        {
            designatorProperty = GetLinkedProperty("Designator");
            titleProperty = GetLinkedProperty("Title");

            // Must run in the constructor, because the readonly dictionary stays empty until
            // filled and SelectProject checks its keys.
            FillSupportedFiles();
        }

        public void AddFunctionalBlock()
        {
        }

        public string GetBoard()
        {
            return Model.LogicalObject.Source.BoardFileName;
        }

        public string[] GetBoards()
        {
            return GetBoards(GetSource()).ToArray();
        }

        /// <summary>
        /// Entries are editable unless the source is a .prjmbd project; a module with no source
        /// counts as editable.
        /// </summary>
        public bool CanEditEntries()
        {
            return !IsSystemDesignProject();
        }

        private bool IsSystemDesignProject()
        {
            if (string.IsNullOrEmpty(Model?.Source))
            {
                return false;
            }
            // Lower-casing makes the test case-insensitive, e.g. 'Board.PrjMbd' gives '.prjmbd'
            // and returns true.
            return System.IO.Path.GetExtension(Model.Source).ToLower() == ".prjmbd";
        }

        /// <summary>
        /// Wraps each ModuleEntryDocumentItem child in a new adapter numbered from 1 in child
        /// order; MergeEntries and RemoveEntries later sort by this Order, so the numbers follow
        /// Model.Children.
        /// </summary>
        public IDrawingObjectEntry[] GetEntries()
        {
            var children = Model.Children
               .OfType<ModuleEntryDocumentItem>()
               .ToArray();

            int i = 1;
            var result = new List<IDrawingObjectEntry>(children.Length);
            foreach (var child in children)
            {
                var designator = GetLinkedProperty(child, "Designator");

                var entryAdapter = new DrawingObjectModuleEntryAdapter(child, designator) { Order = i };
                // The adapter is created with new rather than by the container, so its imports are
                // satisfied here before it is handed out.
                ComponentCompositionService.SatisfyImportsOnce(entryAdapter);
                result.Add(entryAdapter);
                ++i;
            }

            return result.ToArray();
        }

        public ILinkedPropertySource GetDesignator()
        {
            // The cast to the concrete adapter exposes CustomSource and SourceCustomSetExpression,
            // which are set to the logical module and its Designator member.
            var designator = (LinkedPropertySourceAdapter<ModuleDocumentItem, Module>)GetLinkedPropertySource<Module>(designatorProperty);
            designator.CustomSource = Model.LogicalObject;
            designator.SourceCustomSetExpression = m => m.Designator;
            return designator;
        }

        public FillStyle GetFillStyle()
        {
            return FillStyleConverter.ConvertTo(Model.FillStyle);
        }

        public IDrawingObjectFunctionalBlock[] GetFunctionalBlocks()
        {
            var blocks = Model.LogicalObject.FunctionalBlocks.ToArray();
            // Returns an empty array rather than null when the module has no functional blocks.
            if (!CollectionHelper.IsNullOrEmpty(blocks))
            {
                return blocks.Select(block => new DrawingObjectFunctionalBlockAdapter(Model, block)).OfType<IDrawingObjectFunctionalBlock>().ToArray();
            }
            return new IDrawingObjectFunctionalBlock[0];
        }

        public double GetHeight()
        {
            // Model.Rect is kept in points; the panel receives the value converted to a length.
            return ConvertPointsToLength(Model.Rect.Height);
        }        

        public override ObjectType GetPrimitiveType()
        {
            return ObjectType.Rectangle;
        }

        /// <summary>
        /// Source project path as stored; SelectProject and SetRevisionImpl store it relative to
        /// this document.
        /// </summary>
        public string GetSource()
        {
            return Model.LogicalObject.Source.SourceProject;
        }

        public AssemblyRevision GetRevision()
        {
            // An empty stored RevisionGuid matches the '(Latest)' entry, whose Guid is
            // string.Empty; a null stored GUID or no match gives null.
            return GetRevisions().FirstOrDefault(x => string.Equals(x.Guid, Model.LogicalObject.Source.RevisionGuid));
        }

        public string GetProjectName()
        {
            return Model.LogicalObject.Source.ProjectName;
        }

        /// <summary>
        /// Builds the source drop-down from the module's own source, the SystemDesign and
        /// PCBPROJECT documents the server project lists relative to this document, and each other
        /// module's source project.
        /// </summary>
        public string[] GetSourceList()
        {
            var serverDoc = DrawingDocumentAdapter.GetServerDocument();
            if (serverDoc == null)
            {
                // Returns null, not an empty array, when there is no server document or project.
                return null;
            }

            var serverProject = serverDoc.GetProject();
            if (serverProject == null)
            {
                return null;
            }

            var allProjects = new List<string>();

            var schSchematicDocs = serverProject.GetRelativeDocumentPaths(serverDoc.GetFileName(),
                new[] { "SystemDesign", "PCBPROJECT" },
                null);

            // Without a logical document an empty array is returned, even if related documents
            // were found.
            if (LogicalDocument == null)
            {
                return allProjects.ToArray();
            }

            // Deferred query, run by AddRange below; modules whose source is null or empty are
            // skipped.
            var forwardRefs = LogicalDocument.Modules.Select(m => m.Source.SourceProject).Where(s => !string.IsNullOrEmpty(s));            

            if (Model.Source != null)
            {
                allProjects.Add(Model.Source);
            }
            // A null result from GetRelativeDocumentPaths counts as no documents.
            allProjects.AddRange(schSchematicDocs ?? CollectionHelper.Empty<string>());
			allProjects.AddRange(forwardRefs);
			// Duplicates are removed with the default string comparer, which is ordinal and
			// case-sensitive, so paths differing only in case both remain.
			return allProjects.ToArray().Distinct().ToArray();
        }

        /// <summary>
        /// Loads the managed project's revisions once and caches them; later calls return the same
        /// list instance until SelectProject rebuilds it.
        /// </summary>
        public List<AssemblyRevision> GetRevisionList()
        {
            if (assemblyRevisions == null)
            {
                var guid = Model.LogicalObject.Source.ProjectGuid;
                // With no project GUID a new empty list is returned and nothing is cached, so the
                // next call asks the workspace again.
                if (string.IsNullOrEmpty(guid))
                {
                    return new List<AssemblyRevision>();
                }

                var workspace = (IWorkspace)GlobalVars.Client.GetDXPWorkspace();
                var revisionList = workspace.DM_GetAssemblyRevisions(Model.LogicalObject.Source.ProjectGuid);
                // The workspace result is wrapped by Factory so it can be read by count and index.
                var revisions = Factory.CreateInterfaceListAdapter(revisionList);

                assemblyRevisions = new List<AssemblyRevision>();
                for (int ci = 0; ci < revisions.GetCount(); ci++)
                {
                    // Items that are not IULB_ItemRevision are skipped.
                    var rev = revisions.Get(ci) as IULB_ItemRevision;
                    if (rev != null)
                    {
                        // Release dates come as OLE Automation values and are converted with
                        // DateTime.FromOADate; the display name is built from the HRID and the
                        // release date in MM/dd/yyyy form.
                        var revision = new AssemblyRevision() { Guid = rev.GetGUID(), ReleaseDate = DateTime.FromOADate(rev.GetReleaseDate()), DisplayName = $"{rev.GetHRID()} {string.Format("{0} {1}", rev.GetHRID(), DateTime.FromOADate(rev.GetReleaseDate()).ToString("MM/dd/yyyy"))}" };
                        assemblyRevisions.Add(revision);
                    }
                }

                // A '(Latest)' entry with an empty Guid is added and dated now, so the descending
                // sort puts it ahead of every release dated earlier.
                assemblyRevisions.Add(new AssemblyRevision() { Guid = string.Empty, DisplayName = "(Latest)", ReleaseDate = DateTime.Now });
                // Distinct uses whatever equality AssemblyRevision defines; the newest release
                // date comes first in the result.
                assemblyRevisions = assemblyRevisions.Distinct().OrderByDescending(x => x.ReleaseDate).ToList();
            }

            return assemblyRevisions;
        }

        public string[] GetSources()
        {
            return GetSourceList();
        }

        public AssemblyRevision[] GetRevisions()
        {
            // Returns an array copy, so callers cannot change the cached list through it.
            return GetRevisionList().ToArray();
        }

        /// <summary>
        /// Lets the user pick a project and applies it as the module's source; if the current
        /// document name has no directory part, an error box is shown and nothing changes.
        /// </summary>
        public void SelectProject()
        {
            var currentDocumentFileName = GetDocumentName();
            if (!IsDocumentSaved(currentDocumentFileName, showErrorIfNotSaved: true))
            {
                return;
            }

            var dlg = EdpHelper.Workspace.DM_GetProjectDialogsFactory().CreateChooseProjectDialog();

            string fileName;
            string projectName;
            string projectGuid;
            string documentKind;

            // A cancelled dialog leaves the module unchanged.
            if (!dlg.Run(ThisPcCategory, out fileName, out projectName, out projectGuid, out documentKind))
            {
                return;
            }

            // An empty GUID means an unmanaged project file, accepted only for a listed extension:
            // 'x.PrjPcb' passes as '.prjpcb', while 'x.txt' is ignored.
            if (string.IsNullOrEmpty(projectGuid))
            {
                if (string.IsNullOrEmpty(fileName))
                    return;

                if (!fileExtensionToFileFilter.ContainsKey(System.IO.Path.GetExtension(fileName).ToLower()))
                    return;

                // With no command context no transaction is opened and the changes below run one
                // by one.
                var commandContext = Model.Document?.CommandContext;

                if (commandContext != null) commandContext.BeginTransaction();
                try
                {
                    // Stores the file relative to this document (SetSource also sets SourceType to
                    // ExternalFile), then clears the project name and project GUID.
                    SetSource(PathHelper.GetRelativePath(currentDocumentFileName, fileName));
                    SetProjectName(null);
                    PropertyCommandService.SetProperty(Model.LogicalObject, null, m => m.Source.ProjectGuid, commandContext);

                    if (commandContext != null) commandContext.CommitTransaction();
                }
                catch
                {
                    // Rolls back the source, name and GUID changes together before rethrowing.
                    if (commandContext != null) commandContext.RollbackTransaction();
                    throw;
                }
            }
            else
            {
                if (!supportedProjectTypes.Any(s => s.SameText(documentKind)))
                {
                    return;
                }

                var project = EdpHelper.GetProjectByDocumentFileName(currentDocumentFileName);
                // Picking the managed project this document itself belongs to is ignored.
                if (string.Equals(project.DM_ManagedProjectGUID(), projectGuid))
                {
                    return;
                }

                // The revision cache is rebuilt here for the new GUID, because GetRevisionList
                // would return the cached list or read the old stored GUID, which is replaced only
                // at the end.
                var revisionList = EdpHelper.Workspace.DM_GetAssemblyRevisions(projectGuid);
                var revisions = Factory.CreateInterfaceListAdapter(revisionList);

                // An existing list is cleared in place rather than replaced.
                if (assemblyRevisions != null)
                {
                    assemblyRevisions.Clear();
                }
                else
                {
                    assemblyRevisions = new List<AssemblyRevision>();
                }
                for (int ci = 0; ci < revisions.GetCount(); ci++)
                {
                    var rev = revisions.Get(ci) as IULB_ItemRevision;
                    if (rev != null)
                    {
                        var revision = new AssemblyRevision()
                        {
                            Guid = rev.GetGUID(),
                            ReleaseDate = DateTime.FromOADate(rev.GetReleaseDate()),
                            DisplayName =
                                $"{rev.GetHRID()} {rev.GetHRID()} {DateTime.FromOADate(rev.GetReleaseDate()):MM/dd/yyyy}"
                        };
                        assemblyRevisions.Add(revision);
                    }
                }

                // Same '(Latest)' entry and newest-first order as GetRevisionList, so
                // assemblyRevisions[0] below is the revision applied to the new project.
                assemblyRevisions.Add(new AssemblyRevision() { Guid = string.Empty, DisplayName = "(Latest)", ReleaseDate = DateTime.Now });
                assemblyRevisions = assemblyRevisions.Distinct().OrderByDescending(x => x.ReleaseDate).ToList();

                var commandContext = Model.Document?.CommandContext;

                if (commandContext != null) commandContext.BeginTransaction();
                try
                {
                    // Name, revision and GUID are written inside one transaction and rolled back
                    // together if any step throws.
                    SetProjectName(projectName);
                    // The project GUID is passed on because SetRevisionImpl compares it with the
                    // stored one, which is set only afterwards. A new project then triggers a
                    // checkout even when the revision GUID is unchanged, as it is for "(Latest)".
                    if (assemblyRevisions.Count > 0)
                    {
						SetRevisionImpl(assemblyRevisions[0], projectGuid);
					}
                    PropertyCommandService.SetProperty(Model.LogicalObject, projectGuid, m => m.Source.ProjectGuid, commandContext);

                    if (commandContext != null) commandContext.CommitTransaction();
                }
                catch
                {
                    if (commandContext != null) commandContext.RollbackTransaction();
                    throw;
                }
            }
        }

        public ILinkedPropertySource GetTitle()
        {
            return GetLinkedPropertySource(titleProperty);
        }

        public double GetWidth()
        {
            return ConvertPointsToLength(Model.Rect.Width);
        }

        public void RemoveFunctionalBlock(IDrawingObjectFunctionalBlock block)
        {
        }

        public bool CanSetBoard()
        {
            return true;
        }

        /// <summary>
        /// Writes only when the value changes and the module belongs to a document; DoSetSource
        /// calls this inside its own open transaction.
        /// </summary>
        public void SetBoard(string value)
        {
            Module module = Model.LogicalObject;

            if ((module.Source.BoardFileName != value) && (module.Document != null))
            {
                PropertyCommandService.SetProperty(module, value, m => m.Source.BoardFileName, module.Document.CommandContext);
            }
        }

        public void SetFillStyle(FillStyle fillStyle)
        {
            // A model with a null FillStyle is left unchanged.
            if (Model.FillStyle != null)
            {
                this.ExecutePropertyChangeCommand(Model, documentItem => documentItem.FillStyle, FillStyleConverter.ConvertFrom(fillStyle));
            }
        }

        public void SetHeight(double height)
        {
            double heightInPoints = ConvertLengthToPoints(height);
            // Changes within the document tolerance are ignored: with DualTolerancePrecision 3 the
            // threshold is 0.1^3 = 0.001 points, so a 0.0005-point change does nothing.
            if (Math.Abs(Model.Rect.Height - heightInPoints) > Math.Pow(0.1, Model.Document.DocumentOptions.DualTolerancePrecision))
            {
                var newRect = new Rect(Model.Rect.TopLeft, new Size(Model.Rect.Width, heightInPoints));
                // The corner is snapped to the grid, so the final height can differ from the one
                // requested.
                Point newBottomRightCorner = CorrectByGrid(newRect.BottomRight, Model.Document.DocumentOptions.GridSize, Model.Page.SheetProperties);

                // Holds the whole target rectangle, from the unchanged TopLeft to the snapped
                // corner, which ResizeModule hands to the drawing tool.
                var delta = new Rect(Model.Rect.TopLeft, newBottomRightCorner);

                ResizeModule(delta);
            }
        }

        public void SetSource(string value)
        {
            // The value goes through PathHelper.GetPath and is recorded with
            // SourceType.ExternalFile.
            DoSetSource(SourceType.ExternalFile, PathHelper.GetPath(value));
        }

        /// <summary>
        /// Applies a new source only when its type or path (ordinal comparison) differs; a missing
        /// module or document leaves everything unchanged.
        /// </summary>
        private void DoSetSource(SourceType newSourceType, string newSource)
        {
            Module module = Model.LogicalObject;

            if (module == null || module.Document == null)
                return;

            if (module.Source.SourceType != newSourceType || !string.Equals(module.Source.SourceProject, newSource))
            {
                ICommandContext ctx = module.Document.CommandContext;
                // Type, path, SourceId parameter, board and redraw are grouped in one transaction,
                // and any failure rolls back all of them before rethrowing.
                ctx.BeginTransaction();

                try
                {
                    PropertyCommandService.SetProperty(module, newSourceType, m => m.Source.SourceType, ctx);
                    PropertyCommandService.SetProperty(module, newSource, m => m.Source.SourceProject, ctx);
                    // SourceId gets the project file name resolved from the new source; when no
                    // command comes back, this step is skipped.
                    Melnotro.Infrastructure.Commands.Interfaces.ICommand setSourceId = ParameterEditor.GetAddOrSetParameterValueCommand(PropertyCommandService, module, "SourceId", GetSourceId(newSource));
                    if (setSourceId != null)
                    {
                        ctx.Execute(setSourceId);
                    }

                    // The board resets to the first board document of the new source, or to null
                    // when there is none or the document name has no directory part.
                    SetBoard(GetBoardDefault(newSource));

					ctx.Execute(new InvalidateVisualCommand(this, Model));
                    ctx.CommitTransaction();
                }
                catch
                {
                    ctx.RollbackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs when the source is not yet managed, the revision GUID differs, or a non-empty
        /// projectGuid differs from the stored one; e.g. a module on an external file always passes
        /// the first test.
        /// </summary>
        private void SetRevisionImpl(AssemblyRevision value, string projectGuid = null)
        {
            Module module = Model.LogicalObject;

            if (module.Source.SourceType != SourceType.ManagedDocument
                || !string.Equals(module.Source.RevisionGuid, value.Guid)
                || (!string.IsNullOrEmpty(projectGuid) && !string.Equals(projectGuid, module.Source.ProjectGuid)))
            {
                var commandContext = module.Document?.CommandContext;
                // Inside SelectProject this transaction is opened while SelectProject's own
                // transaction is still open.
                if (commandContext != null) commandContext.BeginTransaction();
                try
                {
                    PropertyCommandService.SetProperty(module, value.Guid, m => m.Source.RevisionGuid, commandContext);
                    commandContext?.Execute(new InvalidateVisualCommand(this, Model));

                    if (commandContext != null) commandContext.CommitTransaction();
                }
                catch
                {
                    if (commandContext != null) commandContext.RollbackTransaction();
                    throw;
                }

                string sourceFilePath;
                // projectGuid takes priority because SelectProject calls this before it stores
                // the new GUID. A failed checkout leaves the revision set but the source path
                // unchanged.
                if (EdpHelper.CheckoutManagedProject(projectGuid ?? module.Source.ProjectGuid, value.Guid, out sourceFilePath))
                {
                    // The checked-out path is stored relative to this document; DoSetSource then
                    // sets type ManagedDocument, SourceId and the default board.
                    var sourceFileRelativePath = PathHelper.GetRelativePath(Model.Document.FileName, sourceFilePath);
                    DoSetSource(SourceType.ManagedDocument, sourceFileRelativePath);
                }
            }
        }

        public void SetRevision(AssemblyRevision value)
        {
            // No project GUID is passed, so the checkout uses the stored project GUID.
            SetRevisionImpl(value);
        }

        public void SetProjectName(string value)
        {
            Module module = Model.LogicalObject;
            // Unchanged values, including null to null, return without any command.
            if (module.Source.ProjectName == value)
            {
                return;
            }

            var commandContext = module.Document?.CommandContext;
            if (commandContext != null) commandContext.BeginTransaction();
            try
            {
                // Name change and redraw share one transaction that is rolled back if either
                // throws.
                PropertyCommandService.SetProperty(module, value, m => m.Source.ProjectName, commandContext);
                commandContext?.Execute(new InvalidateVisualCommand(this, Model));

                if (commandContext != null) commandContext.CommitTransaction();
            }
            catch
            {
                if (commandContext != null) commandContext.RollbackTransaction();
                throw;
            }
        }

        public void SetWidth(double width)
        {
            double widthInPoints = ConvertLengthToPoints(width);
            // Same tolerance and grid snapping as SetHeight, changing only the width.
            if (Math.Abs(Model.Rect.Width - widthInPoints) > Math.Pow(0.1, Model.Document.DocumentOptions.DualTolerancePrecision))
            {
                var newRect = new Rect(Model.Rect.TopLeft, new Size(widthInPoints, Model.Rect.Height));
                Point newBottomRightCorner = CorrectByGrid(newRect.BottomRight, Model.Document.DocumentOptions.GridSize, Model.Page.SheetProperties);

                var delta = new Rect(Model.Rect.TopLeft, newBottomRightCorner);

                ResizeModule(delta);
            }
        }

        /// <summary>
        /// Runs only from the constructor; Dictionary.Add throws on a duplicate key, so a second
        /// call would fail.
        /// </summary>
        private void FillSupportedFiles()
        {
            fileExtensionToFileFilter.Add(".prjpcb", "PCB Project Files (*.PrjPcb)|*.PrjPcb");
            fileExtensionToFileFilter.Add(".prjmbd", "Multi-board Schematic Project Files (*.PrjMbd)|*.PrjMbd");
        }

        /// <summary>
        /// Resolves a source path relative to this document into a project; gives null for a blank
        /// source or when the document name has no directory part, without showing a message.
        /// </summary>
        private IProject GetSourceProject(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return null;
            }

            string docName = GetDocumentName();
            if (!IsDocumentSaved(docName, false))
            {
                return null;
            }

            string absolutePath = PathHelper.GetAbsolutePath(docName, source);
            return EdpHelper.GetProjectByFileName(absolutePath);
        }

        private IEnumerable<string> GetBoards(string source, bool showErrorIfNotSaved = false)
        {
            IProject sourceProject = GetSourceProject(source);
            if (sourceProject == null)
            {
                return Enumerable.Empty<string>();
            }

            string projectType = EdpObjectHelper.GetDocumentKind(sourceProject);
            // A SystemDesign source yields its MultiBoardAssembly documents; any other project
            // kind yields PCB documents.
            string docKind = projectType.SameText("SystemDesign") ? "MultiBoardAssembly" : "PCB";

            // Each candidate file is tested with IsDocumentSaved, which shows an error box for a
            // failing name when showErrorIfNotSaved is set.
            Func<string, bool> predicate = fileName => IsDocumentSaved(fileName, showErrorIfNotSaved);

            // Paths come relative to this document, without duplicates; ToArray runs the query at
            // once.
            return sourceProject.GetRelativeDocumentPaths(GetDocumentName(), new[] { docKind }, predicate).Distinct().ToArray();
        }

        private string GetBoardDefault(string source)
        {
            // Shows an error and returns null when this document's name has no directory part.
            if (!IsDocumentSaved(GetDocumentName(), true))
            {
                return null;
            }

            return GetBoards(source, true).FirstOrDefault();
        }

        private string GetSourceId(string source)
        {
            IProject project = GetSourceProject(source);
            // Null when the source cannot be resolved to a project.
            return project?.DM_ProjectFileName();
        }

        private string GetDocumentName()
        {
            return GetGraphicalDocument().GetServerDocument().GetFileName();
        }

        private string GetSupportedFilesFilter()
        {
            return string.Join("|", fileExtensionToFileFilter.Values);
        }

        private bool IsDocumentSaved(string documentFileName, bool showErrorIfNotSaved = false)
        {
            // A name with a directory part counts as saved, e.g. 'C:\Work\Sheet.x' passes while a
            // bare 'Sheet1' fails.
            if (!string.IsNullOrEmpty(PathHelper.GetDirectoryName(documentFileName)))
            {
                return true;
            }

            if (showErrorIfNotSaved)
            {
                MessageBox.Show($"Document \"{documentFileName}\" should be saved before.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return false;
        }

        /// <summary>
        /// Resizes by driving a ModuleDrawingTool: it starts editing the model, moves the
        /// BottomRightIndex handle toward newRect, and runs its commands only if Resize reports
        /// success.
        /// </summary>
        private void ResizeModule(Rect newRect)
        {
            var resizeTool = new ModuleDrawingTool(Model.Page);
            ComponentCompositionService.SatisfyImportsOnce(resizeTool);
            var drawingTool = resizeTool;

            drawingTool.StartEdit(Model);
            if (drawingTool.Resize(newRect, BottomRightIndex))
            {
                // EndUpdate is in finally, so the update bracket closes even if a command throws.
                DrawingDocumentAdapter.BeginUpdate();
                try
                {
                    this.ExecutePropertyChangeCommand(drawingTool.CreateCommands);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    DrawingDocumentAdapter.EndUpdate();
                }
            }
            else
            {
                // When Resize reports failure the tool is cancelled and no commands run.
                drawingTool.CancelTool();
            }

            // Validate and ReleaseTool run on both paths and end the edit started above.
            drawingTool.Validate();
            drawingTool.ReleaseTool();
        }

        /// <summary>
        /// Merges the entries in their panel Order. The primary entry is the first connected one,
        /// or the first overall if none is connected; e.g. with entry 1 unconnected and entries 2
        /// and 3 connected, entry 2 is kept after the user confirms.
        /// </summary>
        public void MergeEntries(IDrawingObjectEntry[] entries)
        {
            Contract.Requires<NullReferenceException>(entries != null);
            Contract.Requires<ArgumentOutOfRangeException>(entries != null && entries.Length != 0);
            // Entries of other adapter types are dropped here; First below throws if none remain.
            IEnumerable<ModuleEntry> wrapperEntries = entries.OfType<DrawingObjectModuleEntryAdapter>().OrderBy(i => i.Order).Select(i => i.Source).ToArray();            

            var splittedEntriesCount = wrapperEntries.Count(i => i.GetConnection() != null);

            BaseEntry primaryEntry = wrapperEntries.First();

            if (splittedEntriesCount >= 1)
            {
                primaryEntry = wrapperEntries.First(i => i.GetConnection() != null);
            }

            // A confirmation is needed only when more than one entry has a connection; answering
            // No leaves everything unchanged.
            if (splittedEntriesCount > 1)
            {
                if (MessageBox.Show("Do you want to delete connection ?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.Yes) != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            var ctx = Model.Document?.CommandContext;
            
            Contract.Requires<NullReferenceException>(ctx != null);
            var builder = new CommandBuilder(Model.Page);
            ComponentCompositionService.SatisfyImportsOnce(builder);

            // All other entries, compared by reference, are merged into the primary one.
            builder.MergeEntries(Model, primaryEntry, wrapperEntries.Where(i => i != primaryEntry).ToArray());

            var multiCommand = builder.ToMultiCommand();
            if (ctx == null) return;
            ctx.Execute(multiCommand);
        }

        /// <summary>
        /// Allows a merge when no entry is split, or when all are split and share at most one
        /// distinct part; a mix is refused. Two split entries on parts A and B give 2 parts, so
        /// false; an empty selection gives true.
        /// </summary>
        public bool CanMergeEntries(IDrawingObjectEntry[] entries)
        {
            var locEntries = entries.OfType<DrawingObjectModuleEntryAdapter>().ToArray();
            var splitedEntries = locEntries.All(a => a.IsSplited());
            if (splitedEntries) // only for splitted because of common objects
            {
                if (locEntries.SelectMany(a => a.Source.GetParts()).Distinct().Count() > 1)
                {
                    return false;
                }
            }

            if (!locEntries.All(a => a.IsSplited()))
            {
                return !locEntries.Any(a => a.IsSplited());
            }

            return true;
        }

        public bool CanSplitEntry(IDrawingObjectEntry entry)
        {
            // The cast throws for any other entry type; only an entry with more than one pin can
            // be split.
            var pins = ((DrawingObjectModuleEntryAdapter)entry).Source.GetPins();
            if (pins == null) return false;            
            return pins.Count() > 1;
        }

        public void SplitEntry(IDrawingObjectEntry entry)
        {
            var locEntry = (DrawingObjectModuleEntryAdapter)entry;
            var source = locEntry.Source;            
            // The dialog returns the chosen indexes, or null when cancelled, which leaves the
            // entry unchanged.
            var indexes = DialogDirector.ShowDialog<int[]>(DialogType.Split, source);
            if (indexes != null)
            {
                var ctx = Model.Document?.CommandContext;
                var builder = new CommandBuilder(Model.Page); ;
                ComponentCompositionService.SatisfyImportsOnce(builder);

                // Commands are built first and discarded when the document has no command context.
                builder.SplitEntry(Model, source, indexes, locEntry.IsComplex());
                if (ctx == null) return;
                ctx.Execute(builder.ToMultiCommand());
            }
        }

        /// <summary>
        /// Builds and runs a command adding one entry to this module; nothing runs without a
        /// command context.
        /// </summary>
        public void AddEntry()
        {
            var ctx = Model.Document?.CommandContext;
            var builder = new CommandBuilder(Model.Page); ;
            ComponentCompositionService.SatisfyImportsOnce(builder);

            builder.AddModuleEntry(Model);

            if (ctx == null) return;
            ctx.Execute(builder.ToMultiCommand());
        }

        /// <summary>
        /// Maps the selected adapters back to the ModuleEntryDocumentItem children whose logical
        /// objects they wrap and removes those children; entries without a matching child are
        /// ignored.
        /// </summary>
        public void RemoveEntries(IDrawingObjectEntry[] entries)
        {
            Contract.Requires<NullReferenceException>(entries != null);
            Contract.Requires<ArgumentOutOfRangeException>(entries != null && entries.Length != 0);

            var ctx = Model.Document?.CommandContext;
            var items = entries.OfType<DrawingObjectModuleEntryAdapter>().OrderBy(i => i.Order).Select(i => i.Source).ToArray();
            var models = Model.Children.OfType<ModuleEntryDocumentItem>().Where(e => items.Contains(e.LogicalObject)).ToArray();
            var builder = new CommandBuilder(Model.Page); ;
            ComponentCompositionService.SatisfyImportsOnce(builder);

            builder.RemoveModuleEntries(models, true);
            if (ctx == null) return;
            ctx.Execute(builder.ToMultiCommand());
        }

        /// <summary>
        /// Filled by MEF; SplitEntry needs it to show the split dialog, so imports must be
        /// satisfied before that call.
        /// </summary>
        [Import] protected IDialogDirector DialogDirector { get; set; }
	}
}
